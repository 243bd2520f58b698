// Stands in for Polyglot's Localization, Language, LanguageDirection and ILocalize, and does the
// real work: the table is Resources/Localization.csv (README: "The localisation table"). Its first
// row is "Key" and then one column per language, named as in Language; each further row is a key
// and its text in each language. Get gives the selected language's text, else the fallback
// (first) language's, else the key itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Polyglot
{
    /// <summary>
    /// The settings store a language as its number, which is also its index among the table's
    /// columns: so the table's columns follow this order from English on, with none left out.
    /// </summary>
    public enum Language
    {
        English,
        German,
        French,
        Spanish,
        Italian,
        Portuguese,
        Russian,
        Polish,
        Turkish,
        Dutch,
        Japanese,
        Korean,
        Chinese,
        Arabic
    }

    public enum LanguageDirection
    {
        LeftToRight,
        RightToLeft
    }

    /// <summary>
    /// Told when the language changes, and once when added.
    /// </summary>
    public interface ILocalize
    {
        void OnLocalize();
    }

    public class Localization
    {
        const string TablePath = "Localization";
        const string LanguageNameKey = "MENU_LANGUAGE_THIS";

        static Localization instance;

        readonly List<Language> languages = new List<Language>();
        readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>();
        readonly List<ILocalize> listeners = new List<ILocalize>();
        Language selectedLanguage;

        Localization(string csv)
        {
            List<List<string>> rows = ReadCsv(csv);
            if (rows.Count > 0)
            {
                foreach (string name in rows[0].Skip(1))
                {
                    languages.Add((Language)Enum.Parse(typeof(Language), name.Trim(), true));
                }
            }
            foreach (List<string> row in rows.Skip(1).Where(row => row.Count > 0 && row[0].Length > 0))
            {
                table[row[0]] = row.Skip(1).ToArray();
            }
            selectedLanguage = FallbackLanguage;
        }

        /// <summary>
        /// Reads the table on first use. Without one every key is its own text.
        /// </summary>
        public static Localization Instance
        {
            get
            {
                if (instance == null)
                {
                    var asset = Resources.Load<TextAsset>(TablePath);
                    if (asset == null)
                    {
                        Debug.LogWarning("Localization: no Resources/" + TablePath + ".csv; every key stands for its text.");
                    }
                    instance = new Localization(asset != null ? asset.text : string.Empty);
                }
                return instance;
            }
        }

        public Language FallbackLanguage
        {
            get { return languages.Count > 0 ? languages[0] : Language.English; }
        }

        public Language SelectedLanguage
        {
            get { return selectedLanguage; }
            set
            {
                selectedLanguage = value;
                foreach (ILocalize listener in listeners.ToList())
                {
                    listener.OnLocalize();
                }
            }
        }

        /// <summary>
        /// Each table language by its own name for itself (its MENU_LANGUAGE_THIS text), in column
        /// order.
        /// </summary>
        public List<string> LocalizedLanguageNames
        {
            get
            {
                string[] names;
                table.TryGetValue(LanguageNameKey, out names);
                return languages.Select((language, column) =>
                    names != null && column < names.Length && names[column].Length > 0 ? names[column] : language.ToString()).ToList();
            }
        }

        /// <summary>
        /// Selects the table's language in that column (counted from 0 after the key).
        /// </summary>
        public void SelectLanguage(int index)
        {
            SelectedLanguage = languages[index];
        }

        public void AddOnLocalizeEvent(ILocalize localize)
        {
            if (!listeners.Contains(localize))
            {
                listeners.Add(localize);
            }
            localize.OnLocalize();
        }

        public void RemoveOnLocalizeEvent(ILocalize localize)
        {
            listeners.Remove(localize);
        }

        public static bool KeyExist(string key)
        {
            return key != null && Instance.table.ContainsKey(key);
        }

        public static string Get(string key)
        {
            Localization localization = Instance;
            string[] texts;
            if (key == null || !localization.table.TryGetValue(key, out texts))
            {
                return key;
            }
            string text = localization.TextIn(texts, localization.selectedLanguage);
            if (string.IsNullOrEmpty(text))
            {
                text = localization.TextIn(texts, localization.FallbackLanguage);
            }
            return string.IsNullOrEmpty(text) ? key : text;
        }

        public static string GetFormat(string key, params object[] arguments)
        {
            return string.Format(Get(key), arguments);
        }

        string TextIn(string[] texts, Language language)
        {
            int column = languages.IndexOf(language);
            return column >= 0 && column < texts.Length ? texts[column] : null;
        }

        /// <summary>
        /// Comma-separated; a field in double quotes may hold commas, line breaks and doubled
        /// quotes.
        /// </summary>
        static List<List<string>> ReadCsv(string csv)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (i + 1 < csv.Length && csv[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else if (c != '\r')
                {
                    field.Append(c);
                }
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
