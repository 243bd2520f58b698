/*
 * A supply offer dialog that loads one offer for the SupplyOffer location and shows it, or the
 * no-offer panel. It offers a watch-ad button when the offer allows it. Buying the offer or
 * watching the ad closes the dialog through SuccessAndClose.
 */
using Brimedor.Village.Shop;
using TrollsModel;
using UnityEngine;

namespace Brimedor.Village
{
    public class SupplyOfferPanel : MissingCurrencyPanel<SupplyOfferPanel>
    {
        public GameObject WatchAdPanel;
        public GameObject WatchAdButton;

        private Offer offer;
        private ServerTimer rewardedAdTimer;

        protected override void OnContentButton()
        {
            OnPurchaseSupply();
        }

        private void OnPurchaseSupply()
        {
            Sound.Instance.PlayClick();

            // With no loaded offer, the dialog closes with success at once without buying
            // anything.
            if (offer != null) Offers.Purchase(offer, SuccessAndClose);
            else SuccessAndClose();
        }

        /// <summary>
        /// The context is not used here; the content comes only from the loaded offer.
        /// </summary>
        protected override void UpdateLayout(MissingCurrencyContext context)
        {
            SetContentActive(ShopState.Loading);

            Offers.Instance.FindOne(LocationType.SupplyOffer, OnOfferLoaded);
        }

        private void OnOfferLoaded(Offer offerToShow)
        {
            offer = offerToShow;
            UpdateContent(offer);

            // The ad panel and button keep their earlier state when no offer was found.
            if (offer == null) return;

            WatchAdPanel.SetActive(offer.PurchaseableByWatchingAd);
            WatchAdButton.SetActive(offer.PurchaseableByWatchingAd);
        }

        public void WatchAdToPlayNextLvl()
        {
            // When the offer cannot be bought by ad, the button is hidden and nothing is bought.
            if (!offer.PurchaseableByWatchingAd)
            {
                WatchAdButton.SetActive(false);
                return;
            }

            Offers.PurchaseByWatchingAd("SupplyOffer", offer, SuccessAndClose);
        }
    }
}
