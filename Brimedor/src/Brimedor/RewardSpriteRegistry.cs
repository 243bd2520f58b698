/*
 * Exposes ten serialized NamedSprite slots for reward kinds and a searchable items list through
 * the shared registry instance, with a single lookup that matches on each sprite's Name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor
{
    public class RewardSpriteRegistry : Singleton<RewardSpriteRegistry>
    {
        public const int Length = 20;

        /// <summary>
        /// FindByName searches only this list; the named fields below are separate serialized slots
        /// and are found by name only if they are also placed here.
        /// </summary>
        [SerializeField]
        private List<NamedSprite> items;

        [SerializeField]
        private NamedSprite gold;

        [SerializeField]
        private NamedSprite supply;

        [SerializeField]
        private NamedSprite gems;

        [SerializeField]
        private NamedSprite experience;

        [SerializeField]
        private NamedSprite experience1;

        [SerializeField]
        private NamedSprite experience2;

        [SerializeField]
        private NamedSprite experience3;

        [SerializeField]
        private NamedSprite experience4;

        [SerializeField]
        private NamedSprite experience5;

        [SerializeField]
        private NamedSprite warchiefXP;

        public static List<NamedSprite> Items { get { return Instance.items; } }
        public static NamedSprite Gold { get { return Instance.gold; } }
        public static NamedSprite Supply { get { return Instance.supply; } }
        public static NamedSprite Gems { get { return Instance.gems; } }
        public static NamedSprite Experience { get { return Instance.experience; } }
        public static NamedSprite Experience1 { get { return Instance.experience1; } }
        public static NamedSprite Experience2 { get { return Instance.experience2; } }
        public static NamedSprite Experience3 { get { return Instance.experience3; } }
        public static NamedSprite Experience4 { get { return Instance.experience4; } }
        public static NamedSprite Experience5 { get { return Instance.experience5; } }
        public static NamedSprite WarchiefXP { get { return Instance.warchiefXP; } }

        /// <summary>
        /// Empty override of the Singleton hook; all sprites come from serialized fields.
        /// </summary>
        protected override void Initialize()
        {

        }

        /// <summary>
        /// Skips null entries before reading Name and compares with exact, case-sensitive equality;
        /// this registry has no multi-name search.
        /// </summary>
        public static NamedSprite FindByName(string name)
        {
            return Items.FindFirstOrDefault(desc => desc != null && desc.Name == name);
        }
    }
}
