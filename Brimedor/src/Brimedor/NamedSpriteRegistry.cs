using System.Collections.Generic;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Base of the sprite registries that are looked up by name only: a singleton holding a
    /// serialized list of named sprites.
    /// </summary>
    public class NamedSpriteRegistry<T> : Singleton<T> where T : NamedSpriteRegistry<T>
    {
        [SerializeField]
        private List<NamedSprite> items = new List<NamedSprite>();

        /// <summary>
        /// Exact match on NamedSprite.Name; null when no item has the name.
        /// </summary>
        public static NamedSprite FindByName(string name)
        {
            return Instance.items.FindFirstOrDefault(desc => desc != null && desc.Name == name);
        }
    }
}
