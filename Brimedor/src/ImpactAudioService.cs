/*
 * Plays impact sounds for hit units by pairing an attack's audio tag with each unit's impact tag.
 * The pairing table is an ImpactAudioDesc loaded from Resources when the runtime starts, before
 * any PlaySound call.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public static class ImpactAudioService
{
    private static ImpactAudioDesc impactAudioDesc;

    const string path = "AudioDescs/ImpactAudioDesc";

    /// <summary>
    /// Unity calls this automatically at runtime start, so no caller needs to initialise the
    /// service.
    /// </summary>
    [RuntimeInitializeOnLoadMethod, UsedImplicitly]
    public static void Init()
    {
        impactAudioDesc = Resources.Load<ImpactAudioDesc>(path);
    }

    public static void PlaySound(string audioTag, IList<Unit> units)
    {
        if (string.IsNullOrEmpty(audioTag))
        {
            return;
        }

        if (units == null)
        {
            return;
        }

        // One sound is played per unit with a rule, so three hit units produce three Play calls.
        // Null units and units without a rule are skipped.
        for (int i = 0; i < units.Count; i++)
        {
            Unit unit = units[i];
            if (unit == null)
            {
                continue;
            }

            UnitRule unitRule = unit.UnitRule;
            if (unitRule == null)
            {
                continue;
            }

            Play(audioTag, unitRule.ImpactSoundTag);
        }
    }

    private static void Play(string attackAudioTag, string impactAudioTag)
    {
        impactAudioDesc.PlaySound(attackAudioTag, impactAudioTag);
    }
}
