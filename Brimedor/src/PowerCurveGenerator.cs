/*
 * Produces a sequence of SpawnBlock budgets from a procedural power-curve rule and a difficulty. A
 * private state machine goes Buildup, optional PreWave, Wave, then Interstitial or straight into
 * another Wave, each state lasting a set number of blocks. NextBlock emits one block, counts down
 * the current state and raises the next block's power. Create returns a generator to pull blocks
 * from one at a time, while CreateWaves runs one to completion for a finite wave count. Missing
 * curves are logged and replaced by fixed fallback values.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public class PowerCurveGenerator
{
	private enum State
	{
		Buildup,
		PreWave,
		Wave,
		Interstitial
	}

	private const float BaseUnitPower = 100f;

	private ProceduralPowerCurveRule rule;

	private float difficulty;

	private float initialPower;

	private float powerGrowth;

	private int blockNumber;

	private int stateDuration;

	private State state;

	private float nextBlockPower;

	private float totalPower;

	private int maxWaveCount;

	private int generatedWaveCount;

	/// <summary>
	/// True on a wave's last block, because NextBlock tests it before decrementing stateDuration.
	/// </summary>
	private bool WaveEnd => state == State.Wave && stateDuration == 1;

	private PowerCurveGenerator()
	{
	}

	private float CalculateBlockDuration(float power)
	{
		if (rule.BlockDurationCurve == null)
		{
			Log.Error("Rule", "Rule " + rule.Name + " is missing BlockDurationCurve");
			return 0f;
		}
		float duration = rule.BlockDurationCurve.Interpolate(power);
		return (duration > 0f) ? duration : 0f;
	}

	private float CalculateBasePower()
	{
		if (rule.BasePowerCurve == null)
		{
			Log.Error("Rule", "Rule " + rule.Name + " is missing BasePowerCurve");
			return BaseUnitPower;
		}
		float basePower = rule.BasePowerCurve.Interpolate(difficulty);
		// Base power never drops below 100, e.g. an interpolated 60 gives 100 while 250 stays 250.
		return (!(basePower > BaseUnitPower)) ? BaseUnitPower : basePower;
	}

	private float CalculateBaseGrowth()
	{
		if (rule.BasePowerGrowthCurve == null)
		{
			Log.Error("Rule", "Rule " + rule.Name + " is missing BasePowerGrowthCurve");
			return 100f;
		}
		float growth = rule.BasePowerGrowthCurve.Interpolate(difficulty);
		return (growth > 0f) ? growth : 0f;
	}

	private float CalculateBudgetGrowth()
	{
		if (rule.BudgetGrowthCurve == null)
		{
			Log.Error("Rule", "Rule " + rule.Name + " is missing BudgetGrowthCurve");
			return 100f;
		}
		float budgetGrowth = rule.BudgetGrowthCurve.Interpolate(blockNumber);
		return (budgetGrowth > 0f) ? budgetGrowth : 0f;
	}

	private int CalculateWaveLength()
	{
		if (rule.WaveLengthCurve == null)
		{
			Log.Error("Rule", "Rule " + rule.Name + " is missing WaveLengthCurve");
			return 1;
		}
		float waveLength = rule.WaveLengthCurve.Interpolate(generatedWaveCount);
		// Rounded and at least 1, e.g. 3.4 gives 3 and 0.2 gives 1.
		return (!(waveLength > 1f)) ? 1 : Mathf.RoundToInt(waveLength);
	}

	private float CalculateSpecialEnemyPercent()
	{
		if (rule.SpecialEnemyPercentCurve == null)
		{
			Log.Error("Rule", "Rule " + rule.Name + " is missing SpecialEnemyPercentCurve");
			// This fallback is clamped to 1 in NextBlock, making the whole budget special.
			return 100f;
		}
		float specialPercent = rule.SpecialEnemyPercentCurve.Interpolate(blockNumber);
		return Mathf.Clamp01(specialPercent);
	}

	private void Initialize([NotNull] ProceduralPowerCurveRule rule, float difficulty, int waveCount)
	{
		this.difficulty = difficulty;
		this.rule = rule;
		initialPower = CalculateBasePower();
		powerGrowth = CalculateBaseGrowth();
		totalPower = 0f;
		nextBlockPower = initialPower;
		// blockNumber starts at 1 and feeds the budget-growth and special-percent curves, while
		// generatedWaveCount feeds wave length.
		blockNumber = 1;
		generatedWaveCount = 0;
		maxWaveCount = waveCount;
		EnterState(State.Buildup);
	}

	private void GotoNextState()
	{
		switch (state)
		{
		case State.Buildup:
		case State.Interstitial:
			// A zero PreWaveLength skips straight to Wave; a zero-length Buildup is left on the
			// first NextBlock call.
			if (rule.PreWaveLength != 0)
			{
				EnterState(State.PreWave);
			}
			else
			{
				EnterState(State.Wave);
			}
			break;
		case State.PreWave:
			EnterState(State.Wave);
			break;
		case State.Wave:
			if (rule.InterstitialLength != 0)
			{
				EnterState(State.Interstitial);
			}
			else
			{
				// Without interstitials, a wave re-enters Wave, so the wave counter and length are
				// refreshed.
				EnterState(State.Wave);
			}
			break;
		default:
			throw new System.NotImplementedException();
		}
	}

	private void EnterState(State newState)
	{
		state = newState;
		switch (newState)
		{
		case State.Buildup:
			state = State.Buildup;
			stateDuration = rule.BuildUpLength;
			break;
		case State.PreWave:
			state = State.PreWave;
			stateDuration = rule.PreWaveLength;
			break;
		case State.Wave:
			// Counted on entry, so the first wave's length is interpolated at 1.
			generatedWaveCount++;
			state = State.Wave;
			stateDuration = CalculateWaveLength();
			break;
		case State.Interstitial:
			state = State.Interstitial;
			stateDuration = rule.InterstitialLength;
			break;
		default:
			throw new System.NotImplementedException();
		}
	}

	[CanBeNull]
	public SpawnBlock NextBlock()
	{
		// Transitions happen lazily when a call finds the state used up; the end test only fires
		// after a finished Wave once maxWaveCount waves exist, and a maxWaveCount of 0 or less
		// never ends.
		if (stateDuration <= 0)
		{
			if (maxWaveCount > 0 && state == State.Wave && generatedWaveCount >= maxWaveCount)
			{
				return null;
			}
			GotoNextState();
		}
		SpawnBlock spawnBlock = new SpawnBlock();
		totalPower += nextBlockPower;
		float specialShare = Mathf.Clamp01(CalculateSpecialEnemyPercent());
		// Example: power 200 with special 0.25 gives normal 150 and special 50; in a wave with
		// WavePowerIncrease 0.5 these become 225 and 75.
		spawnBlock.NormalBudget = nextBlockPower * (1f - specialShare);
		spawnBlock.SpecialBudget = nextBlockPower * specialShare;
		// Duration uses the unscaled power, so wave multipliers do not lengthen blocks.
		spawnBlock.Duration = CalculateBlockDuration(nextBlockPower);
		switch (state)
		{
		case State.PreWave:
			spawnBlock.Type = SpawnBlockType.Normal;
			spawnBlock.Break = rule.PreWaveBreak;
			break;
		case State.Buildup:
		case State.Interstitial:
			spawnBlock.Type = SpawnBlockType.Normal;
			spawnBlock.Break = rule.NormalBreak;
			break;
		case State.Wave:
		{
			spawnBlock.Type = SpawnBlockType.Wave;
			float waveMultiplier = 1f + rule.WavePowerIncrease;
			spawnBlock.NormalBudget *= waveMultiplier;
			spawnBlock.SpecialBudget *= waveMultiplier;
			spawnBlock.Break = (WaveEnd ? rule.WaveEndBreak : rule.WaveBreak);
			break;
		}
		default:
			throw new System.InvalidOperationException();
		}
		// Growth is additive, e.g. powerGrowth 10 times budget growth 2 adds 20 for the next
		// block.
		nextBlockPower += powerGrowth * CalculateBudgetGrowth();
		blockNumber++;
		stateDuration--;
		return spawnBlock;
	}

	[CanBeNull]
	public static PowerCurveGenerator Create([NotNull] ProceduralPowerCurveRule rule, float difficulty)
	{
		PowerCurveGenerator powerCurveGenerator = new PowerCurveGenerator();
		// WaveCount is passed unchecked, so 0 or less gives a generator that never returns null.
		powerCurveGenerator.Initialize(rule, difficulty, rule.WaveCount);
		return powerCurveGenerator;
	}

	[CanBeNull]
	public static List<SpawnBlock> CreateWaves([NotNull] ProceduralPowerCurveRule rule, float difficulty)
	{
		return CreateWaves(rule, difficulty, rule.WaveCount);
	}

	[CanBeNull]
	public static List<SpawnBlock> CreateWaves([NotNull] ProceduralPowerCurveRule rule, float difficulty, int waveCount)
	{
		// A non-positive count means endless waves, which cannot be collected into a list.
		if (waveCount <= 0)
		{
			Log.Error("PowerCurve", "The procedural curve '" + rule.Name + "' is set to infinite waves - can't generate a finite version");
			return null;
		}
		PowerCurveGenerator powerCurveGenerator = new PowerCurveGenerator();
		powerCurveGenerator.Initialize(rule, difficulty, waveCount);
		List<SpawnBlock> list = new List<SpawnBlock>();
		// Stops at 10000 blocks even if NextBlock has not returned null, truncating very long
		// curves.
		for (int i = 0; i < 10000; i++)
		{
			SpawnBlock spawnBlock = powerCurveGenerator.NextBlock();
			if (spawnBlock == null)
			{
				break;
			}
			list.Add(spawnBlock);
		}
		return list;
	}
}
