using UnityEngine;

/// <summary>
/// Describes an entity placed on the field by its prefab, which the pool hands out and takes back.
/// </summary>
public class EntityDesc : Desc
{
    public GameObject Prefab;
}
