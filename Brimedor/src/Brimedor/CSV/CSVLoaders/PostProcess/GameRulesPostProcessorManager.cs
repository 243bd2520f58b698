using Brimedor.DataStructures;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.CSV.CSVLoaders.PostProcess
{
	/// <summary>
	/// Holds the post process loaders for each rule file type.
	/// </summary>
	public class GameRulesPostProcessorManager
	{
		private static GameRulesPostProcessorManager _instance;
		private Dictionary<string, BaseCSVPostProcessLoader> _cachedLoads;
		private Dictionary<RuleFileType, BaseCSVPostProcessLoader> _loaders;
		private List<string> _ignoreList;

		public GameRulesPostProcessorManager()
		{
		}

		public static GameRulesPostProcessorManager Instance
		{
			get
			{
				// Not locked, so first access must come from a single thread.
				if (_instance == null)
				{
					_instance = new GameRulesPostProcessorManager();
					_instance.Init();
				}
				return _instance;
			}
		}

		public Action<RuleFileType, UnityEditorPath> RuleFileChanged;

		public void RaiseRuleFileTypeChanged(RuleFileType type, UnityEditorPath asset)
		{
			if (RuleFileChanged != null)
			{
				RuleFileChanged(type, asset);
			}
		}

		private void Init()
		{
			_ignoreList = new List<string>();
			_loaders = new Dictionary<RuleFileType, BaseCSVPostProcessLoader>();
			// if asset is Rules/CSVs/* this loader loads that one .csv (it will ignore Rules/Templates_Partials files)
			_loaders.Add(RuleFileType.CSV, new CSVPostProcessLoader());
			// if asset is Rules/Templates/Partials/* this loader will merge the one .json info into the templates and import the ruledef into C# rules
			_loaders.Add(RuleFileType.PartialTemplate, new CSVPartialTemplateLoader());
			// if asset is Rules/Templates/* this loader imports the .json ruledef into C# rules
			_loaders.Add(RuleFileType.Template, new CSVTemplateLoader());

			_cachedLoads = new Dictionary<string, BaseCSVPostProcessLoader>();
			// The block is empty, so the rules' load state has no effect here.
			if (!Rules.IsLoaded)
			{
			}
		}

		public Dictionary<string, BaseCSVPostProcessLoader> CachedLoads
		{
			get
			{
				return _cachedLoads;
			}
		}

		public BaseCSVPostProcessLoader GetLoader(RuleFileType ruleFileType)
		{
			// Throws KeyNotFoundException for a type that Init does not register.
			return _loaders[ruleFileType];
		}

		/// <summary>
		/// Gets the ignore list - this is a list of assets for which the GameRules post process manager will ignore
		/// </summary>
		public List<string> IgnoreList
		{
			get
			{
				// Init rebuilds every dictionary, which also resets the loaders and cached loads.
				if (_ignoreList == null)
				{
					Init();
				}
				return _ignoreList;
			}
		}
	}
}
