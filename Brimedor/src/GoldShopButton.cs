/*
 * Opens the gold shop when gold is below the storage limit. Otherwise it shows the max-gold
 * banner.
 */
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;

public class GoldShopButton : AbstractButton
{
    public override void OnClick()
    {
        Debug.LogWarning("Clicking GoldShopButton");
        
        // Gold equal to the limit counts as full, so the banner is shown.
        if (Currencies.Get(Currency.Gold) < Singleton<Harvest>.Instance.Storage(Currency.Gold))
        {
            SceneService.LoadGoldShop(Singleton<VillageOverlay>.Instance.VillageCamera);
        }
        else 
        {
            SceneService.LoadBannerPopup("MAX_RESOURCE_GOLD", -1);
        }
    }
}
