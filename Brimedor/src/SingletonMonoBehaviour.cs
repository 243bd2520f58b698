/// <summary>
/// Singleton base of scene components that other scripts reach through Instance.
/// </summary>
public class SingletonMonoBehaviour<T> : Singleton<T> where T : class
{
}
