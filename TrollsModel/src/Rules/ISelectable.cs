namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only flag telling whether something is selectable.
    /// </summary>
    public interface ISelectable
    {
        bool Selectable { get; }
    }
}
