/*
 * Helpers that turn rule spreadsheets into inputs for JSON rule files and find those files on
 * disk. A spreadsheet is held as a sorted dictionary of rows, each a sorted dictionary of cell
 * strings keyed by column. Cell text passes through CleanCSVFormat, which rewrites percentages as
 * fractions. SplitVertical cuts a sheet holding several tables apart: it gets row ranges from
 * GetStartAndEndIndexesOfTable and copies each range with CopyCSV. Path builders join
 * Application.dataPath, fixed folder names and names stripped by RemoveRuleIgnorePrefixes, and
 * both file searches skip files whose folder part contains "disabled" in any letter case.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Brimedor.CSV
{
    public class CSVUtilities
    {
        public const char Separator = ',';

        public static bool IsCSVLoggingVerbose = false;

        /// <summary>
        /// Because of the Conditional attribute, calls to LogVerbose are dropped from builds that
        /// do not define UNITY_EDITOR, and so is the building of their interpolated message
        /// strings.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public static void LogVerbose(string message)
        {
            if (IsCSVLoggingVerbose)
            {
            }
        }

        /// <summary>
        /// Only text containing '%' is rewritten. Any other value, plain numbers such as "1.5"
        /// included, is handed back unchanged for the caller to parse.
        /// </summary>
        public static string CleanCSVFormat(string csvParamValue)
        {
            // Convert values like "20%" to something like "0.2" which go straight to translating "1" or "1.5313156" to floats / ints
            if (csvParamValue.Contains("%"))
            {
                // A value whose first character is not a digit, such as "-5%" or "abc%", comes
                // back unchanged from this call.
                csvParamValue = ConvertCSVSingleFormat(csvParamValue);
            }

            return csvParamValue;
        }

        /// <summary>
        /// Parses the text before the first '%' as an int, then as an invariant-culture float, and
        /// scales it by 0.01; text after the '%' is ignored. Example: "12.5%" fails the int parse,
        /// reads as 12.5 and is returned as "0.125".
        /// </summary>
        static string ConvertCSVSingleFormat(string csvParamValue)
        {
            int idx = csvParamValue.IndexOf("%");

            if (idx != -1 && Char.IsNumber(csvParamValue[0]))
            {
                string val = csvParamValue.Substring(0, idx);
                float resultFloat;
                int resultInt;
                var success = int.TryParse(val, out resultInt);
                if (!success)
                {
                    // InvariantCulture makes "1.5" read with '.' as the decimal point whatever the
                    // machine's locale.
                    if (!float.TryParse(val, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out resultFloat))
                    {
                        // A prefix that parses as neither number, such as "5x" in "5x%", becomes
                        // 0, so the cell turns into "0".
                        resultFloat = 0;
                    }
                }
                else
                {
                    resultFloat = resultInt;
                }
                resultFloat *= 0.01f; // convert it to a weight based value
                return resultFloat.ToString(System.Globalization.CultureInfo.InvariantCulture); // will be something like .2 for 20%
            }

            return csvParamValue;
        }

        /// <summary>
        /// True when the value contains any entry of the three CSVRuleConfig lists as a substring.
        /// Ignore-rule prefixes count here even when they are not at the start.
        /// </summary>
        public static bool ContainsSpecialChars(string value)
        {
            return ContainsAny(value, CSVRuleConfig.NonJsonSpecialChars) ||
                    ContainsAny(value, CSVRuleConfig.RoutingSpecialChars) ||
                    ContainsAny(value, CSVRuleConfig.IgnoreRulePrefixes);
        }

        /// <summary>
        /// This is an ordinal substring test that stops at the first hit. An empty list gives
        /// false, and an empty-string entry matches every value.
        /// </summary>
        public static bool ContainsAny(string value, params string[] chars)
        {
            for(int i = 0 ; i < chars.Length ; i++)
            {
                var c = chars[i];
                if(value.Contains(c))
                {
                    return true;
                }
            }

            return false;
        }

        // Splits a table horizontally
        public static List<SortedDictionary<int, SortedDictionary<int, string>>> SplitVertical(string tableSeperatorChars, SortedDictionary<int, SortedDictionary<int, string>> csvDict)
        {
            // Each start/end row pair becomes one table copied by CopyCSV, with rows inclusive and
            // the source row keys kept.
            var results = new List<SortedDictionary<int, SortedDictionary<int, string>>>();
            var idxs = GetStartAndEndIndexesOfTable(tableSeperatorChars, csvDict);
            if(idxs.Count == 0)
            {
                Log.Error("CSV", "No indexes found, attempting to parse the table as normal. Does this table contain the seperater chars: " + tableSeperatorChars);
                // With no separator rows the whole table is returned as one result.
                results.Add(csvDict);
                return results;
            }

            foreach (var idx in idxs)
            {
                // A null or empty copy aborts the whole split with a FormatException, so callers
                // never get a partial list.
                var copy = CopyCSV(csvDict, idx.Key, idx.Value);
                if (copy == null)
                    throw new FormatException($"Could not copy CSV - csv returned null. CSV is of length: {csvDict.Count} between indexes: {idx.Key} , {idx.Value}");

                if (copy.Count == 0)
                    throw new FormatException($"Could not copy CSV - csv returned empty. CSV is of length: {csvDict.Count} between indexes: {idx.Key} , {idx.Value}");

                results.Add(copy);
            }

            if (idxs.Count != results.Count)
            {
                throw new InvalidOperationException($"Tables were not split for each index pair. {idxs.Count} vs {results.Count}");
            }

            return results;
        }

        /// <summary>
        /// Returns a copy with the leading rows dropped up to the first row whose column 0 contains
        /// firstRowChars; that row and every row after it are kept. The match is case-sensitive,
        /// unlike GetStartAndEndIndexesOfTable. If no row matches, the result is empty.
        /// </summary>
        public static SortedDictionary<int, SortedDictionary<int, string>> RemoveUntilIndexOf(string firstRowChars, SortedDictionary<int, SortedDictionary<int, string>> csvDict)
        {
            // Rows are removed from the copy while the original is enumerated, because removing
            // from a dictionary that is being enumerated would throw.
            var newDict = CopyCSV(csvDict);

            int column = 0;
            foreach (int key in csvDict.Keys)
            {
                if(csvDict[key][column].Contains(firstRowChars))
                {
                    LogVerbose($" '{firstRowChars}' is the first content found.");
                    break;
                }
                newDict.Remove(key);
            }
            return newDict;
        }

        /// <summary>
        /// The extension check is a plain suffix test, so pass ".dll" rather than "dll" to require
        /// the dot. A missing folder gives an empty list, and the returned paths use '/' only.
        /// </summary>
        public static List<string> FindFilesInDirectories(string folderPath, string extension, SearchOption depth = SearchOption.AllDirectories)
        {
            List<string> files = new List<string>();
            if (!Directory.Exists(folderPath))
            {
                return files;
            }

            var all = Directory.GetFiles(folderPath, "*.*", depth);
            for (int i = 0; i < all.Length; ++i)
            {
                // Make sure this doens't have a disabled folder structure
                var last = all[i].LastIndexOf("/");
                var lastBackSlash = all[i].LastIndexOf(@"\");
                // closest is the position of the last separator of either kind, so only the folder
                // part is checked. For example, "Rules/OldDisabled/a.csv" is skipped, while a file
                // named "Disabled.csv" in an active folder is kept.
                var closest = last > lastBackSlash ? last : lastBackSlash;
                if (all[i].Substring(0, closest).ToLowerInvariant().Contains("Disabled".ToLowerInvariant()))
                {
                    continue;
                }

                if (all[i].EndsWith(extension))
                {
                    files.Add(all[i].Replace(@"\", "/"));
                }
            }
            return files;
        }

        /// <summary>
        /// Returns null when the folder is missing, an empty string when nothing matches, and
        /// otherwise the first match in Directory.GetFiles order. The match is a suffix test on
        /// name + "." + extension, so "Units" with "csv" also matches "TrollUnits.csv".
        /// </summary>
        public static string FindFileInDirectories(string name, string folderPath, string extension, SearchOption depth = SearchOption.AllDirectories)
        {
	        var result = string.Empty;
            var desiredFile = name + "." + extension;

            if (!Directory.Exists(folderPath))
            {
                return null;
            }
            var all = Directory.GetFiles(folderPath, "*.*", depth);
            for (int i = 0; i < all.Length; ++i)
            {
                // Make sure this doens't have a disabled folder structure
                var last = all[i].LastIndexOf("/");
                var lastBackSlash = all[i].LastIndexOf(@"\");
                var closest = last > lastBackSlash ? last : lastBackSlash;
                if (all[i].Substring(0, closest).ToLowerInvariant().Contains("Disabled".ToLowerInvariant()))
                {
                    continue;
                }

                if (all[i].EndsWith(desiredFile))
                {
					result = all[i].Replace(@"\", "/");
                    break;
                }
            }
            return result;
        }

        public static string GetRuleFolder()
        {
            // Cuts Application.dataPath before its last "Assets" to get the project root with a
            // trailing '/'. For example, "/Proj/Assets" becomes "/Proj/", and then the cache
            // folder is appended.
            var ruleJsonPath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("Assets"));
            return ruleJsonPath + "Brimedor/Cache/Rules/Json/";
        }

        public static string GetTemplateFolder()
        {
            var templatePath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("Assets"));
            return templatePath + "Assets/Rules/Templates/";
        }

        /// <summary>
        /// Returns 0 when parsing fails for any reason, so 0 means both failure and the enum's zero
        /// member. The name match is case-sensitive. The unboxing cast also fails, giving 0, for
        /// enums whose underlying type is not int.
        /// </summary>
        public static int TryParseEnum(Type enumType, string enumValue)
        {
            int value = 0;
            try
            {
                value = (int)Enum.Parse(enumType, enumValue);
            }
            catch
            {
            }
            return value;
        }

        public static string FileNameToEnumString(string filename)
        {
            SpreadsheetType type;
            if(CSVFileNameToRuleFileType(filename, out type))
                return type.ToString();

            return string.Empty;
        }

        /// <summary>
        /// Reads the text before the first '_' as an exact SpreadsheetType name, so
        /// "TrollUnitRules_Main" gives TrollUnitRules. Enum.Parse also accepts numeric text such as
        /// "3". When this returns false, type holds PowerCurveRules.
        /// </summary>
        public static bool CSVFileNameToRuleFileType(string filename, out SpreadsheetType type)
        {
            type = SpreadsheetType.PowerCurveRules;
            if(!filename.Contains("_"))
            {
                Log.Error("CSV", "Filename does not contain the seperator '_', with a rule prefix");
                return false;
            }
            var split = filename.Split('_');
            try
            {
                type = (SpreadsheetType)Enum.Parse(typeof(SpreadsheetType), split[0]);
            }
            catch
            {
                Log.Error("CSV", "Not a valid rulefile: " + split[0]);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null or empty name is only logged and the path is still built, so an empty name yields
        /// "Assets/Rules/Templates/Template.json".
        /// </summary>
        public static string GetJSONRuleTemplateAssetPath(string name, bool removePrefix = false)
        {
            if (string.IsNullOrEmpty(name))
            {
                Log.Error("CSV", "Name of the rule template file was null.");
            }

            // To allow for the RULE_SpreadsheetName to map to SpreadsheetName.json
            if(removePrefix)
            {
                name = RemoveRuleIgnorePrefixes(name);
            }

            var builder = new StringBuilder();
            builder.Append("Assets/Rules/Templates/");
            builder.Append(name);
            builder.Append("Template");
            builder.Append(".json");

            return builder.ToString();
        }

        /// <summary>
        /// Gives only a fragment starting "/../Brimedor/Cache/Rules/Json/" with no root in front.
        /// GetJSONRuleFilePath builds the same string after Application.dataPath.
        /// </summary>
        public static string GetJSONRuleAssetPath(string name, bool removePrefix = false)
        {
            if (string.IsNullOrEmpty(name))
            {
                Log.Error("CSV", "Name of the rule file was null.");
            }

            // To allow for the RULE_SpreadsheetName to map to SpreadsheetName.json
            if (removePrefix)
            {
                name = RemoveRuleIgnorePrefixes(name);
            }
			
			var builder = new StringBuilder();
            builder.Append("/../Brimedor/Cache/Rules/Json/");
            builder.Append(name);
            builder.Append(".json");
				
            return builder.ToString();
        }

        public static string GetJSONRuleTemplateFilePath(string name, bool removePrefix = false)
        {
            if (string.IsNullOrEmpty(name))
            {
                Log.Error("CSV", "Name of the rule template file was null.");
            }

            // To allow for the RULE_SpreadsheetName to map to SpreadsheetName.json
            if (removePrefix)
            {
                name = RemoveRuleIgnorePrefixes(name);
            }

            var builder = new StringBuilder();
            builder.Append(Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("Assets")));
            builder.Append("Assets/Rules/Templates/");
            builder.Append(name);
            builder.Append("Template");
            builder.Append(".json");

            return builder.ToString();
        }

        /// <summary>
        /// The "/.." step climbs out of Assets: "/Proj/Assets" with "Units" gives
        /// "/Proj/Assets/../Brimedor/Cache/Rules/Json/Units.json", which is inside the folder
        /// GetRuleFolder returns.
        /// </summary>
        public static string GetJSONRuleFilePath(string name, bool removePrefix = false)
        {
            if (string.IsNullOrEmpty(name))
            {
                Log.Error("CSV", "Name of the rule file was null.");
            }

            // To allow for the RULE_SpreadsheetName to map to SpreadsheetName.json
            if (removePrefix)
            {
                name = RemoveRuleIgnorePrefixes(name);
            }
			
			var builder = new StringBuilder();
            builder.Append(Application.dataPath);
            builder.Append("/../Brimedor/Cache/Rules/Json/");
            builder.Append(name);
            builder.Append(".json");
				
            return builder.ToString();
        }

        /// <summary>
        /// Only the first prefix, in list order, that the name starts with is used, and Replace
        /// removes every occurrence of it. With prefix "RULE_", "RULE_A_RULE_B" becomes "A_B".
        /// </summary>
        public static string RemoveRuleIgnorePrefixes(string name)
        {
            foreach (var prefix in CSVRuleConfig.IgnoreRulePrefixes)
            {
                if (name.StartsWith(prefix))
                {
                    return name.Replace(prefix, string.Empty);
                }
            }

            return name;
        }

        // Used for checking if the JSON of a cell contains special chars.
        public bool ContainsNonJsonCharacters(string json)
        {
            foreach(var specialChar in CSVRuleConfig.NonJsonSpecialChars)
            {
                if(json.Contains(specialChar))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The path starts at "Assets/" or at the full dataPath. Troll and Viking unit rules share
        /// Resources/Rules/UnitRules.json. templateVersion changes only the Troll case, to
        /// Rules/UnitRulesTemplate.json. Every other type maps to Resources/Rules/{type}.json.
        /// </summary>
        public static string GetJSONFilepath(SpreadsheetType type, bool withApplicationPath = false, bool templateVersion = false)
        {
            var jsonFilepath = string.Empty;

            // with app path isn't Assets, its the full path of where the game exists on the users PC
            if (!withApplicationPath)
            {
                jsonFilepath = "Assets/";
            }
            else
            {
                jsonFilepath = Application.dataPath + "/";
            }

            if (templateVersion &&
                (type == SpreadsheetType.TrollUnitRules))
            {
                return jsonFilepath + "Rules/UnitRulesTemplate.json";
            }
            else if (type == SpreadsheetType.TrollUnitRules ||
                     type == SpreadsheetType.VikingUnitRules)
            {
                return jsonFilepath + "Resources/Rules/UnitRules.json";
            }
            return jsonFilepath + "Resources/Rules/" + type.ToString() + ".json";
        }

        /// <summary>
        /// Debug dump that writes one line per row as "[rowKey] cell cell.", between start and end
        /// marker lines.
        /// </summary>
        public static string CSVDictToString(SortedDictionary<int, SortedDictionary<int, string>> csvDict)
        {
            var result = new StringBuilder();
            result.AppendLine(".........[Start]...........");
            foreach (var pair in csvDict)
            {
                result.Append("[" + pair.Key + "]");
                foreach (var innerPair in pair.Value)
                {
                    result.Append(" " + innerPair.Value);
                }
                result.AppendLine(".");
            }
            result.AppendLine(".........[EoT]...........");
            return result.ToString();
        }

        /// <summary>
        /// Splits "file:path" at the first ':', and idx &gt; 1 requires at least one character
        /// before it. "Units:Creature.HP" sets file to "Units" and path to "Creature.HP".
        /// ":Creature.HP", or text without a ':', returns false and leaves both refs unchanged.
        /// </summary>
        public bool GetRouteStrings(string str, ref string file , ref string path)
        {
            var idx = str.IndexOf(":") + 1;
            if (idx > 1)
            {
                file = str.Substring(0, idx-1);
                path = str.Substring(idx);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets indexOf to the first '[' (or -1) and returns the integer between it and the first
        /// ']'. "A.B[3]" sets indexOf to 3 and returns 3. "[]", a missing ']' or non-numeric text
        /// all return -1 but keep indexOf at the '[', which JParam uses to tell "[]" from "[n]".
        /// </summary>
        public static int GetIndexer(string str, ref int indexOf, bool errorWithoutIndex = true)
        {
            indexOf = str.IndexOf("[");

            if (indexOf == -1)
            {
                return -1;
            }

            var closingIdx = str.IndexOf("]");

            if (closingIdx == -1)
            {
                Log.Error("CSV", "Invalid indexer - no closing bracket ']'");
                return closingIdx;
            }

            if (closingIdx == (indexOf + 1))
            {
                if(errorWithoutIndex)
                    Log.Error("CSV", "Invalid indexer - no indexer inside of square brackets '[]'");

                return -1;
            }

            var val = str.Substring(indexOf + 1, (closingIdx - indexOf - 1));
            int result;
            if (Int32.TryParse(val, out result))
            {
                return result;
            }

            return -1;
        }

        /// <summary>
        /// Returns the text between the first '[' and the first ']', so "Flags[RegDataStyle]" gives
        /// "RegDataStyle". With no '[' the start is 0, so "abc]" gives "abc". Empty brackets, or a
        /// ']' before any text, give false and an empty string.
        /// </summary>
        public static bool GetIndexedString(string value, out string unindexedValue)
        {
            var startSquareIdx = value.IndexOf("[") + 1;
            var endSquareIdx = value.IndexOf("]");
            if (endSquareIdx == -1)
            {
                unindexedValue = string.Empty;
                return false;
            }

            endSquareIdx -= startSquareIdx;
            if (endSquareIdx <= 0)
            {
                unindexedValue = string.Empty;
                return false;
            }

            unindexedValue = value.Substring(startSquareIdx, endSquareIdx);
            return true;
        }

        // very error prone due to other asmdefs that have same typename, but different namespaces
        // this does no error checking at all since its just meant to be used to work around l33t hax
        // for creating pretty bitmask fields
        public static string GetTypeNameFromAll(string typeName)
        {
            // Returns the assembly-qualified name of the first type whose simple name ends with
            // typeName. Loaded assemblies are searched first, then every .dll under
            // Assets/Plugins, loaded with Assembly.LoadFile. Because it is a suffix test, "Style"
            // also matches "RegDataStyle". An empty string means nothing matched.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach(var type in assembly.GetTypes())
                {
                    if (type.Name.EndsWith(typeName))
                    {
                        return type.AssemblyQualifiedName;
                    }
                }
            }

            var root = Application.dataPath + "/Plugins";
            var dlls = FindFilesInDirectories(root, ".dll");
            foreach (var dll in dlls)
            {
                var asm = System.Reflection.Assembly.LoadFile(dll);
                if (asm == null)
                    continue;

                foreach (var type in asm.GetExportedTypes())
                {
                    if (type.Name.EndsWith(typeName))
                    {
                        return type.AssemblyQualifiedName;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// A table starts at a row whose column 0 contains firstRowChars, ignoring case. It ends at
        /// the row before the next start row, at the first row with an empty column 0 (that row
        /// included), or at the last row. Rows 0 "TABLE a", 1 "x", 2 "", 3 "Table b", 4 "y" give
        /// {0:2, 3:4}.
        /// </summary>
        public static Dictionary<int, int> GetStartAndEndIndexesOfTable(string firstRowChars, SortedDictionary<int, SortedDictionary<int, string>> csvDict)
        {
            firstRowChars = firstRowChars.ToUpperInvariant();
            // key: start index, value: end index
            Dictionary<int, int> indexes = new Dictionary<int, int>();
            // table end and start
            var start = -1;
            var end   = -1;

            int oldKey = -1;

            if (csvDict.Count == 0)
            {
                throw new InvalidOperationException("csvDict parameter was empty. This cannot be.");
            }

            // this loop accounts for some special cases, check this method's tests for the use cases
            foreach (var key in csvDict.Keys)
            {
                if (csvDict[key][0].ToUpperInvariant().Contains(firstRowChars))
                {
                    if(start != -1)
                    {
                        end = oldKey;
                        indexes.Add(start, end);

                        start = -1;
                        end   = -1;
                    }

                    start = key;
                }
                else if(string.IsNullOrEmpty(csvDict[key][0]))
                {
                    // Empty rows outside any table are skipped.
                    if (start == -1)
                        continue;

                    end = key;
                    indexes.Add(start, end);

                    start = -1;
                    end = -1;
                }

                oldKey = key;
            }

            // A table still open at the end runs through the last row.
            if(start != -1 && end == -1)
            {
                indexes.Add(start, oldKey);
            }

            return indexes;
        }

        /// <summary>
        /// Names containing '/', '\' or '.' are rejected with an empty string. Otherwise
        /// Assets/Rules/Spreadsheets and its subfolders are searched for {name}.csv.
        /// </summary>
        public static string FindCSV(string csvFileName)
        {
            var filename = string.Empty;
            if (csvFileName.Contains("/") || 
                csvFileName.Contains(@"\") ||
                csvFileName.Contains("."))
            {
                Log.Error("CSV", "Filename was invalid: '" + csvFileName + "' Invalid chars include: '/ \\ .'");
                return filename;
            }

            var absPath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("Assets"))
                + "Assets/Rules/Spreadsheets/";

            filename = CSVUtilities.FindFileInDirectories(csvFileName, absPath, "csv");
            return filename;
        }

        /// <summary>
        /// Every row gets new dictionaries while the row keys are kept. Columns are read as keys 0
        /// to Count-1, so each row's columns must be keyed from 0 without gaps, or this throws
        /// KeyNotFoundException.
        /// </summary>
        public static SortedDictionary<int, SortedDictionary<int, string>> CopyCSV(SortedDictionary<int, SortedDictionary<int, string>> csvDict)
        {
            var newDict = new SortedDictionary<int, SortedDictionary<int, string>>();
            foreach (var key in csvDict.Keys)
            {
                newDict.Add(key, new SortedDictionary<int, string>());
                for (int i = 0; i < csvDict[key].Count; ++i)
                {
                    newDict[key].Add(i, csvDict[key][i]);
                }
            }

            return newDict;
        }

        /// <summary>
        /// Copies rows startIndex to endIndex by key, both inclusive. A start of 0 or less means
        /// from the first row, and an end of 0 or less means through the last row. The pair (3, 4)
        /// copies rows 3 and 4.
        /// </summary>
        public static SortedDictionary<int, SortedDictionary<int, string>> CopyCSV(SortedDictionary<int, SortedDictionary<int, string>> csvDict, int startIndex, int endIndex)
        {
            if (startIndex < 0)
                startIndex = 0;
            if (endIndex < 0)
                endIndex = 0;

            var newDict = new SortedDictionary<int, SortedDictionary<int, string>>();
            foreach (var key in csvDict.Keys)
            {
                if(startIndex != 0 && key < startIndex)
                {
                    continue;
                }

                newDict.Add(key, new SortedDictionary<int, string>());
                for (int i = 0; i < csvDict[key].Count; ++i)
                {
                    newDict[key].Add(i, csvDict[key][i]);
                }

                // Copying stops only on an exact key match, so an end key that is absent from the
                // sheet copies through the last row.
                if (endIndex != 0 && endIndex == key)
                    break;
            }

            return newDict;
        }
    }
}
