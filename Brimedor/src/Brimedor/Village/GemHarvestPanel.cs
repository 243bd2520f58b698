/*
 * Gem variant of the missing-currency panel whose content button harvests gems.
 */
namespace Brimedor.Village {
    public class GemHarvestPanel : MissingCurrencyPanel<GemHarvestPanel> {
        protected override void OnContentButton() {
            OnHarvestGems();
        }
    }
}
