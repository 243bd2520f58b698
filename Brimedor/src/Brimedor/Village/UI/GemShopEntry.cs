/*
 * Lays out one gem shop card in one of three forms: a rewarded-ad card, a special offer whose
 * description is filled with the daily gem amount, or a plain offer whose title is filled with its
 * currency value. Both offer forms share UpdateData for the icon, real-money price, flavor labels
 * and purchase listener. Buying shows a loading popup and subscribes to the real-money store's
 * completion and failure events, which report the result back to that popup.
 */
using Facebook.Unity;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using LoadingPopupPanel = Brimedor.LoadingPopupPanel;

namespace Brimedor.Village.UI {
	public class GemShopEntry : BehaviourExt {
		public Offer Offer { get; set; }
		[SerializeField]
		private LocalizedText title;
		[SerializeField]
		private LocalizedText text;
		[SerializeField]
		private Image image;
		[SerializeField]
		private ButtonContent button;
		[SerializeField]
		private Text cost;
		[SerializeField]
		private TextContent leftFlavor;
		[SerializeField]
		private TextContent rightFlavor;
		[SerializeField]
		private GameObject rightFlavorBackground;

		public CanvasGroup CanvasGroup;

		public void UpdateAdLayout() {
			// The ad card has no offer, so Offer is cleared; its button plays a video ad instead
			// of purchasing.
			Offer = null;
			image.sprite = ShopSpriteRegistry.AdGemIcon.Sprite;
			title.Key = "GEMSHOP_ADS_TITLE";
			text.Key = "GEMSHOP_ADS_TEXT";
			cost.text = string.Empty;
			leftFlavor.SetActive(false);
			rightFlavor.SetActive(false);
			rightFlavorBackground.SetActive(false);
			SetInteractable(true);
			button.SetListener(OnClickAds);
		}

		private void OnClickAds() {
			Singleton<AdService>.Instance.ShowVideoAd("GemShop", null);
		}


		public void UpdateSpecialLayout(Offer offer) {
			Offer = offer;
			title.Key = Offer.NameLocalizationKey;
			text.UpdateLayout(Offer.DescLocalizationKey, new [] {offer.Content.DailyGemsAmount});
			UpdateData(offer);

			}

		public void UpdateLayout(Offer offer) {
			Offer = offer;
			title.UpdateLayout(Offer.NameLocalizationKey, new []{ offer.Content.CurrencyValue.Value});
			text.Key = Offer.DescLocalizationKey;
			UpdateData(offer);
		}


		private void UpdateData(Offer offer) {
			// A found icon is set to its native size and centred by putting both anchors and the
			// position at the middle. A missing icon keeps the previous sprite and logs the icon
			// name.
			NamedSprite namedSprite = ShopSpriteRegistry.FindByName(offer.Rule.IconName);
			if (namedSprite != null) {
				image.sprite = namedSprite.Sprite;
				image.SetNativeSize();
				image.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
				image.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
				image.rectTransform.anchoredPosition = new Vector2(0f, 0f);
			}
			else {
				Log.ErrorNullRef("GemShop", "Offer.Rule.IconName = '" + offer.Rule.IconName + "'", this);
			}
			cost.text = offer.RealMoneyPrice;

			UpdateFlavor(offer.Rule.LeftFlavorKey, leftFlavor, null);
			UpdateFlavor(offer.Rule.RightFlavorKey, rightFlavor, rightFlavorBackground);

			button.SetListener(OnClick);
		}

		/// <summary>
		/// A null or empty key hides the label and its optional background; otherwise the label
		/// shows that key. The left label passes no background.
		/// </summary>
		private static void UpdateFlavor(string textKey, TextContent content, GameObject background) {
			bool active = !string.IsNullOrEmpty(textKey);
			content.SetActive(active);
			if (active) {
				content.Key = textKey;
			}
			if (background != null) {
				background.SetActive(active);
			}
		}

		private void OnClick() {
			ShowOfferLoadingPopup();
			Offers.Purchase(Offer, Singleton<Sound>.Instance.PlayGemPurchase);
		}
		
		private void ShowOfferLoadingPopup() {
			// Removing each handler before adding it keeps one subscription per event, so repeated
			// purchases from this entry don't report twice.
			RealMoneyStore.PurchaseComplete -= OffersOnPurchaseComplete;
			RealMoneyStore.PurchaseComplete += OffersOnPurchaseComplete;
			RealMoneyStore.PurchaseFailed -= OffersOnPurchaseFailure;
			RealMoneyStore.PurchaseFailed += OffersOnPurchaseFailure;
			string message = Localization.Get("GEMSHOP_LOADINGOFFER_TEXT");
			SceneService.LoadLoadingPopup(message, null, null);
		}

		[ExposeInEditor(allowInEditor = false)]
		public void FakePurchaseComeplete() {
			OffersOnPurchaseComplete();
		}

		[ExposeInEditor(allowInEditor = false)]
		public void FakePurchaseFailed() {
			OffersOnPurchaseFailure(PurchaseFailureReason.Unknown);
		}

		/// <summary>
		/// The success banner is shown even when no loading popup instance exists; the failure path
		/// only informs the popup.
		/// </summary>
		private void OffersOnPurchaseComplete() {
			if (Singleton<LoadingPopupPanel>.Instance != null) {
				Singleton<LoadingPopupPanel>.Instance.Success();
			}
			else {
				Log.Error("GemShop", "Gemshop tried to send success-message to LoadingPopupPanel, but it was not initiallized.", null);
			}
			SceneService.LoadBannerPopup(Localization.Get("OFFER_REALMONEY_SUCCESS"), 2f);
		}
		
		private void OffersOnPurchaseFailure(PurchaseFailureReason failureReason) {
			if (Singleton<LoadingPopupPanel>.Instance != null) {
				Singleton<LoadingPopupPanel>.Instance.Failure();
			}
			else {
				Log.Error("GemShop", "Gemshop tried to send failure-message to LoadingPopupPanel, but it was not initiallized.", null);
			}
		}

		public void SetInteractable(bool interactable) {
			if (CanvasGroup == null) {
				return;
			}
			CanvasGroup.interactable = interactable;
			// Disabled cards stay visible at 75% opacity; with no CanvasGroup assigned the call
			// does nothing.
			CanvasGroup.alpha = interactable ? 1f : 0.75f;
		}
	}
}
