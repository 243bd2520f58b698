using Brimedor.CSV.CSVLoaders;
using Brimedor.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Brimedor.CSV
{
	/// <summary>
	/// Loads and Hot Reloads csv_json rules into the game.
	/// </summary>
	public class CSVManager
	{
		public const char Separator = ',';
		public const string CSVGitIgnoreFolder = "CSVs/";
		public const string ExclusionChars = "#";
		public const int CSVLoadMSIncrement = 0;
		public const int CSVMinAmountForLoadingBar = 3;
		private Dictionary<string, ICSVLoader> _loaders;
		private ICSVLoader _defaultLoaderWithParamAssignment;
		private Queue<string> _mainThreadFileSystemTasks;
		private bool _isInitialised;
		private readonly float _msToEditorUpdate;
		private float _framesUntilNextLoad;

		/// <summary>
		/// The static constructor creates the instance, so the null check in
		/// Instance never runs Init. Init is therefore called here.
		/// </summary>
		static CSVManager()
		{
			_instance = new CSVManager();
			_instance._mainThreadFileSystemTasks = new Queue<string>();
			_instance.Init();
		}

		public CSVManager()
		{

		}

		public event OnCSVLoaded CSVLoaded;

		public delegate void OnCSVLoaded(string type, CSVLoadEventArgs args);

		public event OnEveryCSVLoaded EveryCSVLoaded;

		public delegate void OnEveryCSVLoaded();

		public bool IsInitialised()
		{
			return Rules.IsLoaded && _isInitialised;
		}

		private static CSVManager _instance;
		/// <summary>
		/// Self initializes on first run
		/// </summary>
		public static CSVManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new CSVManager();
					_instance.Init();
				}
				return _instance;
			}
		}

		private string[] _spreadsheetNames = new string[0];

		private void Init()
		{
			// Init returns early only if both the rules are loaded and the flag is set, so a
			// second call before the rules load rebuilds everything.
			if (IsInitialised()) return;
			if (!Rules.IsLoaded)
			{
			}

			_loaders = new Dictionary<string, ICSVLoader>();
			_defaultLoaderWithParamAssignment = new CSVJsonRuleLoader();

			// default to the rule loader
			// register this list of loaders to the manager

			_spreadsheetNames = Enum.GetNames(typeof(SpreadsheetType));
			foreach (string ruleFile in _spreadsheetNames)
			{
				// Every spreadsheet name shares one default loader instance. The specific entries
				// below replace it.
				_loaders.Add(ruleFile, _defaultLoaderWithParamAssignment);
			}

			_loaders[SpreadsheetType.PowerCurveRules.ToString()] = new CSVPowerCurveLoader();
			_loaders[SpreadsheetType.CampaignRules.ToString()] = new CSVCampaignRuleLoader();
			_loaders[SpreadsheetType.UpgradeRules.ToString()] = new CSVUpgradeLoader();
			_loaders[SpreadsheetType.WarchiefRules.ToString()] = new CSVWarchiefRuleLoader();
			_loaders[SpreadsheetType.LootRules.ToString()] = new CSVLootRuleLoader();
			_loaders[SpreadsheetType.AchievementRules.ToString()] = new RuleBuilders.CSVAchievementRuleLoader();

			_isInitialised = true;
			// _msToEditorUpdate is readonly and never assigned, so this is always 0.
			_framesUntilNextLoad = _msToEditorUpdate;
		}

		private ICSVLoader GetLoaderOrDefault(string ruleFile)
		{
			ICSVLoader loader;
			if (_loaders.TryGetValue(ruleFile, out loader))
			{
				return loader;
			}
			return _defaultLoaderWithParamAssignment;
		}

		public void RaiseWatcherChanged(string fullPath)
		{
			// Contains is a linear scan, and a path already waiting is not queued twice.
			if (!_mainThreadFileSystemTasks.Contains(fullPath))
			{
				_mainThreadFileSystemTasks.Enqueue(fullPath);
			}
		}

		public ICSVTable GetCSV(SpreadsheetType spreadsheet)
		{
			return GetCSV(spreadsheet.ToString());
		}

		public ICSVTable GetCSV(string file)
		{
			SortedDictionary<int, SortedDictionary<int, string>> csvDict;
			if (!LoadCSV(file, out csvDict))
			{
				Log.Error("CSV", "Failed to load CSV for: " + file);
				return CSVTable.Null;
			}
			// the name may not always the be the ruleFile, this constructor is for top level csv
			CSVObject tmp = new CSVObject(file, 0, 0);
			return tmp.Parse(csvDict);
		}

		public bool LoadCSV(string file, out SortedDictionary<int, SortedDictionary<int, string>> csvDict)
		{
			csvDict = new SortedDictionary<int, SortedDictionary<int, string>>();
			return false;
		}

		private static byte[] GetBytes(string str)
		{
			// Copies the raw UTF-16 code units, two bytes per char, with no text encoding.
			byte[] bytes = new byte[str.Length * sizeof(char)];
			System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		public bool LoadCSV(SpreadsheetType type, out SortedDictionary<int, SortedDictionary<int, string>> csvDict)
		{
			return LoadCSV(type.ToString(), out csvDict);
		}

		public bool LoadCSV(TextAsset asset, out SortedDictionary<int, SortedDictionary<int, string>> csvDict)
		{
			// Column | Row | Value
			// 0, 		0, 	"type" is the first text target is at "[0][1]"
			csvDict = new SortedDictionary<int, SortedDictionary<int, string>>();
			return false;
		}

		public bool LoadCSV(byte[] bytes, SortedDictionary<int, SortedDictionary<int, string>> csvDict)
		{
			// Without the caller's dictionary there is nowhere to hand the sheet back.
			if (csvDict == null)
			{
				// Column | Row | Value
				// 0, 		0, 	"type" is the first text target is at "[0][1]"
				return false;
			}
			if (bytes == null)
			{
				return false;
			}
			// read the file content into ByteReader for processing
			ByteReader reader = new ByteReader(bytes);

			// read the values in the first row to determine the number of columns
			List<string> values = reader.ReadCSV(Separator);

			if (values == null || values.Count < 1)
			{
				return false;
			}

			// initialize the dictionary

			csvDict.Clear();
			int col = 0;
			while (values != null)
			{
				// Rows whose first cell starts with "#" are skipped without advancing col, so the
				// kept rows stay numbered densely.
				if (values[0].StartsWith(ExclusionChars))
				{
					// commented lines don't count
				}
				else
				{
					// AddCSV's Add throws for a repeated col, so csvDict must be cleared first.
					// That throw is caught, logged, and returns false.
					if (!AddCSV(values, col, csvDict))
					{
						return false;
					}
					col++;
				}
				values = reader.ReadCSV(Separator);
			}

			return true;
		}

		private bool AddCSV(List<string> values, int col, SortedDictionary<int, SortedDictionary<int, string>> csvDict, bool removeEmptyRows = true)
		{
			if (values.Count < 1)
			{
				return false;
			}

			try
			{
				csvDict.Add(col, new SortedDictionary<int, string>());
				bool isEmpty = true;
				// add values
				for (int i = 0; i < values.Count; i++)
				{
					csvDict[col].Add(i, values[i]);
					if (!string.IsNullOrEmpty(values[i]))
					{
						isEmpty = false;
					}
				}
				// A row whose cells are all empty is removed after being added. col still
				// advances, which leaves a gap in the keys.
				if (removeEmptyRows && isEmpty)
				{
					csvDict.Remove(col);
				}
			}
			catch (Exception e)
			{
				Log.Error("CSV", "Unable to form CSV dictionary.\n" + e.Message);
				return false;
			}

			return true;
		}
	}
}
