// The start: runs the game against the game server stand-in (its address from the setting
// --game-server=URL or BRIMEDOR_GAME_SERVER), prints the states it passes, waits for the village,
// then plays the first level of the default campaign to its end and prints the result.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Army;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        // Five minutes of game time at the loop's step.
        private static readonly int MaxFrames = (int)(300 / EngineLoop.Step);

        public static int Main(string[] args)
        {
            if (RestTools.BaseUrl == null)
            {
                Console.Error.WriteLine("Name the game server: --game-server=URL or BRIMEDOR_GAME_SERVER=URL.");
                return 2;
            }
            Console.WriteLine("Game server " + RestTools.BaseUrl);
            FSMService.StateChanged += (fsm, state) => Console.WriteLine("state " + fsm.Name + "." + state.Name);

            Host.Start();
            if (!EngineLoop.RunUntil(Host.InVillage, MaxFrames))
            {
                Console.WriteLine("The village was not reached.");
                return 1;
            }
            Console.WriteLine("In the village: player " + LoginServer.Instance.Account._id + ", " + Rules.Units.Count + " unit rules, save game loaded");

            LevelEndType? result = Play();
            Console.WriteLine(result == null ? "The level did not end." : "Level ended: " + result + ", " + Levels.Stars(Rules.Campaigns[Rules.Settings.GameContent.DefaultCampaign])
                + " stars; warchief level " + Warchief.WarchiefLevel + ", experience " + Warchief.WarchiefExperience);
            return result == LevelEndType.Victory ? 0 : 1;
        }

        /// <summary>
        /// The player's path to a battle, as the level button, the army screen and the fight button
        /// take it, then the trolls put on the field until the level ends.
        /// </summary>
        private static LevelEndType? Play()
        {
            CampaignRule campaign = Rules.Campaigns[Rules.Settings.GameContent.DefaultCampaign];
            LevelRule level = Rules.Levels[campaign.Chapters[0].LevelNames[0]];
            Console.WriteLine("Level " + level.Name);

            bool selected = false;
            LoginServer.Execute("Stage/Select", new SelectStageRequest { Name = level.Name, Reward = "Default", PowerLevel = level.EnemyLevel, Tutorial = Levels.IsTutorial(level) }, response => selected = true);
            EngineLoop.RunUntil(() => selected, MaxFrames);

            GeneratedLevel generated = Templates.Instance.GenerateLevel(level, LoginServer.Instance.Account.CurrentStageSeed);
            Console.WriteLine("Generated: " + generated.Spawns.Count + " vikings in " + generated.TotalDuration + " s");
            SceneService.LoadArmySelection(generated);
            EngineLoop.RunUntil(() => FSMService.IsCurrentState("MainFSM", "ArmySelection"), MaxFrames);
            List<UpgradeRule> army = ArmyService.FindCurrentArmyData.Units.Where(unit => !string.IsNullOrEmpty(unit)).Select(Upgrades.UpgradeRule).ToList();
            Console.WriteLine("Army: " + string.Join(", ", army.Select(unit => unit.Name)));

            bool started = false;
            LoginServer.Execute("Stage/Start", ServerRequest.Default, response => started = true);
            EngineLoop.RunUntil(() => started, MaxFrames);

            LevelEndType? result = null;
            bool rewarded = false;
            Stage.LevelEndedEvent += (rule, end) => result = end;
            LoginServer.StageRewardUpdated += () => rewarded = true;
            SceneService.LoadGame(null, Stage.Instance.Play);
            EngineLoop.RunUntil(() =>
            {
                PlaceTrolls(army);
                return result != null || FSMService.IsCurrentState("LevelFSM", "LastResort");
            }, MaxFrames);
            // Stage/End's answer and the result's panel.
            EngineLoop.RunUntil(() => result == null || (rewarded && FSMService.IsCurrentState("LevelFSM", "LevelVictory")) || FSMService.IsCurrentState("LevelFSM", "LevelDefeat"), MaxFrames);
            return result;
        }

        /// <summary>
        /// What the player's drag-and-drop does: a troll of the army into each lane's free cell,
        /// the first troll in front, the second behind it, when mojo and recharge allow.
        /// </summary>
        private static void PlaceTrolls(List<UpgradeRule> army)
        {
            Stage stage = Stage.Instance;
            if (!stage.IsPlaying)
            {
                return;
            }
            Rect grid = stage.GridRect;
            for (int lane = (int)grid.yMin; lane <= (int)grid.yMax; lane++)
            {
                for (int i = 0; i < army.Count && i < 2; i++)
                {
                    var cell = new Vector2(grid.xMin + 2 - 2 * i, lane);
                    if (!stage.Registry.IsReserved(cell))
                    {
                        stage.AddTroll(army[i], cell);
                    }
                }
            }
        }
    }
}
