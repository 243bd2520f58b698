/*
 * Holds the stat icons assigned in the inspector and serves them through static properties that
 * all read from the singleton Instance. Twenty-four stats each have a dedicated sprite field, and
 * a separate Items list can be searched by name. FindByName returns one match, and the two
 * FindByNames overloads return every item whose name is in a given set. None of the search methods
 * look at the dedicated fields, so a sprite reachable only through a property cannot be found by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Brimedor {

    /// <summary>
    /// Every static accessor and search below goes through Instance, so each one depends on
    /// whatever Singleton&lt;T&gt; supplies for that instance.
    /// </summary>
    public class StatSpriteRegistry : Singleton<StatSpriteRegistry>
    {
        /// <summary>
        /// Equals the number of dedicated stat sprite fields declared below.
        /// </summary>
        public const int Length = 24;

        /// <summary>
        /// The only collection searched by name; it may contain null entries, which every search
        /// skips.
        /// </summary>
        [SerializeField]
        private List<NamedSprite> items;

        [SerializeField]
        private NamedSprite bonusmojo;

        [SerializeField]
        private NamedSprite cooldown;

        [SerializeField]
        private NamedSprite damage;

        [SerializeField]
        private NamedSprite dmgperhit;

        [SerializeField]
        private NamedSprite dmgpersec;

        [SerializeField]
        private NamedSprite duration;

        [SerializeField]
        private NamedSprite gemcost;

        [SerializeField]
        private NamedSprite gemscapacity;

        [SerializeField]
        private NamedSprite gemsperday;

        [SerializeField]
        private NamedSprite gemsstorage;

        [SerializeField]
        private NamedSprite goldcapacity;

        [SerializeField]
        private NamedSprite goldcost;

        [SerializeField]
        private NamedSprite goldperhour;

        [SerializeField]
        private NamedSprite goldstorage;

        [SerializeField]
        private NamedSprite healperhit;

        [SerializeField]
        private NamedSprite health;

        [SerializeField]
        private NamedSprite magicalresist;

        [SerializeField]
        private NamedSprite mojocost;

        [SerializeField]
        private NamedSprite mojoreward;

        [SerializeField]
        private NamedSprite physicalresist;

        [SerializeField]
        private NamedSprite spellarea;

        [SerializeField]
        private NamedSprite supplycapacity;

        [SerializeField]
        private NamedSprite supplyperhour;

        [SerializeField]
        private NamedSprite supplystorage;

        /// <summary>
        /// Hands out the serialized list itself, so anything a caller adds or removes here changes
        /// what later searches find.
        /// </summary>
        public static List<NamedSprite> Items { get { return Instance.items; } }

        public static NamedSprite BonusMojo { get { return Instance.bonusmojo; } }

        public static NamedSprite Cooldown { get { return Instance.cooldown; } }

        public static NamedSprite Damage { get { return Instance.damage; } }

        public static NamedSprite DmgPerHit { get { return Instance.dmgperhit; } }

        public static NamedSprite DmgPerSec { get { return Instance.dmgpersec; } }

        public static NamedSprite Duration { get { return Instance.duration; } }

        public static NamedSprite GemCost { get { return Instance.gemcost; } }

        public static NamedSprite GemsCapacity { get { return Instance.gemscapacity; } }

        public static NamedSprite GemsPerDay { get { return Instance.gemsperday; } }

        public static NamedSprite GemsStorage { get { return Instance.gemsstorage; } }

        public static NamedSprite GoldCapacity { get { return Instance.goldcapacity; } }

        public static NamedSprite GoldCost { get { return Instance.goldcost; } }

        public static NamedSprite GoldPerHour { get { return Instance.goldperhour; } }

        public static NamedSprite GoldStorage { get { return Instance.goldstorage; } }

        public static NamedSprite HealPerHit { get { return Instance.healperhit; } }

        public static NamedSprite Health { get { return Instance.health; } }

        public static NamedSprite MagicalResist { get { return Instance.magicalresist; } }

        public static NamedSprite MojoCost { get { return Instance.mojocost; } }

        public static NamedSprite MojoReward { get { return Instance.mojoreward; } }

        public static NamedSprite PhysicalResist { get { return Instance.physicalresist; } }

        public static NamedSprite SpellArea { get { return Instance.spellarea; } }

        public static NamedSprite SupplyCapacity { get { return Instance.supplycapacity; } }

        public static NamedSprite SupplyPerHour { get { return Instance.supplyperhour; } }

        public static NamedSprite SupplyStorage { get { return Instance.supplystorage; } }


        /// <summary>
        /// Empty because every field is filled by serialization rather than built at startup.
        /// </summary>
        protected override void Initialize() {
        }

        /// <summary>
        /// Compares with string ==, so matching is exact and case-sensitive, and null entries are
        /// never tested against the name.
        /// </summary>
        public static NamedSprite FindByName(string name) {
            return Items.FindFirstOrDefault(desc => desc != null && desc.Name == name);
        }

        /// <summary>
        /// Returns null, not an empty list, when no names are given; otherwise a new list in Items
        /// order, where a name listed twice still yields each matching item once.
        /// </summary>
        public static List<NamedSprite> FindByNames(params string[] names) {
            if (names == null || names.Length == 0)
                return null;
            return Items.FindAll(desc => desc != null && names.Contains(desc.Name));
        }

        /// <summary>
        /// Follows the same null-on-empty and Items-order rules as the params overload.
        /// </summary>
        public static List<NamedSprite> FindByNames(List<string> names) {
            if (names == null || names.Count == 0)
                return null;
            return Items.FindAll(desc => desc != null && names.Contains(desc.Name));
        }
    }

}
