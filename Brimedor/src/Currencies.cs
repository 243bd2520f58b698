/*
 * ServerCurrency holds the server's totals for one currency, with amount = purchased + gathered −
 * spent. Currencies keeps a static list indexed by enum value minus one, seeded with empty
 * records. The first UpdateCurrencies replaces that list wholesale. Later updates compare each
 * entry to the previous one at the same index, log increases to analytics, raise CurrencyChanged
 * for changed amounts and raise AnyCurrencyChanged once. Tickets are read from ServerTimers rather
 * than the list, and Remove only sends a spend request without touching the local data.
 */
using System.Collections.Generic;
using TrollsModel.Rules;

public class ServerCurrency {

  public Currency _id;
  public long Spent;
  public long Purchased;
  public long Gathered;

  public ServerCurrency() { }

  public long Gained
  {
    get { return Purchased + Gathered; }
  }

  public int Amount {
    // The sum is narrowed to int: Purchased 100, Gathered 50 and Spent 30 give 120.
    get { return (int)(Gained - Spent); }
  }

  public override string ToString()
  {
    return _id + "=" + Amount;
  }
}

public class Currencies : Singleton<Currencies> {
  static private List<ServerCurrency> Data = new List<ServerCurrency>();

  static private bool initialized = false;

  static public System.Action AnyCurrencyChanged;
  // Arguments: currency, newValue
  static public System.Action<Currency, int> CurrencyChanged;

  /// <summary>
  /// The list position must match the enum value minus one. Gold, Supply and Gems sit at 0, 1 and 2
  /// because GetCurrency and UpdateCurrencies both rely on that mapping.
  /// </summary>
  static Currencies()
  {
    Data.Add(new ServerCurrency() { _id = Currency.Gold });
    Data.Add(new ServerCurrency() { _id = Currency.Supply });
    Data.Add(new ServerCurrency() { _id = Currency.Gems });
  }

  static public void UpdateCurrencies(List<ServerCurrency> response)
  {
    // The first response replaces the seeded list without events or analytics, so the starting
    // balances are not logged as gains.
    if (!initialized)
    {
      Data = response;
      initialized = true;
      return;
    }

    // Compares by position, so the response must list currencies in the same order as Data and
    // must not hold more entries than Data.
    for (var i = 0; i < response.Count; i ++) {
      var serverCurrency = response[i];
      var amount = serverCurrency.Amount;
      var previousServerCurrency = Data[i];
      var previousAmount = previousServerCurrency.Amount;
      // Index 2 gives enum value 3, which the mapping above places at Gems.
      var currency = (Currency)(i + 1);

      if (serverCurrency.Purchased > previousServerCurrency.Purchased)
      {
        AnalyticsService.LogCurrencyPurchased(currency, serverCurrency.Purchased - previousServerCurrency.Purchased);
      }
      if (serverCurrency.Spent > previousServerCurrency.Spent)
      {
        AnalyticsService.LogCurrencySpent(currency, serverCurrency.Spent - previousServerCurrency.Spent);
      }
      // Gained includes Purchased, so buying 10 logs both a purchase of 10 and a gain of 10.
      if (serverCurrency.Gained > previousServerCurrency.Gained)
      {
        AnalyticsService.LogCurrencyGained(currency, serverCurrency.Gained - previousServerCurrency.Gained);
      }

      // The new value is stored before CurrencyChanged fires, so handlers that call Get see it.
      Data[i] = serverCurrency;
      if (amount != previousAmount && CurrencyChanged != null)
      {
        CurrencyChanged(currency, amount);
      }
    }

    // Fires after every later update, even when no amount changed.
    if (AnyCurrencyChanged != null)
    {
      AnyCurrencyChanged();
    }
  }

  static public int Get(Currency currency)
  {
    if (currency == Currency.Tickets)
    {
      return ServerTimers.Tickets("LeagueTicket");
    }
    var currency1 = GetCurrency(currency);
    // An unknown currency logs an error in GetCurrency and reads as 0 here.
    return currency1 != null ? currency1.Amount : 0; 
  }

  static public int Max(Currency currency)
  {
    return Singleton<Harvest>.Instance.Storage(currency);
  }

  /// <summary>
  /// Tickets gets a fresh record with only Gathered set, so its Amount equals the ticket count. An
  /// unknown currency logs an error and yields null.
  /// </summary>
  static private ServerCurrency GetCurrency(Currency currency)
  {
    var index = (int)currency - 1;
    if (currency == Currency.Tickets)
    {
      return new ServerCurrency() { _id = Currency.Tickets, Gathered = ServerTimers.Tickets("LeagueTicket"), Purchased = 0, Spent = 0 };
    }
    if (index >= 0 && index < Data.Count)
    {
      return Data[index];
    }
    Log.Error("Currency", "Currency " + currency + " is not in the currency data.");
    return null;
  }

  static public void Remove(Currency currency, int amount)
  {
    // A zero amount sends no request.
    if (amount == 0)
    {
      return;
    }
    LoginServer.Execute("Currencies/Spend", new CurrencyRequest() { Id = (int)currency, Amount = amount });
  }

  /// <summary>
  /// Gained, Gathered, Purchased and Has use GetCurrency's result directly, so callers must pass a
  /// currency that GetCurrency knows.
  /// </summary>
  static public long Gained(Currency currency)
  {
    return GetCurrency(currency).Gained;
  }

  static public long Gathered(Currency currency)
  {
    return GetCurrency(currency).Gathered;
  }

  static public long Purchased(Currency currency)
  {
    return GetCurrency(currency).Purchased;
  }

  static public bool Has(Currency currency, int amount)
  {
    return GetCurrency(currency).Amount >= amount;
  }

  static public bool Has(CurrencyValue currencyAmount)
  {
    return Has(currencyAmount.Type, currencyAmount.Value);
  }
}

public struct CurrencyValue {
  public Currency Type;
  public int Value;

  /// <summary>
  /// Currency value none static instance.
  /// </summary>
  public static readonly CurrencyValue None = new CurrencyValue(Currency.None, 0);
  public static readonly CurrencyValue SupplyEmpty = new CurrencyValue(Currency.Supply, 0);

  public CurrencyValue(Currency type, int value)
  {
    Type = type;
    Value = value;
  }

  public bool CanAfford()
  {
    // Goes through Get, so Tickets are compared against the ServerTimers count.
    return Value <= Currencies.Get(Type);
  }

  public bool IsValid()
  {
    // None, zero and negative values are all invalid.
    return Type != Currency.None && Value > 0;
  }

  public static string Format(Currency currency, int count = 0)
  {
    // The default count of 0 counts as plural; only a count of exactly 1 picks the singular form,
    // which differs only for Gems and Tickets.
    bool plural = count != 1;
    if (plural)
    {
      switch (currency)
      {
      case Currency.Gold:
        return "Gold";
      case Currency.Supply:
        return "Supply";
      case Currency.Gems:
        return "Gems";
      case Currency.Tickets:
        return "Tickets";
      default:
        return "None";
      }
    }
    else
    {
      switch (currency)
      {
      case Currency.Gold:
        return "Gold";
      case Currency.Supply:
        return "Supply";
      case Currency.Gems:
        return "Gem";
      case Currency.Tickets:
        return "Ticket";
      default:
        return "None";
      }
    }
  }

  public string FormattedType()
  {
    return Format(Type, Value);
  }

  /// <summary>
  /// Only Gold, Supply and Gems have uppercase labels; every other type yields NONE.
  /// </summary>
  public string ToUpper()
  {
    switch (Type)
    {
    case Currency.Gold:
      return "GOLD";
    case Currency.Supply:
      return "SUPPLY";
    case Currency.Gems:
      return "GEMS";
    default:
      return "NONE";
    }
  }

  public override string ToString()
  {
    // Value 1 of Gems gives "1 Gem", and 5 gives "5 Gems".
    return Value + " " + FormattedType();
  }
}
