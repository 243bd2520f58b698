/*
 * Lists one entry per upgrade type among village entities whose upgrade has reached level 1 or
 * more. Open uses the render texture stored for the scene state as the background. It also
 * subscribes UpdateList to rule changes and to upgrade start, completion and collection, and Close
 * removes the same handlers before closing. Each rebuild destroys the old children and creates
 * pooled entries. Static helpers send a selected upgrade to the building service or the player
 * entity service, depending on its rule type.
 */
using System.Collections.Generic;
using Brimedor;
using Brimedor.StateMachine;
using Brimedor.Village;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class AvailableUpgradePanel : StateDialogSingleton<AvailableUpgradePanel>
{
    [SerializeField]
    private LocalizedText title;
    [SerializeField]
    private GameObject entryPrefab;
    [SerializeField]
    private Transform entryContent;
    [SerializeField]
    private FSMState off;

    /// <summary>
    /// Holds the entries built by the latest rebuild, so a second entry is not added for an upgrade
    /// type already shown.
    /// </summary>
    private List<AvailableUpgradeEntry> entries = new List<AvailableUpgradeEntry>();

    #region Methods

    protected override void Initialize()
    {
        base.Initialize();
        title.Key = "CURRENT_UPGRADE_TITLE";
    }

    protected override void Open()
    {
        base.Open();

        var context = UIStack.Stack.GetContext(Scene.State);
        // If the stored context is not a RenderTexture, the cast yields null and the background
        // gets no texture.
        var rt = context as RenderTexture;

        DialogPanel.Background.texture = rt;

        Rules.AddRulesChangedListener(UpdateList, true);
        Upgrades.UpgradeCompleted += OnUpgradeChanged;
        Upgrades.UpgradeStarted += OnUpgradeChanged;
        Upgrades.UpgradeCollected += OnUpgradeChanged;
    }

    private void OnUpgradeChanged(Upgrade upgrade)
    {
        UpdateList();
    }

    protected override void Close()
    {
        // Each handler added in Open is removed here; one left attached would keep rebuilding the
        // list after the panel has closed.
        Rules.DeregisterRulesChangedListener(UpdateList);
        Upgrades.UpgradeCompleted -= OnUpgradeChanged;
        Upgrades.UpgradeStarted -= OnUpgradeChanged;
        Upgrades.UpgradeCollected -= OnUpgradeChanged;

        base.Close();
    }

    private void UpdateList()
    {
        // Without an upgrades instance the method returns before clearing, so the previous entries
        // stay on screen.
        if (!Upgrades.HasInstance())
        {
            return;
        }

        for (int i = entryContent.childCount - 1; i >= 0; i--)
        {
            var child = entryContent.GetChild(i);
            Destroy(child.gameObject);
        }

        entries.Clear();

        CreateBuildings();
    }

    private void CreateBuildings()
    {
        // A rule is skipped when it has no upgrade name, its upgrade is unknown or below level 1,
        // its type is None, or an existing entry already matches its type, so two rules of the
        // same type yield one entry.
        var ruleDict = Rules.VillageEntities;

        foreach (var kv in ruleDict)
        {
            VillageEntityRule rule = kv.Value;
            if (string.IsNullOrEmpty(rule.UpgradeName))
            {
                // unlocked by default
                continue;
            }

            var upgrade = Upgrades.Instance.Upgrade(rule.UpgradeName);
            if (upgrade == null)
            {
                continue;
            }

            if (upgrade.Level <= 0)
            {
                continue;
            }

            if (rule.UpgradeType == UpgradeType.None)
            {
                continue;
            }

            var alreadyAdded = entries.FindAny(upgradeEntry => rule.IsAnyUpgradeType(upgradeEntry.Type));

            if (alreadyAdded)
            {
                continue;
            }

            var obj = PoolService.Get<AvailableUpgradeEntry>(entryPrefab, entryContent);
            obj.UpdateBuilding(rule.UpgradeType);
            entries.Add(obj);
        }
    }

    public void SelectAndCollect(Upgrade upgrade)
    {
        // The panel moves to its off state before the selection runs.
        FSMService.Go(off);
        SelectAndCollect(this, upgrade);
    }

    /// <summary>
    /// Building upgrades go to the building service's select-and-collect call, and every other type
    /// is handled as a player entity. Select below differs only in calling the plain building
    /// selection.
    /// </summary>
    public static void SelectAndCollect(MonoBehaviour instance, Upgrade upgrade)
    {
        var upgradeRule = Upgrades.UpgradeRule(upgrade);

        var upgradeType = upgradeRule.Type;
        switch (upgradeType)
        {
            case UpgradeType.Building:
                BuildingService.SelectAndCollectBuilding(instance, upgrade);
                break;
            default:
                PlayerEntityService.SelectPlayerEntity(instance, upgrade);
                break;
        }

    }

    public static void Select(MonoBehaviour instance, Upgrade upgrade)
    {
        var upgradeRule = Upgrades.UpgradeRule(upgrade);

        var upgradeType = upgradeRule.Type;
        switch (upgradeType)
        {
            case UpgradeType.Building:
                BuildingService.SelectBuilding(instance, upgrade);
                break;
            default:
                PlayerEntityService.SelectPlayerEntity(instance, upgrade);
                break;
        }

    }

    public void SelectRandomUpgradableEntityOfType(UpgradeType upgradeType)
    {
        // A null result means no candidate of that type, and no scene is loaded; either scene gets
        // the village camera, the upgrade rule and the current level.
        var upgrade = PlayerEntityService.RandomUpgradableEntityOfType(upgradeType);
        if (upgrade != null)
        {
            var upgradeRule = Upgrades.UpgradeRule(upgrade);

            // A level 0 entity loads the unlock scene; any other level loads the upgrade scene.
            if (upgrade.Level == 0)
            {
                SceneService.LoadUnlock(VillageOverlay.Instance.VillageCamera, upgradeRule, upgrade.Level);
            }
            else
            {
                SceneService.LoadUpgrade(VillageOverlay.Instance.VillageCamera, upgradeRule, upgrade.Level);
            }
        }
    }

    #endregion


}
