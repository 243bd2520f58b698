/*
 * Wraps a server offer record together with the offer rule found under its name, exposing price,
 * content, ad eligibility and localization keys. Localization keys and sort order fall back to
 * empty strings or 0 when no rule exists for the name.
 */
using System;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Db;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.ShopRules;

public class Offer : ILocalizedName, ILocalizedDesc, ISortOrder
{
	/// <summary>
	/// Chains to the name constructor to resolve Rule, then keeps the record that the other
	/// properties read from.
	/// </summary>
	public Offer([JetBrains.Annotations.NotNull] DbOffer dbOffer)
    : this(dbOffer.Name)
	{
	    if (dbOffer == null)
	    {
			throw new ArgumentNullException("dbOffer");
		}

		DbOffer = dbOffer;
	}

	/// <summary>
	/// Looks up the rule by name, and an unknown name leaves Rule null. Only the record constructor
	/// sets DbOffer; this one leaves it unset.
	/// </summary>
	public Offer([JetBrains.Annotations.NotNull] string offerName)
	{
		if (string.IsNullOrEmpty(offerName))
		{
			throw new ArgumentException("Value cannot be null or empty.", "offerName");
		}

		Rule = Rules.Offers.TryGetValue(offerName);
	}

	public string Name { get { return DbOffer.Name; } }

	public DbOffer DbOffer { get; private set; }

	public string NameLocalizationKey { get { return Rule != null ? Rule.NameLocalizationKey : string.Empty; } }
	public string DescLocalizationKey { get { return Rule != null ? Rule.DescLocalizationKey : string.Empty; } }
	public string GuideLocationKey { get { return Rule != null ? Rule.GuideLocalizationKey : string.Empty; } }

	public int SortOrder{
		get {
			return Rule != null ? Rule.SortOrder : 0;
		}
		// Writes are ignored, so the value comes only from the rule, or 0 without one.
		set {}
	}

    public bool PurchaseableByWatchingAd
    {
		get {
			bool canWatchAd = DbOffer.CanWatchAdForOffer;
			bool isAdAvailable = Singleton<AdService>.Instance.IsVideoAdAvailable();
			// Needs both the record's flag and a video ad available at the moment of the call.
			return canWatchAd && isAdAvailable;
		}
	}
	
	public OfferRule Rule { get; private set; }
	
	public string ProductId { get { return DbOffer.ProductId; } }

	public CurrencyValue Price
	{
		get { return new CurrencyValue(DbOffer.Currency, DbOffer.Amount); }
	}

	/// <summary>
	/// The price text comes from the real-money store for this offer's product id.
	/// </summary>
	public string RealMoneyPrice { get { return Singleton<RealMoneyStore>.Instance.Cost(ProductId); } }

	public bool Available { get; set; }

	public bool Premium { get { return DbOffer.Premium; } }

	public DbOfferContent Content { get { return DbOffer.Content; } }

	/// <summary>
	/// An offer counts as special when its content grants a positive daily gem amount.
	/// </summary>
	public bool Special { get { return Content != null && Content.DailyGemsAmount > 0; } }

	public bool isVideoAd {
		get {
			return Rule.Name == "VideoAdGems";
		}
	}
}
