/*
 * A supply harvest dialog whose button harvests all supply; its layout sets the background again
 * and shows the missing amount with no cost.
 */
namespace Brimedor.Village
{
    public class SupplyHarvestPanel : MissingCurrencyPanel<SupplyHarvestPanel>
    {
        protected override void OnContentButton()
        {
            OnHarvestSupply();
        }

        protected override void UpdateLayout(MissingCurrencyContext context)
        {
            dialogPanel.Background.texture = context.background;
            var currency = context.CurrencyValue;
            UpdateContent(currency, CurrencyValue.None);
        }
    }
}
