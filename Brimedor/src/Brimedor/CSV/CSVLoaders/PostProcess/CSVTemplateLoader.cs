/*
 * Reads a template JSON and, for each top-level entry whose "_source" is a non-blank string,
 * resolves the named CSV files under the project's Assets/Rules/Spreadsheets/ folder. Every
 * resolved file is then queued for reload on CSVManager. Entries with no usable source are listed
 * in PureJSONEntries instead. Both lists are rebuilt on every Load.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.CSV.CSVLoaders.PostProcess
{
	/// <summary>
	/// Imports CSV rule files, using a JSON file as a source.
	/// </summary>
	public class CSVTemplateLoader : BaseCSVPostProcessLoader
	{
		public CSVTemplateLoader()
		{
		}

		public List<string> ReferencedFiles { get; private set; }

		public List<string> PureJSONEntries { get; private set; }

		public override void Load(UnityEditorPath path)
		{
			LoadInternal(path);
			ReloadReferenedFiles();
		}

		private void ReloadReferenedFiles()
		{
			CSVManager manager = CSVManager.Instance;
			for (int i = 0; i < ReferencedFiles.Count; i++)
			{
				manager.RaiseWatcherChanged(ReferencedFiles[i]);
			}
		}

		private void LoadInternal(UnityEditorPath path)
		{
			// The lists are recreated before the null check, so an unreadable template leaves both
			// empty and queues no reloads.
			ReferencedFiles = new List<string>();
			PureJSONEntries = new List<string>();
			JObject json = GetJson(path.AssetPath, escapeSpecialChars: false);
			if (json == null)
			{
				return;
			}
			string csvAssetDirectory = path.ApplicationPath + "/Assets/Rules/Spreadsheets/";
			foreach (var prop in json)
			{
				// each entry is what C# entry the template entry is importing into
				string entryName = prop.Key;
				var entryValue = prop.Value;

				var sourceToken = entryValue.SelectToken("_source");
				if (sourceToken == null)
				{
					PureJSONEntries.Add(entryName);
					continue;
				}
				string sourceFile = sourceToken.Value<string>();
				if (sourceFile == null)
				{
					PureJSONEntries.Add(entryName);
					continue;
				}
				sourceFile = sourceFile.Trim();
				if (string.IsNullOrEmpty(sourceFile))
				{
					PureJSONEntries.Add(entryName);
					continue;
				}

				// A comma in the source means several files. For example, "Units, Heroes ," splits
				// into three parts: "Units" and "Heroes" are looked up after trimming, and the
				// blank third part is logged and skipped.
				if (!sourceFile.Contains(","))
				{
					AddReferenceFileUnderDirectory(ReferencedFiles, sourceFile, csvAssetDirectory, "csv");
				}
				else
				{
					// handle multiple csv sources
					string[] sources = sourceFile.Split(',');
					string fileName = null;
					for (int i = 0; i < sources.Length; i++)
					{
						fileName = sources[i];
						fileName = fileName.Trim();
						if (string.IsNullOrEmpty(fileName))
						{
							Log.Error("CSV", "Could not reload values, 'one' of the sources was null for entry: " + entryName + " in: " + path.AssetPath);
							continue;
						}
						// A name that cannot be found is logged by the helper and simply left out
						// of ReferencedFiles.
						AddReferenceFileUnderDirectory(ReferencedFiles, fileName, csvAssetDirectory, "csv");
					}
				}
			}
		}
	}
}
