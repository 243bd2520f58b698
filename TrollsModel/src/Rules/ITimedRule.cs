namespace TrollsModel.Rules
{
    /// <summary>
    /// A typed rule that also exposes a float Delay.
    /// </summary>
    public interface ITimedRule : ITypedRule
    {
        float Delay { get; }
    }
}
