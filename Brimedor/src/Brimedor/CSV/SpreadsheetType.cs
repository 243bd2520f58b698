namespace Brimedor.CSV
{
    /// <summary>
    /// The rule spreadsheets. A name is also the prefix of the sheet's file name before '_', e.g.
    /// "UpgradeRules_Trolls.csv" (CSVUtilities.CSVFileNameToRuleFileType).
    /// </summary>
    public enum SpreadsheetType
    {
        PowerCurveRules,
        TrollUnitRules,
        VikingUnitRules,
        BuffRules,
        CampaignRules,
        UpgradeRules,
        WarchiefRules,
        LootRules,
        AchievementRules,
    }
}
