/*
 * Shows one currency's amount against its storage limit through an animated counter, a text style,
 * an optional slider and an optional tint. It refreshes on currency-change and upgrade-collected
 * events, and sets the counter at once when enabled or first started after loading.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor.Style;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village
{
    public class CurrencyStorageText : BehaviourExt
    {
        [SerializeField] LabelCounter    labelCounter;
        [SerializeField] StyledText      styledText;
        [SerializeField] TextStyleSetting uncappedStyle;
        [SerializeField] TextStyleSetting cappedStyle;
        [SerializeField] Slider          slider;
        [SerializeField] Image           tintObject;
        [SerializeField] Color           fullColor;
        [SerializeField] Currency        currency;

        TextStyleSetting currentSetting;

        [UsedImplicitly]
        public IEnumerator Start()
        {
            yield return new WaitForRulesAndProgress();
            if (GameProgress.IsLoaded && Rules.IsLoaded)
            {
                OnCurrencyChanged(currency, Currencies.Get(currency));
            }
        }
        
        [UsedImplicitly]
        public void OnEnable()
        {
            // Removing the handler before adding it prevents double subscription when the
            // component is enabled more than once.
            Currencies.CurrencyChanged -= OnCurrencyChanged;
            Currencies.CurrencyChanged += OnCurrencyChanged;

            Upgrades.UpgradeCollected  -= UpdateCurrency;
            Upgrades.UpgradeCollected  += UpdateCurrency;

            if (GameProgress.IsLoaded && Rules.IsLoaded)
            {
                // On enable, the counter jumps straight to the value instead of animating.
                UpdateLabelCounter(Currencies.Get(currency), true);
            }
        }

        [UsedImplicitly]
        public void OnDisable()
        {
            Currencies.CurrencyChanged -= OnCurrencyChanged;
            Upgrades.UpgradeCollected -= UpdateCurrency;
        }

        void UpdateCurrency(Upgrade obj)
        {
            UpdateLabelCounter(Currencies.Get(currency), false);
        }

        void OnCurrencyChanged(Currency changedCurrency, int amount)
        {
            if (changedCurrency == currency)
            {
                UpdateLabelCounter(amount, false);
            }
        }

        void UpdateLabelCounter(int amount, bool immediate)
        {
            // Without a Harvest instance there is no storage figure, so nothing is updated.
            if (!Harvest.HasInstance()) return;

            var storage = Harvest.Instance.Storage(currency);
            // The capped style applies at or above the storage amount.
            styledText.TextStyleSetting = amount >= storage ? cappedStyle : uncappedStyle;

            labelCounter.TargetValue = amount;
            labelCounter.Jump        = immediate;
            if (slider != null)
            {
                slider.minValue = 0;
                slider.maxValue = Harvest.Instance.Storage(currency);
                slider.value    = amount;
            }
            if (tintObject != null)
            {
                // The full color applies only at exactly the storage amount. With storage 500, an
                // amount of 500 is tinted, while 600 gets the capped style but a black tint.
                tintObject.color = amount == Harvest.Instance.Storage(currency) ? fullColor : Color.black;
            }
        }
    }
}
