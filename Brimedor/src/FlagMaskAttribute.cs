using UnityEngine;

/// <summary>
/// Shows an enum field in the Inspector as a mask of flags.
/// </summary>
public class FlagMaskAttribute : PropertyAttribute
{
}
