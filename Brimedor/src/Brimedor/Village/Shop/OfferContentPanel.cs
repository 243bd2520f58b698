/*
 * A serializable panel that lays out one offer's icon, text and cost. It is filled from an
 * upgrade, from a currency value or from a worker flag. The upgrade and currency paths hide the
 * panel through the canvas group alpha when there is nothing to show, and otherwise share one
 * private layout method. That method sets the sprite at native size, shows the text only when a
 * key is given, hides the amount and writes the cost.
 */
using System;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.Shop
{
    [Serializable]
    public class OfferContentPanel : ContentPanel
    {
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private Image image;
        [SerializeField] private LocalizedText text;
        [SerializeField] private GameObject textContent;
        [SerializeField] private IntLabel amount;
        [SerializeField] private GameObject amountContent;
        [SerializeField] private IntLabel cost;

        public CanvasGroup CanvasGroup
        {
            get { return canvasGroup; }
            set { canvasGroup = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public LocalizedText Text
        {
            get { return text; }
            set { text = value; }
        }

        public IntLabel Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public IntLabel Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        public void UpdateLayout(DbOfferUpgrade dbOfferUpgrade)
        {
            // Alpha 0 hides the panel for a null upgrade, and the method then returns before any
            // lookup.
            CanvasGroup.alpha = dbOfferUpgrade != null ? 1 : 0;
            if (dbOfferUpgrade == null) return;

            // The upgrade's name is taken from its numeric id through the UpgradeId enum and used
            // to find its rule.
            var upgradeName = Enum.GetName(typeof(UpgradeId), dbOfferUpgrade._id);
            var upgradeRule = Upgrades.UpgradeRule(upgradeName);
            var iconName = PlayerEntityService.GetOfferIconName(upgradeRule);
            var levelUpLocKey = "OFFER_PLUS_ONE_X_LEVEL";

            // When no icon name is found, the generic upgrade icon name is used; an unknown sprite
            // name gives a null sprite.
            var namedSprite = ShopSpriteRegistry.FindByName(string.IsNullOrEmpty(iconName) ? "OfferIcon_upgrade" : iconName);
            // The cost is the upgrade's gem value, and the localized upgrade name is passed as the
            // text parameter.
            UpdateLayout(namedSprite != null ? namedSprite.Sprite : null, dbOfferUpgrade.GemValue, levelUpLocKey, Polyglot.Localization.Get(upgradeRule.NameLocalizationKey));
        }

        public string NameLocalizationKey(Currency currency)
        {
            switch (currency)
            {
                case Currency.Gold:
                    return "OFFER_FILL_UP_GOLD";
                case Currency.Supply:
                    return "OFFER_FILL_UP_SUPPLY";
                case Currency.Gems:
                    return "OFFER_FILL_UP_GEMS";
            }

            // Any currency not listed above maps to the not-available key.
            return "OFFER_NOT_AVAILABLE";
        }

        public void UpdateLayout(CurrencyValue currency, int fullCost)
        {
            // An invalid currency value hides the panel and skips the layout.
            CanvasGroup.alpha = currency.IsValid() ? 1 : 0;
            if (!currency.IsValid()) return;
            UpdateLayout(CurrencyIcon(currency.Type), fullCost, NameLocalizationKey(currency.Type), null);
        }

        private static Sprite CurrencyIcon(Currency currency)
        {
            switch (currency)
            {
                case Currency.Gold:
                    return ShopSpriteRegistry.OfferIcon_gold.Sprite;
                case Currency.Supply:
                    return ShopSpriteRegistry.OfferIcon_mushroom.Sprite;
            }

            // Gems and any other currency get no icon, so the image sprite becomes null.
            return null;
        }

        
        public void UpdateLayout(bool worker, int fullCost)
        {
            // Only visibility changes here; the icon, text and cost keep their earlier values.
            CanvasGroup.alpha = worker ? 1 : 0;
        }

        private void UpdateLayout(Sprite sprite, int fullCost, string textKey, object parameter)
        {
            Image.sprite = sprite;
            Image.SetNativeSize();

            // An empty or null key hides the text block, and the key is set only while the block
            // is shown.
            textContent.SetActive(!string.IsNullOrEmpty(textKey));
            if (textContent.activeSelf)
            {
                // With no parameter the plain key is used; otherwise the text is formatted with
                // it.
                if (parameter == null)
                    Text.Key = textKey;
                else
                    Text.UpdateLayout(textKey, parameter);
            }

            amountContent.SetActive(false);
            Cost.Value = fullCost;
        }
    }
}
