/*
 * Fixed folder locations for binary rules, cached JSON and JSON rule sources, built once from the
 * data and CSV project folders.
 */
using Brimedor;
using Brimedor.CSV;
using UnityEngine;

public static class RuleLoaderPaths
{
	public readonly static string BinaryRuleFolderFilepath = Application.dataPath + "/Resources/Rules/";
	public readonly static string JsonCacheFilepath        = Application.dataPath + "/../Brimedor/Cache/Rules/Json/";
	public readonly static string JsonSourceFilepath       = CSVRuleConfig.ProjectFolder + "Assets/Rules/JsonSource/";
}
