/*
 * Checks campaign progress on BattleWorld's rule set. Winning a level marks it as played, unlocks
 * the next level and adds its stars to its chapter and campaign. The chapter event fires once
 * every level in the chapter is won. The army tests put chosen or forced units into the current
 * army data. They then check that a saved choice survives reloading the save into a rebuilt world,
 * and that the stage fields it for mojo.
 */
using System.Collections.Generic;
using Brimedor.Army;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

/// <summary>
/// The campaign around the battle, on BattleWorld's rule set: levels won in a chapter and the
/// progress conditions that see them, and the army the player takes into a level.
/// </summary>
[Collection("Engine")]
public class CampaignTests : EngineSession
{
    public CampaignTests()
    {
        BattleWorld.Create();
    }

    public override void Dispose()
    {
        BattleWorld.Leave();
        // Leave runs before the base disposal, which resets the engine loop and marks the rules as
        // not loaded.
        base.Dispose();
    }

    [Fact]
    public void WonLevelsUnlockTheirNextAndCountInTheirChapter()
    {
        var chapter = Rules.Campaigns[BattleWorld.Campaign].Chapters[0];
        var second = Levels.GetRule(BattleWorld.SecondLevel);
        var chaptersCompleted = new List<string>();
        Levels.ChapterComplete += chaptersCompleted.Add;
        var playedFirst = new GameProgressConditionRule { Type = GameProgressConditionType.HasPlayedStage, Stage = BattleWorld.FirstLevel };

        Assert.False(Levels.GetLevel(second).Available);
        Assert.False(GameProgressConditions.Check(playedFirst));
        // Two stars on the first level are what make the played-stage condition true and the
        // second level available below.
        Levels.Complete(BattleWorld.FirstLevel, 2);

        Assert.True(GameProgressConditions.Check(playedFirst));
        Assert.True(Levels.GetLevel(second).Unlocked);
        Assert.True(Levels.GetLevel(second).Available);
        Assert.Equal(2, Levels.Stars(chapter));
        Assert.False(Levels.IsChapterCompleted(chapter));
        Assert.Empty(chaptersCompleted);

        Levels.Complete(BattleWorld.SecondLevel, 3);
        // Replaying the first level for one star leaves the chapter at 5, which is 2 + 3. So the
        // better result of each level counts; keeping the last result would give 4 and summing
        // both would give 6.
        Levels.Complete(BattleWorld.FirstLevel, 1);

        Assert.Equal(5, Levels.Stars(chapter));
        Assert.Equal(5, Levels.Stars(Rules.Campaigns[BattleWorld.Campaign]));
        Assert.True(Levels.IsChapterCompleted(chapter));
        // There is a single entry, so the one-star replay doesn't raise the chapter event again.
        Assert.Equal(new[] { BattleWorld.Chapter }, chaptersCompleted);
    }

    [Fact]
    public void ChosenArmyIsKeptInTheSaveGameAndFielded()
    {
        var troll = Rules.Upgrades[BattleWorld.TrollName];
        var level = Singleton<Templates>.Instance.GenerateLevel(Levels.GetRule(BattleWorld.FirstLevel), 1);
        Stage.Instance.UpdateGeneratedLevel(level);
        // The troll goes into slot 1, not slot 0, so the packed army checked below shows it moved
        // to the front.
        Singleton<ArmyService>.Instance.Select(1, troll, UpgradeType.Unit);
        // This base64 save is what carries the choice across BattleWorld.Create below.
        var save = Protobufs.ToBase64String(Singleton<GameProgress>.Instance.Data);

        BattleWorld.Create();
        Singleton<GameProgress>.Instance.Load(save);
        BattleWorld.Play(BattleWorld.FirstLevel);

        // The stage packs the chosen units to the front of the army.
        Assert.Equal(new[] { BattleWorld.TrollName, string.Empty, string.Empty, string.Empty }, ArmyService.FindCurrentArmyData.Units);
        var fielded = ArmyService.FindUpgradeRule(UpgradeType.Unit, 0);
        Assert.Equal(BattleWorld.TrollName, fielded.Name);
        var mojo = Stage.Instance.Mojo.Value;
        var placed = Stage.Instance.AddTroll(fielded, new Vector2(1, 1));
        Assert.NotNull(placed);
        Assert.Equal(BattleWorld.TrollName, placed.UnitRule.Name);
        // Placing the troll takes its MojoCost from the stage's mojo.
        Assert.Equal(mojo - placed.MojoCost, Stage.Instance.Mojo.Value);
        Assert.Contains(placed, Stage.Instance.Registry.FindTrolls());
    }

    [Fact]
    public void ForcedUnitsLeavingNoRoomForTheChosenOnesStillFillEverySlot()
    {
        var level = Singleton<Templates>.Instance.GenerateLevel(Levels.GetRule(BattleWorld.FirstLevel), 1);
        Stage.Instance.UpdateGeneratedLevel(level);
        // All four slots already hold chosen units before a forced unit is set.
        ArmyService.FindCurrentArmyData.Units.AddRange(new[] { "A", "B", "C", "D" });
        level.Army.ForcedUnits = new[] { BattleWorld.TrollName };

        ArmyService.EnforceArmyRestrictions();

        // The forced unit takes the front slot and the chosen A to D are all dropped. Empty
        // strings fill the rest, so the army keeps four slots.
        Assert.Equal(new[] { BattleWorld.TrollName, string.Empty, string.Empty, string.Empty }, ArmyService.FindCurrentArmyData.Units);
    }
}
