/*
 * A button that opens the upgrade scene for one village entity and shows its content only once
 * that entity's upgrade has been collected. Start waits for the rules to load and resolves the
 * entity rule. It then either shows the content at once or listens for the upgrade to be
 * collected.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class OpenEntityUpgrade : AbstractButton
{
    [UsedImplicitly]
    public IEnumerator Start()
    {
        while (!Rules.IsLoaded)
        {
            yield return null;
        }
        rule = Rules.VillageEntities.TryGetValue(villageEntityRuleName);
        Upgrade upgrade = Upgrades.Instance.Upgrade(rule.UpgradeName);
        content.SetActive((upgrade != null) && (upgrade.Level > 0));
        if ((upgrade == null) || (upgrade.Level == 0))
        {
            Upgrades.UpgradeCollected -= UpgradesOnUpgradeCollected;
            // Removing before adding ensures the handler is never attached twice.
            Upgrades.UpgradeCollected += UpgradesOnUpgradeCollected;
        }
    }

    [RuleName("VillageEntities", -1)]
    [SerializeField]
    private string villageEntityRuleName;

    [SerializeField]
    private GameObject content;

    private VillageEntityRule rule;

    [SerializeField]
    private LocationType entityUpgradeLocation;

    private void UpgradesOnUpgradeCollected(Upgrade upgrade)
    {
        if (rule.UpgradeName == upgrade.UpgradeName)
        {
            content.SetActive(true);
        }
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        // The event is static, so without this the handler would outlive this component.
        Upgrades.UpgradeCollected -= UpgradesOnUpgradeCollected;
    }

    public override void OnClick()
    {
        // The rule stays null until Start has finished waiting for the rules.
        SceneService.LoadEntityUpgrade(false, VillageOverlay.Instance.VillageCamera, entityUpgradeLocation, rule.UpgradeType);
    }
}
