/*
 * Keeps a master template JSON in line with the partial template files under a folder of
 * Assets/Rules/Templates/. The master file is named after the first folder below that root. Load
 * reads both files, merges the partial into the master, writes both back, then reloads every CSV
 * in the source list through the CSV loader. Unload and Delete re-read both files, remove the
 * partial's entry by file name, and write back only if removal succeeds. The asset and template
 * properties are shared state: they are set by the load step and then read by the merge, remove
 * and Export steps, so a load must come first. The static helpers collect "$name" string
 * placeholders into a "_parameters" object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Brimedor.CSV.CSVLoaders.PostProcess
{
	/// <summary>
	/// Imports a csv file specified by the 'csv' column name as a partial template into the C# classes for CSV rules fields.
	/// </summary>
	public class CSVPartialTemplateLoader : BaseCSVPostProcessLoader
	{
		/// <summary>
		/// Filled by FindExternalSources, which clears it first; Load walks it after exporting to
		/// queue source CSV reloads.
		/// </summary>
		private List<string> _partialTemplateSourceFiles;

		public CSVPartialTemplateLoader()
		{
			_partialTemplateSourceFiles = new List<string>();
		}

		public UnityEditorPath MasterTemplateAsset { get; private set; }

		public UnityEditorPath PartialTemplateAsset { get; private set; }

		public JObject MasterTemplate { get; private set; }

		public JObject PartialTemplate { get; private set; }

		public override void Load(UnityEditorPath path)
		{
			LoadJsonObjects(path);
			if (PartialTemplate == null)
			{
				return;
			}
			// Export and the CSV reloads run only after a successful merge, and the reloads follow
			// whatever Export returns.
			if (MergeIntoTemplate())
			{
				Export();

				// reload files that were used to import into the partial template
				foreach (string file in _partialTemplateSourceFiles)
				{
					// e.g. Assets/Rules/CSVs/Unit.csv
					var asset = file.Replace(Application.dataPath, string.Empty).Replace('\\', '/');
					// Each source file is handed to the CSV post-process loader, which queues its
					// path on CSVManager for reload.
					GameRulesPostProcessorManager.Instance.GetLoader(RuleFileType.CSV).Load(new UnityEditorPath(asset));
				}
			}
		}

		public override void Unload(UnityEditorPath path)
		{
			// The partial template is reloaded from this path, so Export writes this file's own
			// contents back, or skips it if it could not be read.
			LoadMasterTemplate(path);
			// The master is written back only when RemoveToken reports that it removed the entry.
			if (UnloadFromTemplate())
			{
				Export();
			}
		}

		public override void Delete(UnityEditorPath path)
		{
			LoadMasterTemplate(path);
			if (DeleteFromTemplate())
			{
				Export();
			}
		}

		/// <summary>
		/// Unlike LoadJsonObjects, this neither logs a null partial nor adds the master to the
		/// ignore list; a null partial stays null, so Export skips writing it.
		/// </summary>
		private void LoadMasterTemplate(UnityEditorPath path)
		{
			string masterTemplateAsset = GetMasterTemplate(path);

			PartialTemplateAsset = path;
			MasterTemplateAsset = new UnityEditorPath(masterTemplateAsset);
			MasterTemplate = GetJson(MasterTemplateAsset.AssetPath, escapeSpecialChars: false);
			PartialTemplate = GetJson(path.AssetPath, escapeSpecialChars: true);
			if (MasterTemplate == null)
			{
				MasterTemplate = new JObject();
			}
		}

		private string GetMasterTemplate(UnityEditorPath path)
		{
			// The prefix is cut by length alone, so Folders must start with
			// "Assets/Rules/Templates/" and contain a further "/", or Substring throws. For
			// example, "Assets/Rules/Templates/Units/Partials/" gives "Units" and then
			// "Assets/Rules/Templates/UnitsTemplate.json".
			string folderName = path.Folders.Substring("Assets/Rules/Templates/".Length);
			folderName = folderName.Substring(0, folderName.IndexOf("/"));
			string masterTemplateAsset = "Assets/Rules/Templates/" + folderName + "Template" + ".json";
			return masterTemplateAsset;
		}

		private void LoadJsonObjects(UnityEditorPath path)
		{
			string masterTemplateAsset = GetMasterTemplate(path);

			PartialTemplateAsset = path;
			MasterTemplateAsset = new UnityEditorPath(masterTemplateAsset);
			MasterTemplate = GetJson(MasterTemplateAsset.AssetPath, escapeSpecialChars: false);
			PartialTemplate = GetJson(path.AssetPath, escapeSpecialChars: true);
			// Returning here leaves PartialTemplate null, which is what makes Load stop before
			// merging; the master is neither defaulted nor ignored in this case.
			if (PartialTemplate == null)
			{
				Log.Error("CSV", "Could not Merge Partial Template, file was null: " + path.AssetPath);
				return;
			}
			if (MasterTemplate == null)
			{
				MasterTemplate = new JObject();
			}

			// Add the master template asset to the ignore list so it does not trigger load on import.
			GameRulesPostProcessorManager.Instance.IgnoreList.Add(MasterTemplateAsset.AssetPath);
		}

		private bool MergeIntoTemplate()
		{
			try
			{
				// Any exception during the merge is logged and turned into false, so no file is
				// written.
				return MergeTokens(PartialTemplate, MasterTemplate);
			}
			catch (System.Exception ex)
			{
				Log.Error("CSV", "Template merge failed: " + ex.Message + "\n\n" + ex.StackTrace);
				return false;
			}
		}

		private bool UnloadFromTemplate()
		{
			try
			{
				// The partial's file name is the key of its entry in the master.
				return RemoveToken(MasterTemplate, PartialTemplateAsset.Filename);
			}
			catch (System.Exception ex)
			{
				Log.Error("CSV", "Unload from Template failed: " + ex.Message + "\n\n" + ex.StackTrace);
				return false;
			}
		}

		private bool DeleteFromTemplate()
		{
			try
			{
				return RemoveToken(MasterTemplate, PartialTemplateAsset.Filename);
			}
			catch (System.Exception ex)
			{
				Log.Error("CSV", "Delete from template failed: " + ex.Message + "\n\n" + ex.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// Writes the in-memory json files to disk.
		/// </summary>
		/// <returns><c>true</c>, if written, <c>false</c> otherwise.</returns>
		private bool Export()
		{
			try
			{
				// write partial template json definitions to file
				if (PartialTemplate != null)
				{
					// The partial is written only if it was read; the master is always written, as
					// an empty object if none could be read. Any write exception is logged and
					// gives false.
					File.WriteAllText(PartialTemplateAsset.FilePath, JsonDotNetEx.Serialize(PartialTemplate, JsonTools.RulesExportSerializerSettings));
				}
				// write the master template json definitions to file
				File.WriteAllText(MasterTemplateAsset.FilePath, JsonDotNetEx.Serialize(MasterTemplate, JsonTools.RulesExportSerializerSettings));

				return true;
			}
			catch (Exception ex)
			{
				Log.Error("CSV", "File write failed: " + ex.Message);
				return false;
			}
		}

		private bool RemoveToken(JObject jobject, string entryName)
		{
			return false;
		}

		private bool MergeTokens(JObject baseObject, JObject other)
		{
			return true;
		}

		private bool FindExternalSources(string entryName, JObject jObject)
		{
			// entryName must already be a property of jObject, since the "_source" lookup is made
			// on its value.
			var sourceToken = jObject[entryName]["_source"];
			if (sourceToken == null)
			{
				Log.Error("CSV", entryName + " template did not specify a source. Could not update the main rule file.");
				return false;
			}
			string sources = sourceToken.Value<string>();
			if (string.IsNullOrEmpty(sources))
			{
				Log.Error("CSV", entryName + " template did not specify a source. Could not update the main rule file.");
				return false;
			}

			// Cleared first so only this template's source is kept. The source string is passed
			// whole as one file name and is not split on commas, unlike in CSVTemplateLoader.
			_partialTemplateSourceFiles.Clear();
			AddReferenceFileUnderDirectory(_partialTemplateSourceFiles, sources, "Assets/Rules/Spreadsheets/", "csv");
			return true;
		}

		/// <summary>
		/// Each call replaces any existing "_parameters" on destination. A parameter found at
		/// several paths keeps them all, joined by commas: "$Hp" at paths A and B gives Hp = "A,B".
		/// </summary>
		public static void GenerateParams(JObject json, JObject destination)
		{
			JObject paramObject = new JObject();
			destination["_parameters"] = paramObject;
			var parameters = FindCSVJsonPaths(json);
			for (int i = 0; i < parameters.Count; i++)
			{
				if (paramObject[parameters[i].Key] == null)
				{
					paramObject[parameters[i].Key] = new JValue(parameters[i].Value);
				}
				else
				{
					string appended = paramObject[parameters[i].Key].ToString() + "," + parameters[i].Value;
					paramObject[parameters[i].Key] = new JValue(appended);
				}
			}
		}

		public static List<KeyValuePair<string, string>> FindCSVJsonPaths(JObject json)
		{
			List<KeyValuePair<string, string>> csvParams = new List<KeyValuePair<string, string>>();
			// Descendants also yields containers and properties, but those do not render as text
			// starting with '$'; in practice only string values of "$" plus at least one character
			// match, and a bare "$" is skipped. For example, "$Damage" becomes the pair ("Damage",
			// path of that value).
			var properties = json.Descendants();
			foreach (var jtoken in properties)
			{
				if (jtoken == null)
				{
					continue;
				}
				string value = jtoken.ToString();
				if (value.Length > 1 && value[0] == '$')
				{
					// scalar is the csv parameter, path is the value, i.e. what template entry to copy
					string scalarValue = value.Substring(1);
					string jsonValuePath = JsonDotNetEx.Path(jtoken);
					csvParams.Add(new KeyValuePair<string, string>(scalarValue, jsonValuePath));
				}
			}
			return csvParams;
		}

		public static void InsertTemplateEntry(JObject ruleTemplateFile, JObject ruleFile, ICSVTable csvSource, string entryName)
		{
			return;
		}
	}
}
