using UnityEngine;

/// <summary>
/// A descriptor asset, found by its Name (the asset's name).
/// </summary>
public abstract class Desc : ScriptableObject
{
    public string Name
    {
        get { return name; }
    }
}
