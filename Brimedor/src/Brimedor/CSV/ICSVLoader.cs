namespace Brimedor.CSV
{
    using System.Collections.Generic;
    using CSVLoaders;

    /// <summary>
    /// Takes the rows of one spreadsheet and writes its tables into the rules. CSVManager keeps one
    /// per SpreadsheetType; CSVGenericLoader implements it.
    /// </summary>
    public interface ICSVLoader
    {
        CSVLoadEventArgs OnCSVLoad(SortedDictionary<int, SortedDictionary<int, string>> csvDict, string csvName);
    }
}
