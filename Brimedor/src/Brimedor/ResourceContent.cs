using System;
using TrollsModel.Rules;

namespace Brimedor {
	/// <summary>
	/// A cost shown with its currency's icon, or not shown at all.
	/// </summary>
	[Serializable]
	public class ResourceContent : CurrencyContent {
		public void ShowCost(bool show) {
			SetActive(show);
		}

		public void Update(Currency currency, int cost) {
			ShowCost(true);
			UpdateLayout(currency, cost, false);
		}
	}
}
