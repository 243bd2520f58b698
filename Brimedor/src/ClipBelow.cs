/*
 * At Start, turns on shader clipping for each child renderer whose material has _ClipPos, passing
 * groundPoint's world position once; nothing is set without a groundPoint.
 */
using UnityEngine;

public class ClipBelow : MonoBehaviour {
    public Transform Root;
    public float Offset;
    [SerializeField]
    public Transform groundPoint;

    private void Start() {
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>()) {
            if (renderer.material.HasProperty("_ClipPos") && groundPoint != null)
            {
                renderer.material.SetFloat("_DoClip", 1);
                renderer.material.SetVector("_ClipPos", groundPoint.position);
            }
        }
    }
}
