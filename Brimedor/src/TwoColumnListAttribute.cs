using UnityEngine;

/// <summary>
/// Shows a list in the Inspector as two columns, one per named field of its entries.
/// </summary>
public class TwoColumnListAttribute : PropertyAttribute
{
    public string FirstField { get; set; }

    public string SecondField { get; set; }

    public TwoColumnListAttribute(string firstField, string secondField)
    {
        FirstField = firstField;
        SecondField = secondField;
    }
}
