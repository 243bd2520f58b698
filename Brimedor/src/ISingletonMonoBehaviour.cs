/// <summary>
/// Internal contract that exposes whether an object is the singleton instance.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
