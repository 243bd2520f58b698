// Stands in for the audio toolkit's AudioController, AudioItem, AudioObject and AudioItemCategory.
// No sound plays. Items are made on first use by name and keep their volume, and which items are
// playing is kept, so Stop can tell.
using System.Collections.Generic;

public enum AudioItemCategory
{
    Sfx
}

public class AudioItem
{
    public float Volume { get; set; }
}

public class AudioObject
{
}

public static class AudioController
{
    static readonly Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();
    static readonly HashSet<string> playing = new HashSet<string>();

    public static AudioItem GetAudioItem(string audioID)
    {
        AudioItem item;
        if (!items.TryGetValue(audioID, out item))
        {
            item = new AudioItem { Volume = 1f };
            items[audioID] = item;
        }
        return item;
    }

    public static AudioObject Play(string audioID)
    {
        GetAudioItem(audioID);
        playing.Add(audioID);
        return new AudioObject();
    }

    public static AudioObject Play(string audioID, float pitch)
    {
        return Play(audioID);
    }

    /// <summary>
    /// True when the item was playing.
    /// </summary>
    public static bool Stop(string audioID)
    {
        return playing.Remove(audioID);
    }

    public static void SetCategoryVolume(string name, float volume)
    {
    }
}
