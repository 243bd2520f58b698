using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which sound an attack makes on what it hits: one entry per attack tag and impact tag, read
/// from Resources/AudioDescs/ImpactAudioDesc.
/// </summary>
public class ImpactAudioDesc : ScriptableObject
{
    [Serializable]
    public class Entry
    {
        public string AttackTag;
        public string ImpactTag;
        [Audio]
        public string Audio;
    }

    [SerializeField]
    private List<Entry> entries = new List<Entry>();

    /// <summary>
    /// Plays the sound of the first entry with both tags; nothing plays without one.
    /// </summary>
    public void PlaySound(string attackTag, string impactTag)
    {
        Entry entry = entries.FindFirstOrDefault(e => e.AttackTag == attackTag && e.ImpactTag == impactTag);
        if (entry != null && !string.IsNullOrEmpty(entry.Audio))
        {
            AudioController.Play(entry.Audio);
        }
    }
}
