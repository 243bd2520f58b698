/*
 * Clicking loads the supply shop scene with the village overlay's camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupplyShopButton : Brimedor.AbstractButton
{
    public override void OnClick()
    {
        Brimedor.SceneService.LoadSupplyShop(Singleton<VillageOverlay>.Instance.VillageCamera);
    }
}
