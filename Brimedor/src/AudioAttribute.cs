using UnityEngine;

/// <summary>
/// Marks a string field that names an audio item, optionally of one category only.
/// </summary>
public class AudioAttribute : PropertyAttribute
{
    public AudioItemCategory? Category { get; private set; }

    public AudioAttribute()
    {
    }

    public AudioAttribute(AudioItemCategory category)
    {
        this.Category = category;
    }
}
