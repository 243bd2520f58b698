using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sorts the list in place by name; subclasses override to supply another ordering.
/// </summary>
public class GameObjectSort : MonoBehaviour {
    public virtual void Sort (List<GameObject> list) {
        list.Sort ((a, b) => string.CompareOrdinal (a.name, b.name));
    }
}
