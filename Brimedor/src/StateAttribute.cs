/*
 * An inspector property attribute carrying an optional namespace and field name, both null when
 * omitted.
 */
using UnityEngine;

public class StateAttribute : PropertyAttribute
{
    public string Namespace { get; set; }
    public string Field { get; set; }
    
    public StateAttribute(string ns = null, string p = null)
    {
        this.Namespace = ns;
        this.Field = p;
    }
}
