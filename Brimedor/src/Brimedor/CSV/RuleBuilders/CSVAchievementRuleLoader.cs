/*
 * Builds one achievement rule with per-level requirements and rewards from a parsed CSV and stores
 * it in Rules.Achievements. Top-level fields come from the CSV's own values, the level count from
 * the first sub-table's "Levels" column, and each level's fields from the "Required" and "Reward"
 * tables at the same row. The errors field collects any missing column or unparseable condition
 * across the whole pass, and the rule is stored only when none occurred. The export hook returns a
 * Failed result carrying the given name.
 */
namespace Brimedor.CSV.RuleBuilders
{
    using System;
    using System.Collections.Generic;
    using CSV;
    using CSV.CSVLoaders;
    using TrollsModel.Rules;
    using Newtonsoft.Json;

    public class CSVAchievementRuleLoader : CSVGenericLoader
    {
        /// <summary>
        /// Set by TryGetRequiredValue and ParseConditions. It is checked only after every field has
        /// been read, so one bad cell blocks the whole achievement.
        /// </summary>
        private bool errors;

        protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name)
        {
            return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);
        }

        private bool UpdateAchievementRules(ICSVTable csv, string name)
        {
            // Reset here so a failure from an earlier run does not block this one.
            this.errors = false;

            if (Rules.Achievements == null)
            {
                Log.Error("CSV", "Achievement rules are null. Cancelling csv import...");
                return false;
            }

            string[] keys = csv.TableKeys();
            if (keys.Length == 0)
            {
                Log.Error("CSV", "There were no tables in the csv entry: " + name);
                return false;
            }

            var levels = new List<AchievementLevelRule>();
            // Type is read directly rather than through TryGetRequiredValue, so a missing Type
            // column does not set errors.
            var achievementRule = new AchievementRule
            {
                Name = csv.Name,
                Levels = levels,
                Type = csv.Value<AchievementType>("Type"),
                UpgradeName = this.TryGetRequiredValue<string>(csv, "UpgradeName"),
                UpgradeType = this.TryGetRequiredValue<UpgradeType>(csv, "UpgradeType"),
                CampaignName = this.TryGetRequiredValue<string>(csv, "CampaignName"),
                ChapterIndex = this.TryGetRequiredValue<int>(csv, "ChapterIndex"),
                Currency = this.TryGetRequiredValue<Currency>(csv, "Currency"),
                IconName = this.TryGetRequiredValue<string>(csv, "IconName"),
                LevelType = this.TryGetRequiredValue<LevelType>(csv, "LevelType"),
                SortOrder = this.TryGetRequiredValue<int>(csv, "SortOrder"),
                SpellName = this.TryGetRequiredValue<string>(csv, "SpellName"),
                UnitName = this.TryGetRequiredValue<string>(csv, "UnitName")
            };

            string key = keys[0];

            // Target group (per level)
            var target = csv.Table(key);

            // Example: a "Levels" count of 3 reads rows 0, 1 and 2 of Required and Reward.
            var levelCount = target.ValueCount("Levels");
            var requirements = csv.Table("Required");
            var rewards = csv.Table("Reward");

            for (int i = 0; i < levelCount; i++)
            {
                var rule = new AchievementLevelRule
                {
                    // requirements
                    Count = this.TryGetRequiredValue<int>(requirements, "Count", i),
                    MinLevel = this.TryGetRequiredValue<int>(requirements, "MinLevel", i),

                    // rewards
                    Loot = this.TryGetRequiredValue<string>(rewards, "LootRule", i),
                    LootLevel = this.TryGetRequiredValue<int>(rewards, "LootLevel", i),
                    ShardLoot = this.TryGetRequiredValue<string>(rewards, "ShardLootRule", i),
                    Unlock = this.TryGetRequiredValue<string>(rewards, "Unlock", i),
                };

                // A blank cell gives null conditions without an error; only a missing column or
                // bad JSON sets errors.
                var conditionString = this.TryGetRequiredValue<string>(requirements, "Conditions", i);
                rule.Conditions = this.ParseConditions(conditionString);

                levels.Add(rule);
            }

            if (!this.errors)
            {
                Rules.Achievements.AddOrUpdate(achievementRule.Name, achievementRule);
            }

            return !this.errors;
        }

        /// <summary>
        /// Expects a JSON array of GameProgressConditionRule. Null or whitespace-only text returns
        /// null, and any exception from deserializing sets errors, logs the text and returns null.
        /// </summary>
        private List<GameProgressConditionRule> ParseConditions(string conditionString)
        {
            if (conditionString == null)
            {
                return null;
            }

            conditionString = conditionString.Trim();
            if (conditionString == string.Empty)
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<List<GameProgressConditionRule>>(conditionString);
            }
            catch (Exception)
            {
                this.errors = true;
                Log.Error("CSV", "Failed to parse condition string: '" + conditionString + "'");
                return null;
            }
        }

        /// <summary>
        /// index defaults to 0 for single-value header columns. A missing column yields default(T),
        /// such as null or zero, and marks errors so the rule is not stored.
        /// </summary>
        private T TryGetRequiredValue<T>(ICSVTable table, string name, int index = 0)
        {
            if (table.Contains(name))
            {
                return table.Value<T>(name, index);
            }

            this.errors = true;
            return default(T);
        }
    }
}
