namespace TrollsModel
{
    /// <summary>
    /// Screens and locations in the game. The numbers are explicit because they are stored and
    /// referenced by value, for example by the ViewedLocation progress conditions. Add new entries
    /// only at the end; never renumber or reuse a value. The misspelled LeagueEnterance is the
    /// stored name and must stay as written.
    /// </summary>
    public enum LocationType
    {
        None = 0,
        Achievements = 1,
        ArmySelectSpell = 2,
        ArmySelectUnit = 3,
        ArmySelectUltimate = 4,
        GemShop = 5,
        GoldShop = 6,
        SupplyShop = 7,
        WorkerShop = 8,
        Village = 9,
        Barracks = 10,
        WizardTower = 11,
        Campaign = 12,
        Upgrade = 13,
        Unlock = 14,
        Army = 15,
        Loading = 16,
        Collect = 17,
        League = 18,
        AccountName = 19,
        LeagueSelection = 20,
        AchievementCollect = 21,
        WorkerBusy = 22,
        SupplyOffer = 23,
        GoldOffer = 24,
        GoldHarvest = 25,
        SupplyHarvest = 26,
        VillageShop = 27,
        DailyCurrency = 28,
        Connection = 29,
        Push = 30,
        Challenge = 31,
        ChallengeLevels = 32,
        DailyVideoAd = 33,
        WarchiefLevelCollect = 34,
        ChestShop = 35,
        Profile = 36,
        WarchiefSelectIcon = 37,
        WarchiefSelectFrame = 38,
        WarchiefSelectBanner = 39,
        WarchiefSelectColor = 40,
        ChangeName = 41,
        Chapter = 42,
        WorldMap = 43,
        ChestSelect = 44,
        LeagueEnterance = 45,
        LeagueReward = 46,
        GemHarvest = 47,
    }
}
