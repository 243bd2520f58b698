/*
 * An empty Unity property attribute that can mark serialized fields.
 */
using UnityEngine;

public class ColorAttribute : PropertyAttribute {
}
