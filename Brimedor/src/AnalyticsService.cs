/*
 * Fans every analytics call out to three services in turn, Unity, Facebook and Flurry, each given
 * the same values. User details pass straight through. Each currency change becomes a named event
 * with the currency as text and the amount as its value, and goes through LogEvent, which splits
 * the flat parameter list into the fixed-size calls the services take.
 */
using System.Linq;
using Brimedor.Analytic;
using TrollsModel.Rules;

/// <summary>
/// The one door for analytics: hands each event, user detail and purchase on to the Unity,
/// Facebook and Flurry services. An event takes up to six name-value pairs after its name.
/// </summary>
public static class AnalyticsService
{
    public static void UpdateUser(string id, int age, string gender)
    {
        UnityAnalyticsService.UpdateUser(id, age, gender);
        FacebookAnalyticsService.UpdateUser(id, age, gender);
        FlurryService.UpdateUser(id, age, gender);
    }

    public static void SetAge(int age)
    {
        UnityAnalyticsService.SetAge(age);
        FacebookAnalyticsService.SetAge(age);
        FlurryService.SetAge(age);
    }

    public static void SetGender(string gender)
    {
        UnityAnalyticsService.SetGender(gender);
        FacebookAnalyticsService.SetGender(gender);
        FlurryService.SetGender(gender);
    }

    public static void LogCurrencyPurchased(Currency currency, long amount)
    {
        // Gives two pairs, Currency and Amount, so LogEvent takes its case 2.
        LogEvent("CurrencyPurchased", "Currency", currency.ToString(), "Amount", amount);
    }

    public static void LogCurrencySpent(Currency currency, long amount)
    {
        LogEvent("CurrencySpent", "Currency", currency.ToString(), "Amount", amount);
    }

    public static void LogCurrencyGained(Currency currency, long amount)
    {
        LogEvent("CurrencyGained", "Currency", currency.ToString(), "Amount", amount);
    }

    /// <summary>
    /// The receipt and its signature were checked by the server before this is called; they are
    /// not sent on.
    /// </summary>
    public static void LogTransaction(string storeSpecificId, decimal localizedPrice, string isoCurrencyCode, string receipt, string signature)
    {
        UnityAnalyticsService.LogTransaction(storeSpecificId, localizedPrice, isoCurrencyCode);
        // Facebook takes the price as a float, so the decimal is narrowed here and may lose digits
        // the other two services keep.
        FacebookAnalyticsService.LogTransaction(storeSpecificId, (float)localizedPrice, isoCurrencyCode);
        FlurryService.LogTransaction(storeSpecificId, localizedPrice, isoCurrencyCode);
    }

    /// <summary>
    /// parameters are name, value, name, value...; a pair beyond the sixth is dropped.
    /// </summary>
    public static void LogEvent(string eventName, params object[] parameters)
    {
        // A null params array counts as no pairs and logs the bare event name.
        var p = parameters ?? new object[0];
        // Names come from the even positions; an entry there that is not a string becomes a null
        // name rather than its text.
        var n = p.Select(o => o as string).ToArray();
        // Flurry takes every value as text, so each value is turned into a string, with null as
        // empty; Unity and Facebook get the original objects from p.
        var s = p.Select(o => o != null ? o.ToString() : string.Empty).ToArray();
        // Pairs are counted by halving, so an odd last element is dropped: 5 entries give 2 pairs.
        // The cap at 6 sends any longer list to default, which reads only the first twelve
        // entries.
        switch (System.Math.Min(p.Length / 2, 6))
        {
            case 0:
                UnityAnalyticsService.LogEvent(eventName);
                FacebookAnalyticsService.LogEvent(eventName);
                FlurryService.LogEvent(eventName);
                break;
            case 1:
                UnityAnalyticsService.LogEvent(eventName, n[0], p[1]);
                FacebookAnalyticsService.LogEvent(eventName, n[0], p[1]);
                FlurryService.LogEvent(eventName, n[0], s[1]);
                break;
            case 2:
                UnityAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3]);
                FacebookAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3]);
                FlurryService.LogEvent(eventName, n[0], s[1], n[2], s[3]);
                break;
            case 3:
                UnityAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5]);
                FacebookAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5]);
                FlurryService.LogEvent(eventName, n[0], s[1], n[2], s[3], n[4], s[5]);
                break;
            case 4:
                UnityAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5], n[6], p[7]);
                FacebookAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5], n[6], p[7]);
                FlurryService.LogEvent(eventName, n[0], s[1], n[2], s[3], n[4], s[5], n[6], s[7]);
                break;
            case 5:
                UnityAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5], n[6], p[7], n[8], p[9]);
                FacebookAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5], n[6], p[7], n[8], p[9]);
                FlurryService.LogEvent(eventName, n[0], s[1], n[2], s[3], n[4], s[5], n[6], s[7], n[8], s[9]);
                break;
            default:
                UnityAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5], n[6], p[7], n[8], p[9], n[10], p[11]);
                FacebookAnalyticsService.LogEvent(eventName, n[0], p[1], n[2], p[3], n[4], p[5], n[6], p[7], n[8], p[9], n[10], p[11]);
                FlurryService.LogEvent(eventName, n[0], s[1], n[2], s[3], n[4], s[5], n[6], s[7], n[8], s[9], n[10], s[11]);
                break;
        }
    }
}
