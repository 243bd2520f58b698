/*
 * An item shop row that shows an offer's icon and price and switches to a sold-out look when
 * clicked. Pooled rows are reset to the buyable look on each fill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class ItemShopEntry : BehaviourExt
    {
        [SerializeField] private Image image;
        [SerializeField] private ButtonContent button;
        [SerializeField] private GameObject costBar;
        [SerializeField] private Text cost;
        [SerializeField] private GameObject SoldOut;

        public Offer Offer { get; set; }

        public void UpdateData(Offer offer)
        {
            Offer = offer;

            var namedSprite = ShopSpriteRegistry.FindByName(offer.Rule.IconName);
            if (namedSprite != null)
            {
                image.sprite = namedSprite.Sprite;
                image.SetNativeSize();
                // The anchors are centred and the position is zeroed so icons of any native size
                // sit in the middle of the row.
                image.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
                image.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
                image.rectTransform.anchoredPosition = new Vector2(0, 0);
            }
            else
            {
                // When the icon is not found, the error is logged and the image keeps its previous
                // sprite.
                Log.ErrorNullRef("GemShop", "Offer.Rule.IconName = '" + offer.Rule.IconName + "'", this);
            }
            
            // These resets undo a sold-out state left over from the row's earlier use in the pool.
            costBar.SetActive(true);
            SoldOut.SetActive(false);
            button.Button.interactable = true;
            cost.text = offer.Price.ToString();

            button.SetListener(OnClick);
        }

        /// <summary>
        /// A click only changes the visuals and disables the button; no purchase call is made here.
        /// </summary>
        private void OnClick()
        {
            costBar.SetActive(false);
            SoldOut.SetActive(true);
            button.Button.interactable = false;
        }
    }
}
