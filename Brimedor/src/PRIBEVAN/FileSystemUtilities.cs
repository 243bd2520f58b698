/*
 * Path helpers for Unity project tooling. They turn absolute file paths into Assets-relative ones
 * and search folders for files by suffix, skipping any file whose folder path contains an ignored
 * name. The three search methods list every file with Directory.GetFiles, filter each path with
 * the ignore check and a suffix test, and return paths with backslashes turned into forward
 * slashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PRIBEVAN
{
    public static class FileSystemUtilities
    {
        /// <summary>
        /// Matched case-insensitively as substrings of the folder part, so a folder named IgnoreMe
        /// or MyTestScenes is skipped too.
        /// </summary>
        public static readonly string[] IgnoreFolderNames = new string[2]
        {
            "Ignore",
            "TestScenes"
        };

        /// <summary>
        /// Built once from Application.dataPath, the project's Assets folder in the editor, when
        /// the class is initialized.
        /// </summary>
        public static readonly string DefaultSceneFolder = Application.dataPath + "/Scenes";
        public static readonly string DefaultRuleFolder = Application.dataPath + "/Resources/Rules";

        public static string FileToAssetPath(string filePath)
        {
            if (filePath.StartsWith("Assets"))
                return filePath;

            // Strips the Assets folder path and prefixes Assets: with dataPath /proj/Assets, the
            // path /proj/Assets/Rules/a.asset becomes Assets/Rules/a.asset.
            return "Assets" + filePath.Replace(Application.dataPath,
                string.Empty);
        }

        public static bool IsInIgnoredFolder(string path)
        {
            var lastIndexOfForwardSlash = path.LastIndexOf("/");
            var lastIndexOfBackSlash = path.LastIndexOf("\\");
            // Takes whichever separator comes last, so mixed slash styles still split off the file
            // name; only the text before that separator is checked.
            var lastIndexOfSlash = lastIndexOfForwardSlash > lastIndexOfBackSlash
                ? lastIndexOfForwardSlash
                : lastIndexOfBackSlash;
            var isInIgnoredFolder = false;

            foreach (var ignoreFolderName in IgnoreFolderNames)
            {
                if (path.Substring(0, lastIndexOfSlash).ToLowerInvariant().Contains(ignoreFolderName.ToLowerInvariant()))
                {
                    isInIgnoredFolder = true;
                    break;
                }
            }

            return isInIgnoredFolder;
        }

        private static string GetMetaFilePath(string dirPath)
        {
            return dirPath + ".meta";
        }

        public static bool IsMetaFile(string path)
        {
            return path.EndsWith(".meta");
        }

        //FindFilesInDirectories searches a folder with the given extension and returns all the 
        //files that match [in a folder that's not an Ignore folder]
        public static List<string> FindFilesInDirectories(string folderPath, string extension, SearchOption depth = SearchOption.AllDirectories)
        {
            var files = new List<string>();

            if (Directory.Exists(folderPath))
            {
                string[] paths = Directory.GetFiles(folderPath,
                    "*.*",
                    depth);

                for (int i = 0; i < paths.Length; i++)
                {
                    // A plain suffix test, so the extension works with or without its dot. A
                    // missing folder yields an empty list.
                    if (!IsInIgnoredFolder(paths[i]) && paths[i].EndsWith(extension))
                    {
                        files.Add(paths[i].Replace("\\", "/"));
                    }
                }
            }

            return files;
        }

        //FindFilesInDirectoriesNotInc searches a folder and returns all the files that do not
        //have the given extension [in a folder that's not an Ignore folder]
        public static List<string> FindFilesInDirectoriesNotInc(string folderPath, string notIncExtension, SearchOption depth = SearchOption.AllDirectories)
        {
            var files = new List<string>();

            if (Directory.Exists(folderPath))
            {
                string[] paths = Directory.GetFiles(folderPath,
                    "*.*",
                    depth);

                for (int i = 0; i < paths.Length; i++)
                {
                    // Inverse filter: keeps every non-ignored file that does not end with the
                    // given suffix, for example to exclude .meta files.
                    if (!IsInIgnoredFolder(paths[i]) && !paths[i].EndsWith(notIncExtension))
                    {
                        files.Add(paths[i].Replace("\\", "/"));
                    }
                }
            }

            return files;
        }

        //FindFilesInDirectory searches a folder with the given extension AND filename returns the one file that matches [ignores Ignore folders]
        public static string FindFileInDirectories(string name, string folderPath, string extension, SearchOption depth = SearchOption.AllDirectories)
        {
            string result = string.Empty;

            // The extension is joined with a dot here, so it is given without one, unlike in the
            // list searches.
            string fileName = name + "." + extension;

            // A missing folder returns null, while no match returns an empty string, so callers
            // have to tell the two apart.
            if (!Directory.Exists(folderPath))
            {
                return null;
            }

            string[] paths = Directory.GetFiles(folderPath,
                "*.*",
                depth);

            for (int i = 0; i < paths.Length; i++)
            {
                // Repeats the IsInIgnoredFolder check inline.
                var lastIndexOfForwardSlash = paths[i].LastIndexOf("/");
                var lastIndexOfBackSlash = paths[i].LastIndexOf("\\");
                var lastIndexOfSlash = lastIndexOfForwardSlash > lastIndexOfBackSlash
                    ? lastIndexOfForwardSlash
                    : lastIndexOfBackSlash;
                var isInIgnoredFolder = false;

                foreach (var ignoreFolderName in IgnoreFolderNames)
                {
					if (paths[i].Substring(0, lastIndexOfSlash).ToLowerInvariant().Contains(ignoreFolderName.ToLowerInvariant()))
                    {
                        isInIgnoredFolder = true;
                        break;
                    }
                }

                if (isInIgnoredFolder)
                {
                    continue;
                }

                // Returns the first match in GetFiles order. The suffix test also accepts longer
                // names, so a search for Level with unity also matches MyLevel.unity.
                if (paths[i].EndsWith(fileName))
                {
                    result = paths[i].Replace("\\", "/");
                    break;
                }
            }

            return result;
        }
    }
}
