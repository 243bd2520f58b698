/*
 * Memberless Unity property attribute, placed on UnitPreview's sortingLayerID field.
 */
namespace Brimedor
{
    using UnityEngine;

    public class SortingLayerAttribute : PropertyAttribute
    {

    }
}
