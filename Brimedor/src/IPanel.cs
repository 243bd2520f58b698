/// <summary>
/// A panel on the UI stack.
/// </summary>
public interface IPanel : IStackedObject
{
}
