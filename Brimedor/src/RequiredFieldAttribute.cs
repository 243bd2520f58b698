using UnityEngine;

/// <summary>
/// Marks a serialized field that must be assigned in the Inspector.
/// </summary>
public class RequiredFieldAttribute : PropertyAttribute
{
}
