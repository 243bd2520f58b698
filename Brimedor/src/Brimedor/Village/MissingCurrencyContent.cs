/*
 * A serializable content block that shows the missing currency amount beside a button labelled
 * with its cost, filled either from raw values or from an offer.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
    [Serializable]
    public class MissingCurrencyContent : ContentPanel
    {
        [SerializeField] private CurrencyContent missingCurrency;
        [SerializeField] private CurrencyButtonContent button;

        public void UpdateLayout(Offer offer, bool isLoading = false)
        {
            // The shown amount comes from the offer's content and the button cost from its price.
            UpdateLayout(offer.Content.CurrencyValue, offer.Price, isLoading);
        }

        public void UpdateLayout(CurrencyValue currencyCount, CurrencyValue cost, bool isLoading = false)
        {
            missingCurrency.UpdateLayout(currencyCount, isLoading);
            button.UpdateButton(cost);
        }

        public void SetListener(UnityAction call)
        {
            button.SetListener(call);
        }
    }
}
