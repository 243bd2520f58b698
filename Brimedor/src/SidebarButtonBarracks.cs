/*
 * Sidebar button that counts units unlockable with shards plus units that can level up with XP
 * potions. It shows that count on its marker, and a pulsating highlight when the count is above
 * zero. It recounts on every village refresh while enabled, and clicking loads the barracks.
 */
using System.Collections.Generic;
using Brimedor.Assets;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class SidebarButtonBarracks : SidebarButton
{
    public LocationType Location;

    public GameObject PulsatingButton;

    public override void OnEnable()
    {
        base.OnEnable();
        // Subscribed after the base refresh and removed in OnDisable, so each enable adds exactly
        // one handler.
        Brimedor.VillageController.VillageRefreshed  += UpdateMarker;
    }

    public void OnDisable()
    {
        Brimedor.VillageController.VillageRefreshed  -= UpdateMarker;
    }

    public override void UpdateMarker()
    {
        base.UpdateMarker();

        List<Upgrade> unlockWithShardsUnits;
        Brimedor.UnitService.Instance.GetUnlockWithShardsUnits(out unlockWithShardsUnits);

        List<Upgrade> levelUpWithXpPotionUnits;
        Brimedor.UnitService.Instance.GetLevelUpWithXpPotionUnits(out levelUpWithXpPotionUnits);

        int actionableUnits = 0;

        // Either list may be null; e.g. 2 unlockable plus 3 levelable units shows "5".
        if (!unlockWithShardsUnits.IsNullOrEmpty())
        {
            actionableUnits += unlockWithShardsUnits.Count;
        }

        if (!levelUpWithXpPotionUnits.IsNullOrEmpty())
        {
            actionableUnits += levelUpWithXpPotionUnits.Count;
        }

        bool actionable = actionableUnits > 0;

        SidebarMarker.SetActive(actionable, string.Empty + actionableUnits);

        PulsatingButton.SetActive(actionable);

        // The SidebarMenuManager flag remembers the last state, so the pop plays only when the
        // button turns actionable, not on every refresh.
        if (!Singleton<Brimedor.Assets.SidebarMenuManager>.Instance.BarracksButtonActive && actionable)
        {
            StartCoroutine(TriggerDelayedPopAnimation());
        }

        Singleton<Brimedor.Assets.SidebarMenuManager>.Instance.BarracksButtonActive = actionable;
    }

    public override void OnClick()
    {
        Brimedor.SceneService.LoadBarracks(Cam, Location);
    }
}
