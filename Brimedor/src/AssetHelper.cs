using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the scene objects entities hang under and takes entities from the pool.
/// </summary>
public static class AssetHelper
{
    private const string EntityGroup = "Entities";

    private static readonly Dictionary<string, Transform> Groups = new Dictionary<string, Transform>();

    /// <summary>
    /// A root object named after the group, made on first use and again if it was destroyed.
    /// </summary>
    public static Transform GetGroup(string name)
    {
        Transform group;
        if (Groups.TryGetValue(name, out group) && group != null)
        {
            return group;
        }
        group = new GameObject(name).transform;
        Groups[name] = group;
        return group;
    }

    /// <summary>
    /// The idle animation state of the unit body the object carries, or null.
    /// </summary>
    public static AnimationState GetIdleState(GameObject gameObject)
    {
        var animation = gameObject.GetComponentInChildren<PausableAnimation>();
        if (animation == null)
        {
            return null;
        }
        var action = animation.FindAction(animation.Idle);
        return action != null ? action.State : null;
    }

    /// <summary>
    /// An instance of the entity's prefab from the pool, placed at the position.
    /// </summary>
    public static GameObject GetFromPool(EntityDesc entityDesc, Vector2 position)
    {
        if (entityDesc == null)
        {
            return null;
        }
        return PoolService.Get(entityDesc.Prefab, GetGroup(EntityGroup), position, Quaternion.identity, Vector3.one);
    }
}
