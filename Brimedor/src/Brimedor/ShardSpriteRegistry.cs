/*
 * Serves shard sprites as NamedSprite entries from the shared registry instance, through one
 * static property per serialized slot and through name searches over the items list. The searches
 * read each entry's Name and ignore null slots. The named fields and items are filled separately
 * by serialization, so a named sprite can be found by search only if items also holds it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Brimedor
{
    public class ShardSpriteRegistry : Singleton<ShardSpriteRegistry>
    {
        /// <summary>
        /// Equals the count of named NamedSprite fields declared below, 20; no code here compares
        /// it with items.
        /// </summary>
        public const int Length = 20;

        [SerializeField]
        private List<NamedSprite> items;

        [SerializeField]
        private NamedSprite genericshard;

        [SerializeField]
        private NamedSprite trollcauldronfire;

        [SerializeField]
        private NamedSprite trolldragonacid;

        [SerializeField]
        private NamedSprite trolldragonfire;

        [SerializeField]
        private NamedSprite trolldwarfboomerang;

        [SerializeField]
        private NamedSprite trolldwarfmace;

        [SerializeField]
        private NamedSprite trollemmaseeking;

        [SerializeField]
        private NamedSprite trollemmatrilane;

        [SerializeField]
        private NamedSprite trollfighterbrute;

        [SerializeField]
        private NamedSprite trollfightertank;

        [SerializeField]
        private NamedSprite trollfusebomb;

        [SerializeField]
        private NamedSprite trollfusecannon;

        [SerializeField]
        private NamedSprite trollhildurbounce;

        [SerializeField]
        private NamedSprite trollhildurfrost;

        [SerializeField]
        private NamedSprite trollrockmolten;

        [SerializeField]
        private NamedSprite trollrockshield;

        [SerializeField]
        private NamedSprite trollshamanfire;

        [SerializeField]
        private NamedSprite trollshamanlightning;

        [SerializeField]
        private NamedSprite trollslingshotfrost;

        [SerializeField]
        private NamedSprite trollslingshotmulti;

        /// <summary>
        /// Returns the serialized list by reference, so edits made through it change what
        /// FindByName and FindByNames return.
        /// </summary>
        public static List<NamedSprite> Items { get { return Instance.items; } }
        public static NamedSprite GenericShard { get { return Instance.genericshard; } }
        public static NamedSprite TrollCauldronFire { get { return Instance.trollcauldronfire; } }
        public static NamedSprite TrollDragonAcid { get { return Instance.trolldragonacid; } }
        public static NamedSprite TrollDragonFire { get { return Instance.trolldragonfire; } }
        public static NamedSprite TrollDwarfBoomerang { get { return Instance.trolldwarfboomerang; } }
        public static NamedSprite TrollDwarfMace { get { return Instance.trolldwarfmace; } }
        public static NamedSprite TrollEmmaSeeking { get { return Instance.trollemmaseeking; } }
        public static NamedSprite TrollEmmaTrilane { get { return Instance.trollemmatrilane; } }
        public static NamedSprite TrollFighterBrute { get { return Instance.trollfighterbrute; } }
        public static NamedSprite TrollFighterTank { get { return Instance.trollfightertank; } }
        public static NamedSprite TrollFuseBomb { get { return Instance.trollfusebomb; } }
        public static NamedSprite TrollFuseCannon { get { return Instance.trollfusecannon; } }
        public static NamedSprite TrollHildurBounce { get { return Instance.trollhildurbounce; } }
        public static NamedSprite TrollHildurFrost { get { return Instance.trollhildurfrost; } }
        public static NamedSprite TrollRockMolten { get { return Instance.trollrockmolten; } }
        public static NamedSprite TrollRockShield { get { return Instance.trollrockshield; } }
        public static NamedSprite TrollShamanFire { get { return Instance.trollshamanfire; } }
        public static NamedSprite TrollShamanLightning { get { return Instance.trollshamanlightning; } }
        public static NamedSprite TrollSlingshotFrost { get { return Instance.trollslingshotfrost; } }
        public static NamedSprite TrollSlingshotMulti { get { return Instance.trollslingshotmulti; } }

        /// <summary>
        /// Empty override of the Singleton hook; nothing is cached, because every lookup scans
        /// items afresh.
        /// </summary>
        protected override void Initialize()
        {

        }

        /// <summary>
        /// Scans items in order with an exact ordinal comparison of Name; the result when nothing
        /// matches is decided by FindFirstOrDefault.
        /// </summary>
        public static NamedSprite FindByName(string name)
        {
            return Items.FindFirstOrDefault(desc => desc != null && desc.Name == name);
        }

        /// <summary>
        /// Null or empty input returns null, but names that match nothing return an empty list, so
        /// callers need both checks. Output order follows items, and a name repeated in the
        /// arguments adds nothing extra.
        /// </summary>
        public static List<NamedSprite> FindByNames(params string[] names)
        {
            if (names == null || names.Length == 0)
                return null;

            return Items.FindAll(desc => desc != null && names.Contains(desc.Name));
        }

        /// <summary>
        /// Same filter for callers holding a List; an empty list also returns null rather than an
        /// empty result.
        /// </summary>
        public static List<NamedSprite> FindByNames(List<string> names)
        {
            if (names == null || names.Count == 0)
                return null;

            // One List.Contains scan over names runs for each item, so total work is the item
            // count times the name count.
            return Items.FindAll(desc => desc != null && names.Contains(desc.Name));
        }
    }
}
