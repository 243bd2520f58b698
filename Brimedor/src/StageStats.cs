using System;
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Counts what happens in one stage: trolls lost, mojo spent and collected, vikings killed, spells
/// cast and the objectives failed. Setting Level for a new stage starts the counts afresh, so
/// troops placed before the fight starts are counted too.
/// </summary>
public class StageStats : Singleton<StageStats>
{
    public static event Action<int> KillScoreChanged;

    public static event Action<int> CollectedMojoChanged;

    private readonly List<ObjectiveRule> failedObjectives = new List<ObjectiveRule>();

    private LevelRule level;

    private bool spellUsed;

    public LevelRule Level
    {
        get { return level; }
        set
        {
            level = value;
            Reset();
        }
    }

    public int TotalTrollsLost { get; private set; }

    public int SpentMojo { get; private set; }

    public int CollectedMojo { get; private set; }

    public int KillScore { get; private set; }

    /// <summary>
    /// Whole seconds the stage was played, taken when its fight ends.
    /// </summary>
    public int TimeScore { get; private set; }

    public IEnumerable<ObjectiveRule> FailedObjectives
    {
        get { return failedObjectives; }
    }

    protected override void Initialize()
    {
        Stage.SpellCast += OnSpellCast;
        Stage.LevelGameplayEndedEvent += OnLevelGameplayEnded;
    }

    private void Reset()
    {
        failedObjectives.Clear();
        TotalTrollsLost = 0;
        SpentMojo = 0;
        TimeScore = 0;
        spellUsed = false;
        SetKillScore(0);
        SetCollectedMojo(0);
    }

    public void TrollLost(UnitRule unitRule)
    {
        TotalTrollsLost++;
    }

    public void IncreaseSpentMojo(int amount)
    {
        SpentMojo += amount;
    }

    public void DecreaseSpentMojo(int amount)
    {
        SpentMojo -= amount;
    }

    /// <summary>
    /// Stage reports each viking it adds; nothing here reads a count of them.
    /// </summary>
    public void VikingAdded(Viking viking)
    {
    }

    /// <summary>
    /// Adds the viking's kill score and the mojo its death pays out.
    /// </summary>
    public void VikingKilled(Viking viking)
    {
        var enemy = viking.Rule != null ? viking.Rule.Enemy : null;
        if (enemy == null)
        {
            return;
        }
        SetKillScore(KillScore + viking.KillScore);
        var multiplier = Stage.Instance.GeneratedLevel != null ? Stage.Instance.GeneratedLevel.VikingMojoMultiplier : 1f;
        SetCollectedMojo(CollectedMojo + (int) (enemy.MojoReward * multiplier));
    }

    public bool IsSpellUsed()
    {
        return spellUsed;
    }

    private void SetKillScore(int killScore)
    {
        KillScore = killScore;
        if (KillScoreChanged != null)
        {
            KillScoreChanged(KillScore);
        }
    }

    private void SetCollectedMojo(int collectedMojo)
    {
        CollectedMojo = collectedMojo;
        if (CollectedMojoChanged != null)
        {
            CollectedMojoChanged(CollectedMojo);
        }
    }

    private void OnSpellCast(UpgradeRule rule)
    {
        spellUsed = true;
    }

    /// <summary>
    /// A defeat fails the stage's objectives, which the tips then speak to.
    /// </summary>
    private void OnLevelGameplayEnded(LevelRule levelRule, LevelEndType levelEndType)
    {
        TimeScore = Mathf.FloorToInt(Stage.Instance.Time);
        if (levelEndType == LevelEndType.Defeat && Stage.Instance.GeneratedLevel != null)
        {
            failedObjectives.AddRange(Stage.Instance.GeneratedLevel.Objectives);
        }
    }
}
