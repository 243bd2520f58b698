using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sorts the list in place with the default comparer for GameObject; subclasses override to supply
/// an ordering.
/// </summary>
public class GameObjectSort : MonoBehaviour {
    public virtual void Sort (List<GameObject> list) {
        list.Sort ();
    }
}
