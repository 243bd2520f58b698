using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Brimedor.Db;
using Example;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// The small rule set the battle and campaign tests play on, written as the game's rule files, and a
/// fresh world for each test: the engine loop reset, unit bodies to take from the pool, the player's
/// save game and troll upgrade. A campaign "Forest" has one chapter of two levels, "Level1" naming
/// "Level2" as next, and a challenge; each sends a couple of Vikings (100 health, walking left a cell
/// a second, a melee hit of 10) down five lanes. The troll has 200 health and hits 60 up to 8 cells
/// ahead, about every 0.7 seconds. The ultimate "UltimateRagnarok" hits every viking for 30, in one
/// tick with no delay.
/// </summary>
public static class BattleWorld
{
    public const string TrollName = "TrollFighterBrute";
    public const string VikingName = "Viking";
    public const string FirstLevel = "Level1";
    public const string SecondLevel = "Level2";
    public const string ChallengeLevel = "Challenge1";
    public const string Campaign = "Forest";
    public const string Chapter = "Forest1";

    private static string resources;

    private static string shippedResources;

    /// <summary>
    /// Resets the engine and sets up what a level needs: the game's Resources with these rules in
    /// place of the shipped ones, loaded afresh.
    /// </summary>
    public static void Create()
    {
        EngineLoop.Reset();
        ForgetEventHandlers();
        if (resources == null)
        {
            resources = Path.Combine(Path.GetTempPath(), "BrimedorBattle" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppContext.BaseDirectory, "Resources"), resources);
            var rules = Path.Combine(resources, "Rules");
            if (Directory.Exists(rules))
            {
                Directory.Delete(rules, true);
            }
            Directory.CreateDirectory(rules);
            WriteRules(rules);
            shippedResources = EngineLoop.ResourcesPath;
        }
        EngineLoop.ResourcesPath = resources;
        EngineLoop.Start();
        // Rules load once a run; whatever another test loaded gives way to these.
        typeof(Rules).GetProperty("State").SetValue(null, LoadedState.NotLoaded);
        Rules.LoadAllRules();

        Singleton<GameProgress>.Instance.Load(string.Empty);
        var scene = new GameObject("Game");
        scene.SetActive(false);
        foreach (var type in StartupScripts)
        {
            Host.Add(scene, type);
        }
        Host.AddGameScene(scene);
        scene.SetActive(true);

        Upgrades.UpdateFromDb(new List<DbUpgrade> { new DbUpgrade { _id = UpgradeId.TrollFighterBrute, Level = 1 }, new DbUpgrade { _id = UpgradeId.UltimateRagnarok, Level = 1 } });
    }

    /// <summary>
    /// Gives the shipped Resources back, with the rules to be loaded again from them.
    /// </summary>
    public static void Leave()
    {
        EngineLoop.ResourcesPath = shippedResources;
        typeof(Rules).GetProperty("State").SetValue(null, LoadedState.NotLoaded);
    }

    /// <summary>
    /// The game's static events outlive the objects the engine reset destroyed; a new run would
    /// start without their handlers.
    /// </summary>
    internal static void ForgetEventHandlers()
    {
        foreach (var type in typeof(Stage).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            foreach (var e in type.GetEvents(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var field = type.GetField(e.Name, BindingFlags.Static | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(null, null);
                }
            }
        }
    }

    /// <summary>
    /// Generates the level, hands it to the stage and starts playing it.
    /// </summary>
    public static GeneratedLevel Play(string levelName, int seed = 1)
    {
        var level = Singleton<Templates>.Instance.GenerateLevel(Levels.GetRule(levelName), seed);
        Stage.Instance.UpdateGeneratedLevel(level);
        Stage.Instance.Play();
        EngineLoop.RunUntil(() => Stage.Instance.Fight, 200);
        return level;
    }

    /// <summary>
    /// The start's scripts that a level's play reaches, beside what the Game scene holds.
    /// </summary>
    private static readonly Type[] StartupScripts = { typeof(Rules), typeof(LoginServer), typeof(PoolService), typeof(Stage) };

    /// <summary>
    /// Puts a script in the scene, its empty fields filled as the host fills a scene's.
    /// </summary>
    internal static Component Place(Type type)
    {
        var go = new GameObject(type.Name);
        go.SetActive(false);
        var component = Host.Add(go, type);
        go.SetActive(true);
        return component;
    }

    internal static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var file in Directory.GetFiles(from))
        {
            File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }
        foreach (var folder in Directory.GetDirectories(from))
        {
            Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
        }
    }

    private static void WriteRules(string folder)
    {
        Write(folder, "GameRules", new GameRules
        {
            Settings = new SettingsRule
            {
                Battle = new BattleRule
                {
                    StarDamageMultipliers = new List<float> { 1f, 1f, 1f, 1f },
                    StarHealthMultipliers = new List<float> { 1f, 1f, 1f, 1f },
                    MojoSellFactor = 0.5f,
                    CooldownSellFactor = 0.5f,
                    SellAvailableAfterStage = FirstLevel,
                },
            },
        });

        var units = new RuleDictionary<UnitRule>();
        var troll = Level(200, 0f, Attack(60, 8f, 0.2f, 0.5f), "Attack");
        troll.MojoCost = 25;
        troll.Player = new PlayerUnitLevelRule();
        units[TrollName] = Unit(TrollName, UnitSide.Player, troll);
        units[TrollName].Selectable = true;
        var viking = Level(100, 1f, Attack(10, 0.6f, 0.2f, 1f), "Attack", "MoveAhead");
        viking.Enemy = new EnemyUnitLevelRule { Cost = 10, MojoReward = 5, MinLane = 0, MaxLane = 4 };
        units[VikingName] = Unit(VikingName, UnitSide.Enemy, viking);
        Write(folder, "UnitRules", units);

        var upgrades = new RuleDictionary<UpgradeRule>();
        upgrades[TrollName] = new UpgradeRule
        {
            Type = UpgradeType.Unit,
            UpgradedEntityName = TrollName,
            Levels = new List<UpgradeLevelRule> { new UpgradeLevelRule { Index = 1 } },
        };
        upgrades["UltimateRagnarok"] = new UpgradeRule { Type = UpgradeType.Ultimate, UpgradedEntityName = "UltimateRagnarok", Levels = new List<UpgradeLevelRule> { new UpgradeLevelRule { Index = 1 } } };
        Write(folder, "UpgradeRules", upgrades);

        var ragnarok = new ApplyEffectRule
        {
            Enabled = true,
            Chance = 1f,
            Duration = new DurationRule { Ticks = 1, TickDuration = 1f },
            Targeting = new TargetingRule { Mode = TargetingType.All, Side = UnitSideTargeting.Hostile, Selection = TargetingSelectionType.All },
            Attacks = new List<ApplyAttackRule> { new ApplyAttackRule { Enabled = true, Damage = 30, AttackType = AttackType.Melee } },
        };
        var spells = new RuleDictionary<SpellRule>();
        spells["UltimateRagnarok"] = new SpellRule { Levels = new List<SpellLevelRule> { new SpellLevelRule { Index = 1, Effects = new List<ApplyEffectRule> { ragnarok } } } };
        Write(folder, "SpellRules", spells);

        var levels = new LevelRuleDictionary();
        levels[FirstLevel] = Level(LevelType.Campaign, SecondLevel);
        levels[SecondLevel] = Level(LevelType.Campaign, null);
        levels[ChallengeLevel] = Level(LevelType.Challenge, null);
        Write(folder, "LevelRules", levels);

        var campaigns = new RuleDictionary<CampaignRule>();
        campaigns[Campaign] = new CampaignRule
        {
            LevelNames = new List<string> { FirstLevel, SecondLevel },
            Chapters = new List<CampaignChapterRule>
            {
                new CampaignChapterRule
                {
                    Name = Chapter,
                    Index = 0,
                    CampaignName = Campaign,
                    LevelNames = new List<string> { FirstLevel, SecondLevel },
                },
            },
        };
        Write(folder, "CampaignRules", campaigns);

        Write(folder, "ResourceRules", Default(new ResourceRule { MojoAtLevelStart = 100, MojoPerSecond = 2f, VikingMojoMultiplier = 1f }));
        Write(folder, "LaneRules", Default(new LaneRule { MinRow = 0, MaxRow = 4, MinColumn = 0, MaxColumn = 8 }));
        Write(folder, "ArmyRules", Default(new ArmyRule { MaxUnits = 4, MaxSpells = 0, MaxUltimates = 0 }));
        Write(folder, "StarCalculationRules", Default(new StarCalculationRule { MaxTrollsLost = new[] { 0, 2 }, MaxMojoSpent = new[] { 50, 100 } }));
        Write(folder, "LevelBackgroundRules", Default(new LevelBackgroundRule { Color = "FFFFFF" }));
        Write(folder, "ObjectiveRules", Default(new ObjectiveRule { Type = ObjectiveType.Default }));
        Write(folder, "TileMapRules", Default(new TileMapRule()));
        Write(folder, "PowerCurveRules", Default(new PowerCurveRule
        {
            Durations = new List<int> { 10 },
            Breaks = new List<int> { 0 },
            Waves = new List<bool> { false },
            PowerLevelBudgets = new List<PowerLevelBudgetRule>
            {
                new PowerLevelBudgetRule
                {
                    PowerLevel = 1,
                    Budgets = new Dictionary<BudgetType, List<int>> { { BudgetType.Normal, new List<int> { 20 } }, { BudgetType.Special, new List<int> { 0 } } },
                },
            },
        }));
        Write(folder, "LevelTemplateRules", Default(new LevelTemplateRule
        {
            EnemyBudgets = new Dictionary<BudgetType, List<UnitBudgetLevelRule>>
            {
                { BudgetType.Normal, new List<UnitBudgetLevelRule> { new UnitBudgetLevelRule { PowerLevel = 1, Budget = new BudgetSelectionGroupRule { Select = VikingName } } } },
                { BudgetType.Special, new List<UnitBudgetLevelRule> { new UnitBudgetLevelRule { PowerLevel = 1, Budget = new BudgetSelectionGroupRule { Select = VikingName } } } },
            },
        }));
    }

    /// <summary>
    /// A one-cell unit with a body of its own name and one level.
    /// </summary>
    private static UnitRule Unit(string name, UnitSide side, UnitLevelRule level)
    {
        return new UnitRule
        {
            Prefab = name,
            Side = side,
            Width = 1,
            Height = 0.5f,
            Textures = new List<UnitTexture> { new UnitTexture { Health = 1f } },
            Levels = new List<UnitLevelRule> { level },
        };
    }

    /// <summary>
    /// Level 1 of a unit with one attack, whose AI tries the given abilities in turn.
    /// </summary>
    private static UnitLevelRule Level(int health, float speed, AbilityRule attack, params string[] ai)
    {
        return new UnitLevelRule
        {
            Index = 1,
            Health = health,
            Speed = speed,
            Abilities = new Dictionary<string, AbilityRule> { { "Attack", attack } },
            AI = new Dictionary<string, AIRule> { { "Default", new AIRule { Abilities = new List<string>(ai) } } },
        };
    }

    private static AbilityRule Attack(int damage, float range, float castTime, float cooldown)
    {
        return new AbilityRule
        {
            Logic = "Attack",
            Chance = 1f,
            MultiAction = 1,
            CastTime = castTime,
            Cooldown = cooldown,
            Targeting = new TargetingRule { Mode = TargetingType.Range, Side = UnitSideTargeting.Hostile, BackRange = 0f, FrontRange = range, Selection = TargetingSelectionType.First },
            Effects = new List<ApplyEffectRule>
            {
                new ApplyEffectRule
                {
                    Enabled = true,
                    Chance = 1f,
                    Attacks = new List<ApplyAttackRule> { new ApplyAttackRule { Enabled = true, Damage = damage, AttackType = AttackType.Melee } },
                },
            },
        };
    }

    private static LevelRule Level(LevelType type, string next)
    {
        return new LevelRule
        {
            Type = type,
            Difficulty = 1,
            EnemyLevel = 1,
            Templates = new List<string> { "Default" },
            NextLevels = next != null ? new List<string> { next } : null,
            GroupName = Campaign,
            SubGroupName = Chapter,
        };
    }

    private static RuleDictionary<T> Default<T>(T rule) where T : INamedRule
    {
        return new RuleDictionary<T> { { "Default", rule } };
    }

    internal static void Write(string folder, string name, object rules)
    {
        using (var file = File.Create(Path.Combine(folder, name + ".bytes")))
        {
            Protobufs.Serializer.Serialize(file, rules);
        }
    }
}
