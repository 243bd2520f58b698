/*
 * Data shapes for shop offers: an offer with a price, an optional store product id and content,
 * where the content totals the gem value of its parts.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;

public class DbOfferUpgrade
{
    public int _id;
    public int Level;
    public int GemValue;
}
public class DbOfferContent
{
    public Currency Currency { get; set; }
    public int Amount { get; set; }
    public int CurrencyGemValue { get; set; }
    public CurrencyValue CurrencyValue { get { return new CurrencyValue(this.Currency, this.Amount); } }
    public int DailyGemsDays { get; set; }
    public int DailyGemsAmount { get; set; }
    public List<DbOfferUpgrade> Upgrades { get; set; }
    public bool Worker { get; set; }
    public int WorkerGemValue { get; set; }
    public int TotalGemValue
    {
        get
        {
            // Adds the worker, currency and upgrade gem values, and leaves the DailyGems fields
            // out. Example: worker 10, currency 20 and upgrades of 5 and 7 give 42; null Upgrades
            // count as 0.
            return this.WorkerGemValue +
                this.CurrencyGemValue +
                (this.Upgrades == null ? 0 : this.Upgrades.Sum(upgrade => upgrade.GemValue));

        }
    }
}
public class DbOffer
{
    public string _id { get; set; }
    public string Name { get; set; }
    public Currency Currency { get; set; }
    public int Amount { get; set; }
    public string ProductId { get; set; }
    /// <summary>
    /// An offer is premium exactly when it has a non-empty ProductId.
    /// </summary>
    public bool Premium { get { return !string.IsNullOrEmpty(this.ProductId); } }
    public DbOfferContent Content { get; set; }
    public string Location { get; set; }
    public float Rebate { get; set; }
    public bool CanWatchAdForOffer { get; set; } 
}
