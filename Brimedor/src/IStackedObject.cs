/// <summary>
/// An object kept on an FSMSTack entry, told when it becomes or stops being the top entry.
/// </summary>
public interface IStackedObject
{
    void OnStackPositionChanged(bool onTopOfStack);
}
