/*
 * Fetches offers from the server by location and buys them with real money, in-game currency or a
 * watched video ad. Find, FindGemOffer and FindOne queue an Offers/Find request. Each reply is
 * filtered by location and converted to Offer objects, keeping only those whose rule resolved. The
 * result is stored in the shared static CurrentOffers and then handed to the caller. Currency and
 * ad purchases both end in an Offers/Purchase call, and a non-null reply to that call runs the
 * optional success action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;

using JetBrains.Annotations;

public class Offers : Singleton<Offers>
{
	/// <summary>
	/// Purchases an Offer.
	/// </summary>
	public static void Purchase(Offer offer, Action onSuccess = null)
	{
		// A null offer is only logged, so nothing is bought and onSuccess is not invoked.
		if (offer == null)
		{
			Log.WarnNullRef("Offer", "offer");
			return;
		}

		if (offer.Premium)
		{
			// onSuccess is not passed on for premium offers, so this path never invokes it.
			PurchaseForRealMoney(offer);
		}
		else
		{
			PurchaseForCurrency(offer, onSuccess);
		}
	}

	private static void PurchaseForRealMoney([NotNull] Offer offer)
	{
		var productId = offer.ProductId;
		RealMoneyStore.Instance.InitiatePurchase(productId);
	}

	private static void PurchaseForCurrency([NotNull] Offer offer, [CanBeNull] Action onSuccess)
	{
		// When the price is not covered, the purchase is passed to the can't-afford popup as a
		// continuation instead of being sent now.
		if (!Currencies.Has(offer.Price))
		{
			PopupService.Instance.ShowCantAffordPopup(offer.Price, VillageOverlay.Instance.VillageCamera, DoPurchaseForCurrency);
		}
		else
		{
			DoPurchaseForCurrency();
		}

		void DoPurchaseForCurrency()
		{
			DoPurchase(offer, false, onSuccess);
		}
	}

	public static void PurchaseByWatchingAd(string source, Offer offer, Action onSuccess)
	{
		// Offers not flagged for ads return without showing an ad or invoking onSuccess.
		if (!offer.PurchaseableByWatchingAd)
		{
			return;
		}

		AdService.Instance.ShowVideoAd(source, DoPurchaseForAd);

		void DoPurchaseForAd()
		{
			// The true flag is sent to the server as AdWatched for this purchase.
			DoPurchase(offer,true,onSuccess);
		}
	}

	public void Find(LocationType location, Action<List<Offer>> callback)
	{
		ServerRequestQueue.Add<List<DbOffer>>("Offers/Find", new OfferRequest { Location = location.ToString() },
			OnOffersRetrieved);

		void OnOffersRetrieved(string err, List<DbOffer> dbOffers)
		{
			OfferCallback(err, dbOffers, location, callback);
		}
	}

	private void OfferCallback(string err, List<DbOffer> dbOffers, LocationType location,
		Action<List<Offer>> callback)
	{
		// On a server error or a null list the callback is never called, so callers get no reply.
		if (!string.IsNullOrEmpty(err))
		{
			return;
		}

		if (dbOffers == null)
		{
			Log.WarnNullRef("Offer", "dbOffers", this);
			return;
		}

		// Entries are kept only when their Location string equals the enum name of the requested
		// location.
		bool IsValidOffer(DbOffer offer) => offer != null && offer.Location == Enum.GetName(typeof(LocationType), location);

		var filteredOffers = dbOffers.Where(IsValidOffer).ToList();

		OnOffersReceived(callback, filteredOffers);
	}


	public void FindOneVillageOffer(Action<Offer> callback)
	{
		// Yea yea, I know, not at all generic - but we don't know yet what kind of offer system we need for the village.
		// I didn't wanna spend time now to design a generic system to figure out aspects that might (or might not) have nothing to do with the core system.
		var wizardTowerRule = Upgrades.GetUpgradeRule("WizardTower");
		var wizardTower = Upgrades.Instance.Upgrade(wizardTowerRule);

		var forestCampaign = Rules.Campaigns.TryGetValue("Forest");
		var firstChapter = forestCampaign.Chapters[0];
		var chapter = Levels.GetChapter(firstChapter);

		// The callback receives null until the wizard tower is built and the first Forest chapter
		// is complete.
		if (wizardTower.Level == 0 || !chapter.Complete)
		{
			callback(null);
			return;
		}

		// After the prerequisites pass, the check runs at most once an hour; calls before
		// nextVillageOfferCheck return early.
		if (nextVillageOfferCheck >= Clock.UtcNow)
		{
			callback(null);
			return;
		}

		nextVillageOfferCheck = Clock.UtcNow.AddHours(1);
		callback(null);
	}


	public void FindGemOffer(int mimimumGems, Action<List<Offer>> callback)
	{
		// The filter always uses the GemShop name, and the server also receives the minimum gem
		// count.
		var location = Enum.GetName(typeof(LocationType), LocationType.GemShop);
		ServerRequestQueue.Add<List<DbOffer>>("Offers/Find", new OfferRequest { Location = location, MinimumGems = mimimumGems }, OnOffersRetrieved);

		void OnOffersRetrieved(string err, List<DbOffer> dbOffers)
		{
			if (!string.IsNullOrEmpty(err))
			{
				return;
			}

			if (dbOffers == null)
			{
				Log.WarnNullRef("Offer", "dbOffers", this);
				return;
			}

			bool IsValidOffer(DbOffer offer) => offer != null && offer.Location == location;

			OnOffersReceived(callback, dbOffers.Where(IsValidOffer));
		}
	}


	public void FindOne(LocationType location, Action<Offer> callback)
	{
		Find(location, OffersReceived);

		void OffersReceived(List<Offer> list)
		{
			// An empty result yields null, and if Find gets an error this callback never runs.
			callback(list.FirstOrDefault());
		}
	}


	private void OnOffersReceived(Action<List<Offer>> callback, IEnumerable<DbOffer> dbOffers)
	{
		Offer DbOfferToOffer(DbOffer dbOffer) => new Offer(dbOffer);
		// Offers whose rule did not resolve from the DbOffer are dropped.
		bool IsValidOffer(Offer offer) => offer.Rule!=null;

		List<Offer> offersList = dbOffers.Select(DbOfferToOffer).Where(IsValidOffer).ToList();

		// Because the property is static, the latest delivered list from any Find variant replaces
		// CurrentOffers.
		CurrentOffers = offersList;
		callback(offersList);
	}


	//Start Offers Stuff

	private static List<Offer> CurrentOffers { get; set; }

	private static void DoPurchase([NotNull] Offer offer, bool watchedAdForOffer,[CanBeNull] Action onSuccess = null)
	{
		LoginServer.Execute("Offers/Purchase", new PurchaseOfferRequest { Id = offer.DbOffer._id, AdWatched = watchedAdForOffer}, OnOfferPurchased);

		void OnOfferPurchased(PlayerResponse response)
		{
			Offers.OnOfferPurchased(offer, response, onSuccess);
		}
	}

	private static void OnOfferPurchased(Offer offer, PlayerResponse response, Action onSuccess = null)
	{
		// A null response skips onSuccess.
		if (response == null)
		{
			return;
		}

		if (onSuccess != null)
		{
			onSuccess();
		}
	}

	private DateTime nextVillageOfferCheck = DateTime.MinValue;

	//End Offers Stuff
}
