using UnityEngine;

/// <summary>
/// Base of the game's one-of-a-kind components. Awake registers the object as Instance and then
/// calls Initialize; destroying the registered object calls Shutdown and clears Instance. Reading
/// Instance when none is registered finds one in the scene or, failing that, creates one.
/// </summary>
public class Singleton<T> : MonoBehaviour, ISingletonMonoBehaviour where T : class
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
            }
            if (instance == null)
            {
                // AddComponent runs Awake, which registers the new object.
                new GameObject(typeof(T).Name).AddComponent(typeof(T));
            }
            return instance;
        }
    }

    public static bool HasInstance()
    {
        return instance != null;
    }

    bool ISingletonMonoBehaviour.isSingletonObject
    {
        get { return instance == this as T; }
    }

    public string Name
    {
        get { return name; }
    }

    public GameObject GameObject
    {
        get { return gameObject; }
    }

    public void Awake()
    {
        instance = this as T;
        Initialize();
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void Shutdown()
    {
    }

    protected virtual void OnDestroy()
    {
        if (instance != this as T)
        {
            return;
        }
        Shutdown();
        instance = null;
    }

    protected WaitForSeconds WaitForSeconds(float seconds)
    {
        return new WaitForSeconds(seconds);
    }
}
