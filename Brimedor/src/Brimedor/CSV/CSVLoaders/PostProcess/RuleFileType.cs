namespace Brimedor.CSV.CSVLoaders.PostProcess
{
	/// <summary>
	/// The kinds of rule file an editor import can change; GameRulesPostProcessorManager holds a
	/// post process loader for each.
	/// </summary>
	public enum RuleFileType
	{
		CSV,
		PartialTemplate,
		Template,
	}
}
