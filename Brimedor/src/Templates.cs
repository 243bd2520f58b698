/*
 * Turns a LevelRule into a playable level description. GenerateLevel starts from
 * CreateDefaultTemplate, overlays each named LevelTemplateRule and then the level's
 * TemplateOverride, picks a tile map and a power curve by weighted random choice, and fills
 * per-block Normal and Special budgets. It then buys enemies with those budgets and spreads them
 * over block times and lanes, producing a GeneratedLevel. The Template object carries state
 * between these steps, so budgets must exist before CreateEnemyLists runs. Random draws go through
 * the global UnityEngine.Random, which is reseeded first, so a nonzero seed repeats the same
 * choices for the same rule data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Every public call builds a fresh Template from Rules; nothing generated is kept between calls.
/// </summary>
[UsedImplicitly]
public class Templates : Singleton<Templates>
{
	/// <summary>
	/// Holds one budget per spawn block for a single BudgetType, where index i lines up with
	/// Template.Durations[i]. CreateEnemyLists reads TotalBudget to size the level-wide purchase
	/// and Budgets[i] for spending in each block.
	/// </summary>
	public class SpawnBlockBudget
	{
		public SpawnBlockBudget(BudgetType type)
		{
			this.Type = type;
		}

		public BudgetType Type { get; private set; }

		public List<int> Budgets { get; set; }

		public int TotalBudget
		{
			// Null Budgets counts as zero; for example, Budgets {10, 20, 0} gives 30.
			get { return this.Budgets == null ? 0 : this.Budgets.Sum(); }
		}
	}

	/// <summary>
	/// Mutable bag of level settings built in layers. CreateDefaultTemplate fills the defaults,
	/// ApplyLevelTemplateRule overwrites the fields each rule sets, and ComputeBlockBudget or
	/// ComputeProceduralBlockBudget fill Waves, Breaks, Durations and SpawnBlockBudgets before
	/// CreateEnemyLists reads them.
	/// </summary>
	public class Template
	{
		/// <summary>
		/// Starts empty and is filled only by template rules; CreateEnemyLists needs both the
		/// Normal and Special keys or it returns no enemies.
		/// </summary>
		public Dictionary<BudgetType, BudgetSelectionGroupRule> EnemyBudgets;
		public Template()
		{
			this.SpawnBlockBudgets = new Dictionary<BudgetType, SpawnBlockBudget>();
			this.EnemyBudgets = new Dictionary<BudgetType, BudgetSelectionGroupRule>();
			// -1 marks no override, so StartingMojo falls back to Resource.MojoAtLevelStart.
			this.StartingMojoOverride = -1;
		}

		public string Name { get; set; }

		public int EnemyLevel { get; set; }

		public DifficultyRange Difficulty { get; set; }

		public NameWeightRule TileMaps { get; set; }
		public StarCalculationRule StarCalculation { get; set; }

		/// <summary>
		/// Durations, Breaks, Waves and each SpawnBlockBudget.Budgets are parallel per-block lists.
		/// CreateEnemyLists loops over Durations.Count and indexes the others with the same index,
		/// so none may be shorter.
		/// </summary>
		public List<int> Durations { get; set; }

		public List<int> Breaks { get; set; }

		public List<bool> Waves { get; set; }

		public Dictionary<BudgetType, SpawnBlockBudget> SpawnBlockBudgets { get; private set; }

		public LaneRule Lane { get; set; }

		public ResourceRule Resource { get; set; }

		public NameWeightRule PowerCurves { get; set; }

		public NameWeightRule ProceduralPowerCurves { get; set; }

		public List<string> ObjectiveNames { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public ArmyRule Army { get; set; }

		public string Ground { get; set; }

		public string AmbienceSound { get; set; }

		public int StartingMojoOverride { get; set; }

		public GameMode GameMode { get; set; }

		public string[] MusicPlaylist { get; set; }

		public LevelBackgroundRule Background { get; set; }

		public int StartingMojo
		{
			// Zero is a valid override: override 0 gives 0 mojo, while override -1 reads the
			// Resource rule, which must then be non-null.
			get { return this.StartingMojoOverride >= 0 ? this.StartingMojoOverride : this.Resource.MojoAtLevelStart; }
		}
	}

	void Start()
	{
		// Paired with the deregistration in Shutdown.
		Rules.AddRulesChangedListener(OnRulesChanged, true);
	}

	protected override void Shutdown()
	{
		Rules.DeregisterRulesChangedListener(OnRulesChanged);
	}

	/// <summary>
	/// Overlays one template rule onto the template. A field changes only when the rule sets it: a
	/// non-empty list or string, a non-null list, a positive size, a non-negative mojo override or
	/// a non-Default game mode. Named references are resolved through the Rules tables, and
	/// per-power-level lists through FindByPowerLevel. When a lookup fails the error is logged and
	/// the earlier value is kept, so later rules win field by field.
	/// </summary>
	void ApplyLevelTemplateRule(Template template, LevelRule levelRule, LevelTemplateRule levelTemplateRule,
									   int powerLevel)
	{
		if (levelTemplateRule.PowerCurves != null && levelTemplateRule.PowerCurves.Count > 0)
		{
			var newNameWeight = FindByPowerLevel(levelTemplateRule.PowerCurves, powerLevel);
			if (newNameWeight == null)
			{
				Log.Error("CreateLevel",
						  "PowerCurves not found in template " + template.Name + " for power level " +
						  powerLevel, null);
			}
			else
			{
				template.PowerCurves = newNameWeight;
			}
		}

		if (levelTemplateRule.ProceduralPowerCurves != null && levelTemplateRule.ProceduralPowerCurves.Count > 0)
		{
			var newNameWeight = FindByPowerLevel(levelTemplateRule.ProceduralPowerCurves, powerLevel);
			if (newNameWeight == null)
			{
				Log.Error("CreateLevel",
						  "PowerCurves not found in template " + template.Name + " for power level " +
						  powerLevel, null);
			}
			else
			{
				template.ProceduralPowerCurves = newNameWeight;
			}
		}

		// Each budget type is resolved on its own. A null or unmatched list leaves that key as it
		// was while the other keys are still replaced, so a template can change only the Special
		// group.
		var templateEnemyBudgets = levelTemplateRule.EnemyBudgets;
		if (templateEnemyBudgets != null && templateEnemyBudgets.Count > 0)
		{
			foreach (KeyValuePair<BudgetType, List<UnitBudgetLevelRule>> enemyBudget in templateEnemyBudgets)
			{
				List<UnitBudgetLevelRule> rules = enemyBudget.Value;
				if (rules == null)
				{
					continue;
				}

				var foundRule = FindByPowerLevel(rules, powerLevel);
				if (foundRule == null)
				{
					Log.Error("CreateLevel", "SpecialEnemyWeight not found in template " + template.Name + " for power level " +
																powerLevel, null);
					continue;
				}

				template.EnemyBudgets[enemyBudget.Key] = foundRule.Budget;
			}
		}

		if (!string.IsNullOrEmpty(levelTemplateRule.StarCalculation))
		{
			StarCalculationRule starRule = Rules.Starcalculations.TryGetValue(levelTemplateRule.StarCalculation);
			if (starRule != null)
			{
				template.StarCalculation = starRule;
			}
			else
			{
				Log.Error("CreateLevel",
						  "StageResult '" + levelTemplateRule.StarCalculation + "' in template " + template.Name +
						  " not found when generating level " + levelRule.Name + ".", null);
			}
		}

		if (levelTemplateRule.TileMaps != null && levelTemplateRule.TileMaps.Count > 0)
		{
			var newNameWeight = FindByPowerLevel(levelTemplateRule.TileMaps, powerLevel);
			if (newNameWeight == null)
			{
				Log.Error("CreateLevel",
						  "TileMaps not found in template " + template.Name + " for power level " +
						  powerLevel, null);
			}
			else
			{
				template.TileMaps = newNameWeight;
			}
		}

		if (!string.IsNullOrEmpty(levelTemplateRule.Lane))
		{
			LaneRule laneRule = Rules.Lanes.TryGetValue(levelTemplateRule.Lane);
			if (laneRule != null)
			{
				template.Lane = laneRule;
			}
			else
			{
				Log.Error("CreateLevel",
						  "Lane '" + levelTemplateRule.Lane + "' in template " + template.Name +
						  " not found when generating level " + levelRule.Name + ".", null);
			}
		}

		if (!string.IsNullOrEmpty(levelTemplateRule.Resource))
		{
			ResourceRule resourceRule = Rules.Resources.TryGetValue(levelTemplateRule.Resource);
			if (resourceRule != null)
			{
				template.Resource = resourceRule;
			}
			else
			{
				Log.Error("CreateLevel",
						  "Resource '" + levelTemplateRule.Resource + "' in template " + template.Name +
						  " not found when generating level " + levelRule.Name + ".", null);
			}
		}

		if (levelTemplateRule.Objectives != null)
		{
			// discard old list
			template.ObjectiveNames = levelTemplateRule.Objectives;
		}

		// Zero or negative sizes keep the previous value, which starts at 9 wide and 5 high.
		if (levelTemplateRule.Width > 0)
		{
			template.Width = levelTemplateRule.Width;
		}

		if (levelTemplateRule.Height > 0)
		{
			template.Height = levelTemplateRule.Height;
		}

		if (!string.IsNullOrEmpty(levelTemplateRule.Army))
		{
			ArmyRule armyRule = Rules.Army.TryGetValue(levelTemplateRule.Army);
			if (armyRule != null)
			{
				template.Army = armyRule;
			}
			else
			{
				Log.Error("CreateLevel",
						  "Army '" + levelTemplateRule.Army + "' in template " + template.Name +
						  " not found when generating level " + levelRule.Name + ".", null);
			}
		}

		if (!string.IsNullOrEmpty(levelTemplateRule.AmbienceSound))
		{
			template.AmbienceSound = levelTemplateRule.AmbienceSound;
		}

		if (levelTemplateRule.MusicPlaylist != null)
		{
			// discard old list
			template.MusicPlaylist = levelTemplateRule.MusicPlaylist;
		}

		if (!string.IsNullOrEmpty(levelTemplateRule.Background))
		{
			LevelBackgroundRule backgroundRule = Rules.LevelBackgrounds.TryGetValue(levelTemplateRule.Background);
			if (backgroundRule != null)
			{
				template.Background = backgroundRule;
			}
			else
			{
				Log.Error("CreateLevel",
						  "Background '" + levelTemplateRule.Background + "' in template " + template.Name +
						  " not found when generating level " + levelRule.Name + ".", null);
			}
		}

		// Only negative values are ignored, so a template can force zero starting mojo; once set,
		// a later rule cannot restore -1.
		if (levelTemplateRule.StartingMojoOverride >= 0)
		{
			template.StartingMojoOverride = levelTemplateRule.StartingMojoOverride;
		}

		// Default counts as unset, so once a template picks another mode no later rule can switch
		// it back to Default.
		if (levelTemplateRule.GameMode != GameMode.Default)
		{
			template.GameMode = levelTemplateRule.GameMode;
		}
	}
	/// <summary>
	/// Runs the same seeding and template layering as GenerateLevel but stops there. No tile map,
	/// power curve, budgets or enemies are produced, so Waves, Durations and SpawnBlockBudgets stay
	/// unset. Missing template names are skipped without logging, and UnityEngine.Random is still
	/// reseeded.
	/// </summary>
	public Template GenerateLevelInfo(LevelRule levelRule,
										int seed = 0)
	{
		if (seed == 0)
		{
			// A seed of 0 means pick one, drawn from the current random state.
			seed = Random.Range(0, int.MaxValue);
		}

		Random.InitState(seed);

		var template = CreateDefaultTemplate(levelRule);

		// Templates apply in list order and the TemplateOverride applies last, so for any field
		// the last rule that sets it wins.
		for (int i = 0; i < levelRule.Templates.Count; ++i)
		{
			string templateName = levelRule.Templates[i];
			LevelTemplateRule levelTemplateRule = Rules.LevelTemplates.TryGetValue(templateName);
			if (levelTemplateRule == null)
			{
				continue;
			}

			ApplyLevelTemplateRule(template, levelRule, levelTemplateRule, levelRule.Difficulty);
		}

		if (levelRule.TemplateOverride != null)
		{
			ApplyLevelTemplateRule(template, levelRule, levelRule.TemplateOverride, levelRule.Difficulty);
		}

		return template;
	}
	
	/// <summary>
	/// Full pipeline. Random draws happen in a fixed order: tile map, power curve, enemy purchase
	/// and placement, then pre-spawned units. That order is part of what a seed reproduces, so
	/// reordering these calls changes the level an existing seed gives.
	/// </summary>
	public GeneratedLevel GenerateLevel([NotNull] LevelRule levelRule, int seed = 0)
	{
		if (levelRule == null)
		{
			throw new NullReferenceException("levelRule");
		}

		if (seed == 0)
		{
			seed = UnityEngine.Random.Range(0, Int32.MaxValue);
		}

		UnityEngine.Random.InitState(seed);

		var template = CreateDefaultTemplate(levelRule);

		bool templateApplied = false;
		for (int i = 0; i < levelRule.Templates.Count; ++i)
		{
			string templateName = levelRule.Templates[i];

			LevelTemplateRule levelTemplateRule = Rules.LevelTemplates.TryGetValue(templateName);
			if (levelTemplateRule == null)
			{
				Log.Error("CreateLevel",
					"Template '" + templateName + "' not found when generating level " + levelRule, null);
				continue;
			}

			templateApplied = true;
			ApplyLevelTemplateRule(template, levelRule, levelTemplateRule, levelRule.Difficulty);
		}

		// Logged even when a TemplateOverride exists; generation goes on with whatever the
		// defaults and the override provide.
		if (!templateApplied)
		{
			Log.Error("CreateLevel", "No default level template rules were applied. Is there atleast an override?",
					  null);
		}

		if (levelRule.TemplateOverride != null)
		{
			ApplyLevelTemplateRule(template, levelRule, levelRule.TemplateOverride, levelRule.Difficulty);
		}

		TileMapRule tileMap = PickRandomTileMap(levelRule, template);

		int difficulty = levelRule.Difficulty;

		// A procedural curve is used only when some template set a non-empty ProceduralPowerCurves
		// that resolves, and the default template has none. If neither path yields budgets,
		// SpawnBlockBudgets stays empty and CreateEnemyLists logs and returns no enemies.
		ProceduralPowerCurveRule proceduralPowerCurveRule = PickRandomProceduralPowerCurve(levelRule, template);
		if (proceduralPowerCurveRule != null)
		{
			ComputeProceduralBlockBudget(difficulty, proceduralPowerCurveRule, template);
		}
		else
		{
			PowerCurveRule powerCurve = PickRandomPowerCurve(levelRule, template);
			ComputeBlockBudget(difficulty, powerCurve, template);
		}

		List<float> milestones;
		float totalDuration;
		// milestones receives the start time of each wave block, and totalDuration the sum of all
		// block durations and breaks.
		List<SpawnTime> enemySpawnList = CreateEnemyLists(levelRule, template, out milestones, out totalDuration);
		// Starting mojo is the template's value plus the building service's bonus;
		// template.Resource must be non-null here.
		GeneratedLevel level = new GeneratedLevel(levelRule, template.Background, enemySpawnList, milestones,
													CreatePreSpawnedUnits(tileMap),
													FindObjectives(template.ObjectiveNames), template.Lane,
													template.Army, levelRule.Type)
		{
			MojoAtStart = template.StartingMojo + Brimedor.BuildingService.Instance.MojoAtLevelStart,
			MojoPerSecond = template.Resource.MojoPerSecond,
			VikingMojoMultiplier = template.Resource.VikingMojoMultiplier,
			MojoDisabled = template.Resource.MojoDisabled,
			Difficulty = difficulty,
			EnemyLevel = template.EnemyLevel,
			Width = template.Width,
			Height = template.Height,
			Ground = template.Ground,
			TotalDuration = totalDuration,
			AmbienceSound = template.AmbienceSound,
			MusicPlaylist = template.MusicPlaylist,
			GameMode = template.GameMode,
			StarCalculation = template.StarCalculation
		};

		return level;
	}
	/// <summary>
	/// Resolves names in order and drops unknown ones after logging. A null name list throws in the
	/// foreach.
	/// </summary>
	List<ObjectiveRule> FindObjectives(IEnumerable<string> objectiveNames)
	{
		var objectives = new List<ObjectiveRule>();
		foreach (string objectiveName in objectiveNames)
		{
			var rule = Rules.Objectives.TryGetValue(objectiveName);
			if (rule != null)
			{
				objectives.Add(rule);
			}
			else
			{
				Log.Error("CreateLevel", "objective '" + objectiveName + "' not found when generating level.", null);
			}
		}

		return objectives;
	}

	/// <summary>
	/// Returns null without logging when no procedural curves are configured, which sends
	/// GenerateLevel down the fixed power curve path. A failed pick or lookup is logged and also
	/// returns null.
	/// </summary>
	static ProceduralPowerCurveRule PickRandomProceduralPowerCurve(LevelRule levelRule, Template template)
	{
		if (template.ProceduralPowerCurves == null ||
			template.ProceduralPowerCurves.NameWeights == null ||
			template.ProceduralPowerCurves.NameWeights.Count == 0)
		{
			return null;
		}

		string nameToUse = SelectWeightedEntry(template.ProceduralPowerCurves.NameWeights, template.ProceduralPowerCurves.RandomWeight);

		if (nameToUse == null)
		{
			Log.Error("CreateLevel","Failed to pick a random procedural power curve when generating level " + levelRule.Name + ".", null);
			return null;
		}

		ProceduralPowerCurveRule powerCurve = Rules.ProceduralPowerCurves.TryGetValue(nameToUse);
		if (powerCurve == null)
		{
			Log.Error("CreateLevel",
					  "Failed to find procedural powercurve named " + nameToUse + " when generating level " + levelRule.Name + ".", null);
			return null;
		}

		return powerCurve;
	}

	/// <summary>
	/// PowerCurves is read without a null check. CreateDefaultTemplate sets it to a single Default
	/// entry, and ApplyLevelTemplateRule only replaces it with an entry it found.
	/// </summary>
	static PowerCurveRule PickRandomPowerCurve(LevelRule levelRule, Template template)
	{
		string nameToUse = SelectWeightedEntry(template.PowerCurves.NameWeights, template.PowerCurves.RandomWeight);

		if (nameToUse == null)
		{
			Log.Error("CreateLevel", "Failed to pick a random power curve when generating level " + levelRule.Name + ".",
					  null);
			return null;
		}

		PowerCurveRule powerCurve = Rules.PowerCurves.TryGetValue(nameToUse);
		if (powerCurve == null)
		{
			Log.Error("CreateLevel",
					  "Failed to find powercurve named " + nameToUse + " when generating level " + levelRule.Name + ".",
					  null);
			return null;
		}

		return powerCurve;
	}

	/// <summary>
	/// Asks for at most one name. A name missing from Rules.TileMaps yields null, which
	/// CreatePreSpawnedUnits logs and treats as no units.
	/// </summary>
	static TileMapRule PickRandomTileMap(LevelRule levelRule, Template template)
	{
		List<string> names = SelectWeightedEntries(template.TileMaps.NameWeights, template.TileMaps.RandomWeight, 1);

		if (names == null || names.Count == 0)
		{
			Log.Error("CreateLevel",
					  "Failed to pick a random tile map when generating level " + levelRule.Name + ".", null);
			return null;
		}
		
		return Rules.TileMaps.TryGetValue(names[0]);
	}

	/// <summary>
	/// Enumerates every integer cell in the inclusive rectangle X0..X1 by Y0..Y1, row by row, then
	/// keeps toSpawn of them. For example, X0=0, X1=2, Y0=Y1=1 gives the cells (0,1), (1,1) and
	/// (2,1); with Count 2 and RandomCount 0, two of the three are kept in shuffled order.
	/// </summary>
	static List<Vector2> RandomGrids(UnitSetupRule unitSetup)
	{
		var bottomLeft = new Vector2(unitSetup.X0, unitSetup.Y0);
		var topRight = new Vector2(unitSetup.X1, unitSetup.Y1);

		// RandomCount adds 0 to RandomCount-1 extra units, because the integer Random.Range
		// excludes its max; Count 2 with RandomCount 3 gives 2 to 4 units.
		int toSpawn = unitSetup.RandomCount == 0
						  ? unitSetup.Count
						  : UnityEngine.Random.Range(0, unitSetup.RandomCount) + unitSetup.Count;

		var grids = new List<Vector2>();
		for (float y = bottomLeft.y; y <= topRight.y; ++y)
		{
			for (float x = bottomLeft.x; x <= topRight.x; ++x)
			{
				grids.Add(new Vector2(x, y));
			}
		}

		// Asking for more units than there are cells returns every cell unshuffled, so the count
		// is capped at the rectangle's size.
		if (toSpawn > grids.Count)
		{
			return grids;
		}

		// shuffle it around and chop the end of the list off. (nothing to do if list ends up empty). 
		grids.Shuffle();
		// Keeps the last toSpawn cells; toSpawn 0 removes them all.
		grids.RemoveRange(0, grids.Count - toSpawn);

		return grids;
	}
	/// <summary>
	/// Builds one UnitGridSetup for each chosen cell of each unit setup in the tile map. A null
	/// tile map or a null unit list gives an empty list.
	/// </summary>
	List<UnitGridSetup> CreatePreSpawnedUnits(TileMapRule tileMap)
	{
		var list = new List<UnitGridSetup>();
		if (tileMap == null)
		{
			Log.ErrorNullRef("CreateLevel", "template.TileMap. Checking it any tilemaps exists in Rules= " + 
												(Rules.TileMaps != null ? Rules.TileMaps.Count.ToString() : "null"),
							 this);
			return list;
		}

		var unitsToPreSpawn = tileMap.Units;
		if (unitsToPreSpawn == null)
		{
			return list;
		}

		for (int i = 0; i < unitsToPreSpawn.Count; ++i)
		{
			UnitSetupRule unitSetup = unitsToPreSpawn[i];

			// Cells are drawn before the unit lookup, so a setup with an unknown unit still
			// consumes its random draws.
			var grids = RandomGrids(unitSetup);

			var unitRule = Brimedor.UnitService.GetRule(unitSetup.Unit);
			if (unitRule == null)
			{
				continue;
			}

			for (int z = 0; z < grids.Count; ++z)
			{
				Vector2 grid = grids[z];
				// Unaligned units get a random offset in [-0.5, 0.5], drawn once per unit.
				var offsetZ = unitSetup.AlignToGrid ? 0.0f : UnityEngine.Random.Range(-0.5f, +0.5f);
				var unitSpawn = new UnitGridSetup(unitRule, unitSetup.Level, grid.x, grid.y, offsetZ,
				                                  unitSetup.HealthPercent, unitSetup.ShowInArmy);
				list.Add(unitSpawn);
			}
		}

		return list;
	}

	// Decide an appropriate lane for the spawn
	static int RandomLane(Dictionary<int, int> laneWeight, int lastLane, int laneMinRow, int laneMaxRow,
							  int minRow, int maxRow)
	{
		// Clamps the level's lane range to the enemy's allowed rows, then picks a row with
		// probability proportional to laneWeight, skipping lastLane. For example, rows 0..2 with
		// weights 100, 120 and 80 and lastLane 1 give a sum of 180: draws 0..99 pick row 0 and
		// 100..179 pick row 2. When the remaining weights sum to 0, a uniform row is picked, which
		// may repeat lastLane.
		int validMinRow = Mathf.Max(laneMinRow, minRow);
		int validMaxRow = Mathf.Min(laneMaxRow, maxRow);

		// sum all, except those we just visited 
		int sum = 0;
		for (int i = validMinRow; i <= validMaxRow; i++)
		{
			if (i == lastLane)
			{
				continue;
			}

			sum += laneWeight[i];
		}

		// No lanes? Just return a valid lane then.
		if (sum == 0)
		{
			return UnityEngine.Random.Range(validMinRow, validMaxRow + 1);
		}

		// pick a random lane
		int selected = UnityEngine.Random.Range(0, sum);

		// select the lane
		int selector = 0;
		// Cumulative walk: the first row whose running total exceeds selected wins, so each row
		// owns a span as wide as its weight.
		for (int i = validMinRow; i <= validMaxRow; i++)
		{
			if (i == lastLane)
			{
				continue;
			}

			selector += laneWeight[i];
			if (selector > selected)
			{
				return i;
			}
		}

		// fallback to valid lane
		return UnityEngine.Random.Range(validMinRow, validMaxRow + 1);
	}

	/// <summary>
	/// Moves enemies from the front of enemyUnits into the block while budget allows. Each pass
	/// takes the first unit whose cost at the clamped stage level fits, appends it, subtracts the
	/// cost and removes it, stopping when nothing fits. On the last block cost is ignored, so every
	/// remaining unit is placed and budget may go negative. The caller passes a running spend
	/// counter, so leftover budget carries into the next block.
	/// </summary>
	void GetEnemiesForLevel(Template template, int stageEnemyLevel, ref int budget, [NotNull] ref List<UnitRule> enemyUnits, [NotNull] ref List<SpawnTime> enemySpawnList, bool lastBlock)
	{
		if (enemyUnits == null) throw new ArgumentNullException("enemyUnits");
		if (enemySpawnList == null) throw new ArgumentNullException("enemySpawnList");

		while (enemyUnits.Count > 0)
		{
			UnitRule unitRule = null;
			int index = 0;
			int level = 0;
			int cost = 0;

			// Find a unit we can afford
			for (; index < enemyUnits.Count; ++index)
			{
				unitRule = enemyUnits[index];
				// The stage level is clamped to the unit's levels; stage 5 with three levels uses
				// level 3, and stage 0 uses level 1.
				level = Mathf.Clamp(stageEnemyLevel, 1, unitRule.Levels.Count);
				cost = unitRule.Levels[level - 1].Enemy.Cost;

				if (lastBlock || cost <= budget)
				{
					break;
				}

				unitRule = null;
			}

			// Nothing affordable: the remaining units wait for later blocks, whose budget adds to
			// the carried spend.
			if (unitRule == null)
			{
				break;
			}

			// everything is pre-calculated up front. Just drop it in at the right time
			var spawnTime = new SpawnTime(unitRule, level);
			enemySpawnList.Add(spawnTime);

			// Pay for the unit
			budget -= cost;

			// remove it from list of units that we pick from
			enemyUnits.RemoveAt(index);
		}
	}

	/// <summary>
	/// Buys the Special and then the Normal enemy lists for the whole level, then walks the blocks.
	/// Each block spends its share, shuffles what it got, and gives every enemy a time slot within
	/// the block and a lane. laneWeight and the spend counters persist across blocks, and the time
	/// cursor advances by each block's duration plus its break.
	/// </summary>
	List<SpawnTime> CreateEnemyLists(LevelRule levelRule, Template template, out List<float> milestones,
										out float totalDuration)
	{
		milestones = new List<float>();
		totalDuration = 0.0f;

		// Create a map of lanes with equal weight
		var laneWeight = new Dictionary<int, int>();
		// Every row of the level's lane range starts at weight 100. RandomLane indexes this map
		// directly, so it must cover MinRow..MaxRow.
		for (int row = template.Lane.MinRow; row <= template.Lane.MaxRow; ++row)
		{
			laneWeight.Add(row, 100);
		}

		// Create the two lists of lists of enemies (normal and special).

		// Exit if budgets not found
		if (template.SpawnBlockBudgets == null || template.SpawnBlockBudgets.Count < 2)
		{
			// An empty dictionary here means neither power curve path produced budgets.
			Log.Error("CreateLevel",
					  "Normal and special budget not found when generating level " + levelRule.Name + ".", null);
			return new List<SpawnTime>();
		}

		int normalBudget = template.SpawnBlockBudgets[BudgetType.Normal].TotalBudget;
		int specialBudget = template.SpawnBlockBudgets[BudgetType.Special].TotalBudget;
		int budgetLeftOverFromSpecialEnemies;

		// Exit if enemy budgets are not found
		var enemyBudgets = template.EnemyBudgets;
		if (!enemyBudgets.ContainsKey(BudgetType.Special))
		{
			Log.Error("CreateLevel", "Missing special enemy budget when generating level " + levelRule.Name + ".",
					  null);
			return new List<SpawnTime>();
		}

		// Special enemies are bought first, and their leftover, which may be negative, is added to
		// the Normal total. For example, if the Special items buy three 15-cost units from a total
		// of 50, 5 is left, so Normal buys from 100 + 5 = 105.
		var specialEnemies = CreateEnemyList(enemyBudgets[BudgetType.Special], specialBudget,
											 out budgetLeftOverFromSpecialEnemies);

		// Exit if enemy budgets are not found
		if (!enemyBudgets.ContainsKey(BudgetType.Normal))
		{
			Log.Error("CreateLevel", "Missing normal enemy budget when generating level " + levelRule.Name + ".",
					  null);
			return new List<SpawnTime>();
		}

		var normalEnemies = CreateEnemyList(enemyBudgets[BudgetType.Normal], normalBudget + budgetLeftOverFromSpecialEnemies,
											out budgetLeftOverFromSpecialEnemies);

		// Create the spawns for each power setting
		totalDuration = 0.0f;
		var enemySpawnList = new List<SpawnTime>();
		int enemyLevel = template.EnemyLevel;
		// Running spend counters: each block adds its budget before buying, and GetEnemiesForLevel
		// subtracts what it buys, so unspent budget rolls over. For example, two blocks of 10 with
		// 6-cost units: block 0 buys one unit and keeps 4, then block 1, if it is not the last,
		// starts at 14 and buys two.
		int normalBudgetSpend = 0, specialBudgetSpend = 0;

		for (int powerSetting = 0; powerSetting < template.Durations.Count; ++powerSetting)
		{
			// Milestones mark the start time of blocks flagged as waves, taken before this block's
			// duration is added.
			if (template.Waves[powerSetting])
			{
				milestones.Add(totalDuration);
			}

			// Is this the last setting?
			bool isLastBlock = powerSetting == (template.Durations.Count - 1);

			int blockDuration = template.Durations[powerSetting];
			var enemiesInBlock = new List<SpawnTime>();

			int normalBlockBudget = template.SpawnBlockBudgets[BudgetType.Normal].Budgets[powerSetting];
			int specialBlockBudget = template.SpawnBlockBudgets[BudgetType.Special].Budgets[powerSetting];

			normalBudgetSpend += normalBlockBudget;
			specialBudgetSpend += specialBlockBudget;

			// A block with zero budget of a type buys nothing of that type, even when earlier
			// blocks left spend over; the carry waits for a later nonzero block.
			if (normalBlockBudget != 0)
			{
				// simulate the budget and select all enemies for this block
				GetEnemiesForLevel(template, enemyLevel, ref normalBudgetSpend, ref normalEnemies, ref enemiesInBlock, isLastBlock);
			}
			if (specialBlockBudget != 0)
			{
				// simulate the budget and select all enemies for this block
				GetEnemiesForLevel(template, enemyLevel, ref specialBudgetSpend, ref specialEnemies, ref enemiesInBlock, isLastBlock);
			}
			
			// set a lane and a time for all spawn times in block.
			int lastLane = -1;
			if (enemiesInBlock.Count > 0)
			{
				// Mixes the Normal and Special picks so the time slots are not grouped by type.
				enemiesInBlock.Shuffle();

				// subdivide block into equal parts. 1 part per unit.
				var unitDuration = (float)blockDuration / enemiesInBlock.Count;

				for (int i = 0; i < enemiesInBlock.Count; ++i)
				{
					// The jitter below is unitDuration * (value - 0.5) * 0.5, at most a quarter
					// slot either way. With 7.5 slots that is ±1.875, so spawns stay inside the
					// block and neighbours never swap order.
					SpawnTime spawnTime = enemiesInBlock[i];

					// Select a random time within the half-open interval the unit was assigned to.
					var time = totalDuration + (i + 0.5f) * unitDuration;

					// Move it around just a little bit. Half a unit in each direction. 
					// Remember it doesn't help just clamping it, since then they all cluster around the interval boundries.
					spawnTime.Time = time + unitDuration * (Random.value - 0.5f) * 0.5f;

					// Finally, we select what lane the unit is spawned on...
					var enemyRule = spawnTime.EnemyRule.Levels[spawnTime.Level - 1].Enemy;
					// Restricted to the enemy's MinLane..MaxLane at its spawn level, and steered
					// away from the lane used just before in this block.
					spawnTime.Lane = RandomLane(laneWeight, lastLane, template.Lane.MinRow, template.Lane.MaxRow,
											   enemyRule.MinLane, enemyRule.MaxLane);

					// prefer lanes far away from the lane we just used. Shouldn't matter if this is a one-lane level, 
					// since the only lane generated will be used anyway.
					for (int j = template.Lane.MinRow; j <= template.Lane.MaxRow; ++j)
					{
						// Give the new lane more weight
						if (j != spawnTime.Lane)
						{
							// Unchosen rows gain the enemy's Cost, and the chosen row drops to 4/5
							// with integer division, so rows that go unused become steadily
							// likelier. For example, weights 100, 100, 100 with cost 20 and row 1
							// chosen become 120, 80, 120.
							laneWeight[j] += enemyRule.Cost;
							continue;
						}
						// Reduce sensitivity of rows chosen
						laneWeight[j] = 4 * laneWeight[j] / 5;
					}

					// lastLane is reset for every block, so the first spawn of a block excludes no
					// lane.
					lastLane = spawnTime.Lane;
				}

				enemySpawnList.AddRange(enemiesInBlock);
			}

			// Empty blocks still advance time, so totalDuration is always the sum of all durations
			// and breaks.
			totalDuration += blockDuration;
			totalDuration += template.Breaks[powerSetting];
		}

		return enemySpawnList;
	}
	/// <summary>
	/// Orders by Time: when left is earlier the result is -1, otherwise 1, since Mathf.Sign returns
	/// 1 for zero.
	/// </summary>
	static int SpawnTimeComparison(SpawnTime left, SpawnTime right)
	{
		return Mathf.RoundToInt(Mathf.Sign(left.Time - right.Time));
	}

	/// <summary>
	/// Matches on the Rules.Units key. A miss is logged, and the null is returned for the caller to
	/// skip.
	/// </summary>
	static UnitRule FindUnitRule(string name)
	{
		var rule = Rules.Units.FindFirstOrDefault(pair => pair.Key == name);

		if (rule == null)
		{
			Log.Error("CreateLevel", "Failed to find rule for enemy " + name, null);
		}
		return rule;
	}

	/// <summary>
	/// Buys a level-wide enemy list from totalBudget. Each selected item buys floor(item.Budget /
	/// cost) copies, but at least one, and random picks among the bought types then spend what
	/// remains. For example, from a total of 100, item A with budget 50 at cost 15 buys 3 (55
	/// left). Item B with budget 30 at cost 40 still buys 1 (15 left), and the loop then adds one
	/// more A to reach 0.
	/// </summary>
	static List<UnitRule> CreateEnemyList(BudgetSelectionGroupRule rule, int totalBudget, out int remainingBudget)
	{
		BudgetSelectionGroup selectionGroup = new BudgetSelectionGroup(rule);
		var budgetItems = selectionGroup.SelectEntries(totalBudget);

		remainingBudget = totalBudget;
		var unitsToBuy = new List<UnitRule>();
		var enemies = new List<UnitRule>();

		// add higher priority items first
		foreach (BudgetItem item in budgetItems)
		{
			string name = item.Item;
			UnitRule rookieEnemy = FindUnitRule(name);
			if (rookieEnemy == null)
			{
				continue;
			}
			
			int cost = GetEnemyCost(rookieEnemy);
			if (cost == 0)
			{
				continue;
			}

			unitsToBuy.Add(rookieEnemy);
			int amount = System.Math.Max(Mathf.FloorToInt(item.Budget/cost), 1);
			remainingBudget -= amount*cost;

			// add to list
			for (int i = 0; i < amount; ++i)
			{
				enemies.Add(rookieEnemy);
			}
		}

		// add random units for remainder. (if any)
		while (unitsToBuy.Count > 0 && remainingBudget > 0)
		{
			// Find a unit we can afford
			int index = Random.Range(0, unitsToBuy.Count);
			UnitRule unitRule = unitsToBuy[index];

			int cost = GetEnemyCost(unitRule);

			// A type too costly for what remains is dropped for good, and every other pass spends
			// a positive cost, so the loop always ends.
			if (cost <= 0 || cost > remainingBudget)
			{
				unitsToBuy.RemoveAt(index);
				continue;
			}

			// remove it from list of units that we pick from
			enemies.Add(unitRule);

			remainingBudget -= cost;
		}

		// GetEnemiesForLevel takes the first affordable entry, so without this shuffle units would
		// spawn grouped in purchase order.
		enemies.Shuffle();

		return enemies;
	}

	/// <summary>
	/// Calls to this method are compiled only in builds that define DEBUG; it logs the names of the
	/// purchased enemies.
	/// </summary>
	[System.Diagnostics.Conditional("DEBUG")]
	private static void PrintPurchasedEnemies(List<UnitRule> result)
	{
		// Debug
		var debugText = new System.Text.StringBuilder();
		debugText.Append("Purchased enemies: ");
		for (int i = 0; i < result.Count; i++)
		{
			debugText.Append(result[i].Name);
			debugText.Append(", ");
		}

		Log.Info(debugText.ToString());
	}

	/// <summary>
	/// The purchase cost is the first level's Enemy.Cost, and 0 means unbuyable; missing levels, a
	/// missing Enemy and a zero cost are each logged. GetEnemiesForLevel later charges the cost at
	/// the clamped stage level instead, so the two can differ.
	/// </summary>
	static int GetEnemyCost(UnitRule rule)
	{
		int cost = 0;
		if (rule.Levels == null || rule.Levels.Count == 0)
		{
			Log.ErrorNullRef("CreateLevel", " Levels[] in unit rule " + rule.Name);
		}
		else if (rule.Levels[0].Enemy == null)
		{
			Log.ErrorNullRef("CreateLevel", " Levels[].Enemy in unit rule " + rule.Name);
		}
		else if (rule.Levels[0].Enemy.Cost == 0)
		{
			Log.Error("CreateLevel", " Levels[].Enemy.Cost in unit rule " + rule.Name + " is 0");
		}
		else
		{
			cost = rule.Levels[0].Enemy.Cost;
		}
		return cost;
	}

	/// <summary>
	/// Weighted random pick of one name. Names with weight 0 or less are filtered first: none gives
	/// null, and a single survivor is returned without a draw. Otherwise each name in the full
	/// nameWeights gets its weight plus a bonus in [0, randomWeight), and one draw over the total
	/// decides. For example, A=10 enumerated before B=30 with randomWeight 0 gives a total of 40:
	/// draws 0..9 pick A and 10..39 pick B.
	/// </summary>
	static string SelectWeightedEntry(Dictionary<string, int> nameWeights, int randomWeight)
	{
		// Remove all entries with no weight..
		Dictionary<string, int> pickWeight = nameWeights.Where(ewPair => ewPair.Value > 0).ToDictionary(ewPair => ewPair.Key, 
														                       ewPair => ewPair.Value);
		switch (pickWeight.Count)
		{
			case 0:
				return null;
			case 1:
				return pickWeight.Keys.First();
			default:

				// .. and then we pick a random one based on their weight instead
				int totalWeight = 0;
				foreach (var nameToWeight in nameWeights)
				{
					int weight = nameToWeight.Value + Random.Range(0, randomWeight);
					pickWeight[nameToWeight.Key] = weight;
					totalWeight += weight;
				}

				// Pick a weighted random entry
				int selected = Random.Range(0, totalWeight);

				int length = 0;
				foreach (var item in pickWeight)
				{
					length += item.Value;
					if (selected < length)
					{
						return item.Key;
					}
				}
				break;
		}

		return null;
	}

	/// <summary>
	/// Like SelectWeightedEntry, but returns up to maxEntryCount names. When no more than
	/// maxEntryCount names have a positive weight, all of them are returned without a draw.
	/// Otherwise each pick is an independent draw over the same totals, so a name can appear more
	/// than once.
	/// </summary>
	static List<string> SelectWeightedEntries(Dictionary<string, int> nameWeights, int randomWeight, int maxEntryCount)
	{
		// Remove all entries with no weight..
		Dictionary<string, int> pickWeight = nameWeights.Where(ewPair => ewPair.Value > 0).ToDictionary(ewPair => ewPair.Key, 
														                       ewPair => ewPair.Value);
		if (pickWeight.Count <= maxEntryCount)
		{
			return pickWeight.Keys.ToList();
		}

		var selectedNames = new List<string>();
		int totalWeight = 0;
		foreach (var nameToWeight in nameWeights)
		{
			int weight = nameToWeight.Value + Random.Range(0, randomWeight);
			pickWeight[nameToWeight.Key] = weight;
			totalWeight += weight;
		}

		for (int count = 0; count < maxEntryCount; ++count)
		{
			// Pick a weighted random entry
			int selected = Random.Range(0, totalWeight);

			int length = 0;
			foreach (var item in pickWeight)
			{
				length += item.Value;
				if (selected < length)
				{
					selectedNames.Add(item.Key);
					break;
				}
			}
		}

		return selectedNames;
	}

	/// <summary>
	/// EnemyBudgets stays empty and ProceduralPowerCurves stays unset here. Template rules must
	/// therefore supply Normal and Special enemy budgets for any enemies to spawn, and the fixed
	/// power curve path is used unless a rule adds procedural curves.
	/// </summary>
	Template CreateDefaultTemplate(LevelRule levelRule)
	{
		int enemyLevel = levelRule.EnemyLevel;
		return new Template
			   {
					   Name = levelRule.Name,
					   EnemyLevel = enemyLevel,
					   Resource = Rules.Resources.Default,
					   TileMaps = NameWeightRule.CreateSingle("Default"),
					   Lane = Rules.Lanes.Default,
					   PowerCurves = NameWeightRule.CreateSingle("Default"),
					   ObjectiveNames = new List<string> { "Default" },
					   Width = 9,
					   Height = 5,
					   Army = Rules.Army.Default,
					   Ground = "Forest",
					   Background = Rules.LevelBackgrounds.Default,
					   StarCalculation = Rules.Starcalculations.Default,
					   MusicPlaylist = new string[] {"Stage Ambience", "Stage Music"}
			   };
	}

	#region Budgets

	/// <summary>
	/// Converts the generated spawn blocks into the template's parallel per-block lists.
	/// </summary>
	static void ComputeProceduralBlockBudget(int difficulty,ProceduralPowerCurveRule proceduralRule, Template template)
	{
		List<SpawnBlock> generatedSpawnBlocks = PowerCurveGenerator.CreateWaves(proceduralRule, difficulty);

		var waves = new List<bool>();
		var breaks = new List<int>();
		var durations = new List<int>();
		var normalBudgets = new List<int>();
		var specialBudgets = new List<int>();

		SpawnBlockType lastBlockType = SpawnBlockType.Normal;
		foreach (SpawnBlock spawnBlock in generatedSpawnBlocks)
		{
			// Only the first Wave block after a Normal one is flagged, so consecutive Wave blocks
			// give one milestone; lastBlockType starts as Normal, so a leading Wave block counts.
			// For example, Normal, Wave, Wave, Normal, Wave gives false, true, false, false, true.
			bool isWave = spawnBlock.Type == SpawnBlockType.Wave && lastBlockType == SpawnBlockType.Normal;
			waves.Add(isWave);
			breaks.Add((int)spawnBlock.Break);
			durations.Add((int)spawnBlock.Duration);
			normalBudgets.Add((int)spawnBlock.NormalBudget);
			specialBudgets.Add((int)spawnBlock.SpecialBudget);
			lastBlockType = spawnBlock.Type;
		}

		template.Waves = waves;
		template.Breaks = breaks;
		template.Durations = durations;
		template.SpawnBlockBudgets[BudgetType.Normal] = new SpawnBlockBudget(BudgetType.Normal) { Budgets = normalBudgets };
		template.SpawnBlockBudgets[BudgetType.Special] = new SpawnBlockBudget(BudgetType.Special) { Budgets = specialBudgets };
	}

	/// <summary>
	/// Interpolates per-block budgets between the two power-curve entries that bracket difficulty.
	/// For example, entries at power 10 with budget 100 and power 20 with budget 200 at difficulty
	/// 15 give t = 0.5 and a budget of 150. The block count comes from the low entry, so the high
	/// entry needs at least as many values.
	/// </summary>
	static void ComputeBlockBudget(int difficulty, PowerCurveRule powerCurve, Template template)
	{
		// Budget and waves for the level's power setting
		if (powerCurve == null)
		{
			Log.ErrorNullRef("CreateLevel", "powerCurve", null);
			return;
		}

		PowerLevelBudgetRule lowPowerCurve;
		PowerLevelBudgetRule highPowerCurve;
		FindClosestPowerCurveEntries(difficulty, powerCurve, out lowPowerCurve, out highPowerCurve);

		// Create the budget by interpolating the budgets of the suitable entries
		var normalBudgets = new List<int>();
		var specialBudgets = new List<int>();
		if (lowPowerCurve != null && highPowerCurve != null)
		{
			// Equal levels, from an exact match or a difficulty outside the curve's range, give t
			// = 0 and use the low entry as is.
			float t = highPowerCurve.PowerLevel != lowPowerCurve.PowerLevel
						  ? (difficulty - lowPowerCurve.PowerLevel)/
							(float)(highPowerCurve.PowerLevel - lowPowerCurve.PowerLevel)
						  : 0.0f;

			for (int i = 0; i < lowPowerCurve.Budgets[BudgetType.Normal].Count; ++i)
			{
				int budget = Mathf.RoundToInt(lowPowerCurve.Budgets[BudgetType.Normal][i] * (1.0f - t) + highPowerCurve.Budgets[BudgetType.Normal][i]*t);
				normalBudgets.Add(budget);
			}

			for (int i = 0; i < lowPowerCurve.Budgets[BudgetType.Special].Count; ++i)
			{
				int budget = Mathf.RoundToInt(lowPowerCurve.Budgets[BudgetType.Special][i] * (1.0f - t) + highPowerCurve.Budgets[BudgetType.Special][i]*t);
				specialBudgets.Add(budget);
			}
		}
		else
		{
			Log.Error("CreateLevel", "PowerCurve for power level " + difficulty + " not found.",
					  null);
		}

		// The template holds the curve's own list objects.
		template.Waves = powerCurve.Waves;
		template.Breaks = powerCurve.Breaks;
		template.Durations = powerCurve.Durations;
		template.SpawnBlockBudgets[BudgetType.Normal] = new SpawnBlockBudget(BudgetType.Normal) { Budgets = normalBudgets };
		template.SpawnBlockBudgets[BudgetType.Special] = new SpawnBlockBudget(BudgetType.Special) { Budgets = specialBudgets };
	}

	/// <summary>
	/// Finds the entry with the highest PowerLevel at or below powerLevel and the entry with the
	/// lowest PowerLevel at or above it. For example, with levels 0, 10 and 20, target 15 gives 10
	/// and 20, while target 25 gives 20 for both. A missing side takes the other side's entry, and
	/// lowDiff starts at -1, so negative power levels never count as low.
	/// </summary>
	static void FindClosestPowerCurveEntries(int powerLevel, PowerCurveRule powerCurves, out PowerLevelBudgetRule lowPowerCurve,
								   out PowerLevelBudgetRule highPowerCurve)
	{
		int lowDiff = -1;
		int highDiff = int.MaxValue;
		lowPowerCurve = null;
		highPowerCurve = null;

		if (powerCurves.PowerLevelBudgets == null)
		{
			Log.ErrorNullRef("CreateLevel", "powerCurves.PowerLevelBudgets", null);
			return;
		}
		
		PowerLevelBudgetRule budgetRule;
		foreach (var levelBudget in powerCurves.PowerLevelBudgets)
		{
			budgetRule = levelBudget;

			if (budgetRule.PowerLevel > lowDiff && budgetRule.PowerLevel <= powerLevel)
			{
				lowDiff = budgetRule.PowerLevel;
				lowPowerCurve = budgetRule;
			}

			if (budgetRule.PowerLevel < highDiff && budgetRule.PowerLevel >= powerLevel)
			{
				highDiff = budgetRule.PowerLevel;
				highPowerCurve = budgetRule;
			}
		}

		if (lowPowerCurve == null && highPowerCurve != null)
		{
			lowPowerCurve = highPowerCurve;
		}

		if (lowPowerCurve != null && highPowerCurve == null)
		{
			highPowerCurve = lowPowerCurve;
		}

		if (lowPowerCurve == null)
		{
			Log.Error("CreateLevel", "No power curves found", null);
		}
	}

	#endregion
	#region Rule change handling
	/// <summary>
	/// Empty handler; each GenerateLevel or GenerateLevelInfo call reads Rules afresh.
	/// </summary>
	void OnRulesChanged()
	{
	}
	#endregion

	/// <summary>
	/// Starts from the first entry and moves only to later entries whose Level is above the current
	/// pick and at most level. With sorted levels 1, 5 and 10, target 7 gives 5, and target 0 gives
	/// 1 because the first entry is the fallback. A null or empty list is logged and returns null.
	/// </summary>
	public static T FindByLevel<T>(IList<T> rules, int level)
		where T : class, ILevelFilter
	{
		if (rules == null || rules.Count == 0)
		{
			Log.ErrorNullRef("CreateLevel", "rules");
			return null;
		}

		T nameWeight = rules[0];
		for (int i = 1; i < rules.Count; ++i)
		{
			T candidate = rules[i];

			if (candidate.Level > nameWeight.Level && candidate.Level <= level)
			{
				nameWeight = candidate;
			}
		}

		return nameWeight;
	}

	/// <summary>
	/// Same selection as FindByLevel, but on PowerLevel; ApplyLevelTemplateRule calls it with the
	/// level's Difficulty.
	/// </summary>
	public static T FindByPowerLevel<T>(IList<T> rules, int powerLevel)
		where T : class, IPowerLevelFilter
	{
		if (rules == null || rules.Count == 0)
		{
			Log.ErrorNullRef("CreateLevel", "rules");
			return null;
		}

		T nameWeight = rules[0];
		for (int i = 1; i < rules.Count; ++i)
		{
			T candidate = rules[i];

			if (candidate.PowerLevel > nameWeight.PowerLevel && candidate.PowerLevel <= powerLevel)
			{
				nameWeight = candidate;
			}
		}

		return nameWeight;
	}
}
