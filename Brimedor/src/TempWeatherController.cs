/*
 * Turns weather effects on by level. On enable, it deactivates every configured feature object,
 * then activates the one named "Rain" if the current generated level's name appears in
 * chaptersWithRain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TempWeatherController : MonoBehaviour
{
    [Serializable]
    public class EventFeature
    {
        public string name;
        public GameObject prefab;
        public Transform parent;
    }

    public string[] chaptersWithRain;

    public EventFeature[] eventFeatures;

    Dictionary<string, EventFeature> features;

    void Awake()
    {
        // When two entries share a name, the later one overwrites the earlier one in the lookup.
        features = new Dictionary<string, EventFeature>();
        foreach (EventFeature feature in eventFeatures)
            features[feature.name] = feature;
    }

    void OnEnable()
    {
        CheckForRain();
    }

    void CheckForRain()
    {
        var generatedLevel = Stage.Instance.GeneratedLevel;

        // Disable all event features.
        foreach (EventFeature feature in eventFeatures)
            feature.prefab.SetActive(false);

        // Rain only
        for (int i = 0; i < chaptersWithRain.Length; i++)
        {
            if (generatedLevel.Name.Equals(chaptersWithRain[i]))
            {
                // Requires an entry named exactly Rain; without one, the dictionary indexer throws
                // KeyNotFoundException.
                features["Rain"].prefab.SetActive(true);
                break;
            }
        }
    }
}
