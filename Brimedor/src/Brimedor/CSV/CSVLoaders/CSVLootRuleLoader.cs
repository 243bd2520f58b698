/*
 * Turns one loot sheet into a single LootRule and stores it in Rules.Loot under the sheet's name.
 * UpdateLootRules handles the weighted part first: each RarityN table takes its weight and graphic
 * id from row N of the Rarities table and gets one empty level per "Levels" value. ParseLootWeight
 * then fills those levels from the content subtables, NormalizeLootWeights scales each level, and
 * the rarity weights are finally scaled across all tables. The optional Fixed table follows the
 * same pattern: ParseFixedLootContent fills level shells built beforehand, and an optional
 * ChestSelect table adds one chest selection per level. Any missing required table, column or row
 * returns false before the rule is stored.
 */
namespace Brimedor.CSV.CSVLoaders
{
    using System.Collections.Generic;
    using TrollsModel.Rules;

    public class CSVLootRuleLoader : CSVGenericLoader
    {
        /// <summary>
        /// Export loading has no support here: it reports Failed for every table, and rules are
        /// built only by the import path below.
        /// </summary>
        protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name)
        {
            return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);
        }

        /// <summary>
        /// Builds a loot rule from Rarity0..Rarity9 tables, which are weighted by the Rarities
        /// table, and from an optional Fixed table.
        /// </summary>
        private bool UpdateLootRules(ICSVTable csv, string name)
        {
            // A null Rules.Loot cancels the import before any rule is built, because there would
            // be nowhere to store the result.
            if (Rules.Loot == null)
            {
                Log.Error("CSV", "Loot rules are null. Cancelling csv import...");
                return false;
            }
            
            // The rule name is the sheet name, so importing the same sheet again replaces the
            // earlier rule through AddOrUpdate instead of adding a second one.
            var rule = new LootRule
            {
                Name = csv.Name,
                Tables = new List<LootRarityTableRule>()
            };
            
            if (csv.ContainsTable("Rarity0"))
            {
                // These stay null only when the Rarities table is absent, and that case returns
                // before the loop below reads them.
                List<float> chances = null;
                List<int> graphicids = null;
                if (csv.ContainsTable("Rarities"))
                {
                    var rarities = csv.Table("Rarities");
                    // A null result from Values is treated as a missing column and aborts the
                    // whole import, not just this rarity.
                    chances = rarities.Values<float>("Weight");
                    if (chances == null)
                    {
                        Log.Error("CSV", "Missing Chance column in CSV " + csv.Name);
                        return false;
                    }

                    graphicids = rarities.Values<int>("GraphicID");
                    if (graphicids == null)
                    {
                        Log.Error("CSV", "Missing GraphicID column in CSV " + csv.Name);
                        return false;
                    }
                }
                else
                {
                    Log.Error("CSV", "Missing Rarities table in CSV " + csv.Name);
                    return false;
                }

                // This sums the raw weights of every rarity table actually read, so the division
                // after the loop uses the same set of tables.
                var totalChances = 0f;
                // At most ten rarity tables are read, and reading stops at the first missing
                // index, so a gap hides every later rarity.
                for (int currRarity = 0; currRarity < 10; currRarity++)
                {
                    var rarityName = "Rarity" + currRarity;
                    if (!csv.ContainsTable(rarityName))
                    {
                        break;
                    }

                    // Rarity n takes its weight and graphic id from row n of Rarities, so Rarities
                    // needs a row for each rarity table present.
                    if (currRarity >= chances.Count)
                    {
                        Log.Error("CSV", "Missing weight entry in Rarities table at index " + currRarity + " in CSV " + csv.Name);
                        return false;
                    }

                    if (currRarity >= graphicids.Count)
                    {
                        Log.Error("CSV", "Missing graphicid entry in Rarities table at index " + currRarity + " in CSV " + csv.Name);
                        return false;
                    }

                    var rarityTable = csv.Table(rarityName);
                    // The count of values in the "Levels" column sets how many loot levels this
                    // rarity has; for example, three values give levels 1, 2 and 3.
                    var levels = rarityTable.ValueCount("Levels");

                    var rarityRule = new LootRarityTableRule
                    {
                        Rarity = currRarity,
                        Weight = chances[currRarity]
                    };
                    // Raw weights are summed here and normalised after the loop; for example
                    // weights 3 and 1 become 0.75 and 0.25.
                    totalChances += rarityRule.Weight;
                    rarityRule.GraphicId = graphicids[currRarity];
                    // The shells start with empty Weights and must exist before ParseLootWeight
                    // runs, because it walks this list by index to match table rows.
                    var levelRules = new List<WeightedLootLevelRule>();
                    for (int currLevel = 0; currLevel < levels; currLevel++)
                    {
                        var levelRule = new WeightedLootLevelRule
                        {
                            Level = currLevel + 1,
                            Weights = new List<LootWeightRule>()
                        };
                        levelRules.Add(levelRule);
                    }
                    rarityRule.Levels = levelRules;

                    // Content types are added in this order, which sets the order of each level's
                    // Weights list.
                    ParseLootWeight(rarityRule, rarityTable, LootContentType.Mojo);
                    ParseLootWeight(rarityRule, rarityTable, LootContentType.Gems);
                    ParseLootWeight(rarityRule, rarityTable, LootContentType.Troll);
                    ParseLootWeight(rarityRule, rarityTable, LootContentType.Upgrade);
                    ParseLootWeight(rarityRule, rarityTable, LootContentType.Genie);
                    ParseLootWeight(rarityRule, rarityTable, LootContentType.Shards);
                    // Normalising runs only after all six content types are added, because it
                    // divides each weight by the sum of the whole level.
                    NormalizeLootWeights(rarityRule);
                    rule.Tables.Add(rarityRule);
                }

                // With all weights zero the raw values are kept, which avoids dividing by zero.
                if (totalChances > 0)
                {
                    foreach (var rarityRule in rule.Tables)
                    {
                        rarityRule.Weight /= totalChances;
                    }
                }
            }
            
            // The Fixed table is independent of the rarity tables, so a sheet may have both,
            // either or neither.
            if (csv.ContainsTable("Fixed"))
            {
                var fixedTable = csv.Table("Fixed");
                // Fixed levels are counted from Fixed's own "Levels" column, not from any rarity
                // table.
                var levels = fixedTable.ValueCount("Levels");
                var fixedLevelRules = new List<FixedLootLevelRule>();
                for (int currLevel = 0; currLevel < levels; currLevel++)
                {
                    var levelRule = new FixedLootLevelRule
                    {
                        Level = currLevel + 1,
                        ContentList = new List<LootContentRule>()
                    };
                    
                    fixedLevelRules.Add(levelRule);
                }
                // The list is attached to the rule before the content is parsed, because
                // ParseFixedLootContent reads the levels through loot.FixedLevels.
                rule.FixedLevels = fixedLevelRules;

                // Each call reads the subtable named after its content type; for example, Gems
                // reads a "Gems" subtable, and an absent subtable adds nothing.
                ParseFixedLootContent(rule, fixedTable, LootContentType.Mojo);
                ParseFixedLootContent(rule, fixedTable, LootContentType.Gems);
                ParseFixedLootContent(rule, fixedTable, LootContentType.Troll);
                ParseFixedLootContent(rule, fixedTable, LootContentType.Upgrade);
                ParseFixedLootContent(rule, fixedTable, LootContentType.Genie);
                ParseFixedLootContent(rule, fixedTable, LootContentType.Shards);

                // One chest selection is read per fixed level, so ChestSelect needs at least as
                // many rows as the Fixed table has levels.
                if (fixedTable.ContainsTable("ChestSelect"))
                {
                    var chestSelectTable = fixedTable.Table("ChestSelect");
                    // All three columns are checked before any row is read. A failure returns
                    // false after the tables and fixed levels are built, so nothing is stored.
                    if (!chestSelectTable.Contains("LootTable"))
                    {
                        Log.Error("CSV", "ChestSelect table is missing LootTable in CSV " + csv.Name);
                        return false;
                    }
                    
                    if (!chestSelectTable.Contains("LootLevel"))
                    {
                        Log.Error("CSV", "ChestSelect table is missing LootLevel in CSV " + csv.Name);
                        return false;
                    }
                    
                    if (!chestSelectTable.Contains("ShardTable"))
                    {
                        Log.Error("CSV", "ChestSelect table is missing ShardTable in CSV " + csv.Name);
                        return false;
                    }

                    // currSlot is both the fixed level index and the ChestSelect row; for example,
                    // slot 0 fills the level numbered 1.
                    for (int currSlot = 0; currSlot < fixedLevelRules.Count; currSlot++)
                    {
                        var chestSelectRule = new LootContentChestSelectRule
                        {
                            LootTable = chestSelectTable.Value<string>("LootTable", currSlot),
                            LootLevel = chestSelectTable.Value<int>("LootLevel", currSlot),
                            ShardTable = chestSelectTable.Value<string>("ShardTable", currSlot)
                        };
                        
                        fixedLevelRules[currSlot].ChestSelection = chestSelectRule;
                    }
                }
            }

            // Stored even when no Rarity0 or Fixed table exists, giving a rule with no tables.
            Rules.Loot.AddOrUpdate(rule.Name, rule);

            return true;
        }

        /// <summary>
        /// Each level's content weights are scaled to sum to 1; a level whose weights total zero is
        /// left as is.
        /// </summary>
        private static void NormalizeLootWeights(LootRarityTableRule rarityRule)
        {
            // calculate percentages
            foreach (var levelRule in rarityRule.Levels)
            {
                // Each level is normalised on its own; for example, weights 2, 2 and 4 become
                // 0.25, 0.25 and 0.5.
                var totalWeight = 0f;
                foreach (var lootWeight in levelRule.Weights)
                {
                    totalWeight += lootWeight.Weight;
                }

                if (totalWeight > 0)
                {
                    foreach (var lootWeight in levelRule.Weights)
                    {
                        lootWeight.Weight /= totalWeight;
                    }
                }
            }
        }

        /// <summary>
        /// Loot levels are one-based; row i of the content table fills level i+1. Missing columns
        /// keep their default values.
        /// </summary>
        private static void ParseLootWeight(LootRarityTableRule rarityTableRule, ICSVTable csvTable, LootContentType contentType)
        {
            // The subtable name is the enum member's name, so sheet subtables must match
            // LootContentType spelling exactly.
            var rarityName = contentType.ToString();
            // The row count comes from the levels already built for this rarity, so each content
            // subtable needs at least that many rows.
            var lootLevel = rarityTableRule.Levels;
            if (csvTable.ContainsTable(rarityName))
            {
                var rarityTable = csvTable.Table(rarityName);
                for (int i = 0; i < lootLevel.Count; i++)
                {
                    // A new entry is built for each row, and any column that is absent leaves the
                    // value the new object was created with.
                    var lootWeight = new LootWeightRule();
                    lootWeight.Content = new LootContentRule();
                    lootWeight.Content.Type = contentType;
                    if (rarityTable.Contains("Weight"))
                    {
                        lootWeight.Weight = rarityTable.Value<float>("Weight", i);
                    }

                    if (rarityTable.Contains("Min"))
                    {
                        lootWeight.Content.MinAmount = rarityTable.Value<int>("Min", i);
                    }

                    if (rarityTable.Contains("Max"))
                    {
                        lootWeight.Content.MaxAmount = rarityTable.Value<int>("Max", i);
                    }

                    if (rarityTable.Contains("Step"))
                    {
                        lootWeight.Content.Step = rarityTable.Value<int>("Step", i);
                    }

                    // Entries with no weight or a zero max amount are dropped, so they never
                    // appear in the level.
                    if (lootWeight.Weight > 0 && lootWeight.Content.MaxAmount > 0)
                    {
                        lootLevel[i].Weights.Add(lootWeight);
                    }
                }
            }
        }

        /// <summary>
        /// Works like ParseLootWeight but without weights: each row becomes a fixed content entry
        /// for the level at the same index.
        /// </summary>
        private static void ParseFixedLootContent(LootRule loot, ICSVTable fixedTable, LootContentType contentType)
        {
            var contentName = contentType.ToString();
            var fixedLevels = loot.FixedLevels;
            if (fixedTable.ContainsTable(contentName))
            {
                var contentTable = fixedTable.Table(contentName);
                // Row i fills FixedLevels[i], so each content subtable needs at least as many rows
                // as the Fixed table has levels.
                for (int i = 0; i < fixedLevels.Count; i++)
                {
                    // Type is always set from the caller's content type, while Min, Max and Step
                    // are read only when their columns exist.
                    var content = new LootContentRule();
                    content.Type = contentType;
                    if (contentTable.Contains("Min"))
                    {
                        content.MinAmount = contentTable.Value<int>("Min", i);
                    }

                    if (contentTable.Contains("Max"))
                    {
                        content.MaxAmount = contentTable.Value<int>("Max", i);
                    }

                    if (contentTable.Contains("Step"))
                    {
                        content.Step = contentTable.Value<int>("Step", i);
                    }

                    // Fixed content is kept only when its max amount is positive.
                    if (content.MaxAmount > 0)
                    {
                        fixedLevels[i].ContentList.Add(content);
                    }
                }
            }
        }
    }
}
