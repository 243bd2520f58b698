/*
 * A serializable content block that shows a currency amount and one button, forwarding layout
 * calls to the currency display and the click listener to the button.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
    [Serializable]
    public class HarvestCurrencyContent : ContentPanel
    {
        [SerializeField] private CurrencyContent missingCurrency;
        [SerializeField] private ButtonContent button;

        public void UpdateLayout(CurrencyValue currencyCount, bool isLoading = false)
        {
            missingCurrency.UpdateLayout(currencyCount, isLoading);
        }

        /// <summary>
        /// Unlike the first overload, the currency and amount arrive as separate values; both only
        /// change the currency display and never touch the button.
        /// </summary>
        public void UpdateLayout(Currency currency, int cost, bool isLoading = false)
        {
            missingCurrency.UpdateLayout(currency, cost, isLoading);
        }

        public void SetListener(UnityAction call)
        {
            button.SetListener(call);
        }
    }
}
