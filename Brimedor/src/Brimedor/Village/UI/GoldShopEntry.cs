/*
 * A gold shop row that shows one offer's title, description with the content amount, icon and
 * price. Its button buys the offer, and GoldShopPanel.PurchaseEntry rebuilds the list when the
 * purchase finishes.
 */
using Brimedor.Village.Shop;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class GoldShopEntry : BehaviourExt
    {
        [SerializeField] private LocalizedText title;
        [SerializeField] private LocalizedText text;
        [SerializeField] private Image image;
        [SerializeField] private ButtonContent button;
        [SerializeField] private IntLabel cost;

        public Offer Offer { get; set; }

        public void UpdateLayout(Offer offer)
        {
            Offer = offer;

            // The description is formatted with the offer content's amount.
            title.Key = Offer.NameLocalizationKey;
            text.UpdateLayout(Offer.DescLocalizationKey, offer.Content.Amount);
            var namedSprite = ShopSpriteRegistry.FindByName(offer.Rule.IconName);
            // When the icon is not found, the error is logged and the image keeps its previous
            // sprite.
            if (namedSprite != null)
            {
                image.sprite = namedSprite.Sprite;
                image.SetNativeSize();
            }
            else
            {
                Log.ErrorNullRef("GoldShop", "Offer.Rule.IconName = '" + offer.Rule.IconName + "'", this);
            }
            cost.Value = offer.Price.Value;
            // The listener is set again on each layout, so a pooled row always acts on its current
            // offer.
            button.SetListener(OnClick);
        }

        private void OnClick()
        {
            Offers.Purchase(Offer, GoldShopPanel.PurchaseEntry);
        }
    }
}
