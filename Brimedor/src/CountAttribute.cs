using System;
using UnityEngine;

/// <summary>
/// Shows a numeric field in the Inspector with its share of the total over the owner's entries,
/// followed by a unit.
/// </summary>
public class CountAttribute : PropertyAttribute
{
    public Type OwnerType { get; set; }

    public Type ValueType { get; set; }

    public string Unit { get; set; }

    public CountAttribute(Type ownerType, Type valueType, string unit)
    {
        OwnerType = ownerType;
        ValueType = valueType;
        Unit = unit;
    }
}
