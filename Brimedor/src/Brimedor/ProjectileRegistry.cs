/*
 * Keeps a serialized set of ProjectileDesc entries and serves them statically through the shared
 * registry instance. Callers get an entry either through a fixed property per projectile slot or
 * by searching the items list on each entry's Name. The per-slot fields and items are assigned
 * separately, so the searches see only what items contains, and every access depends on Instance
 * being available.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Brimedor
{
    public class ProjectileRegistry : Singleton<ProjectileRegistry>
    {
        /// <summary>
        /// Matches the 17 named projectile fields declared below; it is not checked against items
        /// anywhere in this class.
        /// </summary>
        public const int Length = 17;

        [SerializeField]
        private List<ProjectileDesc> items;

        [SerializeField]
        private ProjectileDesc projectilehammerright;

        [SerializeField]
        private ProjectileDesc projectileinvisible;

        [SerializeField]
        private ProjectileDesc projectiletrollemmaseeking;

        [SerializeField]
        private ProjectileDesc projectiletrollemmatrilane;

        [SerializeField]
        private ProjectileDesc projectiletrollfusebomb;

        [SerializeField]
        private ProjectileDesc projectiletrollfusecannon;

        [SerializeField]
        private ProjectileDesc projectiletrollhildurbounce;

        [SerializeField]
        private ProjectileDesc projectiletrollhildurfrost;

        [SerializeField]
        private ProjectileDesc projectiletrollslingshotfrost;

        [SerializeField]
        private ProjectileDesc projectiletrollslingshotmulti;

        [SerializeField]
        private ProjectileDesc projectilevikingarcher;

        [SerializeField]
        private ProjectileDesc projectilevikingfrostcaster;

        [SerializeField]
        private ProjectileDesc thor_mjolnir_left;

        [SerializeField]
        private ProjectileDesc thor_mjolnir_right;

        [SerializeField]
        private ProjectileDesc trolldwarf_ball;

        [SerializeField]
        private ProjectileDesc trolldwarf_ball_up;

        [SerializeField]
        private ProjectileDesc vikingrangedbow_arrow;

        /// <summary>
        /// Returns the serialized list itself, so changes made through it affect later searches.
        /// </summary>
        public static List<ProjectileDesc> Items { get { return Instance.items; } }
        public static ProjectileDesc ProjectileHammerRight { get { return Instance.projectilehammerright; } }
        public static ProjectileDesc ProjectileInvisible { get { return Instance.projectileinvisible; } }
        public static ProjectileDesc ProjectileTrollEmmaSeeking { get { return Instance.projectiletrollemmaseeking; } }
        public static ProjectileDesc ProjectileTrollEmmaTrilane { get { return Instance.projectiletrollemmatrilane; } }
        public static ProjectileDesc ProjectileTrollFuseBomb { get { return Instance.projectiletrollfusebomb; } }
        public static ProjectileDesc ProjectileTrollFuseCannon { get { return Instance.projectiletrollfusecannon; } }
        public static ProjectileDesc ProjectileTrollHildurBounce { get { return Instance.projectiletrollhildurbounce; } }
        public static ProjectileDesc ProjectileTrollHildurFrost { get { return Instance.projectiletrollhildurfrost; } }
        public static ProjectileDesc ProjectileTrollSlingshotFrost { get { return Instance.projectiletrollslingshotfrost; } }
        public static ProjectileDesc ProjectileTrollSlingshotMulti { get { return Instance.projectiletrollslingshotmulti; } }
        public static ProjectileDesc ProjectileVikingArcher { get { return Instance.projectilevikingarcher; } }
        public static ProjectileDesc ProjectileVikingFrostCaster { get { return Instance.projectilevikingfrostcaster; } }
        public static ProjectileDesc Thor_Mjolnir_Left { get { return Instance.thor_mjolnir_left; } }
        public static ProjectileDesc Thor_Mjolnir_Right { get { return Instance.thor_mjolnir_right; } }
        public static ProjectileDesc TrollDwarf_Ball { get { return Instance.trolldwarf_ball; } }
        public static ProjectileDesc TrollDwarf_Ball_Up { get { return Instance.trolldwarf_ball_up; } }
        public static ProjectileDesc VikingRangedBow_Arrow { get { return Instance.vikingrangedbow_arrow; } }

        /// <summary>
        /// Empty override of the Singleton hook; the descriptors arrive through serialization, so
        /// nothing is prepared here.
        /// </summary>
        protected override void Initialize()
        {

        }

        /// <summary>
        /// Compares ProjectileDesc.Name, not a GameObject name, using exact ordinal equality after
        /// skipping null entries; the result when nothing matches comes from FindFirstOrDefault.
        /// </summary>
        public static ProjectileDesc FindByName(string name)
        {
            return Items.FindFirstOrDefault(desc => desc != null && desc.Name == name);
        }

        /// <summary>
        /// Null or empty input returns null, while input that matches nothing returns an empty
        /// list. Results follow the order of items, and repeated names add no extra entries.
        /// </summary>
        public static List<ProjectileDesc> FindByNames(params string[] names)
        {
            if (names == null || names.Length == 0)
                return null;

            return Items.FindAll(desc => desc != null && names.Contains(desc.Name));
        }

        /// <summary>
        /// List overload with the same filter and the same rule of returning null for empty input
        /// as the array version.
        /// </summary>
        public static List<ProjectileDesc> FindByNames(List<string> names)
        {
            if (names == null || names.Count == 0)
                return null;

            // One List.Contains scan over names runs for each item, so total work is the item
            // count times the name count.
            return Items.FindAll(desc => desc != null && names.Contains(desc.Name));
        }
    }
}
