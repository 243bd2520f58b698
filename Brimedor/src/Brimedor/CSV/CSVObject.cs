using System.Collections.Generic;
using System.Linq;

namespace Brimedor.CSV
{
  /// <summary>
  /// Builds the tables of a spreadsheet from the rows CSVManager.LoadCSV reads. A row whose column 0
  /// contains "Export" starts a table named by its column 1; the table runs to the next blank
  /// column-0 row or the next "Export" row (CSVUtilities.SplitVertical). In a table, column 0 of a
  /// row is a key and the cells after it are its values, blank cells at the end of the row dropped.
  /// A dotted key such as "Curves.Duration" puts the key "Duration" in the subtable "Curves".
  /// </summary>
  public class CSVObject : CSVTable
  {
    public CSVObject(string name, int start, int end) : base(name, start, end)
    {
    }

    /// <summary>
    /// Adds one subtable per "Export" table of the rows to this table and returns it. Rows without
    /// any "Export" row make one table with a generated name.
    /// </summary>
    public ICSVTable Parse(SortedDictionary<int, SortedDictionary<int, string>> rows)
    {
      foreach (var tableRows in CSVUtilities.SplitVertical(EXPORT_IDENTIFIER, rows))
      {
        var first = tableRows.First();
        var isExport = first.Value[0].ToUpperInvariant().Contains(EXPORT_IDENTIFIER.ToUpperInvariant());
        var name = isExport && first.Value.Count > 1 ? first.Value[1].Trim() : string.Empty;
        var table = new CSVObject(name, first.Key, first.Key) { Parent = this };
        _tables.Add(table.Name, table);

        foreach (var row in tableRows)
        {
          var key = row.Value[0].Trim();
          // the marker row names the table; a blank key is the row that ends it
          if ((isExport && row.Key == first.Key) || string.IsNullOrEmpty(key))
          {
            continue;
          }

          var values = new List<string>();
          var last = row.Value.Keys.LastOrDefault(i => !string.IsNullOrEmpty(row.Value[i]));
          for (var i = 1; i <= last; ++i)
          {
            values.Add(row.Value[i]);
          }
          table.AddRow(key.Split('.'), 0, row.Key, values);
        }
      }

      return this;
    }

    private void AddRow(string[] path, int depth, int row, List<string> values)
    {
      End = row;
      Length = Length + 1;
      if (depth == path.Length - 1)
      {
        _cellKeys.Add(path[depth]);
        _cellValues.Add(values);
        return;
      }

      ICSVTable table;
      if (!_tables.TryGetValue(path[depth], out table))
      {
        table = new CSVObject(path[depth], row, row) { Parent = this };
        _tables.Add(path[depth], table);
      }
      ((CSVObject)table).AddRow(path, depth + 1, row, values);
    }
  }
}
