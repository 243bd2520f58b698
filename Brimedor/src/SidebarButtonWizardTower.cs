/*
 * Sidebar button that shows how many spells can be unlocked or upgraded, as a marker count and a
 * pulsating highlight. It recounts on each village refresh while enabled, and clicking opens the
 * spell upgrade scene.
 */
using System.Collections.Generic;
using Brimedor.Assets;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class SidebarButtonWizardTower : SidebarButton
{
    public LocationType Location;

    public GameObject PulsatingButton;

    public override void OnEnable()
    {
        base.OnEnable();
        Brimedor.VillageController.VillageRefreshed += UpdateMarker;
    }

    public void OnDisable()
    {
        Brimedor.VillageController.VillageRefreshed -= UpdateMarker;
    }

    public override void UpdateMarker()
    {
        base.UpdateMarker();

        List<Upgrade> unlockableOrUpgradableSpells;
        Brimedor.SpellService.Instance.GetUnlockableOrUpgradableSpells(out unlockableOrUpgradableSpells);
        
        bool actionable = unlockableOrUpgradableSpells.Count > 0;

        // For example, four upgradable spells show "4", while zero hides both the marker and the
        // highlight.
        SidebarMarker.SetActive(actionable, string.Empty + unlockableOrUpgradableSpells.Count);

        PulsatingButton.SetActive(actionable);

        // The shared WizardTower flag makes the delayed pop play only when the count goes from
        // zero to positive.
        if (!Singleton<Brimedor.Assets.SidebarMenuManager>.Instance.WizardTowerButtonActive && actionable)
        {
            StartCoroutine(TriggerDelayedPopAnimation());
        }

        Singleton<Brimedor.Assets.SidebarMenuManager>.Instance.WizardTowerButtonActive = actionable;
    }

    public override void OnClick()
    {
        Brimedor.SceneService.LoadEntityUpgrade(false, Cam, Location, UpgradeType.Spell, true, null, false, null, null, null);
    }
}
