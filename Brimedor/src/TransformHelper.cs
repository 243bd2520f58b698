/*
 * Extension methods on Transform for finding children, setting draw order from a z value, moving
 * in 2D, creating or instantiating parented children, and destroying every child. Path lookups use
 * Transform.Find, which follows only the given relative path. The Any variants search the whole
 * subtree through FindAnyChild. Instantiation goes through PoolService, then parents the object in
 * local space and resets its local position and scale.
 */
using System.Collections;
using UnityEngine;

public static class TransformHelper
{
    /// <summary>
    /// Finds a specific gameObject path relative to this transform.
    /// </summary>
    public static GameObject FindGameObjectChild(this Transform transform, string path)
    {
        // Get the child transform.
        Transform child = transform.Find(path);

        // If the child transform is valid return the gameObject from it.
        return (child != null) ? child.gameObject : null;
    }

    /// <summary>
    /// Matches by name at any depth rather than by path, and returns null when nothing matches.
    /// </summary>
    public static GameObject FindAnyGameObjectChild(this Transform transform, string path)
    {
        Transform child = transform.FindAnyChild(path);

        // If the child transform is valid return the gameObject from it.
        return (child != null) ? child.gameObject : null;
    }

    /// <summary>
    /// Finds a component on spicific child node.
    /// </summary>
    /// <typeparam name="T">Component to find.</typeparam>
    /// <param name="path">Child node path.</param>
    public static T FindComponent<T>(this Transform transform, string path) where T : Component
    {
        // A null transform is logged with the requested path, and the method returns null instead
        // of throwing.
        if (transform == null)
        {
            Log.ErrorNullRef("Transform", "Transform before path " + path);
            return null;
        }
        Transform child = transform.Find(path);
        return (child != null) ? child.GetComponent<T>() : null;
    }

    /// <summary>
    /// Returns the component on the first child found by name. It returns null if no child matches
    /// or if that child lacks T.
    /// </summary>
    public static T FindComponentOnAnyChild<T>(this Transform transform, string name) where T : Component
    {
        Transform child = transform.FindAnyChild(name);

        return (child != null) ? child.GetComponent<T>() : null;
    }

    /// <summary>
    /// The search is depth-first pre-order: each child is compared, then its descendants, before
    /// the next sibling. For example, if A has children B (which holds an X) and X, searching "X"
    /// returns B's X. The starting transform itself is never compared.
    /// </summary>
    public static Transform FindAnyChild(this Transform transform, string name)
    {
        IEnumerator iter = transform.GetEnumerator();
        Transform child = null;

        while (iter.MoveNext())
        {
            child = (Transform)iter.Current;

            if (child == null)
            {
                continue;
            }

            if (child.name == name)
            {
                return child;
            }

            Transform childChild = FindAnyChild(child, name);

            if (childChild != null)
            {
                return childChild;
            }
        }

        return null;
    }

    /// <summary>
    /// The z value becomes an integer sorting order with its sign flipped and its fraction
    /// truncated, so z=2.7 gives −2. A larger z therefore draws earlier. If a UnitSettings is
    /// found, only its SortingOffset is set and the renderers are left alone. Both lookups include
    /// this transform and use Unity's default of skipping inactive objects.
    /// </summary>
    public static void SetZ(this Transform transform, float z)
    {
        if (transform == null)
        {
            return;
        }
        UnitSettings unitSettings = transform.GetComponentInChildren<UnitSettings>();
        if (unitSettings != null)
        {
            unitSettings.SortingOffset = -(int)z;
        }
        else
        {
            Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in renderers)
            {
                renderer.sortingOrder = (int)-z;
            }
        }
    }

    /// <summary>
    /// Sets world x and y, keeps the current world z, and ignores a null transform.
    /// </summary>
    public static void SetXY(this Transform transform, Vector2 vec2)
    {
        if (transform != null)
        {
            transform.position = new Vector3(vec2.x, vec2.y, transform.position.z);
        }
    }

	public static GameObject CreateUIChild(this Transform transform, string name, Vector2 position)
	{
		// Adding RectTransform at creation makes the object a UI element from the start.
		GameObject gameObject = new GameObject(name, typeof(RectTransform));

		Transform childTransform = gameObject.transform;
		childTransform.SetParent(transform, false /* stay in local space */);
		// The Vector2 converts to a Vector3 with z=0.
		childTransform.localPosition = position;
		childTransform.localScale = Vector3.one;

		return gameObject;
	}

    public static GameObject InstantiateChild(this Transform transform, GameObject prefab)
    {
        // Any result that is not a GameObject is turned into null by the cast, then logged, and
        // the method returns null.
        GameObject go = PoolService.Instantiate(prefab) as GameObject;

        if (go == null)
        {
            Log.ErrorNullRef("PoolService", prefab + " could not be instantiated as GameObject", transform);
            return null;
        }

        Transform childTransform = go.transform;
        childTransform.SetParent(transform, false /* stay in local space */);
        // The child is placed at the parent's origin with unit scale, whatever local values it
        // came with.
        childTransform.localPosition = Vector3.zero;
        childTransform.localScale = Vector3.one;

        return go;
    }

    /// <summary>
    /// Same as the untyped version, but it looks up T only on the root object. If T is missing it
    /// returns null, while the new object stays parented.
    /// </summary>
    public static T InstantiateChild<T>(this Transform transform, GameObject prefab) where T : Component
    {
        GameObject go = PoolService.Instantiate(prefab) as GameObject;

        if (go == null)
        {
            Log.ErrorNullRef("PoolService", prefab + " could not be instantiated as GameObject", transform);
            return null;
        }

        Transform childTransform = go.transform;
        childTransform.SetParent(transform, false /* stay in local space */);
        childTransform.localPosition = Vector3.zero;
        childTransform.localScale = Vector3.one;

        return go.GetComponent<T>();
    }

    public static void DestroyChildren(this Transform transform)
    {
        // Children are walked backwards by index. Destroy only takes effect later, so childCount
        // does not shrink during the loop, and reverse order keeps each index valid either way.
        for(int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform child = transform.GetChild(i);
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }
}
