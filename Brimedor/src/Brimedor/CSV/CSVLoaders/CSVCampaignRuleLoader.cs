/*
 * Builds level rules and one campaign rule from a parsed campaign CSV and stores them in the
 * shared Rules.Levels and Rules.Campaigns collections. UpdateLevelRulesFromCsv takes the first
 * sub-table and removes the levels already filed under this CSV's group name. SetupLevelRule then
 * turns each row into a LevelRule with an optional template override, CreateCampaignRule groups
 * those levels into chapters, and LinkLevels resolves "NEXT" unlocks. Levels and campaign are
 * written only after linking succeeds. The export hook returns a Failed result carrying the given
 * name.
 */
namespace Brimedor.CSV.CSVLoaders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TrollsModel.Rules;

    public class CSVCampaignRuleLoader : CSVGenericLoader
    {
        /// <summary>
        /// Returns a Failed result whose dependency list holds only the given name, which makes the
        /// base loader stop at this table.
        /// </summary>
        protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name)
        {
            return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);
        }

        /// <summary>
        /// Returns false and logs an error when Rules.Levels is null or the CSV has no sub-tables;
        /// otherwise it returns the result of UpdateCampaignAndLevelRulesFromCsv.
        /// </summary>
        private bool UpdateLevelRulesFromCsv(ICSVTable csv, string name)
        {
            if (Rules.Levels == null)
            {
                Log.Error("CSV", "Level Rules are null. Cancelling csv import...");
                return false;
            }

            string[] keys = csv.TableKeys();
            if (keys.Length == 0)
            {
                Log.Error("CSV", "There were no tables in the csv entry: " + name);
                return false;
            }

            // Only the first sub-table is read; its name also supplies the LevelType for every
            // level and for the campaign.
            string arbritraryKey = keys[0];
            var campaignData = csv.Table(arbritraryKey);
            // Clearing happens before any row is parsed, so rules built with the same group name
            // (csv.Name, set in SetupLevelRule) replace the old set rather than mixing with it. A
            // later failure therefore leaves the group with no levels.
            NukeLevelRules(csv.Name);
            return this.UpdateCampaignAndLevelRulesFromCsv(csv, campaignData);
        }

        /// <summary>
        /// Removes every level whose GroupName equals the given name.
        /// </summary>
        private static void NukeLevelRules(string groupName)
        {
            // Matches are gathered first and removed in a second pass, so Rules.Levels is not
            // changed while it is being enumerated.
            var levelsToNuke = new List<LevelRule>();
            foreach (var rule in Rules.Levels)
            {
                if (rule.Value.GroupName == groupName)
                {
                    levelsToNuke.Add(rule.Value);
                }
            }

            foreach (var rule in levelsToNuke)
            {
                Rules.Levels.Remove(rule.Name);
            }
        }

        /// <summary>
        /// The row count comes from the "Levels" column and fixes how many entries are read from
        /// levelRules everywhere below; SetupLevelRule adds exactly that many, so levelRules[i] is
        /// always in range.
        /// </summary>
        private bool UpdateCampaignAndLevelRulesFromCsv(ICSVTable csv, ICSVTable campaignData)
        {
            var csvTableLength = campaignData.ValueCount("Levels");
            var levelRules = new List<LevelRule>();

            SetupLevelRule(csv, campaignData, levelRules, csvTableLength);

            CampaignRule campaignRule;
            // Campaign building also sets each level's SubGroupName, so it must run before the
            // levels are stored. It throws FormatException on a negative chapter, and that
            // exception escapes this method.
            bool createRule = CreateCampaignRule(csv, campaignData, levelRules, csvTableLength, out campaignRule);

            // Nothing is stored when linking fails.
            if (!LinkLevels(campaignData, levelRules, csvTableLength))
            {
                return false;
            }

            for (int i = 0; i < csvTableLength; i++)
            {
                Rules.Levels.AddOrUpdate(levelRules[i].Name, levelRules[i]);
            }

            // createRule is false only for a campaign with no levels, which is then not stored.
            if (createRule)
            {
                Rules.Campaigns.AddOrUpdate(campaignRule.Name, campaignRule);
            }

            return true;
        }

        /// <summary>
        /// Fills campaignRule with name, sort order and type in every case, then returns false when
        /// there are no levels. Otherwise each level is appended to LevelNames in row order and
        /// filed into a chapter keyed by its "Chapter" value.
        /// </summary>
        private static bool CreateCampaignRule(
            ICSVTable csvTable,
            ICSVTable campaignTable,
            List<LevelRule> levelRules,
            int numLevels,
            out CampaignRule campaignRule)
        {
            campaignRule = new CampaignRule()
            {
                Name = csvTable.Name,
                SortOrder = csvTable.Value<int>("Order"),
                Type = (LevelType)CSVUtilities.TryParseEnum(typeof(LevelType), campaignTable.Name),
                LevelNames = new List<string>(),
                Chapters = new List<CampaignChapterRule>()
            };

            if (levelRules.Count == 0)
            {
                return false;
            }

            campaignRule.Chapters.Add(new CampaignChapterRule());
            var chapters = new Dictionary<int, CampaignChapterRule>();
            for (int i = 0; i < numLevels; i++)
            {
                var currentLevelRule = levelRules[i];
                campaignRule.LevelNames.Add(currentLevelRule.Name);

                // Example: Chapter values 1, 1, 2 give chapter Name_1 holding rows 0 and 1, and
                // chapter Name_2 holding row 2.
                var chapterId = campaignTable.Value<int>("Chapter", i);
                if (chapterId < 0)
                {
                    throw new FormatException("Chapter cannot be negative in campaign: " + campaignRule.Name + " was: " + chapterId);
                }
                // A chapter's settings come from the first row that names it; later rows of the
                // same chapter do not change them.
                if (!chapters.ContainsKey(chapterId))
                {
                    CreateNewCampaignChapter(
                            chapterId,
                            chapters,
                            campaignTable,
                            campaignRule.Name,
                            i);
                }

                var chapter = chapters[chapterId];
                currentLevelRule.SubGroupName = chapter.Name;
                chapters[chapterId].LevelNames.Add(currentLevelRule.Name);
            }

            // This replaces the list set above, leaving chapters in the dictionary's enumeration
            // order rather than sorted by index.
            campaignRule.Chapters = chapters.Values.ToList();
            return true;
        }

        /// <summary>
        /// Reads the chapter's unlock requirement, prefab and coming-soon flag from row level. It
        /// names the chapter with the campaign name plus "_" plus the index, e.g. "Forest_2".
        /// </summary>
        private static void CreateNewCampaignChapter(
            int chapterId,
            IDictionary<int, CampaignChapterRule> chapterRules,
            ICSVTable campaignTable,
            string campaignName,
            int level)
        {
            var chapterRule = new CampaignChapterRule
            {
                Index = chapterId,
                LevelNames = new List<string>(),
                Name = CreateChapterName(campaignName, chapterId),
                CampaignName = campaignName,
                RequiresUpgrade = campaignTable.Value<string>("RequiresUpgrade", level),
                RequiresUpgradeLevel = campaignTable.Value<int>("RequiresLevel", level),
                PrefabName = campaignTable.Value<string>("ChapterPrefab", level),
                ComingSoon = campaignTable.Value<bool>("ComingSoon", level)
            };

            chapterRules.Add(chapterId, chapterRule);
        }

        /// <summary>
        /// Builds an override named "Override" from the row's optional columns and returns true if
        /// any of them is non-empty; a field whose cell is empty keeps its default. Normal,
        /// Special, TileMap and StartingMojo are read without a Contains check, while the other
        /// columns are skipped when absent.
        /// </summary>
        private static bool CreateTemplateOverride(int levelIndex, ICSVTable table, out LevelTemplateRule templateOverride)
        {
            bool hasOverride = false;
            templateOverride = new LevelTemplateRule
            {
                Name = "Override",
                EnemyBudgets = new Dictionary<BudgetType, List<UnitBudgetLevelRule>>()
            };

            var normalBudget = table.Value<string>("Normal", levelIndex);
            if (!string.IsNullOrEmpty(normalBudget))
            {
                templateOverride.EnemyBudgets[BudgetType.Normal] = CreateBudget(normalBudget);
                hasOverride = true;
            }

            var specialBudget = table.Value<string>("Special", levelIndex);
            if (!string.IsNullOrEmpty(specialBudget))
            {
                templateOverride.EnemyBudgets[BudgetType.Special] = CreateBudget(specialBudget);
                hasOverride = true;
            }

            if (table.Contains("PowerCurve"))
            {
                var powerCurve = table.Value<string>("PowerCurve", levelIndex);
                if (!string.IsNullOrEmpty(powerCurve))
                {
                    templateOverride.PowerCurves = new List<NameWeightRule> { NameWeightRule.CreateSingle(powerCurve) };
                    hasOverride = true;
                }
            }

            if (table.Contains("ProceduralCurve"))
            {
                var proceduralCurve = table.Value<string>("ProceduralCurve", levelIndex);
                if (!string.IsNullOrEmpty(proceduralCurve))
                {
                    templateOverride.ProceduralPowerCurves = new List<NameWeightRule> { NameWeightRule.CreateSingle(proceduralCurve) };
                    hasOverride = true;
                }
            }

            if (table.Contains("Resource"))
            {
                var res = table.Value<string>("Resource", levelIndex);
                if (!string.IsNullOrEmpty(res))
                {
                    templateOverride.Resource = res;
                    hasOverride = true;
                }
            }

            if (table.Contains("Army"))
            {
                var army = table.Value<string>("Army", levelIndex);
                if (!string.IsNullOrEmpty(army))
                {
                    templateOverride.Army = army;
                    hasOverride = true;
                }
            }

            var tileMap = table.Value<string>("TileMap", levelIndex);
            if (!string.IsNullOrEmpty(tileMap))
            {
                templateOverride.TileMaps = new List<NameWeightRule> { NameWeightRule.CreateSingle(tileMap) };
                hasOverride = true;
            }

            if (table.Contains("ShardLoot"))
            {
                var shardloot = table.Value<string>("ShardLoot", levelIndex);
                // The literal "NULL" counts as empty here.
                if (!string.IsNullOrEmpty(shardloot) && shardloot != "NULL")
                {
                    templateOverride.ShardLoot = shardloot;
                    hasOverride = true;
                }
            }

            var mojoOverride = table.Value<string>("StartingMojo", levelIndex);
            if (!string.IsNullOrEmpty(mojoOverride))
            {
                // -1 is the value kept when the text does not parse. For example, "12" gives 12,
                // while "abc" gives -1 and logs an error; either case still counts as an override.
                templateOverride.StartingMojoOverride = -1;
                int startingMojoOverride;
                if (int.TryParse(mojoOverride, out startingMojoOverride))
                {
                    templateOverride.StartingMojoOverride = startingMojoOverride;
                }
                else
                {
                    Log.Error("CSV", "Invalid mojo override at level index " + levelIndex + ": '" + mojoOverride + "'");
                }

                hasOverride = true;
            }

            return hasOverride;
        }

        /// <summary>
        /// Returns a one-element list whose entry has PowerLevel 0. A single entry such as
        /// "Goblin:2" sets Select to "Goblin", and its weight is not used. Several entries such as
        /// "Goblin:2, Orc:0.5" become Multiple, with choices weighted 2 and 0.5, each with Chance
        /// 1. Entries that fail to parse are left out, and a failed single entry leaves Budget
        /// unset.
        /// </summary>
        private static List<UnitBudgetLevelRule> CreateBudget(string weightString)
        {
            var powerLevelRule = new UnitBudgetLevelRule { PowerLevel = 0 };

            var baseBudgetRule = new List<UnitBudgetLevelRule>
            {
                powerLevelRule
            };

            string name;
            float weight;
            var split = weightString.Split(',');
            switch (split.Length)
            {
                case 1:
                    if (TryGetNameWeight(split[0], out name, out weight))
                    {
                        powerLevelRule.Budget = new BudgetSelectionGroupRule
                        {
                            Select = name
                        };
                    }
                    break;
                case 0:
                    break;
                default:
                    var budgetChoices = new List<BudgetSelectionGroupRule>();
                    // Budget is attached before choices are added; the list is filled afterwards
                    // through the shared reference.
                    powerLevelRule.Budget = new BudgetSelectionGroupRule
                    {
                        Multiple = budgetChoices
                    };

                    foreach (var nameWeight in split)
                    {
                        if (TryGetNameWeight(nameWeight, out name, out weight))
                        {
                            budgetChoices.Add(new BudgetSelectionGroupRule
                                {
                                    Select = name,
                                    BudgetWeight = weight,
                                    Chance = 1f
                                });
                        }
                    }
                    break;
            }

            return baseBudgetRule;
        }

        /// <summary>
        /// Splits "name:weight" and trims the name. "Orc" gives weight 1, and "Orc:0.5" gives 0.5,
        /// parsed with the invariant culture so a dot is the decimal separator in every locale.
        /// More than one colon or a non-numeric weight logs an error and returns false, with name
        /// null and weight 0.
        /// </summary>
        private static bool TryGetNameWeight(string nameWeight, out string name, out float weight)
        {
            var split = nameWeight.Trim().Split(':');
            if (split.Length <= 2)
            {
                name = split[0].Trim();
                if (split.Length == 1)
                {
                    weight = 1f;
                    return true;
                }

                if (float.TryParse(split[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out weight))
                {
                    return true;
                }
            }

            Log.Error("CSV", "Invalid unit budget string: " + nameWeight);
            name = null;
            weight = 0f;
            return false;
        }

        /// <summary>
        /// Adds one LevelRule per row. Type comes from the sub-table name and GroupName from the
        /// CSV name, which is the key NukeLevelRules matches on. NextLevels starts empty and is
        /// filled by LinkLevels.
        /// </summary>
        private static void SetupLevelRule(ICSVTable csv, ICSVTable table, ICollection<LevelRule> levels, int csvTableLength)
        {
            var enumType = (LevelType)CSVUtilities.TryParseEnum(typeof(LevelType), table.Name);

            for (int i = 0; i < csvTableLength; i++)
            {
                // Tier is optional, defaults to 0, and sets both loot level and cost level.
                int tier = 0;
                if (table.Contains("Tier"))
                {
                    tier = table.Value<int>("Tier", i);
                }

                var levelRule = new LevelRule
                {
                    Name = table.Value<string>("Name", i),
                    Type = enumType,
                    AlwaysUnlocked = table.Value<bool>("AlwaysUnlocked", i),
                    EnemyLevel = table.Value<int>("EnemyLevel", i),
                    Difficulty = table.Value<int>("Difficulty", i),
                    Templates = GetCleanStrArray("Templates", table, i),
                    GroupName = csv.Name,
                    ContentType = table.Value<LevelContentType>("ContentType", i),
                    AnalyticsId = table.Value<int>("AnalyticsId", i),
                    Tutorial = table.Value<bool>("Tutorial", i),
                    NextLevels = new List<string>(),
                    LootLevel = tier,
                    CostLevel = tier
                };
                // The rule is added before its override is attached; the list holds the same
                // object, so the later assignment still reaches it.
                levels.Add(levelRule);

                LevelTemplateRule templateOverride;
                if (CreateTemplateOverride(i, table, out templateOverride))
                {
                    levelRule.TemplateOverride = templateOverride;
                }
            }
        }

        /// <summary>
        /// Sets each level's NextLevels from "UnlocksLevels" and replaces every "NEXT" entry with
        /// the name of the following row. For example, row 2 of 5 with "NEXT, Boss" gets row 3's
        /// name and "Boss". Fails when the column is missing or the last row uses "NEXT".
        /// </summary>
        private static bool LinkLevels(ICSVTable table, IList<LevelRule> levels, int csvTableLength)
        {
            for (int i = 0; i < csvTableLength; i++)
            {
                LevelRule rule = levels[i];

                // The check sits inside the loop, so with zero rows the method returns true even
                // without the column.
                if (!table.Contains("UnlocksLevels"))
                {
                    Log.Error("CSV", "CSV does not contain 'UnlocksLevels' column");
                    return false;
                }

                var nextLevels = GetCleanStrArray("UnlocksLevels", table, i);
                // The same list is assigned and then edited in place, so the replacements land in
                // rule.NextLevels.
                rule.NextLevels = nextLevels;
                bool isLastLevel = i == csvTableLength - 1;
                for (int index = 0; index < nextLevels.Count; index++)
                {
                    if (nextLevels[index] != "NEXT")
                    {
                        continue;
                    }

                    if (isLastLevel)
                    {
                        Log.Error("CSV", "Trying to unlock NEXT stage when there are no more stages in the campaign (" + rule.Name + ")");
                        return false;
                    }

                    rule.NextLevels[index] = levels[i + 1].Name;
                }
            }

            return true;
        }

        private static string CreateChapterName(string campaignName, int chapter)
        {
            return campaignName + "_" + chapter;
        }

        /// <summary>
        /// Returns the cell's values at that row. When the first value is empty the whole list is
        /// cleared, so a blank cell yields an empty list rather than one empty name. Only the first
        /// value is checked.
        /// </summary>
        private static List<string> GetCleanStrArray(string id, ICSVTable table, int atIndex)
        {
            var strArray = table.Values<string>(id, atIndex);
            if (strArray.Count > 0 && string.IsNullOrEmpty(strArray[0]))
            {
                strArray.Clear();
            }

            return strArray;
        }
    }
}
