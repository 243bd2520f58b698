/*
 * Shows a price as an integer label, a free panel, a loading panel and one icon per currency. The
 * public UpdateLayout sets the label and panels from the cost and the loading flag, then picks the
 * icon through the private boolean overload.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor {
	[Serializable]
	public class CurrencyContent : ContentPanel {
		[SerializeField]        private IntLabel label;
		[SerializeField]        private ContentPanel free;
		[SerializeField]        private ContentPanel loading;

		[SerializeField]        private GameObject gold;
		[SerializeField]        private GameObject supply;
		[SerializeField]        private GameObject gems;

		public IntLabel Label {
			get { return label; }
			set { label = value; }
		}

		public ContentPanel Free {
			get { return free; }
			set { free = value; }
		}

		public ContentPanel Loading {
			get { return loading; }
			set { loading = value; }
		}

		public void UpdateLayout(CurrencyValue currencyValue, bool isLoading) {
			UpdateLayout(currencyValue.Type, currencyValue.Value, isLoading);
		}

		public void UpdateLayout(Currency currency, int cost, bool isLoading) {
			if (Label != null) {
				Label.Value = cost;
				// For example, cost 50 while not loading shows the label, while cost 0 or any
				// loading state hides it.
				Label.GameObject.SetActive(cost > 0 && isLoading == false);
			} else {
				Log.WarnNullRef("CurrencyContent", "Label", gold);
			}

			// The free and loading panels are toggled only when they have content. With cost 0 and
			// not loading, Free shows; while loading, only Loading shows.
			if (Free.HasContent) {
				Free.SetActive(cost <= 0 && isLoading == false);
			}

			if (Loading.HasContent) {
				Loading.SetActive(isLoading);
			}

			// Gems uses the gems icon. Any other currency hides all three icons.
			switch (currency) {
			case Currency.Gold:
				UpdateLayout(true, false, false);
				break;
			case Currency.Supply:
				UpdateLayout(false, true, false);
				break;
			case Currency.Gems:
				UpdateLayout(false, false, true);
				break;
			default:
				UpdateLayout(false, false, false);
				break;
			}
		}

		/// <summary>
		/// Icons left unassigned in the inspector are skipped.
		/// </summary>
		private void UpdateLayout(bool showGold, bool showSupply, bool showGems) {
			if (gold) {
				gold.SetActive(showGold);
			}
			if (supply) {
				supply.SetActive(showSupply);
			}
			if (gems) {
				gems.SetActive(showGems);
			}
		}
	}
}
