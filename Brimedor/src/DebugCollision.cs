using UnityEngine;

/// <summary>
/// The debug view of the units' collision areas, on while the debug setting Collision is.
/// </summary>
public class DebugCollision : Singleton<DebugCollision>
{
    [SerializeField]
    private GameObject content;

    public bool Show
    {
        get { return content != null && content.activeSelf; }
        set
        {
            if (content != null)
            {
                content.SetActive(value);
            }
        }
    }
}
