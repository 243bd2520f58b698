/*
 * Defines two small data holders: a serializable pairing of a currency with a prefab for inspector
 * setup, and a UI record of an upgrade rule at a given level with an optional render texture.
 */
using System;
using JetBrains.Annotations;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
    /// <summary>
    /// Marked serializable so Unity can store and edit instances inside other components'
    /// serialized fields.
    /// </summary>
    [Serializable]
    public class CurrencyPrefab
    {
        [SerializeField] GameObject prefab;
        [SerializeField] Currency   currency;

        public Currency Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        public GameObject Prefab
        {
            get { return prefab; }
            set { prefab = value; }
        }
    }
}

namespace Brimedor.Village.UI
{
    public class UpgradeEntity
    {
        [NotNull] public UpgradeRule UpgradeRule { get; private set; }
        public            int        Level       { get; private set; }

        public RenderTexture texture;

        public UpgradeEntity([NotNull] UpgradeRule upgradeRule, int level)
        {
            // The constructor rejects a null rule, which enforces the NotNull contract on
            // UpgradeRule. The level is stored without checks.
            if (upgradeRule == null) throw new ArgumentNullException("upgradeRule");
            UpgradeRule = upgradeRule;
            Level       = level;
        }
    }
}
