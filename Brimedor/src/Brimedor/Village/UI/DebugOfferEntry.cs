/*
 * Debug row for one offer: shows its name, availability, price and product id, and buys the offer
 * with no completion callback when Purchase is pressed.
 */
using UnityEngine;

namespace Brimedor.Village.UI {
	public class DebugOfferEntry : UGUIComponentBehavior {
		public Offer Offer { get; set; }

		public void UpdateLayout(Offer offer) {
			Offer = offer;

			AddLabel("Offer.Name", Offer.Name);
			AddToggle("Offer.Available", null, Offer.Available);
			AddInput("Offer.Price", null, Offer.Price.ToString());
			AddButton(null, "Purchase", OnClick, Offer.Available);

			AddLabel("Rule.Name", offer.Name);
			AddLabel("ProductId", offer.ProductId);
		}
		
		protected virtual void OnClick() {
			Offers.Purchase(Offer, null);
		}
	}
}
