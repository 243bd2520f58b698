/*
 * Reads the daily gems state from the login server and sends the collect request. Amount and
 * Collectable fall back to 0 and false when no daily gems data exists. DailyGemsCollected is
 * raised from the server callback, whatever the response contains.
 */
using Brimedor.Db;

public static class DailyGems
{
    public static event System.Action DailyGemsCollected;

    public static int Amount
    {
        get
        {
            DbDailyGems dailyGems = Singleton<LoginServer>.Instance.DailyGems;
            return dailyGems != null ? dailyGems.Amount : 0;
        }
    }

    public static bool Collectable
    {
        get
        {
            DbDailyGems dailyGems = Singleton<LoginServer>.Instance.DailyGems;
            return dailyGems != null && dailyGems.Collectable;
        }
    }

    public static void Collect()
    {
        DbDailyGems dailyGems = Singleton<LoginServer>.Instance.DailyGems;
        // The result comes back asynchronously through OnDailyGemsCollected. Subscribers are only
        // told that the request finished.
        LoginServer.Execute("Daily/CollectGems", ServerRequest.Default, OnDailyGemsCollected);
    }

    static void OnDailyGemsCollected(PlayerResponse playerResponse)
    {
        if (DailyGemsCollected != null)
        {
            DailyGemsCollected.Invoke();
        }
    }
}
