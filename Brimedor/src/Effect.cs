using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A particle effect started and stopped on demand: Play puts an instance of Prefab under Parent
/// (at the origin when none is set), Stop removes it.
/// </summary>
[Serializable]
public class Effect
{
    public GameObject Prefab;
    public Transform Parent;

    private GameObject instance;

    public bool Playing
    {
        get { return instance != null; }
    }

    /// <summary>
    /// Does nothing while playing or without a prefab.
    /// </summary>
    public void Play()
    {
        if (Playing || Prefab == null)
        {
            return;
        }
        instance = Object.Instantiate(Prefab);
        if (Parent != null)
        {
            instance.transform.SetParent(Parent, false);
        }
    }

    public void Stop()
    {
        if (!Playing)
        {
            return;
        }
        Object.Destroy(instance);
        instance = null;
    }
}
