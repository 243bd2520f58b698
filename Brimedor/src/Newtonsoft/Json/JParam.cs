/*
 * Describes one parameter route taken from a rule's _parameters block: its name, absolute and
 * relative JSON paths, parent path and target JSON file. The constructor asks
 * CSVUtilities.GetIndexer about the first bracket in the absolute path. A numbered index such as
 * "[2]" goes to ArrayIndexValue, while "[]" keeps the bracket position so GetEntryForIndex can
 * insert an index later. A name holding a bracketed word, such as "Flags[RegDataStyle]", is
 * resolved to a Type through GetIndexedString and GetTypeNameFromAll and stored in InternalType.
 */
using Brimedor.CSV;
using System;
using UnityEngine;

#region Brimedor's JSON namespace
namespace Newtonsoft.Json
{
    public class JParam
    {
        /// <summary>
        /// Holds the position of the '[' in the absolute path when no number follows it, such as
        /// "[]"; otherwise it is -1.
        /// </summary>
        private int _openingArrayBracketIndex;

        //.............................. properties
        public string Name { get; private set; }                // Name
        public string AbsolutePath { get; private set; }         // Value  -> "Creature.BODY_CONDITION"
        public string RelativePath { get; private set; }         // Value  -> ":Creature.BODY_CONDITION"
        public string ParentPath { get; private set; }           // Parent -> "Creature"
        public string File { get; private set; }                 // Value  -> who's KeyValuePair was it in.                          
        public Type InternalType { get; private set; }           // InternalType -> e.g. RegionA.RegDataStyle extracted from JParam value when CSVRuleConfig.BitMask

        public int ArrayIndexValue { get; private set; }

        public JParam(string name, string absolutePath, string relativePath, string parentPath, string jsonFilename)
        {
            Name = name;
            AbsolutePath = absolutePath;
            RelativePath = relativePath;
            ParentPath = parentPath;
            File = jsonFilename;

            _openingArrayBracketIndex = -1;
            ArrayIndexValue = CSVUtilities.GetIndexer(absolutePath, ref _openingArrayBracketIndex, false);
            if(ArrayIndexValue >= 0)
            {
                // Clearing the bracket position here makes ContainsMultipleEntries false for a
                // fixed index such as "[2]".
                _openingArrayBracketIndex = -1;
            }

            // Names with "[]" are skipped, and only a letter right after '[' triggers a type
            // lookup, so "Name[3]" is not treated as a type.
            if (Name.Contains("[") && !Name.Contains("[]"))
            {
                var idx = Name.IndexOf("[");
                if (Name.Length > idx + 1 && char.IsLetter(Name[idx + 1]) && !GetBitmaskValues(Name))
                {
                    Log.Error("CSV", "Failed to parse bitmask type inside of square brackets: " + Name);
                }
            }
        }

        private bool GetBitmaskValues(string value)
        {
            string type;
            if (!CSVUtilities.GetIndexedString(value, out type))
            {
                Log.Error("CSV", "Could not get bitmask value: " + value);
                return false;
            }

            var name = CSVUtilities.GetTypeNameFromAll(type);

            if (string.IsNullOrEmpty(name))
            {
                Log.Error("CSV", "Could not find type '" + type + "' in any assembly, including dlls from the root Plugins folder.");
                return false;
            }

            InternalType = Type.GetType(name);

            return true;
        }

        public bool ContainsMultipleEntries()
        {
            return _openingArrayBracketIndex != -1 ? true : false;
        }

        public bool ContainsInternalType()
        {
            return InternalType != null ? true : false;
        }

        /// <summary>
        /// Puts the index right after the stored '[', so "Units.List[].HP" with index 4 gives
        /// "Units.List[4].HP".
        /// </summary>
        public string GetEntryForIndex(int index)
        {
            if(!ContainsMultipleEntries())
            {
                return AbsolutePath;
            }

            var path = AbsolutePath;

            return path.Insert(_openingArrayBracketIndex + 1, index.ToString());
        }

        /// <summary>
        /// Keeps only the part of csvParamName after its last '.' and wraps it with the value into
        /// a one-property JSON object. Values whose first character is not a digit, "-5" included,
        /// are quoted as strings.
        /// </summary>
        private bool ToJsonWithCSVValue(out string json, ICSVTable csv, string csvParamName, string csvParamValue)
        {
            json = string.Empty;

            if (csvParamName.Contains("."))
            {
                var lastDotIdx = csvParamName.LastIndexOf(".");
                var afterDotIdx = lastDotIdx + 1;
                if (afterDotIdx >= csvParamName.Length)
                {
                    Log.Error("CSV", "Param Route cannot end with a '.' char: " + csvParamName);
                    return false;
                }

                csvParamName = csvParamName.Substring(afterDotIdx);
            }

            if (!Char.IsNumber(csvParamValue[0]))
            {
                // make it a string
                csvParamValue = "\"" + csvParamValue + "\"";
            }

            json = "{ \"" + csvParamName + " \": " + csvParamValue + " }";
            return true;
        }
    }
}
#endregion
