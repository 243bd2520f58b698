/*
 * A gold-harvest dialog whose content button harvests all gold.
 */
namespace Brimedor.Village
{
    public class GoldHarvestPanel : MissingCurrencyPanel<GoldHarvestPanel>
    {
        protected override void OnContentButton()
        {
            OnHarvestGold();
        }
    }
}
