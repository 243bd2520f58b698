/*
 * Info dialog for an upgrade entity. It fills the shared title, description and preview from the
 * entity's rule and level, lays out the stats and skills panels, and after opening uses the
 * entity's render texture as the dialog background.
 */
using System;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    public class InfoPanel : EntityPanel<InfoPanel>
    {
        [SerializeField]
        private StatsPanel stats;

        [SerializeField]
        private SkillsPanel skills;

        public static Texture currentBackground;

        protected override void Initialize([NotNull] UpgradeEntity upgrade)
        {
            if (upgrade == null)
            {
                throw new ArgumentNullException("upgrade");
            }

            UpgradeRule upgradeRule = upgrade.UpgradeRule;
            // The level is raised to at least 1, so an entity at level 0 is shown as level 1.
            int level = Mathf.Clamp(upgrade.Level, 1, int.MaxValue);

            string titleKey = upgradeRule.NameLocalizationKey;
            string descriptionKey = upgradeRule.DescLocalizationKey;

            
            // Villager keys are built from the upgraded entity's name in upper case. An entity
            // named Archer gets UPGRADE_ARCHER_NAME and UPGRADE_ARCHER_DESC.
            if (upgradeRule.UpgradeId == UpgradeId.VILLAGER)
            {
                titleKey = "UPGRADE_" + upgradeRule.UpgradedEntityName.ToUpper() + "_NAME";
                descriptionKey = "UPGRADE_" + upgradeRule.UpgradedEntityName.ToUpper() + "_DESC";
            }
            
            Initialize(upgradeRule, level, titleKey, descriptionKey);
            
            stats.UpdateLayout(upgradeRule, level, false, false, false);
            stats.Show();

            skills.UpdateLayout(upgradeRule, level, false);
            skills.Show();
        }

        protected override void Open()
        {
            // The base Open already runs Initialize and logs a missing entity. This override only
            // returns in that case before setting the background.
            base.Open();
            
            UpgradeEntity upgradeEntity = UIStack.Stack.GetContext(Scene.State) as UpgradeEntity;
            if (upgradeEntity == null)
            {
                return;
            }

            RenderTexture render = upgradeEntity.texture;

            DialogPanel.Background.texture = render;
        }
    }
}
