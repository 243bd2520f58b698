/*
 * Shows one supply offer in a dialog and lets the player buy it with the store or by watching an
 * ad. On open, the context stored for this state becomes the background texture, the loading view
 * is shown, and Offers is asked for one offer for the supply shop location. The OnOffersFound
 * callback stores the offer in foundOffer and switches to the offer or no-offers view. The
 * purchase and watch-ad methods read foundOffer, and every path closes through PopSelf. Closing
 * also finishes the current tutorial if it belongs to this location.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Serialization;
using UnityEngine.UI;

using Polyglot;
using TrollsModel;
using TrollsModel.TutorialRules;

namespace Brimedor.Village
{
	public class SupplyShopPanel : StateDialogSingleton<SupplyShopPanel>
	{
		#region Variables

		#region Exposed

		[SerializeField] private Transform behindContent;
		[SerializeField] private LocalizedText screenDescription;
		[SerializeField, State("Brimedor.Village")] private MissingCurrencyContent supply;
		[SerializeField, FormerlySerializedAs("loadingOffer")] private GameObject loading;
		[SerializeField, FormerlySerializedAs("noOffer")] private ButtonContent noOffers;
        

		/// <summary>The panel containing the 'Watch Ad' description and buttons. Can be changed in inspector.</summary>
		public GameObject WatchAdPanel;

		/// <summary>The 'Watch Ad' button. Should be child of WatchAdPanel.</summary>
		public GameObject WatchAdButton;

	    private Offer foundOffer;

        #endregion

        #region Private
        private ServerTimer rewardedAdTimer;

		#endregion

		#endregion

		#region Overrides

		/// <summary>
		/// Listeners are set once here: the supply button starts the purchase and the no-offers
		/// button closes the dialog.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			
			supply.SetListener(OnPurchaseSupply);
			noOffers.SetListener(Exit);
		}

		private void Exit()
		{
			Sound.Instance.PlayClick();
			PopSelf();
		}

		public override void DoAction(TutorialRule tutorial, TutorialActionRule action)
		{
		}
		#endregion

		#region Callback methods

		/// <summary>
		/// With an offer found, the dialog closes only when Offers.Purchase invokes
		/// SuccessAndClose; with none, it closes at once.
		/// </summary>
		private void OnPurchaseSupply()
		{
			Sound.Instance.PlayClick();

            if (foundOffer != null)
            {
                Offers.Purchase(foundOffer, SuccessAndClose);
            }
            else
            {

                SuccessAndClose();
            }
		}

		private void SuccessAndClose()
		{
			PopSelf();
		}

		/// <summary>
		/// Finishing the tutorial here ends a tutorial tied to this location however the dialog was
		/// closed.
		/// </summary>
		protected override void Close()
		{
			base.Close();

            if (Tutorials.IsCurrentTutorial(Location))
            {
                Tutorials.FinishCurrentTutorial();
            }
		}

		#endregion

		#region Other methods

        protected override void Open()
        {
	        base.Open();
            object additionalContext = UIStack.Stack.GetContext(Scene.State);
            // If the context is not a RenderTexture, the as-cast yields null and the background
            // texture is set to null.
            var texture = additionalContext as RenderTexture;

            DialogPanel.Background.texture = texture;
			UpdateLayout();
        }

        private void UpdateLayout()
        {
	        screenDescription.Key = "MISSING_CURRENCY_SUPPLY_TITLE";
	        // The loading view stays visible until OnOffersFound switches the state.
	        SetContentActive(Shop.ShopState.Loading);   
	        Offers.Instance.FindOne(LocationType.SupplyShop, OnOffersFound);
        }

        private void OnOffersFound(Offer offer)
        {
	        if (offer != null)
	        {
		        SetContentActive(Shop.ShopState.HasOffers);
                this.foundOffer = offer;
		        supply.UpdateLayout(offer, false);

		        WatchAdPanel.SetActive(offer.PurchaseableByWatchingAd);
				WatchAdButton.SetActive(offer.PurchaseableByWatchingAd);
	        }         
	        else
	        {
				SetContentActive(Shop.ShopState.NoOffers);
	        }
        }

        /// <summary>
        /// Exactly one of the three views is active for a given state, since each compares against
        /// a different value.
        /// </summary>
        private void SetContentActive(Shop.ShopState shopState)
        {
	        supply.SetActive(shopState == Shop.ShopState.HasOffers);
	        loading.SetActive(shopState == Shop.ShopState.Loading);
	        noOffers.SetActive(shopState == Shop.ShopState.NoOffers);
        }
        
        /// <summary>Helper for playing next lvl by watching ad.</summary>
		public void WatchAdToPlayNextLvl()
		{
			// The ad button is hidden when the offer cannot be bought by watching an ad.
			if (!foundOffer.PurchaseableByWatchingAd)
			{
				WatchAdButton.SetActive(false);
				return ;
			}

			Offers.PurchaseByWatchingAd("SupplyShop", foundOffer, () =>
			{
				SuccessAndClose();
				return;
			});
		}

		/// <summary>
		/// Returns true only when the offer allows ad purchase, a "RewardedAd" server timer exists
		/// with at least one ticket, and the ad service reports a video available.
		/// </summary>
		protected bool CanWatchAdForOffer(Offer offer)
		{
			//Determine whether the user can play an ad video for MissingCurency dialog
			if (!offer.PurchaseableByWatchingAd)
			{
				return false;
			}

			ServerTimer rewardedAdTimer = ServerTimers.Get("RewardedAd");
			if (rewardedAdTimer == null)
			{
				return false;
			}

			print("RewardedAd.Tickets = " + rewardedAdTimer.Tickets);
			if (rewardedAdTimer.Tickets <= 0)
			{
				return false;
			}

			print("AdService.Instance.IsVideoAdAvailable() = " + AdService.Instance.IsVideoAdAvailable());
			return AdService.Instance.IsVideoAdAvailable();
		}

		#endregion
	}
}
