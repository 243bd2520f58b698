/*
 * Disables its GameObject on start unless running in the editor or a development build.
 */
using UnityEngine;

public class OnlyAvailableInternally : MonoBehaviour
{
    public void Start()
    {
        gameObject.SetActive(Debug.isDebugBuild);
    }
}
