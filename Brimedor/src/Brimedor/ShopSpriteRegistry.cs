using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// The shop and offer icons, named as the offers' icon names, and three icons the shops show by
    /// themselves.
    /// </summary>
    public class ShopSpriteRegistry : NamedSpriteRegistry<ShopSpriteRegistry>
    {
        [SerializeField]
        private NamedSprite offericon_gold = new NamedSprite("OfferIcon_gold", null);

        [SerializeField]
        private NamedSprite offericon_mushroom = new NamedSprite("OfferIcon_mushroom", null);

        [SerializeField]
        private NamedSprite adgemicon = new NamedSprite("AdGemIcon", null);

        public static NamedSprite OfferIcon_gold { get { return Instance.offericon_gold; } }
        public static NamedSprite OfferIcon_mushroom { get { return Instance.offericon_mushroom; } }
        public static NamedSprite AdGemIcon { get { return Instance.adgemicon; } }
    }
}
