/*
 * Plays levels of BattleWorld's rule set and checks units, abilities and level ends. xUnit builds
 * a new instance for each test, so the constructor calls BattleWorld.Create to reset the engine
 * and load the test rules, and Dispose calls BattleWorld.Leave to restore the shipped resources.
 * Each test advances play with EngineLoop.Run or RunUntil, capped at MaxFrames. Handlers added to
 * the Stage's static events are removed once the awaited event has fired.
 */
using System.Linq;
using System.Reflection;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays levels of BattleWorld's rule set through the stage, the engine loop and the game's own
/// units, abilities and AI.
/// </summary>
[Collection("Engine")]
public class BattleTests : EngineSession
{
    /// <summary>
    /// Two minutes of play at 30 frames a second (the cooldown comment below counts 0.7 s as 21
    /// frames), which is 3600 frames.
    /// </summary>
    private const int MaxFrames = 30 * 120;

    public BattleTests()
    {
        BattleWorld.Create();
    }

    public override void Dispose()
    {
        // Marks the rules as not loaded and points back at the shipped Resources, so later test
        // classes load the shipped rules instead of these.
        BattleWorld.Leave();
        base.Dispose();
    }

    [Fact]
    public void GeneratedLevelSpawnsItsVikings()
    {
        var level = BattleWorld.Play(BattleWorld.FirstLevel);

        Assert.NotEmpty(level.Spawns);
        // Vikings spawn over time, so the test waits for the game state's flag, and the assert
        // requires the flag within MaxFrames.
        Assert.True(EngineLoop.RunUntil(() => Stage.Instance.GameState.AllVikingsSpawned, MaxFrames));
        var vikings = Stage.Instance.Registry.FindVikings();
        Assert.Equal(level.Spawns.Count, vikings.Count);
        Assert.All(vikings, viking => Assert.Equal(BattleWorld.VikingName, viking.UnitRule.Name));
        // Vikings enter from the right, inside the field, and walk left toward the trolls.
        Assert.All(vikings, viking => Assert.True(viking.Position.x > Stage.Instance.GameField.xMin));
    }

    [Fact]
    public void TrollAttacksAndKillsVikingInItsLane()
    {
        BattleWorld.Play(BattleWorld.FirstLevel);
        // The troll is in column 0 and the viking in column 7 of lane 2. The troll reaches 8 cells
        // and the viking only 0.6, so the troll hits first.
        var troll = Stage.Instance.AddTroll(Rules.Upgrades[BattleWorld.TrollName], new Vector2(0, 2), true);
        var viking = Stage.Instance.AddViking(Rules.Units[BattleWorld.VikingName], new Vector2(7, 2), 1, 0);

        // Two troll hits of 60 kill the 100-health viking before it can strike back, so the troll
        // stays at full health.
        Assert.True(EngineLoop.RunUntil(() => viking.Dead, MaxFrames));
        Assert.False(troll.Dead);
        Assert.True(troll.HitPoints == troll.MaxHitPoints);
        // The viking walks one cell a second and dies before it gets past column 1.
        Assert.True(viking.Position.x > 1);
        Assert.DoesNotContain(viking, Stage.Instance.Registry.FindVikings());
    }

    [Fact]
    public void TrollAttackWaitsOutItsCooldownBetweenHits()
    {
        BattleWorld.Play(BattleWorld.FirstLevel);
        Stage.Instance.AddTroll(Rules.Upgrades[BattleWorld.TrollName], new Vector2(0, 3), true);
        var viking = Stage.Instance.AddViking(Rules.Units[BattleWorld.VikingName], new Vector2(7, 3), 1, 0);

        Assert.True(EngineLoop.RunUntil(() => viking.HitPoints < viking.MaxHitPoints, MaxFrames));
        // The first hit takes 100 - 60 = 40.
        Assert.Equal(40, viking.HitPoints);
        // Half a second of cooldown, then 0.2 s of casting: the second hit is due 21 frames on.
        EngineLoop.Run(18);
        // Eighteen frames are still short of the 21 needed for the next hit.
        Assert.Equal(40, viking.HitPoints);
        // This brings the total to 24 frames, past 21, and a second hit of 60 kills a viking that
        // has 40 left.
        EngineLoop.Run(6);
        Assert.True(viking.Dead);
    }

    [Fact]
    public void ShieldDrainedByOneHitAbsorbsNothingOfTheNext()
    {
        BattleWorld.Play(BattleWorld.FirstLevel);
        // A Shield buff is put into the loaded rules at run time: a flat shield of 30.
        Rules.Buffs["Shield"] = new BuffRule { Name = "Shield", Status = StatusEffectMask.Shield, Effects = new System.Collections.Generic.List<BuffEffectRule> { new BuffEffectRule { Type = BuffEffectType.Shield, FlatBonus = 30 } } };
        var troll = Stage.Instance.AddTroll(Rules.Upgrades[BattleWorld.TrollName], new Vector2(0, 2), true);
        troll.Buffs.ApplyBuff("Shield", 10f);

        // The 30-point shield absorbs 30 of 40, so 10 gets through. The shield is then empty, so
        // the next 40 passes in full.
        Assert.Equal(10, troll.Buffs.HitShield(40));
        Assert.Equal(40, troll.Buffs.HitShield(40));
    }

    [Fact]
    public void LevelWonWithoutLossesGivesItsTopStarsAndCountsItsKills()
    {
        var killed = 0;
        System.Action<Viking> onKilled = viking => killed++;
        Stage.VikingKilledEvent += onKilled;
        var ended = PlayToEnd(BattleWorld.FirstLevel, () =>
        {
            // One troll in each lane from 0 to 4, matching the lane rule's rows 0 to 4.
            for (var lane = 0; lane <= 4; lane++)
            {
                Stage.Instance.AddTroll(Rules.Upgrades[BattleWorld.TrollName], new Vector2(0, lane), true);
            }
        });
        Stage.VikingKilledEvent -= onKilled;

        Assert.Equal(LevelEndType.Victory, ended);
        Assert.Equal(0, StageStats.Instance.TotalTrollsLost);
        // Three stars need no trolls lost, as the stats assert above confirms.
        Assert.Equal(3, Levels.GetLevel(Levels.GetRule(BattleWorld.FirstLevel)).Stars);
        // Each kill is told to the boss bar and counted for the kill achievements.
        Assert.Equal(Stage.Instance.GeneratedLevel.Spawns.Count, killed);
        Assert.Equal(killed, GameProgress.Instance.Data.VikingKillCounts[BattleWorld.VikingName]);
    }

    [Fact]
    public void UltimateCastFromItsSlotHitsTheVikingsAtOnce()
    {
        BattleWorld.Play(BattleWorld.FirstLevel);
        var vikings = new[] { 1, 3 }.Select(lane => Stage.Instance.AddViking(Rules.Units[BattleWorld.VikingName], new Vector2(7, lane), 1, 0)).ToList();
        // The slot panel is a private field, reached by reflection under the name
        // "ultimateSlotPanel". If that field is renamed, this only fails at run time.
        var slot = (Brimedor.EntitySlotPanel)typeof(MainGuiConnect).GetField("ultimateSlotPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainGuiConnect.Instance);

        slot.EntityPressed(Rules.Upgrades["UltimateRagnarok"]);

        // One tick of 30 damage takes each viking from 100 to 70, with no frames run.
        Assert.All(vikings, viking => Assert.Equal(70, viking.HitPoints));
    }

    [Fact]
    public void UltimateCastOnALaterLevelHitsTheVikingsOnce()
    {
        var ended = false;
        System.Action<LevelRule, LevelEndType> onEnded = (rule, type) => ended = true;
        Stage.LevelEndedEvent += onEnded;
        // The challenge is played to the end first, so this checks that an earlier level does not
        // make the ultimate hit twice.
        PlayToEnd(BattleWorld.ChallengeLevel, () => { });
        // LevelEndedEvent is awaited separately, after the gameplay-ended event that PlayToEnd
        // waits for.
        EngineLoop.RunUntil(() => ended, MaxFrames);
        Stage.LevelEndedEvent -= onEnded;
        BattleWorld.Play(BattleWorld.FirstLevel);
        var viking = Stage.Instance.AddViking(Rules.Units[BattleWorld.VikingName], new Vector2(7, 1), 1, 0);
        var slot = (Brimedor.EntitySlotPanel)typeof(MainGuiConnect).GetField("ultimateSlotPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainGuiConnect.Instance);

        slot.EntityPressed(Rules.Upgrades["UltimateRagnarok"]);

        Assert.True(ended);
        // 70 means one hit of 30; two hits would leave 40.
        Assert.Equal(70, viking.HitPoints);
    }

    [Fact]
    public void ProceduralCurveWithoutSpecialEnemyCurveGivesNoNegativeBudget()
    {
        var blocks = PowerCurveGenerator.CreateWaves(new ProceduralPowerCurveRule { Name = "NoSpecialCurve", WaveCount = 1 }, 1f);

        Assert.NotEmpty(blocks);
        // With no special-enemy curve, every generated block's normal budget is 0, never negative.
        Assert.All(blocks, block => Assert.Equal(0f, block.NormalBudget));
    }

    [Fact]
    public void RaidAbilityWithoutConditionMayBeCast()
    {
        BattleWorld.Play(BattleWorld.FirstLevel);
        var viking = Stage.Instance.AddViking(Rules.Units[BattleWorld.VikingName], new Vector2(7, 1), 1, 0);
        // The raid ability is built from a rule with "Raid" logic and no condition, and is checked
        // against grid cell (3, 1).
        var raid = viking.AI.InitAbility(typeof(RaidAbility), new AbilityRule { Name = "RaidFar", Logic = "Raid" });

        Assert.True(raid.IsValid(new AbilityArgs { Grid = new Vector2(3, 1) }));
    }

    [Fact]
    public void FreeUltimateIsCastWithoutTheGemsItWouldCost()
    {
        BattleWorld.Play(BattleWorld.FirstLevel);
        var viking = Stage.Instance.AddViking(Rules.Units[BattleWorld.VikingName], new Vector2(7, 1), 1, 0);
        // The gem cost is set 10 above the gems held, so the cast below only lands if the free
        // flag skips payment.
        Brimedor.SpellService.GetCurrentSpellLevelRule("UltimateRagnarok").GemCost = Currencies.Get(Currency.Gems) + 10;

        Stage.Instance.UseSpell(Vector2.zero, Rules.Upgrades["UltimateRagnarok"], true);

        Assert.Equal(70, viking.HitPoints);
    }

    [Fact]
    public void UndefendedChallengeEndsInDefeatWithoutStars()
    {
        // No trolls are placed, so nothing stops the vikings.
        var ended = PlayToEnd(BattleWorld.ChallengeLevel, () => { });

        Assert.Equal(LevelEndType.Defeat, ended);
        Assert.False(Levels.IsCompleted(BattleWorld.ChallengeLevel));
    }

    [Fact]
    public void LostCampaignLevelOffersTheLastResortBeforeDefeat()
    {
        LevelEndType? ended = null;
        System.Action<LevelRule, LevelEndType> onEnded = (rule, type) => ended = type;
        Stage.LevelGameplayEndedEvent += onEnded;
        // Cleared so that a context left by an earlier test cannot satisfy the wait below.
        Brimedor.LastResort.Context = null;
        BattleWorld.Play(BattleWorld.FirstLevel);

        Assert.True(EngineLoop.RunUntil(() => Brimedor.LastResort.Context != null, MaxFrames));
        // One second with the offer open: gameplay must not end on its own meanwhile.
        EngineLoop.Run(30);
        Assert.Null(ended);
        // Declining the last resort is what lets the level end in defeat.
        Brimedor.LastResort.Context.CancelButtonAction();
        EngineLoop.RunUntil(() => ended != null, MaxFrames);
        Stage.LevelGameplayEndedEvent -= onEnded;

        Assert.Equal(LevelEndType.Defeat, ended);
    }

    [Fact]
    public void PressingAnEmptyBattleSlotRaisesNoPress()
    {
        BattleWorld.Play(BattleWorld.FirstLevel);
        // The new slot holds no entity, so pressing it must not raise PressEvent.
        var slot = new GameObject("Slot").AddComponent<Brimedor.SlotButton>();
        var pressed = false;
        slot.PressEvent = button => pressed = true;

        slot.OnPress(true);

        Assert.False(pressed);
    }

    /// <summary>
    /// Plays the level, with what placeTrolls puts on the field, until the stage ends its gameplay.
    /// </summary>
    private static LevelEndType? PlayToEnd(string levelName, System.Action placeTrolls)
    {
        LevelEndType? ended = null;
        System.Action<LevelRule, LevelEndType> onEnded = (rule, type) => ended = type;
        // Subscribed before Play, so an end raised while Play runs frames is still caught.
        Stage.LevelGameplayEndedEvent += onEnded;
        BattleWorld.Play(levelName);
        // Trolls are placed after Play, once the stage is fighting.
        placeTrolls();
        EngineLoop.RunUntil(() => ended != null, MaxFrames);
        Stage.LevelGameplayEndedEvent -= onEnded;
        // Stays null if gameplay has not ended within MaxFrames.
        return ended;
    }
}
