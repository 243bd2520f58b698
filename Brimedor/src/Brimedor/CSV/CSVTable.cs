/*
 * Holds one named table of CSV data as parallel lists of column keys and per-column string cells,
 * plus named child tables, and converts cells on request into float, int, string, bool, enum or
 * child-table values. Every public lookup first passes its id through IsRoutingToChild. That
 * either splits a dotted path such as "stats.speed" into a child table and a final key, or finds
 * the descendant that owns an undotted key missing here, and then reissues the call on that table.
 * Missing keys and conversion failures are reported through Log.ErrorOnce under an id built from
 * the root, table and key names. In most such cases the caller gets a default value, an empty list
 * or the shared Null table instead of an exception; unsupported types and ValuesAs on non-enum
 * types throw.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace Brimedor.CSV
{
  public class CSVTable : ICSVTable
  {
    public static readonly string EXPORT_IDENTIFIER = "Export";
    public static readonly string NULL_IDENTIFIER = "NULL";
    /// <summary>
    /// Shared sentinel returned wherever a child table lookup misses. It is built while Null itself
    /// is still null, and that is the one time the Name setter accepts the reserved name.
    /// </summary>
    public static readonly ICSVTable Null = new CSVTable(NULL_IDENTIFIER, 0, 0);
    
    /// <summary>
    /// Bumped on every name assignment that passes the reserved-name check, and used to build
    /// unique TABLE_ names for unnamed tables.
    /// </summary>
    private static int _internalUIDCounter = 0;
      
    /// <summary>
    /// Column keys: index i here selects column i in _cellValues, so the two lists must stay in the
    /// same order and length.
    /// </summary>
    protected List<string> _cellKeys;
    /// <summary>
    /// Cells per column: _cellValues[col][row] is the raw string for key _cellKeys[col] at that row
    /// index.
    /// </summary>
    protected List<List<string>> _cellValues;
    /// <summary>
    /// Child tables by name, searched both by dotted paths and by the descendant key search.
    /// </summary>
    protected Dictionary<string, ICSVTable> _tables;
    
    private int _start;
    private int _end;
    private int _length;
    private string _name;
    private ICSVTable _parent;
    private ICSVTable _root;

    /// <summary>
    /// Default arguments give an unnamed table, which the Name setter turns into a generated TABLE_
    /// name.
    /// </summary>
    public CSVTable(string name = "", int start = 0, int end = 0)
    {
      _tables = new Dictionary<string, ICSVTable>();
      _cellKeys = new List<string>();
      _cellValues = new List<List<string>>();
      
      Name = name;
      Start = start;
      End = end;
    }
    
    /// <summary>
    /// Treats both a missing cell and the literal NULL marker as no value; GetCSVString uses this
    /// to return an empty string.
    /// </summary>
    public static bool IsNullEntry(string entry)
    {
      return string.IsNullOrEmpty(entry) || entry == NULL_IDENTIFIER;
    }
    
    #region IMPLEMENTATION
    /// <summary>
    /// The setter refuses the reserved name once Null exists, so in practice only the shared
    /// sentinel reports true.
    /// </summary>
    public bool IsNullTable
    {
      get { return Name == NULL_IDENTIFIER; }
    }

    public int Start
    {
      get { return _start; }
      protected set { _start = value; }
    }

    public int End
    {
      get { return _end; }
      protected set { _end = value; }
    }
    
    public int Length
    {
      get { return _length; }
      protected set { _length = value; }
    }

    public int TableCount
    {
      get { return _tables.Count; }
    }

    public ICSVTable Parent
    {
      get { return _parent; }
      protected set { _parent = value; }
    }

    /// <summary>
    /// The parent's name for error messages, empty on a top table.
    /// </summary>
    private string ParentName
    {
      get { return _parent != null ? _parent.Name : string.Empty; }
    }

    public ICSVTable Root
    {
      get
      { 
        // Computed once and cached in _root, so a Parent assigned after the first read does not
        // change the result.
        if (_root != null)
        {
          return _root;
        }
        
        var p = Parent;
        
        // A table without a parent is its own root.
        if (p == null)
        {
          _root = this;
          return _root;
        }
        
        if (p.Parent == null)
        {
          _root = p;
          return _root;
        }

        while (p.Parent.Parent != null)
        {
          p = p.Parent;
        }
        _root = p;
        return p;
      }
    }
    
    public string Name
    {
      get { return _name; }
      private set
      {
        // Null is still null while the static sentinel is being built, so only that construction
        // may take the reserved name; any later attempt is logged and leaves the name unchanged.
        if (Null != null && value == NULL_IDENTIFIER)
        {
          Log.Error("CSV", string.Format("Could not name table as '{0}'. This is reserved for the Null Table object.", NULL_IDENTIFIER));
          return;
        }
        
        // Counts every assignment that gets past the reserved-name check, named or not, so
        // generated suffixes are not consecutive among unnamed tables.
        _internalUIDCounter = _internalUIDCounter + 1;
        
        // A user name with the internal prefix is kept but logged, because it could equal a
        // generated name such as TABLE_3.
        if (value.StartsWith("TABLE_"))
        {
          Log.Error("CSV", "Table name contains an internal qualifier '" + "TABLE_" + "'. This may cause a naming collision: " + value);
          _name = value;
          return;
        }
        // An empty name is replaced by a generated unique one.
        if (string.IsNullOrEmpty(value))
        {
          _name = "TABLE_" + _internalUIDCounter;
          return;
        }
        _name = value;
      }
    }

    /// <summary>
    /// Resolves id to a child table. A dotted path routes through the intermediate tables and the
    /// final segment is looked up among the immediate children; a miss logs and yields Null.
    /// </summary>
    public ICSVTable Table(string id)
    {
      string statID;
      CSVTable parent;
      
      if (IsRoutingToChild(id, out parent, out statID))
      {
        // An undotted id that routing found as a value key in some descendant leaves statID equal
        // to id, so the lookup stops here with Null rather than reissuing the identical request.
        if (id == statID)
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(id), "Stack overflow with name: " + Name + " in table " + id + " as it is routing to child :" + statID);
          return CSVTable.Null;
        }
        
        return parent.Table(statID);
      }

      ICSVTable table;
      if (!TryGetSubtable(id, out table))
      {
        Log.ErrorOnce("CSV", GetCSVErrorId(id), "Subtable did not exist with name: '" + id + "' on table: '" + Name + "'. Returning NULL TABLE object. Subtables: " + string.Join(", ", TableKeys()));
        table = Null;   
      }
      
      return table;
    }
    
    public IEnumerator<KeyValuePair<string, ICSVTable>> TableEnumerator()
    {
      // Walks the live dictionary, so adding or removing children during enumeration invalidates
      // the enumerator.
      return (IEnumerator<KeyValuePair<string, ICSVTable>>)_tables.GetEnumerator();
    }
    
    public string[] Keys()
    {
      // Returns a copy, so callers cannot change the column list.
      return _cellKeys.ToArray();
    }
    
    public string[] TableKeys()
    {
      return new List<string>(_tables.Keys).ToArray();
    }
    
    /// <summary>
    /// Linear scan that converts each cell through Value and returns the first index whose
    /// converted value Equals value, or -1. Each step reruns routing and parsing, so cost grows
    /// with the column length.
    /// </summary>
    public int IndexOfValue<Model>(string id, Model value)
    {
      for (int i = 0, j = ValueCount(id); i < j; ++i)
      {
        if (value.Equals(Value<Model>(id, i)))
        {
          return i;
        }
      }
      
      return -1;
    }

    /// <summary>
    /// Routes first, then picks a converter by exact type. Parse failures inside the converters are
    /// logged and give default(T), but an unsupported T throws.
    /// </summary>
    public T Value<T>(string id, int index = 0)
    {
      string statID;
      CSVTable parent;
      
      if (IsRoutingToChild(id, out parent, out statID))
      {
        return parent.Value<T>(statID, index);
      }

      var type = typeof(T);

      if (type == typeof(float))
      {
        return (T) (object) GetCSVFloat(id, index);
      }
      if (type == typeof(int))
      {
        return (T) (object) GetCSVInteger(id, index);
      }
      if (type == typeof(string))
      {
        return (T) (object) GetCSVString(id, index);
      }
      if (type.IsEnum)
      {
        return GetCSVEnum<T>(id, index);
      }
      if (type == typeof(bool))
      {
        return (T) (object) GetCSVBool(id, index);
      }
      // For ICSVTable, id is treated as a child table name and index is ignored.
      if (type == typeof(ICSVTable))
      {
        return (T) Table(id);
      }

      throw new Exception("Model was not a supported type. Could not parse CSV");
    }

    /// <summary>
    /// Counts the rows of one column after routing; valid index arguments to Value run from 0 to
    /// this count minus one.
    /// </summary>
    public int ValueCount(string id)
    {
      string statID;
      CSVTable parent;

      if (IsRoutingToChild(id, out parent, out statID))
      {
        return parent.ValueCount(statID);
      }
      
      var keyToIndex = _cellKeys.IndexOf(id);
      // A missing key is logged, with an empty parent name on a parentless table, and returns 0.
      if (keyToIndex == -1 || _cellValues == null || _cellValues.Count <= keyToIndex || _cellValues[keyToIndex] == null)
      {
        Log.ErrorOnce("CSV", GetCSVErrorId(id), "Bad ID? CSV Key '" + id + "' does not exist in '" + ParentName + "." + Name + "'. This csv contains values of: " + string.Join(", ", Keys()) + ", Children are: " + string.Join(", ", TableKeys()));
        return 0;
      }
      
      return _cellValues[keyToIndex].Count;
    }
    
    /// <summary>
    /// Only enum types are combined: every string value of the column is OR-ed into one int, so
    /// values that parse to 1 and 4 give 5.
    /// </summary>
    public object ValuesAs(string id, Type type)
    {

      var strValues = Values<string>(id);

      // An empty or missing column returns 0 without checking the type.
      if (strValues.Count > 0)
      {
        string concatFailCastMessage;
        if (!type.IsEnum)
        {
          concatFailCastMessage = "Could not concatenate type of: '" + type + "'";
          Log.ErrorOnce("CSV", GetCSVErrorId(id), concatFailCastMessage);
          throw new NotSupportedException(concatFailCastMessage);
        }

        // -1 is the failure marker from TryParseEnumBitmask.
        var bitmask = TryParseEnumBitmask(type, strValues);
        if (bitmask != -1)
        {
          return bitmask;
        }
        
        concatFailCastMessage = "Model values could not be concatenated. Type was: " + type;

        Log.ErrorOnce("CSV", GetCSVErrorId(id), concatFailCastMessage);      
        throw new InvalidCastException(concatFailCastMessage);
      }
      
      return default(int);
    }

    /// <summary>
    /// indexOfArray -1 converts every row of the column into one list. Any other in-range index
    /// splits that single cell on commas, so a cell "1, 2,3" read as int yields [1, 2, 3].
    /// </summary>
    public List<Model> Values<Model>(string id, int indexOfArray = -1)
    {
      string statID;
      CSVTable parent;

      if (IsRoutingToChild(id, out parent, out statID))
      {
        return parent.Values<Model>(statID, indexOfArray);
      }
      
      var keyToIndex = _cellKeys.IndexOf(id);
      // Same guard as ValueCount; a miss returns a new empty list rather than null.
      if (keyToIndex == -1 || _cellValues == null || _cellValues.Count <= keyToIndex || _cellValues[keyToIndex] == null)
      {
        Log.ErrorOnce("CSV", GetCSVErrorId(id), "Key '" + id + "' does not exist on '" + ParentName + "." + Name + "." + id + "' Values in: " + string.Join(", ", Keys()) + ", Children are: " + string.Join(", ", TableKeys()));
        return new List<Model>();
      }

      List<Model> values = null;
      if (indexOfArray == -1)
      {
        values = GetArrayFromValues<Model>(id, keyToIndex);
      }
      else if (indexOfArray >= 0 && indexOfArray < _cellValues[keyToIndex].Count)
      {
        values = GetArrayFromCell<Model>(id, keyToIndex, indexOfArray);
      }
      else
      {
        var arrayIndexOutOfBounds = "Key '" + id + "' does not contain a value at array index: " + indexOfArray + ". Value count is: " + _cellValues[keyToIndex].Count;
        Log.ErrorOnce("CSV", GetCSVErrorId(id), arrayIndexOutOfBounds);
        return new List<Model>();
      }

      return values;
    }
    
    /// <summary>
    /// Builds one element per row via Value. A thrown conversion, mainly from an unsupported Model
    /// type, discards the whole list instead of returning a partial one.
    /// </summary>
    private List<Model> GetArrayFromValues<Model>(string id, int keyToIndex)
    {
      var values = new List<Model>();
      
      for (int i = 0, j = _cellValues[keyToIndex].Count; i < j; ++i)
      {
        try
        {
          values.Add(Value<Model>(id, i));
        }
        catch (Exception e)
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(id), "Failed to convert values to list with key: " + id + " at the entry: " + i + " ---- " + e.Message);
          return new List<Model>();
        }
      }

      return values;
    }
    
    private List<Model> GetArrayFromCell<Model>(string id, int keyToIndex, int indexOfArray)
    {
      var values = new List<Model>();
      
      try
      {
        // A cell without commas goes through Value, so the NULL, DEFAULT and integer-as-bool rules
        // apply. Split elements below are trimmed and parsed directly, without those rules.
        if (!_cellValues[keyToIndex][indexOfArray].Contains(","))
        {
          values.Add(Value<Model>(id, indexOfArray));
        }
        else
        {
          var valueCSVs = _cellValues[keyToIndex][indexOfArray].Split(',');
          for (int i = 0; i < valueCSVs.Length; ++i)
          {
            var type = typeof(Model);

            if (type == typeof(float))
            {
              // Invariant culture makes "1.5" parse the same on any locale; int and bool below use
              // default parsing.
              values.Add((Model) (object)float.Parse(valueCSVs[i].Trim(), System.Globalization.CultureInfo.InvariantCulture));
              continue;
            }
            if (type == typeof(int))
            {
              values.Add((Model) (object)int.Parse(valueCSVs[i].Trim()));
              continue;
            }
            if (type == typeof(string))
            {
              values.Add((Model) (object)valueCSVs[i].Trim());
              continue;
            }
            if (type.IsEnum)
            {
              // Enum names are parsed and stored through their int value; an unknown name throws
              // into the catch below.
              values.Add((Model) (object)(int)Enum.Parse(type, valueCSVs[i].Trim()));
              continue;
            }
            if (type == typeof(bool))
            {
              values.Add((Model) (object)bool.Parse(valueCSVs[i].Trim()));
              continue;
            }

            throw new Exception("Model was not a supported type. Could not parse CSV to type: " + type + ". Value was: " + valueCSVs[i].Trim() + "'");
          }
        }
      }
      catch (Exception e)
      {
        Log.ErrorOnce("CSV", GetCSVErrorId(id), "Failed to convert values in cell array to list with key: " + id + " at the entry: " + indexOfArray + " ---- " + e.Message + "\n\n" + e.StackTrace);
        // Any failed element empties the list, so callers never see a partial array.
        values.Clear();

        return values;
      }

      return values;
    }

    /// <summary>
    /// Clears descendants depth-first before dropping them, then empties this table's own keys and
    /// cells. Every child must be a CSVTable for the cast to succeed.
    /// </summary>
    protected virtual void Clear()
    {
      foreach (var key in _tables.Keys)
      {
        ((CSVTable)_tables[key]).Clear();
      }

      _tables.Clear();
      
      _cellKeys.Clear();
      _cellValues.Clear();
    }
    public bool Contains(string key)
    {
      return _cellKeys.Contains(key);
    }
    
    public bool ContainsTable(string key)
    {
      return _tables.ContainsKey(key);
    }
    
    /// <summary>
    /// On a miss, table is set to Null rather than null, so callers can use it without a null
    /// check.
    /// </summary>
    private bool TryGetSubtable(string id, out ICSVTable table)
    {
      if (!_tables.TryGetValue(id, out table))
      {
        table = Null;
        return false;
      }
      
      return true;
    }
    #endregion
    
    #region HELPERS
    /// <summary>
    /// Returns 0 when the list is empty or starts with an empty string. Otherwise it returns the OR
    /// of the parsed values on success, or -1 if any parse throws.
    /// </summary>
    private static int TryParseEnumBitmask(Type enumType, List<string> bitmaskValues)
    {
      var concatenatedEnum = default(int);

      if (bitmaskValues.Count > 0 && !string.IsNullOrEmpty(bitmaskValues[0]))
      {
        try
        {
          if (bitmaskValues.Count == 0)
          {
            return default(int);
          }
          
          foreach (var value in bitmaskValues)
          {
            concatenatedEnum |= CSVUtilities.TryParseEnum(enumType, value);
          }
        }
        catch (Exception e)
        {
          Log.Error("CSV", "Failed to parse EnumMask " + enumType + "': " + e.Message);
          return -1;
        }
      }

      return concatenatedEnum;
    }

    private float GetCSVFloat(string cellName, int cellIndex)
    {
      // Looks up the column first, then the row. A bad row index or bad text throws inside the try
      // and is logged as a format failure, returning 0.
      var cellCol = (_cellKeys.IndexOf(cellName));
      if (cellCol != -1 && cellIndex != -1)
      {
        try
        {
          if (_cellValues.Count == 0)
          {
            return default(float);
          }
          // CleanCSVFormat is applied to the cell before the invariant-culture parse.
          var cleanFloatStr = CSVUtilities.CleanCSVFormat(_cellValues[cellCol][cellIndex]);
          return float.Parse(cleanFloatStr, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse in csv table '" + Name + "' in '" + Root.Name + "': " + cellName + " string to float at [" + cellIndex + "," + cellCol + "] but failed - Unexpected Format for Float");
          return default(float);
        }
      }

      Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse csv table '" + Name + "' in '" + Root.Name + "': " + cellName + " string to float at row: " + cellIndex + ", but field column did not exist: " + string.Join(string.Empty, Keys()));
      return default(float);
    }

    private bool GetCSVBool(string cellName, int cellIndex)
    {
      var cellCol = (_cellKeys.IndexOf(cellName));
      if (cellCol != -1 && cellIndex != -1)
      {
        try
        {
          if (_cellValues.Count == 0)
          {
            return default(bool);
          }

          int boolToggle;
          // Integer text counts as a flag: "0" is false and any other integer, such as "2", is
          // true. Otherwise bool.Parse accepts "true" or "False" in any case.
          if (int.TryParse(_cellValues[cellCol][cellIndex], out boolToggle))
          {
            return Convert.ToBoolean(boolToggle);
          }
          
          return bool.Parse(_cellValues[cellCol][cellIndex]);
        }
        catch
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse in csv table '" + Name + "' in '" + Root.Name + "': cell value was '" + cellName + "' string to boolean at [" + cellIndex + "," + cellCol + "] but failed - Unexpected Format for Bool");
          return default(bool);
        }
      }

      Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse in csv table '" + Name + "' in '" + Root.Name + "': cell value was '" + cellName + "' string to bool at row: " + cellIndex + ", but field column did not exist: " + string.Join(string.Empty, Keys()));
      return default(bool);
    }
    
    private string GetCSVString(string cellName, int cellIndex)
    {
      var cellCol = (_cellKeys.IndexOf(cellName));
      if (cellCol != -1 && cellIndex != -1)
      {
        try
        {
          // NULL and empty cells read as an empty string, so callers cannot tell them apart from a
          // blank cell.
          if (_cellValues.Count > 0 && _cellValues[cellCol].Count > 0 && !IsNullEntry(_cellValues[cellCol][cellIndex]))
          {
            return _cellValues[cellCol][cellIndex];  
          }

          return string.Empty;
        }
        catch
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to copy but failed in csv table '" + Name + "' in '" + Root.Name + "': cell value was '" + cellName + "' string, Col: " + cellCol + ", Index: " + cellIndex + ", values: " + _cellValues.Count + ", cols: " + _cellValues[cellCol].Count);
          return string.Empty;
        }
      }

      Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to copy in csv table '" + Name + "' in '" + Root.Name + "': cell value was '" + cellName + "' string to string at row: " + cellIndex + ", but field column did not exist in '" + ParentName + "." + Name + "'. This csv contains values of: " + string.Join(", ", Keys()) + ", Children are: " + string.Join(", ", TableKeys()));
      
      return string.Empty;
    }
    
    private int GetCSVInteger(string cellName, int cellIndex)
    {
      var cellCol = (_cellKeys.IndexOf(cellName));
      if (cellCol != -1 && cellIndex != -1)
      {
        try
        {
          if (_cellValues.Count == 0 && _cellValues[cellCol].Count == 0)
          {
            return default(int);
          }

          // int.Parse rejects decimal text such as "1.0"; that lands in the catch and returns 0.
          return int.Parse(_cellValues[cellCol][cellIndex]);
        }
        catch
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse csv table '" + Name + "' in '" + Root.Name + "': cell value was '" + cellName + "' string to int at [" + cellIndex + "," + cellCol + "] but failed - Unexpected Format for Int32");
          return default(int);
        }
      }

      Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse in csv table '" + Name + "' in '" + Root.Name + "': cell value was '" + cellName + "' string to int at row: " + cellIndex + ", but field column did not exist in '" + ParentName + "." + Name + "'. This csv contains values of: " + string.Join(", ", Keys()) + ", Children are: " + string.Join(", ", TableKeys()));
      return default(int);
    }

    private T GetCSVEnum<T>(string cellName, int cellIndex)
    {
      var cellCol = (_cellKeys.IndexOf(cellName));
      if (cellCol != -1 && cellIndex != -1)
      {
        try
        {
          if (_cellValues.Count == 0 && _cellValues[cellCol].Count == 0)
          {
            return default(T);
          }

          var enumKey = _cellValues[cellCol][cellIndex].Trim();
          // NULL and DEFAULT map to default(T), the enum's zero value.
          if (enumKey == NULL_IDENTIFIER || enumKey == "DEFAULT")
          {
            return default(T);
          }
          
          // Enum.Parse is case-sensitive here and also accepts numeric text and comma-joined
          // names.
          return (T) Enum.Parse(typeof(T), enumKey);
        }
        catch (Exception e)
        {
          // The exception also goes to the Unity console, before the Log.ErrorOnce entry.
          UnityEngine.Debug.LogException(e);
          Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse in csv table '" + Name + "' in '" + Root.Name + "': cell name is '" + cellName + "' string to enum: " + typeof(T) + " at [" + cellIndex + "," + cellCol + "] but failed - Unexpected Format for Enum: '" + typeof(T) + "', Valid Values are : " + string.Join(string.Empty, Enum.GetNames(typeof(T))));
          return default(T);
        }
      }

      Log.ErrorOnce("CSV", GetCSVErrorId(cellName), "Tried to parse in csv table '" + Name + "' in '" + Root.Name + "': cell value was '" + cellName + "'" + cellName + " string to enum at row: " + cellIndex + ", but field column did not exist in '" + ParentName + "." + Name + "'. This csv contains values of: " + string.Join(", ", Keys()) + ", Children are: " + string.Join(", ", TableKeys()));
      return default(T);
    }

    /// <summary>
    /// Returns true, with immediateParent and statID set, when id should be answered by another
    /// table. statID starts as the untrimmed id and stays that way for undotted routing. For
    /// "a.b.c", tables a and then b are resolved through Table, giving immediateParent b and statID
    /// "c".
    /// </summary>
    private bool IsRoutingToChild(string id, out CSVTable immediateParent, out string statID)
    {
      immediateParent = null;
      statID = id;
      id = id.Trim();
      
      if (string.IsNullOrEmpty(id))
      {
        return false;
      }
      
      // An undotted id routes only when it is not a key here and some descendant owns it.
      if (!id.Contains("."))
      {
        if (IsFoundInChildren(id, ref immediateParent))
        {
          return true;
        }
        return false;
      }
      
      var tableHierarchy = id.Split('.');
      
      var size = tableHierarchy.Length;
      var lastKey = size - 1;
      
      var current = this;
      for (var i = 0; i < lastKey; ++i)
      {
        // Empty segments, as in "a..b" or ".b", stop routing, and the id is then looked up
        // locally.
        if (string.IsNullOrEmpty(tableHierarchy[i]))
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(id), "Invalid CSV Path with bad 'dot' seperator chars '.'");
          return false;
        }
        if (!ContainsTable(tableHierarchy[0]))
        {
          Log.ErrorOnce("CSV", GetCSVErrorId(id), "Route incorrect: table '" + tableHierarchy[i] + "' does not exist in route: '" + id + "' in " + Name);
          return false;
        }

        current = (CSVTable)current.Table(tableHierarchy[i]);
      }
      
      statID = tableHierarchy[lastKey];
      immediateParent = current;
      return true;
    }

    /// <summary>
    /// Local keys shadow descendants: if id is a key here, nothing is routed.
    /// </summary>
    private bool IsFoundInChildren(string id, ref CSVTable immediateParent)
    {
      var keyToIndex = _cellKeys.IndexOf(id);
      if (keyToIndex != -1)
      {
        return false;
      }
      
      // Children are searched in dictionary enumeration order, and the first match wins.
      foreach (var tableMapping in _tables.Keys)
      {
        if (FindParentOfValue(id, (CSVTable)_tables[tableMapping], ref immediateParent))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Depth-first search that stops at the first table, starting with parent itself, whose keys
    /// contain id.
    /// </summary>
    private bool FindParentOfValue(string id, CSVTable parent, ref CSVTable immediateParent)
    {
      var keyToIndex = parent._cellKeys.IndexOf(id);
      if (keyToIndex != -1)
      {
        immediateParent = parent;
        return true;
      }
      
      foreach (var tableMapping in parent._tables.Keys)
      {
        if (FindParentOfValue(id, (CSVTable)parent._tables[tableMapping], ref immediateParent))
        {
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Builds the Log.ErrorOnce key from the root name, table name and id. A table "Stats" whose
    /// parent is the top table "Units", asked for "hp", uses "Units.Stats[hp]".
    /// </summary>
    private string GetCSVErrorId(string id)
    {
      var errorId = new StringBuilder(Root.Name); 
        errorId.Append(".")
        .Append(Name)
        .Append("[")
        .Append(id)
        .Append("]");
      
      return errorId.ToString();
    }
    #endregion
  }
}
