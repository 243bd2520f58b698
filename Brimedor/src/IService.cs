/// <summary>
/// A service that ServiceSelector lists by name and holds back until it is marked ready.
/// </summary>
public interface IService
{
    bool IsReady { get; set; }

    string Name { get; }
}
