using System;
using System.Collections.Generic;

namespace Brimedor.CSV
{
  /// <summary>
  /// A table read from a rule spreadsheet: keys, each with a list of cell values, and named
  /// subtables. CSVTable implements it; the members are those its callers use through it.
  /// </summary>
  public interface ICSVTable
  {
    string Name { get; }

    ICSVTable Parent { get; }

    ICSVTable Table(string id);

    IEnumerator<KeyValuePair<string, ICSVTable>> TableEnumerator();

    string[] TableKeys();

    T Value<T>(string id, int index = 0);

    int ValueCount(string id);

    object ValuesAs(string id, Type type);

    List<Model> Values<Model>(string id, int indexOfArray = -1);

    bool Contains(string key);

    bool ContainsTable(string key);
  }
}
