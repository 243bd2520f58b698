/*
 * Panels that fill the skill and stat lists of an upgrade view from one level's rule, using pooled
 * rows. Each UpdateLayout resets Finish, returns the previous rows to the pool and hides the list
 * before building new rows. Show then displays the rows at once, or PlayOpenAnimation reveals them
 * one by one. The two yield instructions end after a set time or as soon as the panel's Finish
 * flag is set, so setting Finish cuts the remaining waits short. SlotIcon looks up slot sprites by
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    public class WaitForFinishOrSeconds : CustomYieldInstruction
    {
        float endTime;
        SkillsPanel statsPanel;

        /// <summary>
        /// The deadline is fixed at construction: made at time 10 with 0.2 seconds, it waits until
        /// 10.2 unless Finish becomes true first.
        /// </summary>
        public override bool keepWaiting => !statsPanel.Finish && Time.time < endTime;

        public WaitForFinishOrSeconds(float seconds, SkillsPanel statsPanel)
        {
            endTime = Time.time + seconds;
            this.statsPanel = statsPanel;
        }
    }

    public class WaitForStatsFinishOrSeconds : CustomYieldInstruction
    {
        float endTime;
        StatsPanel statsPanel;

        /// <summary>
        /// Same rule as above, reading the stats panel's flag.
        /// </summary>
        public override bool keepWaiting => !statsPanel.Finish && Time.time < endTime;

        public WaitForStatsFinishOrSeconds(float seconds, StatsPanel statsPanel)
        {
            endTime = Time.time + seconds;
            this.statsPanel = statsPanel;
        }
    }


    [Serializable]
    public class SkillsPanel
    {
        [SerializeField]
        private Polyglot.LocalizedText title;
        [SerializeField]
        private GameObject separator;
        [SerializeField]
        private ContentPanel skillsContent;
        [SerializeField]
        private CanvasGroup skillsContentAlpha;
        [SerializeField]
        private GameObject skillPrefab;
        [SerializeField]
        private GameObject disabledSkillPrefab;
        /// <summary>
        /// Rows currently taken from the pool; ReleasePrefabs returns them before each rebuild.
        /// </summary>
        private List<BaseEntitySkill> skills = new List<BaseEntitySkill>();

        public bool Finish { get; set; }

        #region Methods

        public void UpdateLayout(UpgradeRule upgrade, int level, bool onlyShowDelta = false)
        {
            Finish = false;

            ReleasePrefabs();
            Hide();

            // Types other than unit, building, spell and ultimate leave the previous title key in
            // place.
            switch (upgrade.Type)
            {
                case UpgradeType.Unit:
                    title.Key = "SKILLS_TITLE_UNIT";
                    break;
                case UpgradeType.Building:
                    title.Key = "SKILLS_TITLE_BUILDING";
                    break;
                case UpgradeType.Spell:
                    title.Key = "SKILLS_TITLE_SPELL";
                    break;
                case UpgradeType.Ultimate:
                    title.Key = "SKILLS_TITLE_ULTIMATE";
                    break;
                default:
                    // skip
                    break;
            }

            var upgradeLevelRule = PlayerEntityService.GetLevelRule(upgrade, level);
            if (upgradeLevelRule.Upgrades != null)
            {
                CreateSkills(level, upgradeLevelRule, onlyShowDelta);
            }
        }

        private void ReleasePrefabs()
        {
            for (int i = 0; i < skills.Count; i++)
            {
                var skill = skills[i];
                // A null entry is logged and skipped rather than returned to the pool; the list is
                // cleared either way.
                if (skill == null)
                {
                    Log.ErrorNullRef("Skills", " skill in skills array");
                    continue;
                }
                PoolService.Put(skill, skill.GameObject);
            }

            skills.Clear();
        }

        private void CreateSkills(int level, ILevelUpgradeRule currentUpgradeRule, bool onlyShowDelta)
        {
            if (currentUpgradeRule == null)
            {
                Log.WarnNullRef("Skills", "CurrentUpgrade");
                return;
            }

            var currentUpgrades = currentUpgradeRule.Upgrades;
            if (currentUpgrades == null)
            {
                Log.WarnNullRef("Skills", "currentUpgradeRule.Upgrades");
                return;
            }

            for (int i = 0; i < currentUpgrades.Count; i++)
            {
                var upgrade = currentUpgrades[i];
                // In delta mode a skill is left out when it unlocks above the current level or
                // when none of its values is marked ShowDelta. Example: at level 2 a skill
                // unlocking at 3 is skipped here, while outside delta mode it is added as a
                // disabled row.
                if (onlyShowDelta)
                {
                    if (upgrade.UnlockLevel > level)
                    {
                        continue;
                    }
                    var values = upgrade.Values;

                    var skip = true;
                    for (int k = 0; k < values.Count; k++)
                    {
                        if (values[k].ShowDelta)
                        {
                            skip = false;
                            break;
                        }
                    }

                    if (skip)
                    {
                        continue;
                    }
                }
                AddSkill(upgrade, level);
            }

        }

        private void AddSkill(LevelUpgradeRule upgrade, int level)
        {
            BaseEntitySkill s = null;
            // Skills unlocked at or below the level use the normal prefab, and later ones use the
            // disabled prefab.
            if (level >= upgrade.UnlockLevel)
            {
                s = PoolService.Get<EntitySkill>(skillPrefab, skillsContent.Transform);
            }
            else
            {
                s = PoolService.Get<DisabledEntitySkill>(disabledSkillPrefab, skillsContent.Transform);
            }

            // The row is tracked only when the pool returned one; otherwise the error is logged
            // and the skill is left out.
            if (s == null)
            {
                Log.ErrorNullRef("Skills", " failed to retrieve skill prefab");
                return;
            }

            s.UpdateLayout(upgrade, level);
            skills.Add(s);
        }

        public void Hide()
        {
            skillsContentAlpha.alpha = 0;
            skillsContent.SetActive(false);
        }

        /// <summary>
        /// Sets the separator and waits the initial delay. Then, if any skills exist, it shows the
        /// list and triggers Open on each row with a pause between rows. Once Finish is set every
        /// wait ends early, so the remaining rows open without pauses.
        /// </summary>
        public IEnumerator PlayOpenAnimation(bool showSeparator, float delay = 1f, float delayBetweenOpen = 0.2f)
        {
            separator.SetActive(showSeparator);
            yield return new WaitForFinishOrSeconds(delay, this);

            if (skills.Count > 0)
            {
                skillsContentAlpha.alpha = 1;
                skillsContent.SetActive(true);
                for (var index = 0; index < skills.Count; index++)
                {
                    skills[index].SetTrigger("Open");
                    yield return new WaitForFinishOrSeconds(delayBetweenOpen, this);
                }
            }
        }

        public void Show()
        {
            // Shows the list only when it has rows, with no animation.
            skillsContentAlpha.alpha = skills.Count > 0 ? 1 : 0;
            skillsContent.SetActive(skills.Count > 0);
        }

        #endregion


    }

    public static class SlotIcon
    {
        public static Sprite Get(IIconName icon)
        {
            return Get(icon.IconName);
        }

        public static Sprite Get(string key)
        {
            // An unregistered name gives a null sprite.
            var sprite = SlotSpriteRegistry.FindByName(key);
            return sprite != null ? sprite.Sprite : null;
        }
    }

    [Serializable]
    public class StatsPanel
    {
        [SerializeField]
        private ContentPanel statsContent;
        [SerializeField]
        private CanvasGroup statsContentAlpha;
        [SerializeField]
        private GameObject statsPrefab;
        [SerializeField]
        private GameObject immunitiesPrefab;
        /// <summary>
        /// Pooled immunity row, present only for units whose level rule lists buff immunities.
        /// </summary>
        private EntityImmunities immunities;
        private List<EntityStat> stats = new List<EntityStat>();

        public int StatCount
        {
            // Treats a missing list as empty.
            get { return stats == null ? 0 : stats.Count; }
        }

        public bool Finish { get; set; }

        #region Methods

        public void UpdateLayout(UpgradeRule upgrade, int level, bool onlyShowDelta = false, bool showBonusValue = true, bool showNextLevelValue = false)
        {
            Finish = false;

            PutStatUpgrades();
            Hide();

            var currentLevelRule = PlayerEntityService.GetLevelRule(upgrade, level);
            // The next level's rule is fetched only when next-level values are requested;
            // otherwise rows get null for it.
            var nextLevelRule = showNextLevelValue ? PlayerEntityService.GetLevelRule(upgrade, level + 1) : null;
            if (currentLevelRule == null)
            {
                Log.ErrorNullRef("StatsPanel", string.Format("Could not find level rule for {0} ({1}) at level {2}", upgrade.UpgradedEntityName, upgrade.Type, level));
                return;
            }

            if (currentLevelRule.Stats != null)
            {
                CreateStats(currentLevelRule, level, onlyShowDelta, showBonusValue, nextLevelRule);
            }

            // Units also get an immunity row, added after the stat rows.
            if (upgrade.Type == UpgradeType.Unit)
            {
                CreateUnitStats(upgrade, level);
            }
        }

        private void CreateUnitStats(UpgradeRule upgrade, int level)
        {
            var unitRule = UnitService.GetRule(upgrade);
            if (unitRule == null)
            {
                Log.ErrorNullRef("StatsPanel", string.Format("Could not find unit rule for {0} ({1})", upgrade.UpgradedEntityName, upgrade.Type));
                return;
            }

            if (unitRule.Levels == null || unitRule.Levels.Count == 0)
            {
                Log.ErrorNullRef("StatsPanel", string.Format("Could not find level rule for {0} ({1})", upgrade.UpgradedEntityName, upgrade.Type));
                return;
            }

            // Clamps the level to the last defined unit level and turns it into a zero-based
            // index. Example: with 5 levels, level 7 gives index 4, level 3 gives 2, and level 0
            // gives -1, which is logged as an error.
            var levelIndex = Math.Min(unitRule.Levels.Count, level) - 1;
            if (levelIndex < 0)
            {
                Log.Error("StatsPanel", "No level rules for " + upgrade.Name);
                return;
            }

            var levelRule = unitRule.Levels[levelIndex];
            var buffImmunities = levelRule.BuffImmunities;
            if (buffImmunities != null && buffImmunities.Count > 0)
            {
                immunities = PoolService.Get<EntityImmunities>(immunitiesPrefab, statsContent.Transform);
                immunities.UpdateLayout(levelRule);
            }
        }

        private void PutStatUpgrades()
        {
            for (int i = 0; i < stats.Count; i++)
            {
                var stat = stats[i];
                PoolService.Put(stat, stat.GameObject);
            }

            if (immunities != null)
            {
                PoolService.Put(immunitiesPrefab, immunities.GameObject);
                // Cleared so the next rebuild does not return the same row to the pool twice.
                immunities = null;
            }

            stats.Clear();
        }

        public void Show()
        {
            statsContentAlpha.alpha = stats.Count > 0 ? 1 : 0;
            statsContent.SetActive(stats.Count > 0);
            for (int i = 0; i < stats.Count; i++)
            {
                // Each row also gets its Show trigger, unlike the skills panel, which only toggles
                // visibility.
                stats[i].SetTrigger("Show");
            }
        }

        public void Hide()
        {
            statsContentAlpha.alpha = 0;
            statsContent.SetActive(false);
        }

        private void CreateStats(ILevelUpgradeRule currentUpgradeRule, int level, bool onlyShowDelta, bool showBonusValue, ILevelUpgradeRule nextUpgradeRule)
        {
            if (currentUpgradeRule == null)
            {
                Log.WarnNullRef("StatsPanel", "CurrentUpgrade");
                return;
            }

            var currentStats = currentUpgradeRule.Stats;
            if (currentStats == null)
            {
                Log.WarnNullRef("StatsPanel", "currentUpgradeRule.Upgrades");
                return;
            }

            for (int i = 0; i < currentStats.Count; i++)
            {
                var stat = currentStats[i];
                // The next stat is taken at the same index, so the next level's Stats list must
                // hold at least as many entries, in the same order.
                var nextStat = nextUpgradeRule != null ? nextUpgradeRule.Stats[i] : null;
                // Delta filtering applies only above level 1: at level 1 every stat is listed,
                // while at level 2 in delta mode only stats marked ShowDelta are listed.
                if (onlyShowDelta && !stat.ShowDelta && level > 1)
                {
                    continue;
                }
                AddStat(currentUpgradeRule, stat, showBonusValue, nextUpgradeRule, nextStat);
            }
        }

        private void AddStat(ILevelUpgradeRule currentUpgradeRule, LevelStatRule stat, bool showBonusValue, ILevelUpgradeRule nextUpgradeRule, LevelStatRule nextStat)
        {
            var entityStat = PoolService.Get<EntityStat>(statsPrefab, statsContent.Transform);
            entityStat.UpdateLayout(currentUpgradeRule, stat, showBonusValue, nextUpgradeRule, nextStat);
            stats.Add(entityStat);
        }

        /// <summary>
        /// Triggers Open on each row with a pause, waits before the reveal, then triggers Reveal on
        /// each row with its own pause. Once Finish is set, no pause is created between Open
        /// triggers and the later waits end at once.
        /// </summary>
        public IEnumerator PlayOpenAnimation(float delayBetweenOpen = 0.2f, float delayBeforeReveal = 1f, float revealDelay = 0.1f)
        {
            if (stats.Count > 0)
            {
                statsContentAlpha.alpha = 1;
                statsContent.SetActive(true);
                for (var index = 0; index < stats.Count; index++)
                {
                    stats[index].SetTrigger("Open");
                    if (!Finish)
                    {
                        yield return new WaitForStatsFinishOrSeconds(delayBetweenOpen, this);
                    }
                }

                yield return new WaitForStatsFinishOrSeconds(delayBeforeReveal, this);

                for (var index = 0; index < stats.Count; index++)
                {
                    stats[index].SetTrigger("Reveal");
                    yield return new WaitForStatsFinishOrSeconds(revealDelay, this);
                }
            }
        }

        #endregion
    }
}
