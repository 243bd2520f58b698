/// <summary>
/// Contract for effect logic that advances one step each time Step is called.
/// </summary>
public interface IEffectLogic
{
    void Step();
}
