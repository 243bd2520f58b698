namespace TrollsModel.Rules
{
    /// <summary>
    /// Gives a rule a string Name that can be read and written, used by named rule records.
    /// </summary>
    public interface INamedRule
    {
        string Name { get; set; }
    }
}
