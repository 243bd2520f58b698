/*
 * Maps a SpreadsheetType to one of the key constants declared here, through TryGetFromType.
 */
namespace Brimedor.CSV
{
    public class CSVKeys
    {
        public const string PowerCurveRules = "";

        public const string TrollUnitRukes = "";

        public const string VikingUnitRules = "";

        public const string BuffRules = "";

        public const string AchievementRules = "";

        public const string UpgradeRules = "";

        public static bool TryGetFromType(SpreadsheetType type, out string googleKey)
        {
            googleKey = string.Empty;
            // Four types are mapped here; any other value returns false and leaves googleKey as
            // string.Empty. AchievementRules and UpgradeRules are not returned by this method.
            switch(type)
            {
                case SpreadsheetType.PowerCurveRules: googleKey = PowerCurveRules; return true;
                case SpreadsheetType.TrollUnitRules: googleKey = TrollUnitRukes; return true;
                case SpreadsheetType.VikingUnitRules: googleKey = VikingUnitRules; return true;
                case SpreadsheetType.BuffRules: googleKey = BuffRules; return true;
                default: return false;
            }
        }
    }
}
