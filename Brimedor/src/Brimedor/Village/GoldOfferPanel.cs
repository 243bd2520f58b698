/*
 * A dialog shown when gold is missing that prices the gold shortfall in gems. When the player
 * holds enough gems, the dialog closes and the context's Success callback runs. Otherwise it opens
 * the gem shop asking for the difference.
 */
using TrollsModel.Rules;

namespace Brimedor.Village
{
    public class GoldOfferPanel : MissingCurrencyPanel<GoldOfferPanel>
    {
        protected override void OnContentButton()
        {
            OnPurchaseGold();
        }

        private void OnPurchaseGold()
        {
            Sound.Instance.PlayClick();

            var currency = Context.CurrencyValue;

            // The gold amount from the context is converted to a gem cost, the same conversion
            // UpdateLayout uses for the button price.
            var gems = GemCost.GoldToGems(currency.Value);
            var stockedGems = Currencies.Get(Currency.Gems);

            // Example: a cost of 50 gems with 30 stocked takes the else branch and opens the gem
            // shop with 20 missing gems.
            if (stockedGems >= gems)
            {
                SuccessAndClose();
            }
            else
            {
                var missingGems = gems - stockedGems;
                SceneService.LoadGemShop(VillageOverlay.Instance.VillageCamera, missingGems);
            }
        }

        protected override void UpdateLayout(MissingCurrencyContext context)
        {
            var currency = context.CurrencyValue;

            UpdateContent(currency, new CurrencyValue(Currency.Gems, GemCost.GoldToGems(currency.Value)));
        }
    }
}
