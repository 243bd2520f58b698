/*
 * Wraps one DbTimer record: ticket counts come from the record, while limits and costs come from
 * the ServerTimerRule found by the record's id. A ticket is bought either for currency, priced by
 * how many were already bought, or for a watched video ad. Either path raises a local counter and
 * then sends a PurchaseTicket request.
 */
using System;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Db;
using TrollsModel.Rules;

public class ServerTimer {
	public ServerTimer([NotNull] DbTimer dbTimer)
	{
		if (dbTimer == null) {
			throw new ArgumentNullException("dbTimer");
		}

		DbTimer = dbTimer;
		// Stored in UTC once, so ServerTimers can compare it against UTC clocks.
		UpdateAt = DbTimer.UpdateAt.ToUniversalTime();
    }

	DbTimer DbTimer { get; set; }

    public ServerTimerRule Rule { get { return Rules.ServerTimers.TryGetValue(DbTimer._id); } }
	public int Tickets { get { return DbTimer.Tickets; } }
	public int MaxTickets { get { return Rule.Tickets; } }
	public DateTime UpdateAt { get; private set; }
	public string Name { get { return Rule.Name; } }

	public int TicketsPurchased { get { return DbTimer.TicketsPurchased; } set { DbTimer.TicketsPurchased = value; } }
	public int AdsWatched { get { return DbTimer.AdsWatched; } set { DbTimer.AdsWatched = value; } }
	/// <summary>
	/// One purchase is allowed per cost entry, and with no costs defined the limit is 0.
	/// </summary>
	public int MaxTicketsPurchasable { get { return Rule.TicketCosts?.Amounts?.Count ?? 0; } }

	public CurrencyValue PurchaseCost
	{
		get
		{
			if (!PurchaseableForCurrency) {
				return CurrencyValue.None;
			}
			
			CurrencyAmounts ticketCosts = Rule.TicketCosts;
	
			if (ticketCosts == null) {
				return CurrencyValue.None;
			}
			
			var amounts = ticketCosts.Amounts;

			if (TicketsPurchased < 0 || TicketsPurchased >= amounts.Count) {
				return CurrencyValue.None;
			}

			// The price steps up with the purchase count, e.g. amounts [10, 20, 40] with 1 already
			// bought costs 20.
			return new CurrencyValue(ticketCosts.Currency, amounts[TicketsPurchased]);
		}
	}

	public bool PurchaseableForCurrency { get { return Tickets < MaxTickets && TicketsPurchased < MaxTicketsPurchasable; } }

	public bool PurchaseableByWatchingAd
	{
		get
		{
			// Buying by ad needs the currency conditions plus an unused ad allowance and an
			// available video.
			return PurchaseableForCurrency
				&& Rule.MaxAds > AdsWatched
				&& Singleton<AdService>.Instance.IsVideoAdAvailable();
		}
	}

	public void Purchase()
	{
		if (!PurchaseableForCurrency) {
			Log.Error("ServerTimer", "Ticket cannot be purchased for currency.");
		} else {
			TicketsPurchased++;
			Purchase(false);
		}
	}

	public void PurchaseByWatchingAd(string source, Action postAction)
	{
		if (!PurchaseableByWatchingAd) {
			Log.Error("ServerTimer", "Ticket cannot be purchased by watching an ad.");
		} else
			Singleton<AdService>.Instance.ShowVideoAd(source, () => {
				AdsWatched++;
				Purchase(true);
				postAction.Invoke();
			});
	}

	void Purchase(bool watchAdForTicket)
	{
		CurrencyValue cost = PurchaseCost;

		var request = new PurchaseTicketRequest() {
			Amount = cost.Value,
			Currency = cost.Type,
			TimerId = Rule.Name,
			WatchAdForTicket = watchAdForTicket
		};

		LoginServer.Execute("EventCalendar/PurchaseTicket", request);
	}
}
