/*
 * A basic offer row that shows the name and description keys and buys the offer on click, with no
 * completion callback.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class ShopEntry : BehaviourExt
    {
        [SerializeField] private LocalizedText title;
        [SerializeField] private LocalizedText text;
        [SerializeField] private Button button;

        public Offer Offer { get; set; }

        public void UpdateLayout(Offer offer)
        {
            Offer = offer;

            title.Key = Offer.NameLocalizationKey;
            text.Key = Offer.DescLocalizationKey;
            // Clearing the listeners first means repeated layouts leave a single click handler.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnClick);
        }


        /// <summary>
        /// Virtual so that subclasses can replace the purchase action.
        /// </summary>
        protected virtual void OnClick()
        {
            Offers.Purchase(Offer);
        }
    }
}
