namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only float Chance for rules that carry one.
    /// </summary>
    public interface IChanceRule
    {
        float Chance { get; }
    }
}
