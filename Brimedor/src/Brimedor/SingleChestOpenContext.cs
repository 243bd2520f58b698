using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// What the single chest screen opens over: the blurred picture behind it, and whether the
    /// chest is a gold one.
    /// </summary>
    public class SingleChestOpenContext
    {
        public RenderTexture Background { get; private set; }

        public bool IsGoldChest { get; private set; }

        public SingleChestOpenContext(RenderTexture background, bool isGoldChest)
        {
            Background = background;
            IsGoldChest = isGoldChest;
        }
    }
}
