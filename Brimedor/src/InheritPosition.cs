/*
 * Each frame, in the editor as well, copies the parent transform's position onto the child: in
 * world space when isGlobal is set, and as local position otherwise. Nothing happens until both
 * transforms are assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InheritPosition : MonoBehaviour
{
    [SerializeField]
    private Transform child;

    [SerializeField]
    private Transform parent;

    [SerializeField]
    private bool isGlobal;

    public Transform Parent
    {
        get
        {
            return this.parent;
        }

        set
        {
            this.parent = value;
        }
    }

    public Transform Child
    {
        get
        {
            return this.child;
        }

        set
        {
            this.child = value;
        }
    }

    public void Update()
    {
        if (this.Child != null && this.Parent != null) {
            if (this.isGlobal) {
                this.Child.position = this.Parent.position;
            } else {
                // Copies the raw localPosition, so the two only coincide when their parents share
                // the same space.
                this.Child.localPosition = this.Parent.localPosition;
            }
        }
    }
}
