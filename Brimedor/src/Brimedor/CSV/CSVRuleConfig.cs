using UnityEngine;

namespace Brimedor.CSV
{
    /// <summary>
    /// Settings of the rule spreadsheet import.
    /// </summary>
    public static class CSVRuleConfig
    {
        /// <summary>
        /// Text that is not JSON: '$' starts a spreadsheet parameter in a JSON template, e.g.
        /// "$GoldCost" (CSVPartialTemplateLoader.FindCSVJsonPaths).
        /// </summary>
        public static readonly string[] NonJsonSpecialChars = { "$" };

        /// <summary>
        /// Route separators: ':' splits "file:path" (CSVUtilities.GetRouteStrings) and '.' a table
        /// path such as "Curves.Duration" (CSVTable).
        /// </summary>
        public static readonly string[] RoutingSpecialChars = { ":", "." };

        /// <summary>
        /// Prefixes dropped from a rule name, so "RULE_SpreadsheetName" maps to
        /// SpreadsheetName.json (CSVUtilities.RemoveRuleIgnorePrefixes).
        /// </summary>
        public static readonly string[] IgnoreRulePrefixes = { "RULE_" };

        /// <summary>
        /// Names of the tables no loader exports, lower-case as CSVGenericLoader compares them.
        /// None is set.
        /// </summary>
        public static readonly string[] IgnoreTables = { };

        /// <summary>
        /// The project root, the folder holding "Assets", ending in a slash.
        /// </summary>
        public static string ProjectFolder
        {
            get { return Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("Assets")); }
        }
    }
}
