/*
 * On enable, turns off every configured feature object. Then it turns on each one whose name
 * begins one of the current generated level's rule templates. If an enabled object has a Loki
 * component, the rest of that template becomes an integer passed to Initiate.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialLevelFeature : MonoBehaviour {

    [System.Serializable]
    public class EventFeature
    {
        public string name;
        public GameObject prefab;
        public Transform parent;
    }

    public EventFeature[] eventFeatures;
    Dictionary<string, EventFeature> features;

    void Awake()
    {
        features = new Dictionary<string, EventFeature>();

        foreach (EventFeature feature in eventFeatures)
        {
            // If two features share a name, the later one replaces the earlier entry.
            features[feature.name] = feature;
        }
    }

    void OnEnable()
    {
        CheckForFeature();
    }

    void CheckForFeature()
    {
        foreach (EventFeature feature in eventFeatures)
        {
            feature.prefab.SetActive(false);
        }

        GeneratedLevel level = Stage.Instance.GeneratedLevel;

        foreach (string template in level.LevelRule.Templates)
        {
            foreach (EventFeature feature in eventFeatures)
            {
                if (template.StartsWith(feature.name))
                {
                    feature.prefab.SetActive(true);

                    Loki loki = feature.prefab.GetComponent<Loki>();

                    if (loki != null)
                    {
                        int val = 0;
                        // Feature "Boss" with template "Boss3" gives 3. A non-numeric remainder
                        // leaves val at 0. Replace removes every occurrence of the name, not just
                        // the prefix.
                        int.TryParse(template.Replace(feature.name, string.Empty), out val);

                        loki.Initiate(val);
                    }
                }
            }
        }
    }
}
