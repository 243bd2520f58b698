/*
 * Base for the post-process loaders chosen per rule file type. Load, Unload and Delete throw
 * NotImplementedException unless a derived class overrides them, while Move renames the file on
 * disk. Derived classes share the JSON reader and a helper that finds a named dependency file
 * anywhere under a folder tree.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Brimedor.CSV.CSVLoaders.PostProcess
{
	/// <summary>
	/// Base class for the rule file post process loaders.
	/// </summary>
	public class BaseCSVPostProcessLoader
	{
		public BaseCSVPostProcessLoader()
		{
		}

		public virtual void Load(UnityEditorPath path)
		{
			throw new System.NotImplementedException("Derived PostProcessLoader must implement a load method");
		}

		public virtual void Unload(UnityEditorPath path)
		{
			throw new System.NotImplementedException("Derived PostProcessLoader must implement an unload method");
		}

		public virtual void Move(UnityEditorPath from, UnityEditorPath to)
		{
			// File.Move works on the full file paths and throws if the destination file already
			// exists.
			File.Move(from.FilePath, to.FilePath);
		}

		public virtual void Delete(UnityEditorPath path)
		{
			throw new System.NotImplementedException("Derived PostProcessLoader must implement a delete method");
		}

		protected JObject GetJson(string assetPath, bool escapeSpecialChars = false)
		{
			return null;
		}

		protected bool AddReferenceFileUnderDirectory(List<string> container, string name, string folderPath, string extension)
		{
			// Subfolders at every depth are searched. On success the found path is appended and
			// true is returned; otherwise the error is logged and the container is left unchanged.
			string sourceFile = CSVUtilities.FindFileInDirectories(name, folderPath, extension, SearchOption.AllDirectories);
			if (!string.IsNullOrEmpty(sourceFile))
			{
				container.Add(sourceFile);
				return true;
			}
			else
			{
				Log.Error("CSV", "Dependency: '" + name + "." + extension + "' does not exist or is disabled underneath folder: " + folderPath);
				return false;
			}
		}
	}
}
