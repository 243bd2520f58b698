/*
 * Protobuf-serialized records describing levels. LevelTemplateRule ties a level to other content
 * through string fields such as Lane, Resource, Army and Cost, plus weighted name lists and
 * per-budget-type budgets. The other records hold power curves with per-power-level budgets, mojo
 * resource settings, tile flags, tile maps and unit placements. Every member is matched by its
 * ProtoMember number, not by its position in the code, so numbers must stay unchanged for stored
 * data to load.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class LevelTemplateRule : INamedRule
    {
        [ProtoMember(1)]    public string Name { get; set; }
        [ProtoMember(6)]    public string Lane;
        [ProtoMember(7)]    public TemplateLayer Layer;
        [ProtoMember(8)]    public string Resource;
        [ProtoMember(9)]    public List<string> Objectives;
        [ProtoMember(11)]   public int Width;
        [ProtoMember(12)]   public int Height;
        [ProtoMember(13)]   public string Army;
        [ProtoMember(18)]   public GameMode GameMode;
        [ProtoMember(19)]   public string AmbienceSound;
        [ProtoMember(20)]   public string[] MusicPlaylist;
        [ProtoMember(21)]   public string Background;
        [ProtoMember(24)]   public string Cost;
        [ProtoMember(28)]   public string StarCalculation;
        [ProtoMember(30)]   public List<NameWeightRule> PowerCurves;
        /// <summary>
        /// Member numbers here do not follow declaration order (29 after 30, 35 before 34). Only
        /// the numbers matter to protobuf-net.
        /// </summary>
        [ProtoMember(29)]   public List<NameWeightRule> NormalEnemyWeights;
        [ProtoMember(31)]   public List<NameWeightRule> PrimaryEnemies;
        [ProtoMember(32)]   public List<NameWeightRule> SecondaryEnemies;
        [ProtoMember(33)]   public List<NameWeightRule> SpecialEnemies;
        [ProtoMember(35)]   public List<EnemyCountRule> SpecialEnemyCount;
        [ProtoMember(34)]   public List<NameWeightRule> TileMaps;
        [ProtoMember(37)]   public string Loot;
        [ProtoMember(38)]   public string ShardLoot;
        [ProtoMember(39)]   public List<NameWeightRule> ProceduralPowerCurves;
        /// <summary>
        /// Each BudgetType maps to its own list of per-level unit budgets, so Normal and Special
        /// budgets are kept apart.
        /// </summary>
        [ProtoMember(40)]   public Dictionary<BudgetType, List<UnitBudgetLevelRule>> EnemyBudgets;

        /// <summary>
        /// The -1 initializer applies only to instances built with new. SkipConstructor creation
        /// bypasses it, so a deserialized value comes from the data alone.
        /// </summary>
        [ProtoMember(25)]
        public int StartingMojoOverride = -1;
    }

    [ProtoContract(SkipConstructor = true)]
    public class PowerCurveRule : INamedRule
    {
        [ProtoMember(1)] public string Name { get; set; }
        [ProtoMember(2)] public List<int> Durations;
        [ProtoMember(3)] public List<int> Breaks;
        /// <summary>
        /// Waves uses member number 8 though it is declared before member 4. Durations, Breaks and
        /// Waves are separate lists.
        /// </summary>
        [ProtoMember(8)] public List<bool> Waves;
        [ProtoMember(4)] public List<PowerLevelBudgetRule> PowerLevelBudgets;
    }

    [ProtoContract(SkipConstructor = true)]
    public class PowerLevelBudgetRule : IPowerLevelFilter
    {
        [ProtoMember(1)] public int PowerLevel { get; set; }
        /// <summary>
        /// For this power level, each BudgetType maps to a list of integer budgets.
        /// </summary>
        [ProtoMember(2)] public Dictionary<BudgetType, List<int>> Budgets;
    }

    [ProtoContract(SkipConstructor = true)]
    public class ResourceRule : INamedRule
    {
        [ProtoMember(1)] public string Name { get; set; }
        [ProtoMember(2)] public bool MojoDisabled;
        [ProtoMember(3)] public int MojoAtLevelStart;
        [ProtoMember(4)] public float MojoPerSecond;
        [ProtoMember(5)] public float VikingMojoMultiplier;
    }

    [ProtoContract(SkipConstructor = true)]
    public class TileRule
    {
        /// <summary>
        /// Tile flags are properties numbered from 5, so members 1 to 4 are unassigned in this
        /// class.
        /// </summary>
        [ProtoMember(5)] public bool ReserveGrid { get; set; }
        [ProtoMember(6)] public bool BlockVikings { get; set; }
        [ProtoMember(7)] public bool BlockFlatProjectileTargeting { get; set; }
    }

    [ProtoContract(SkipConstructor = true)]
    public class TileMapRule : INamedRule
    {
        [ProtoMember(1)] public string Name { get; set; }
        [ProtoMember(4)] public List<UnitSetupRule> Units;
    }

    [ProtoContract(SkipConstructor = true)]
    public class UnitSetupRule : IGridAreaSetupRule
    {
        [ProtoMember(1)] public string Unit { get; set; }
        [ProtoMember(2)] public int Level { get; set; }
        [ProtoMember(3)] public int Count { get; set; }
        [ProtoMember(4)] public int X0 { get; set; }
        [ProtoMember(5)] public int Y0 { get; set; }
        [ProtoMember(6)] public int X1 { get; set; }
        [ProtoMember(7)] public int Y1 { get; set; }
        [ProtoMember(8)] public bool AlignToGrid { get; set; }

        /// <summary>
        /// Member numbers 9, 10 and 12 are fields, leaving 11 unassigned.
        /// </summary>
        [ProtoMember(9)] public float HealthPercent;
        [ProtoMember(10)] public int RandomCount;
        [ProtoMember(12)] public bool ShowInArmy;
    }
}
