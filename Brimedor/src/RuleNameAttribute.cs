/*
 * Marks a string field for a rule-name property drawer, with optional name and type settings.
 */
using TrollsModel.Rules;
using UnityEngine;

public class RuleNameAttribute : PropertyAttribute
{
    public string Name { get; set; }

    public int Type { get; set; }

    public RuleNameAttribute(string name = null, int type = -1)
    {
        Name = name;
        Type = type;
    }
}
