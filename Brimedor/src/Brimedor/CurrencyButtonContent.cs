/*
 * Puts a currency price on a button. Every overload funnels into the (Currency, int) one, which
 * hands the amount and loading flag to the CurrencyContent and sets whether the button is
 * interactable.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor {
	[Serializable]
	public class CurrencyButtonContent : ButtonContent {
		[SerializeField]        private CurrencyContent currencyCount;

		public void UpdateButton(Upgrade data) {
			// The cost comes from Upgrades for this upgrade, and the defaults leave the button
			// interactable and not loading.
			CurrencyValue cost = Upgrades.Instance.UpgradeCost(data);
			UpdateButton(cost.Type, cost.Value);
		}

		public void UpdateButton(Currency currency, int cost, bool interactable = true, bool isLoading = false) {
			currencyCount.UpdateLayout(currency, cost, isLoading);
			Button.interactable = interactable;
		}

		public void UpdateButton(CurrencyValue currencyValue, bool interactable = true, bool isLoading = false) {
			UpdateButton(currencyValue.Type, currencyValue.Value, interactable, isLoading);
		}
	}

}
