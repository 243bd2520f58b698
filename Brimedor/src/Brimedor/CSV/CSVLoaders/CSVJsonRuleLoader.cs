/*
 * Loader whose export hook reports every table as Failed, with the CSV name as its dependency, so
 * the base loop stops at the first valid table.
 */
namespace Brimedor.CSV.CSVLoaders
{
    public class CSVJsonRuleLoader : CSVGenericLoader
    {
        protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name)
        {
            return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);
        }

        private enum InsertionResult
        {
            Failed,
            Inserted,
            NoEntry
        }
    }
}
