/*
 * Shared driver for CSV loaders: OnCSVLoad parses the raw cell dictionary into tables, skips names
 * listed in CSVRuleConfig.IgnoreTables, and hands each remaining table to the OnCSVExportLoad
 * override that derived loaders supply.
 */
namespace Brimedor.CSV.CSVLoaders
{
    using System.Collections.Generic;

    public abstract class CSVGenericLoader : ICSVLoader
    {
        protected CSVGenericLoader()
        {
        }

        public CSVLoadEventArgs OnCSVLoad(SortedDictionary<int, SortedDictionary<int, string>> csvDict, string csvName)
        {
            // Get all tables
            var eventArgs = new CSVLoadEventArgs();
            var parser = new CSVObject(csvName, 0, 0);
            var resultTable = parser.Parse(csvDict);
            var tableEnumerator = resultTable.TableEnumerator();
            while (tableEnumerator.MoveNext())
            {
                if (!this.IsValidExportTable(tableEnumerator.Current.Value))
                {
                    continue;
                }

                var result = this.OnCSVExportLoad(tableEnumerator.Current.Value, csvName);
                // The first Failed table ends the load at once and its own result is returned,
                // dropping dependencies gathered from earlier tables.
                if (result.Result == CSVLoadEventArgs.LoadState.Failed)
                {
                    return result;
                }

                // Result ends as the last table's result; with no valid tables it stays at the
                // default, Failed.
                eventArgs.Result = result.Result;
                eventArgs.AddOtherDependenices(result);
            }

            return eventArgs;
        }

        protected virtual CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string csvName)
        {
            throw new System.NotImplementedException("Derived CSV Loaders must implement this method to handle the response and assign csv values");
        }

        protected virtual bool IsValidExportTable(ICSVTable table)
        {
            foreach (var ignoreTable in CSVRuleConfig.IgnoreTables)
            {
                // Names are trimmed and lowercased before comparison, so ignore entries must be
                // lowercase to match.
                if (table.Name.Trim().ToLower() == ignoreTable)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
