using System;
using System.Collections.Generic;
using System.IO;
using TrollsModel.Rules;
using TrollsModel.ShopRules;

/// <summary>
/// The shipped rules with what the economy tests trade in, written once a run to a copy of the
/// game's Resources that both the game and the server stand-in read: a gold mine (1 gold a second,
/// holding up to 300; a second level for 100 gold) and a gold storage (1000); the spell SpellFreeze
/// (level 2 for 150 gold) and Ragnarok's second level for 20 gems; the troll TrollShamanLightning,
/// locked until 10 shards; the slinger's second and third levels at 100 and 300 experience; a potion
/// of 50 experience; a loot of 40 gold chests; and the offers GoldPack and GemPack (a store product).
/// </summary>
public static class EconomyWorld
{
    public const int PotionId = 1;
    public const string Loot = "Campaign";
    public const string GemProduct = "gems_small";

    private static string resources;

    public static string Resources
    {
        get
        {
            if (resources == null)
            {
                var folder = Path.Combine(Path.GetTempPath(), "BrimedorEconomy" + Guid.NewGuid().ToString("N"));
                BattleWorld.Copy(Path.Combine(AppContext.BaseDirectory, "Resources"), folder);
                WriteRules(Path.Combine(folder, "Rules"));
                resources = folder;
            }
            return resources;
        }
    }

    private static void WriteRules(string folder)
    {
        var shipped = new GameServer.RuleFiles(folder);
        var upgrades = shipped.Upgrades;
        upgrades["GoldMine1"] = Upgrade(UpgradeType.Building, "GoldMine", 1, new UpgradeLevelRule(), new UpgradeLevelRule { GoldCost = 100, WarchiefXP = 5 });
        upgrades["GoldStorage"] = Upgrade(UpgradeType.Building, "GoldStorage", 1, new UpgradeLevelRule());
        upgrades["SpellFreeze"] = Upgrade(UpgradeType.Spell, "SpellFreeze", 1, new UpgradeLevelRule(), new UpgradeLevelRule { GoldCost = 150 });
        upgrades["TrollShamanLightning"] = Upgrade(UpgradeType.Unit, "TrollShamanLightning", 0, new UpgradeLevelRule(), new UpgradeLevelRule { GoldCost = 200 });
        upgrades["TrollShamanLightning"].ShardsRequired = new List<int> { 10, 20 };
        upgrades["UltimateRagnarok"].Levels.Add(new UpgradeLevelRule { GemCost = 20 });
        upgrades["TrollSlingshotFrost"].Levels[1].RequiresXP = 100;
        upgrades["TrollSlingshotFrost"].Levels.Add(new UpgradeLevelRule { RequiresXP = 300 });
        BattleWorld.Write(folder, "UpgradeRules", upgrades);

        var buildings = shipped.Buildings;
        buildings["GoldMine"] = new BuildingRule { Levels = new List<BuildingLevelRule> { new BuildingLevelRule { Currency = Currency.Gold, CurrencyPerSecond = 1f, CurrencyCapacity = 300 } } };
        buildings["GoldStorage"] = new BuildingRule { Levels = new List<BuildingLevelRule> { new BuildingLevelRule { Storage = new Dictionary<Currency, int> { { Currency.Gold, 1000 } } } } };
        BattleWorld.Write(folder, "BuildingRules", buildings);

        var items = new RuleDictionary<ConsumableItemRule>();
        items["PotionSmall"] = new ConsumableItemRule { DbId = PotionId, Type = ConsumableItemType.AddExperience, ExperienceAmount = 50 };
        BattleWorld.Write(folder, "ConsumableItemRules", items);

        var gold = new LootContentRule { Type = LootContentType.Gold, MinAmount = 40, MaxAmount = 40 };
        var loot = new RuleDictionary<LootRule>();
        loot[Loot] = new LootRule
        {
            Tables = new List<LootRarityTableRule>
            {
                new LootRarityTableRule
                {
                    Weight = 1f,
                    Levels = new List<WeightedLootLevelRule> { new WeightedLootLevelRule { Weights = new List<LootWeightRule> { new LootWeightRule { Weight = 1f, Content = gold } } } },
                },
            },
        };
        BattleWorld.Write(folder, "LootRules", loot);

        var offers = new RuleDictionary<OfferRule>();
        offers["GoldPack"] = new OfferRule();
        offers["GemPack"] = new OfferRule { ProductId = GemProduct };
        BattleWorld.Write(folder, "OfferRules", offers);
    }

    private static UpgradeRule Upgrade(UpgradeType type, string entity, int startingLevel, params UpgradeLevelRule[] levels)
    {
        return new UpgradeRule { Type = type, UpgradedEntityName = entity, StartingLevel = startingLevel, Levels = new List<UpgradeLevelRule>(levels) };
    }
}
