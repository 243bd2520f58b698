/*
 * Describes one harvestable currency for the effect managers. It holds the prefabs for the flying
 * effect, the icon burst and the building burst, the icon Transform the particles fly to, a spawn
 * sound and the color used for number popups. Setting Prefab and IconEffectPrefab also matters for
 * pooling: HarvestEffect puts itself back into the pool keyed by Prefab.
 */
using System;
using Brimedor;
using UnityEngine;

namespace Brimedor.Village
{
    [Serializable]
    public class HarvestResource
    {
        [SerializeField]
        private GameObject iconEffectPrefab;

        [SerializeField]
        private GameObject prefab;

        [SerializeField]
        private Transform icon;

        [Audio]
        [SerializeField]
        private string spawnSound;

        [SerializeField]
        private GameObject buildingEffectPrefab;

        [SerializeField]
        private Color color;

        public GameObject IconEffectPrefab { get { return iconEffectPrefab; } set { iconEffectPrefab = value; } }

        public GameObject Prefab { get { return prefab; } set { prefab = value; } }

        public Transform Icon { get { return icon; } set { icon = value; } }

        public string SpawnSound { get { return spawnSound; } set { spawnSound = value; } }

        public GameObject BuildingEffectPrefab { get { return buildingEffectPrefab; } set { buildingEffectPrefab = value; } }

        public Color Color { get { return color; } set { color = value; } }

        public void PlaySpawnSound()
        {
            Singleton<Sound>.Instance.Play(SpawnSound);
        }
    }
}
