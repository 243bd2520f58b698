/*
 * Dialog that, on opening, shows the gold harvestable from buildings as text and as a fraction of
 * total gold capacity, with a button that requests a video ad.
 */
using UnityEngine;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class DailyVideoAdPanel : StateDialogSingleton<DailyVideoAdPanel>
    {
        [SerializeField] GameObject doubleButton;
        [SerializeField] Text minedGoldAvailableText;
        [SerializeField] Slider mineCapacity;

        float goldToHarvest;
        float goldMineCapacity;

        protected override void Open()
        {
            goldToHarvest = BuildingService.TotalHarvestableCurrency(Currency.Gold);
            goldMineCapacity = BuildingService.TotalCurrencyCapacity(Currency.Gold);
            minedGoldAvailableText.text = "Your trolls have mined " + goldToHarvest + " gold";
            // Ratio of harvestable gold to capacity; for example, 250 of 1000 gives 0.25.
            mineCapacity.value = goldToHarvest / goldMineCapacity;

            base.Open();
        }
        public void OnDoubleButtonClick()
        {
            // Nothing here reacts to the ad's outcome.
            AdService.Instance.ShowVideoAd("DailyVideoAdPanel");
        }
    }
}
