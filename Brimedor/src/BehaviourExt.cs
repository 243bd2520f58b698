using UnityEngine;

/// <summary>
/// MonoBehaviour with its GameObject, Transform and RectTransform cached on first use.
/// </summary>
public class BehaviourExt : MonoBehaviour
{
    private GameObject cachedGameObject;
    private Transform cachedTransform;
    private RectTransform cachedRectTransform;

    public GameObject GameObject
    {
        get
        {
            if (cachedGameObject == null)
            {
                cachedGameObject = gameObject;
            }
            return cachedGameObject;
        }
    }

    public Transform Transform
    {
        get
        {
            if (cachedTransform == null)
            {
                cachedTransform = transform;
            }
            return cachedTransform;
        }
    }

    /// <summary>
    /// Null when the object has no RectTransform.
    /// </summary>
    public RectTransform RectTransform
    {
        get
        {
            if (cachedRectTransform == null)
            {
                cachedRectTransform = Transform as RectTransform;
            }
            return cachedRectTransform;
        }
    }

    public string Name
    {
        get { return name; }
    }
}
