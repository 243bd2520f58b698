namespace TrollsModel.Rules
{
	/// <summary>
	/// Gives a rule an integer Index that can be read and written.
	/// </summary>
	public interface IIndexedRule
	{
		int Index { get; set; }
	}
}
