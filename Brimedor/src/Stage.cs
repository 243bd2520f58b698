/*
 * Runs one battle stage as a singleton. UpdateGeneratedLevel must come first: it builds the
 * GameState, the Registry and the grid rectangles from a generated level. Play then resets
 * per-attempt state, pre-places units and starts the StartLevel coroutine, which fades in and ends
 * by switching the level state to Playing. Each pausable frame dispatches on that state:
 * FramePlaying advances the clocks, harvests mojo, spawns Vikings and checks objectives, then
 * hands over to a Victory, Defeat or AboutToFail handler. Unit and spell actions spend mojo, gems
 * or unit charges and reserve cells in the shared Registry. ReturnToOriginScene tears the stage
 * down and loads a scene chosen by the level's name and type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Army;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;
using Achievement = Achievements.Achievement;
using CampaignChapterRule = TrollsModel.Rules.CampaignChapterRule;
using CampaignRule = TrollsModel.Rules.CampaignRule;

public partial class Stage : PausableSingleton<Stage>
{
        #region Constructors
        /// <summary>
        /// Sets starting values before any level is loaded, so the troll count table, the time
        /// scale and the Mojo resource exist even before UpdateGeneratedLevel or Play runs.
        /// </summary>
        public Stage()
        {
            _trollCounts = new Dictionary<UnitRule, int>();
            _gameplayTimeScale = 1f;
            Mojo = new Resource();
        }
        #endregion

        #region Events
        /// <summary>
        /// These events are static, so listeners can subscribe without holding the Stage instance.
        /// NotifyLevelEnded and NotifyLevelGameplayEnded raise the first two, passing the current
        /// instance's LevelRule.
        /// </summary>
        public static event Action<LevelRule, LevelEndType> LevelEndedEvent;
        public static event Action<LevelRule, LevelEndType> LevelGameplayEndedEvent;
        public static event Action<LevelRule> LevelStartedEvent;
        public static event Action<LevelRule> LevelSetupEvent;
        /// <summary>
        /// Raised from RemoveUnit, and only when a Viking is removed with counting enabled. The
        /// same condition increments VikingsRemoved.
        /// </summary>
        public static event Action<Viking> VikingKilledEvent;
        public static event Action<Viking> VikingSpawned;
        /// <summary>
        /// UnitPlaced and UnitSold carry the unit rule's name, not the unit object. SpellCast is
        /// raised by both UseSpell and the last-resort ultimate.
        /// </summary>
        public static event Action<string> UnitPlaced;
        public static event Action<string> UnitSold;
        public static event Action<UpgradeRule> SpellCast;
        #endregion

        #region Properties

        /// <summary>
        /// Counts Vikings removed with counting enabled since the last DestroyUnitsAndAbilities,
        /// which resets it to zero.
        /// </summary>
        public int VikingsRemoved { get; private set; }
        public bool LevelCompleted { get; private set; }
        public Viking Boss { get; private set; }
        public GameObject BossObject { get; private set; }
        public bool BossSpawned { get; private set; }
        
        /// <summary>
        /// Drives the per-frame dispatch in FrameUpdate. Pause, resume, surrender and the
        /// end-of-level handlers change it only through this setter.
        /// </summary>
        private LevelState State { get { return _levelState; } set {  _levelState = value; } }
        /// <summary>
        /// Stop resets this write-mostly flag to false at the end of every level.
        /// </summary>
        public bool FinishScriptedSpawnBlock { private get; set; }
        public float GameplayTimeScale { get { return _gameplayTimeScale; } }
        public GameplaySpeed GameplaySpeed
        {
            get { return _gameplaySpeed; }
            // Setting the current value again returns early, so the coroutine time scale is not
            // republished needlessly.
            set
            {
                if (_gameplaySpeed == value)
                    return;

                _gameplaySpeed = value;
                // Starts from 1 so that any enum value not handled below plays at normal speed.
                // For example, Triple gives 3 and Normal gives 1.
                _gameplayTimeScale = 1f;
                switch (_gameplaySpeed)
                {
                    case GameplaySpeed.Normal:
                        _gameplayTimeScale = 1f;break;
                    case GameplaySpeed.Triple:
                        _gameplayTimeScale = 3f; break;
                }

                // Publishes the scale to every pausable coroutine behaviour. This lets
                // deltaTime-based gameplay elsewhere speed up together with this class's own mojo
                // timer.
                PausableCoroutineBehaviour.GameplayTimeScale = _gameplayTimeScale;
            }
        }
        /// <summary>
        /// True only in the Playing state. Paused, AboutToFail and the ending states all report
        /// false.
        /// </summary>
        public bool Fight { get { return State == LevelState.Playing; } }
        /// <summary>
        /// When set, FramePlaying stops advancing Time, RealTime, recharge timers and mojo
        /// harvesting. Spawning, objective checks and GameState.Update still run.
        /// </summary>
        public bool TimerPaused { get; private set; } //Time is paused
        public bool AbilitiesPaused { get; private set; } //Abilities are paused
        public Registry Registry { get { return _registry; } }
        /// <summary>
        /// Stage time lives in GameState, so it is replaced whenever UpdateGeneratedLevel creates a
        /// new GameState.
        /// </summary>
        public float Time { get { return GameState.Time; } set { GameState.Time = value; } }
        public Resource Mojo { get { return _mojo; } set { _mojo = value; } }
        public Vector2 GameSize { get; set; }
        public Rect GameField { get; set; }
        public Vector2 TotalSize { get; set; }
        public Rect TotalField { get; set; }
        public Rect GridRect { get; set; }
        public bool plannedDefenseMode { get; private set; }
        /// <summary>
        /// Null unless the current army rule defines unit charges. When it is set, AddTroll spends
        /// charges instead of mojo.
        /// </summary>
        public UnitCharges unitCharges { get; private set; }

        #endregion

        /// <summary>
        /// Returns true when there is no charge system at all. Otherwise it reads the stored count
        /// in the first slot for the rule, spends a charge, and returns true only if UseUnit
        /// changed that count.
        /// </summary>
        public bool UseUnitCharge(string ruleName)
        {
            if (unitCharges == null)
                return true;

            int chargesBefore = unitCharges.units[ruleName][0];
            int chargesAfter = unitCharges.UseUnit(ruleName);
            return chargesAfter != chargesBefore;
        }

        #region Lane and grid
        /// <summary>
        /// Derives the rectangles in world grid units from the generated level. The width and
        /// height fall back to 9 by 5 when no level is set.
        /// </summary>
        private void UpdateGridField()
        {
            #region Playable area
            int fieldWidth = GeneratedLevel != null ? GeneratedLevel.Width : 9;
            int fieldHeight = GeneratedLevel != null ? GeneratedLevel.Height : 5;

            TotalSize = new Vector2(fieldWidth, fieldHeight);
            // Cells are centred on integer coordinates, so each field starts half a unit before
            // cell 0. With a width of 9 it spans x from -0.5 to 8.5.
            TotalField = new Rect(-0.5f, -0.5f, fieldWidth, fieldHeight);

            int columnCount = GeneratedLevel != null ? GeneratedLevel.Lane.ColumnCount : 9;
            int rowCount = GeneratedLevel != null ? GeneratedLevel.Lane.RowCount : 5;
            
            GameSize = new Vector2(columnCount, rowCount);
            // The lane's playable area is offset by its minimum column and row. For example,
            // MinColumn 0 with 9 columns gives x from -0.5 to 8.5.
            GameField = new Rect(GeneratedLevel.Lane.MinColumn - 0.5f, GeneratedLevel.Lane.MinRow - 0.5f, columnCount, rowCount);
            #endregion

            #region Grid area
            // Unlike GameField, this covers only the cell centres. With MinColumn 0 and 9 columns
            // it spans x from 0 to 8, which is why the size is one less than the count.
            GridRect = new Rect(GeneratedLevel.Lane.MinColumn, GeneratedLevel.Lane.MinRow, columnCount - 1, rowCount - 1);
            #endregion
        }

        /// <summary>
        /// Keeps x untouched and pulls y onto the range of row centres. Projectiles use this so
        /// they never leave the rows; for example, y 5.3 with rows 0 to 4 becomes 4.
        /// </summary>
        public Vector2 ClampY(Vector2 pos)
        {
            return new Vector2(pos.x, Mathf.Clamp(pos.y, GridRect.yMin, GridRect.yMax));
        }

        /// <summary>
        /// Tests against the half-unit-padded GameField, so a point up to 0.5 outside the outermost
        /// cell centres still counts as inside.
        /// </summary>
        public bool Contains(Vector2 grid)
        {
            return GameField.Contains(grid);
        }
        #endregion

        /// <summary>
        /// Reads the per-rule count kept in _trollCounts through the dictionary's TryGetValue
        /// helper. RemoveUnit decrements it and StartLevel clears it.
        /// </summary>
        public int GetTrollCount(UnitRule troll)
        {
            return _trollCounts.TryGetValue(troll);
        }

        public bool IsPlaying
        {
            // Reads the GameState's own play state, which is separate from the LevelState used by
            // Fight. It is false before any level has been generated.
            get { return GameState != null && GameState.State == GameState.GameStateType.Playing; }
        }

        public void ToggleSpeedup()
        {
            // Adds one to the enum's integer value modulo 2, so it cycles only between the values
            // 0 and 1. The setter then updates the time scale.
            GameplaySpeed = (GameplaySpeed)(((int)GameplaySpeed + 1) % 2);
        }

        /// <summary>
        /// Must run before Play. It installs the level, creates a fresh GameState and Registry,
        /// recomputes the grid rectangles, and then applies the army restrictions for this level.
        /// </summary>
        public void UpdateGeneratedLevel(GeneratedLevel generated)
        {
            LevelRule = generated.LevelRule;
            GeneratedLevel = generated;

            Debug.Log("GeneratedLevel has enemylevel = " + generated.EnemyLevel);
            // The new GameState replaces the previous level's timers, spawns and objectives, so
            // nothing from an earlier attempt carries over.
            _gameState = new GameState(GeneratedLevel);
            StageStats.Instance.Level = LevelRule;
            UpdateGridField();
            _registry = new Registry();
            Brimedor.Army.ArmyService.EnforceArmyRestrictions();
        }

        /// <summary>
        /// Ends preplace mode by releasing the timer and abilities. From then on FramePlaying may
        /// spawn Vikings, and selling no longer refunds the full cost.
        /// </summary>
        public void StopPlannedDefense()
        {
            TimerPaused = false;
            AbilitiesPaused = false;
            plannedDefenseMode = false;
        }

        /// <summary>
        /// While this mode is on, AddTroll skips recharge timers, SellTroll refunds the full mojo
        /// cost, and FramePlaying spawns no Vikings.
        /// </summary>
        private void StartPlannedDefense()
        {
            plannedDefenseMode = true;
            TimerPaused = true;
            AbilitiesPaused = true;
            MainGuiConnect.Instance.ShowSpellPanel(false);
        }

        /// <summary>
        /// Makes the next last-resort prompt play the free-ultimate guide instead of the paid
        /// popup. Play clears the flag again at the start of each attempt.
        /// </summary>
        public void AllowFreeUltimate()
        {
            _freeUltimate = true;
        }

        /**
     * Kicks the game off
     */

        public void Play()
        {
            // Restores global speed in case an earlier pause or ending left it changed. Gameplay
            // speed is handled separately through GameplaySpeed.
            PausableCoroutineBehaviour.GlobalTimeScale = 1f;

            Brimedor.Tutorial.GameTutorial.Instance.SetRecycleButtonActive(false);

            // The three last-resort flags are per attempt. Leaving one set would suppress failure
            // or skip the pay-to-win offer in the new run.
            _askedForPayToWin = false;
            _paidToWin = false;
            _freeUltimate = false;
			// Preplace levels start frozen in planned defense mode, so the player can place units
			// before any Viking spawns.
			if ( GeneratedLevel.GameMode == GameMode.Preplace)
                StartPlannedDefense();

            // Hide all objective UIs
            WaveProgressBar.Instance.Hide();
            // Both objective UIs start hidden. The loop shows only the ones the level's objectives
            // ask for, so a level with no objectives shows neither.
            VikingRushUI.Instance.Hide();

            if ( GeneratedLevel.Objectives.Count > 0 )
            {
                foreach ( ObjectiveRule obj in GeneratedLevel.Objectives )
                {
                    switch ( obj.Type )
                    {
                        case ObjectiveType.Timed:
                            // The timed objective's duration feeds VikingRushUI, and FramePlaying
                            // counts it down against RealTime. With several timed objectives, the
                            // last one wins.
                            _objectiveDuration = obj.Duration;
                            VikingRushUI.Instance.Show();
                            VikingRushUI.Instance.UpdateTime( _objectiveDuration, _objectiveDuration );
                            VikingRushUI.Instance.UpdateScore(0);
                            break;
                        case ObjectiveType.Default:
                            WaveProgressBar.Instance.Show();
                            break;
                    }
                }
            }

            // Rebuilt on every attempt from the current army rule. A null or empty charge list
            // turns the charge system off, and AddTroll then spends mojo.
            UnitCharge[] charges = ArmyService.FindCurrentArmyRule.UnitCharges;
            unitCharges = null;
            if ( charges != null && charges.Length > 0 )
                unitCharges = new UnitCharges( charges );

            int mojo =  GeneratedLevel.MojoAtStart;
            // Sets both the stored and the displayed mojo at once, so the counter does not animate
            // from the previous level's value.
            Mojo.UpdateValueAndApparentImmediate(mojo);

            _scriptedWin = false;
            // All clocks return to zero before units are placed. StartLevel zeroes Time and
            // RealTime again after the fade-in, so the intro does not count.
            MojoTimer = 0;
            RealTime = 0;
            Time = 0;


            // Pre-placed units need the Registry created by UpdateGeneratedLevel, and the
            // coroutine started below assumes they are already on the board.
            PreSpawnUnits();
            Layout.Instance.UpdateBackground();
            FSMService.Go(mainFSM, "Play");
            FSMService.Go( playFSM, "Intro" );
            // StartLevel sets the state to Init first, so FrameUpdate does nothing until the fade
            // finishes and the state becomes Playing.
            StartPausableCoroutine(StartLevel());
        }

        /// <summary>
        /// Creates the level's scripted units, each with its side's facing and its HealthPercent.
        /// Player units always reserve their cell; enemy and neutral units reserve it only when
        /// their tile rule asks for it.
        /// </summary>
        private void PreSpawnUnits()
        {
            if (GeneratedLevel.Units == null)
            {
                return;
            }

            for (int i = 0; i < GeneratedLevel.Units.Count; i++)
            {
                UnitGridSetup unitGridSetup = GeneratedLevel.Units[i];
                int troopLevel = unitGridSetup.Level;
                int stars = 0;
                UnitRule rule = unitGridSetup.UnitRule;
                switch ( rule.Side )
                {
                    case UnitSide.Player:
                        // A level of zero or less means the level leaves it unset. A player unit
                        // then takes the level and stars of the player's own upgrade for that
                        // troll.
                        if ( troopLevel <= 0 )
                        {
                            UpgradeRule trollRule = Singleton<Brimedor.UnitService>.Instance.GetUpgradeRule(rule);
                            Upgrade upgrade = Upgrades.Instance.Upgrade(trollRule.UpgradedEntityName);
                            troopLevel = upgrade.Level;
                            stars = upgrade.Stars;
                        }

                        Troll troll = CreateUnit<TrollAI, Troll>(unitGridSetup.UnitRule, unitGridSetup.Grid, Facing.Right, troopLevel, stars);
                        // Pre-placed trolls count as spent mojo, so they affect a MojoSpent star
                        // calculation just as hand-placed ones do.
                        StageStats.Instance.IncreaseSpentMojo(troll.MojoCost);
                        troll.HealthPercent = unitGridSetup.HealthPercent;
                        _registry.Reserve(unitGridSetup.Grid, troll);
                        break;
                    case UnitSide.Enemy:
                        // Enemies without an explicit level use the generated level's EnemyLevel.
                        // Stars stay 0 for every pre-placed enemy and neutral unit.
                        if ( troopLevel <= 0 )
                            troopLevel = GeneratedLevel.EnemyLevel;

                        // The X offset moves only the spawn position. The reservation below still
                        // uses the unshifted grid cell; for example, grid (6,2) with offset 0.5
                        // spawns at (6.5,2) but reserves (6,2).
                        Vector2 grid = unitGridSetup.Grid + new Vector2( unitGridSetup.XOffset, 0 );
                        Viking viking = CreateUnit<VikingAI, Viking>(unitGridSetup.UnitRule, grid, Facing.Left, troopLevel, stars);
                        viking.HealthPercent = unitGridSetup.HealthPercent;
                        if ( unitGridSetup.UnitRule.Tile != null && unitGridSetup.UnitRule.Tile.ReserveGrid )
                            _registry.Reserve(unitGridSetup.Grid, viking);
                        break;
                    case UnitSide.Neutral:
                        Unit unit = CreateUnit<AI, Unit>(unitGridSetup.UnitRule, unitGridSetup.Grid, Facing.Right, troopLevel, stars);
                        unit.HealthPercent = unitGridSetup.HealthPercent;
                        if ( unitGridSetup.UnitRule.Tile != null && unitGridSetup.UnitRule.Tile.ReserveGrid )
                            _registry.Reserve(unitGridSetup.Grid, unit);
                        break;
                    default:
                        // do nothing
                        break;
                }
            }
        }

        private void DestroyAll()
        {
            DestroyUnitsAndAbilities();
            Layout.Instance.DestroyBackground();
        }

        /// <summary>
        /// When a source unit is given, a floating number appears at its position. The delta path
        /// then animates the displayed mojo toward the new value.
        /// </summary>
        public void AddMojo(int amount, Unit source = null)
        {
            if ( source != null )
                GameOverlay.Instance.CreateMojoNumber(source.Position, amount);

            PausableSingleton<Stage>.Instance.Mojo.UpdateValueAndApparentDelta(amount);
        }

        /// <summary>
        /// Both null checks let this run before any level has been generated. The counter is reset
        /// even when there is nothing to clear.
        /// </summary>
        public void DestroyUnitsAndAbilities()
        {
            VikingsRemoved = 0;
            if (_registry != null)
            {
                _registry.Clear();
            }
            if (GameState != null)
            {
                GameState.Clear();
            }
        }

        /// <summary>
        /// Called once gameplay ends. It resets the scripted spawn block and boss flags so they
        /// don't leak into the next attempt.
        /// </summary>
        private void Stop()
        {
            if (GameState != null)
            {
                GameState.StopPlay();
            }
            FinishScriptedSpawnBlock = false;
            BossSpawned = false;

            if ( TutorialPanel.HasInstance() )
                TutorialPanel.Instance.HideInteractionArea();
        }

        /// <summary>
        /// A coroutine that fades out, updates achievement progress, runs the optional close
        /// callback, destroys the stage contents, and then queues a scene load that depends on the
        /// level. The level rule is read after DestroyAll, which leaves LevelRule unchanged.
        /// </summary>
        public IEnumerator ReturnToOriginScene(Action close = null)
        {
            if (FadeToBlack.Instance != null)
            {
                yield return FadeToBlack.Instance.HideGame();
                yield return new WaitForSeconds(0.5f);
            }

            List<Achievement> collectableAchievement = Achievements.CurrentAchievements.FindAll(achievement => achievement.Collectable);

            for(int i = 0;  i < collectableAchievement.Count ; i++)
            {
                Achievement achievement = collectableAchievement[i];
                Camera cam = Camera.main;
                if( Camera.main == null && Camera.current != null)
                    cam = Camera.current;
            }
            Achievements.UpdateProgress();
                

            if (close != null)
            {
                close();
            }
            PausableSingleton<Stage>.Instance.DestroyAll();

            LevelRule levelRule = PausableSingleton<Stage>.Instance.LevelRule;
            // This exact name is checked before the general "Tutorial" prefix below. Otherwise it
            // would be sent to a chapter instead of the village.
            if (levelRule.Name.Equals("Tutorial1_5"))
            {
                UIStack.Stack.PopToRoot(() => { SceneService.LoadSceneFadeToBlack(() => { SceneService.LoadVillage(); }); }, 1);
            }
            else if (levelRule.Name.StartsWith("Tutorial"))
            {
                CampaignChapterRule chapter = Levels.GetCampaignChapter(levelRule);
                if (chapter != null)
                {
                    UIStack.Stack.PopToRoot(() => { SceneService.LoadSceneFadeToBlack(() => { SceneService.LoadChapter(chapter); }); }, 1);
                }
                else
                {
                    Log.Error("LevelEnd", "Couldn't find chapter for level: " + levelRule.Name, null);
                }
            }
            else if (levelRule.Type == LevelType.Campaign)
            {
                CampaignChapterRule chapter = Levels.GetCampaignChapter(levelRule);
                // When the level has no direct chapter entry, it looks for a chapter in the
                // level's campaign whose name equals the level's SubGroupName. Only if both
                // lookups fail does it fall back to the worldmap.
                if (chapter == null)
                {
                    CampaignRule campaignRule = Levels.GetCampaign(levelRule);
                    chapter = campaignRule.Chapters.Find(x => x.Name == levelRule.SubGroupName);
                }
                if (chapter != null)
                {
                    UIStack.Stack.PopToRoot(() => { SceneService.LoadSceneFadeToBlack(() => { SceneService.LoadChapter(chapter); }); }, 1);
                }
                else
                {
                    Log.Error("LevelEnd", "Couldn't find chapter for level: " + levelRule.Name + ". Loading worldmap instead", null);
                    UIStack.Stack.PopToRoot(() => { SceneService.LoadSceneFadeToBlack(() => { SceneService.LoadWorldmap(); }); }, 1);
                }

            }
            else if (levelRule.Type == LevelType.Challenge)
            {
                CampaignRule campaignRule = Levels.GetCampaign(levelRule);
                // A challenge goes back to the village and opens the challenge screen on the
                // village camera, but only if the level belongs to a campaign. Otherwise it logs
                // an error and just loads the village.
                if (campaignRule != null)
                {
                    UIStack.Stack.PopToRoot(() => {
                        SceneService.LoadSceneFadeToBlack(() =>
                        {
                            SceneService.LoadVillage(null, () =>
                            {
                                SceneService.LoadChallenges(VillageOverlay.Instance.VillageCamera);
                            });
                        });
                    }, 1);
                }
                else
                {
                    Log.Error("LevelEnd", "Couldn't find campaign for level: " + levelRule.Name, null);
                    UIStack.Stack.PopToRoot(() =>
                    {
                        SceneService.LoadSceneFadeToBlack(() =>
                        {
                            SceneService.LoadVillage();
                        });
                    }, 1);
                }
            }
            else if (levelRule.Type == LevelType.UnitTutorial)
            {
                UIStack.Stack.PopToRoot(() => { 
                    SceneService.LoadSceneFadeToBlack(() =>
                     { 
                        SceneService.LoadEntityUpgrade(false, VillageOverlay.Instance.VillageCamera,
                        LocationType.Village, UpgradeType.Unit, true);
                     }); 

                }, 1);
            }
            else if (levelRule.Type == LevelType.Debug)
            {
                var lastRootScene = SceneService.LastRootScene;
                // Debug levels return to the league screen over whichever root scene was open last.
                // Other root scenes get no transition.
                switch (lastRootScene)
                {
                    case SceneService.RootScene.Village:
                        UIStack.Stack.PopToRoot(() =>
                        {
                            SceneService.LoadSceneFadeToBlack(() =>
                            {
                                SceneService.LoadVillage(null, () =>
                                {
                                    SceneService.LoadLeague(VillageOverlay.Instance.VillageCamera, SceneService.LastRootScene);
                                });
                            });
                        }, 1);
                        break;
                    case SceneService.RootScene.Worldmap:
                        UIStack.Stack.PopToRoot(() =>
                        {
                            SceneService.LoadSceneFadeToBlack(() =>
                            {
                                SceneService.LoadWorldmap(null, () =>
                                {
                                    SceneService.LoadLeague(WorldMapPanel.Instance.worldMapCam, SceneService.LastRootScene);
                                });
                            });
                        }, 1);
                        break;
                    case SceneService.RootScene.Chapter:
                        // The chapter route needs the chapter panel's current rule. When it is
                        // null, nothing is loaded in this case.
                        TrollsModel.Rules.CampaignChapterRule chapterRule = Brimedor.Campaign.ChapterPanel.Instance.GetChapterRule();
                        if (chapterRule != null)
                        {
                            UIStack.Stack.PopToRoot(() =>
                            {
                                SceneService.LoadSceneFadeToBlack(() =>
                                {
                                    SceneService.LoadChapter(chapterRule, null, () =>
                                    {
                                        SceneService.LoadLeague(Brimedor.Campaign.ChapterPanel.Instance.GetCamera(), SceneService.LastRootScene);
                                    });
                                });
                            }, 1);
                        }

                        break;
                }
            }
            else if (levelRule.Type == LevelType.TimedContent)
            {
                UIStack.Stack.PopToRoot(() =>
                {
                    SceneService.LoadSceneFadeToBlack(() =>
                    {
                        SceneService.LoadWorldmap(null, () =>
                        {
                            SceneService.LoadDailyEvent();
                        });
                    });
                }, 1);

            }
            else
            {
                UIStack.Stack.PopToRoot(() => { SceneService.LoadSceneFadeToBlack(() => { SceneService.LoadVillage(); }); }, 1);
            }
        }

        /// <summary>
        /// Static helper that raises LevelEndedEvent for the current instance's level, and does
        /// nothing when there are no subscribers.
        /// </summary>
        public static void NotifyLevelEnded(LevelEndType levelEndType)
        {
            if ( LevelEndedEvent != null )
                LevelEndedEvent(PausableSingleton<Stage>.Instance.LevelRule, levelEndType);
        }

        /// <summary>
        /// Same as NotifyLevelEnded, but for the separate gameplay-ended event.
        /// </summary>
        public static void NotifyLevelGameplayEnded(LevelEndType levelEndType)
        {
            if ( LevelGameplayEndedEvent != null )
                LevelGameplayEndedEvent(PausableSingleton<Stage>.Instance.LevelRule, levelEndType);
        }

        /// <summary>
        /// Finds Ultimate Ragnarok and uses it on your army.
        /// </summary>
        /// <returns>true if the ultimate was triggered.</returns>
        private bool UseUltimateAsLastResort(out float maxDuration)
        {
            // The out value is set before any check, so it is 0 whenever the ultimate has no
            // current level rule.
            maxDuration = 0f;

            UpgradeRule rule = Rules.Upgrades.TryGetValue("UltimateRagnarok");

            Vector2 position = Vector2.zero;

            SpellLevelRule levelRule = SpellService.GetCurrentSpellLevelRule(rule.UpgradedEntityName);
            if ( levelRule == null )
            {
                // With no current spell level for the ultimate, nothing is charged or cast.
                return false;
            }

            maxDuration = levelRule.MaxDuration;

            // A free ultimate skips the gem check and the charge. Otherwise a failed affordability
            // check shows the can't-afford popup and returns false without casting.
            if ( !_freeUltimate )
            {
                int cost = SpellService.GetCost(rule);
                CurrencyValue currencyValue = new CurrencyValue(Currency.Gems, cost);
                if ( !CanAfford(rule))
                {
                    Singleton<PopupService>.Instance.ShowCantAffordPopup(currencyValue, GameOverlay.Instance.GameCamera);
                    Debug.LogError("should show load gem shop");
                    return false;
                }
                // The ultimate is charged here but starts no recharge timer, unlike UseSpell.
                Currencies.Remove(Currency.Gems, cost);
            }


            TargetingRule targetingRule = levelRule.Targeting;
            // The target position starts at the origin. Lane-targeted spells move to the lane that
            // Targeting finds from there; other targeting snaps the origin into the grid according
            // to the rule's locks.
            if ( targetingRule != null && targetingRule.Mode == TargetingType.SpellLane )
            {
                IEffectTarget target = Targeting.FindSpellLane(position, targetingRule);
                position = target.Position;
            }
            else
            {
                position = targetingRule != null ? AlignAndClampToGridCell( position, targetingRule.ColumnLock, targetingRule.RowLock ) : position;
            }


            // Source and target are shared SpellService objects. Both are moved to the chosen
            // point before the effects are applied, so the effects originate and land there.
            SpellService.Source.StarDamageMultiplier = SpellService.Stars(rule.UpgradedEntityName);
            SpellService.Source.MoveTo(position);
            SpellService.Target.MoveTo(position);
            PausableSingleton<GameEffects>.Instance.ApplyEffects(SpellService.Source, SpellService.Target, targetingRule, levelRule.Effects);
            if ( SpellCast != null )
            {
                SpellCast(rule);        
            }

            return true;
        }

        /// <summary>
        /// The order of checks matters: a missing level rule, an unaffordable cost or an unfinished
        /// recharge each return before anything is spent. The recharge timer then starts before the
        /// gems are taken. Passing free skips only the affordability check and the gem charge.
        /// </summary>
        public void UseSpell(Vector2 position, UpgradeRule rule, bool free = false)
        {
            SpellLevelRule levelRule = SpellService.GetCurrentSpellLevelRule(rule.UpgradedEntityName);
            if ( levelRule == null )
                return;

            if ( !free && !CanAfford(rule) )
                return;

            if ( !GameState.GetRechargeProgress(rule).Done )
                return;

            GameState.StartRechargeTimer(rule);
            // The debug setting shortens the recharge that was just started to half a second.
            if ( Singleton<DebugSettings>.Instance.FastRecharge )
                GameState.SetRechargeTime(rule, 0.5f);

            int cost = SpellService.GetCost(rule);
            // Gems are removed only for a non-free spell with a positive cost. A cost of 0 is
            // logged below as a free cast.
            if ( !free && cost > 0 )
            {
                Currencies.Remove(Currency.Gems, cost);
            }

            TargetingRule targetingRule = levelRule.Targeting;
            if ( targetingRule != null && targetingRule.Mode == TargetingType.SpellLane )
            {
                IEffectTarget target = Targeting.FindSpellLane( position, targetingRule );
                position = target.Position;
            }
            else
            {
                position = targetingRule != null ? AlignAndClampToGridCell( position, targetingRule.ColumnLock, targetingRule.RowLock ) : position;
            }

            // Unlike the last-resort ultimate, the star multiplier here comes from the
            // SpellService instance's GetDamageMultiplier.
            SpellService.Source.StarDamageMultiplier = Singleton<SpellService>.Instance.GetDamageMultiplier( rule.UpgradedEntityName );
            SpellService.Source.MoveTo( position );
            SpellService.Target.MoveTo( position );
            PausableSingleton<GameEffects>.Instance.ApplyEffects( SpellService.Source, SpellService.Target, targetingRule, levelRule.Effects );
            // The logged cost is the gem cost even when free is true, so LogUpgradeRuleEvent can
            // still tell a paid ultimate from a free one only by that cost.
            LogUpgradeRuleEvent( rule, cost );
            if ( SpellCast != null )
            {
                SpellCast( rule );
            }
        }

        /// <summary>
        /// Clamps the point into GridRect, the range of cell centres, and only then snaps the
        /// locked axes. For example, (3.4, 7.2) with rows 0 to 4 becomes (3.4, 4) before any
        /// snapping.
        /// </summary>
        public Vector2 AlignAndClampToGridCell(Vector2 inputVector, bool horizontal, bool vertical)
        {
            Vector2 position = Vector2Helper.Clamp(inputVector, GridRect);
            Vector2 result =  horizontal || vertical ? AlignToGrid( position, horizontal, vertical ) : position;
            return result;
        }

        /// <summary>
        /// Replaces each requested axis with the matching component of Vector2Helper.ToGrid and
        /// leaves the other axis as given.
        /// </summary>
        public Vector2 AlignToGrid(Vector2 inputPosition, bool horizontal = true, bool vertical = true)
        {
            Vector2 output = inputPosition;
            Vector2 grid = Vector2Helper.ToGrid(inputPosition);

            if ( horizontal )
            {
                output.x = grid.x;
            }

            if ( vertical )
            {
                output.y = grid.y;
            }

            return output;
        }

        /// <summary>
        /// Chooses the analytics event from the rule type and cost. A paid ultimate also records
        /// the gems and the enemy level. Other upgrade types log nothing.
        /// </summary>
        private void LogUpgradeRuleEvent(UpgradeRule rule, int gemCost = 0)
        {
            if ( rule.Type == UpgradeType.Ultimate && gemCost > 0 )
            {
                LogUpgradeRuleEvent("CastUltimate", rule, "Gems", gemCost, "PowerLevel", GeneratedLevel.EnemyLevel);
            }
            else if ( rule.Type == UpgradeType.Ultimate && gemCost == 0 )
            {
                LogUpgradeRuleEvent("CastFreeUltimate", rule);
            }
            else if ( rule.Type == UpgradeType.Spell )
            {
                LogUpgradeRuleEvent("CastSpell", rule);
            }
            else if ( rule.Type == UpgradeType.Unit )
            {
                LogUpgradeRuleEvent("PlaceUnit", rule);
            }
        }

        private void LogUpgradeRuleEvent(string eventName, UpgradeRule rule)
        {
            AnalyticsService.LogEvent(eventName
                , "Name", rule.UpgradedEntityName
                , "StagePlayTime", GameState.Time
                );
        }

        private void LogUpgradeRuleEvent(string eventName, UpgradeRule rule, string key0, object value0, string key1, object value1)
        {
            AnalyticsService.LogEvent(eventName
                , "Name", rule.UpgradedEntityName
                , "StagePlayTime", GameState.Time
                ,key0, value0
                ,key1, value1);
        }

        /// <summary>
        /// Non-campaign levels, and campaign levels whose campaign cannot be found, report -1 as
        /// the campaign id.
        /// </summary>
        private void LogEvent(string eventName)
        {
            float campaignId = -1;
            if ( Levels.IsCampaignLevel(LevelRule) )
            {
                CampaignRule campaignRule = Levels.GetCampaign(LevelRule);
                campaignId = campaignRule != null ? campaignRule.AnalyticsId : -1;
            }

            AnalyticsService.LogEvent(eventName
                    , "AnalyticsId", LevelRule.AnalyticsId
                    , "Campaign", campaignId
                    , "StagePlayTime", GameState.Time
                    );
        }

        /// <summary>
        /// Same fields as the single-argument LogEvent, plus three extra key and value pairs.
        /// EndLevel uses it for the result, the stars and the attempt count.
        /// </summary>
        private void LogEvent(string eventName, string key0, object param0, string key1, object param1, string key2, object param2)
        {
            float campaignId = -1;
            if ( Levels.IsCampaignLevel(LevelRule) )
            {
                CampaignRule campaignRule = Levels.GetCampaign(LevelRule);
                campaignId = campaignRule != null ? campaignRule.AnalyticsId : -1;
            }

            AnalyticsService.LogEvent(eventName
                    , "AnalyticsId", LevelRule.AnalyticsId
                    , "Campaign", campaignId
                    , "StagePlayTime", GameState.Time
                    ,key0, param0
                    ,key1, param1
                    ,key2, param2
                    );
        }

        public float RealTime { get; set; }
        /// <summary>
        /// Only Playing becomes Paused, so pausing during the intro, the last-resort prompt or an
        /// ending leaves those states intact.
        /// </summary>
        public void PauseGameplay()
        {
            if ( State == LevelState.Playing )
                State = LevelState.Paused;
        }

        public void PauseTimer()
        {
            TimerPaused = true;
        }

        public void ResumeTimer()
        {
            TimerPaused = false;
        }

        /// <summary>
        /// Only Paused returns to Playing, so resuming cannot restart a level that has already
        /// ended.
        /// </summary>
        public void ResumeGameplay()
        {
            if ( State == LevelState.Paused )
                State = LevelState.Playing;
        }

        /// <summary>
        /// Coroutine started by Play. It logs the start, counts the attempt, resets per-level
        /// flags, then waits 0.2 seconds and the fade-in. Only then does it zero the clocks, start
        /// GameState play and set the state to Playing.
        /// </summary>
        IEnumerator StartLevel()
        {
            LogEvent("StartStage");
            Levels.IncrementAttempts(LevelRule.Name);

            LevelCompleted = false;
            State = LevelState.Init;

            BossSpawned = false;
            Boss = null;
            BossObject = null;

            // Troll counts are per attempt, so the table is emptied before any unit can be removed
            // in this run.
            _trollCounts.Clear();

            if(LevelSetupEvent != null)
            {
                LevelSetupEvent(LevelRule);
            }

            if ( PausableSingleton<CameraEffect>.HasInstance() )
                PausableSingleton<CameraEffect>.Instance.ShowPlayArea();
            else
                Log.ErrorNullRef( "Game", "CameraEffect", this );

            yield return new WaitForSeconds( 0.2f );

            yield return FadeToBlack.Instance.ShowGame();

            Time = 0f;
            RealTime = 0;
            GameState.StartPlay();
            FSMService.Go( playFSM, "GamePlay" );
            
            if (LevelStartedEvent != null)
            {
                LevelStartedEvent(LevelRule);
            }

            WaveProgressBar.Instance.StartStage(GeneratedLevel.Milestones, GeneratedLevel.TotalDuration);
            WaveProgressBar.Instance.UpdateWaveProgressBar(Time, GeneratedLevel.TotalDuration);
            // The subscription made here is removed in FocusOnReasonForEnd. That pairing keeps
            // repeated attempts from stacking handlers.
            StageStats.KillScoreChanged += VikingRushUI.Instance.UpdateScore;
            VikingRushUI.Instance.StartStage(_objectiveDuration);
            // Setting Playing last means FramePlaying never runs before the UI and GameState are
            // ready.
            State = LevelState.Playing;
        }

        /// <summary>
        /// Units are checked against mojo; spells and ultimates against gems. A null rule, a
        /// missing stage instance, or any other upgrade type returns false.
        /// </summary>
        public bool CanAfford(UpgradeRule rule)
        {
            if (rule == null)
            {
                Log.WarnNullRef("Game", "UpgradeRule in CanAfford", this);
                return false;
            }

            if (PausableSingleton<Stage>.HasInstance())
            {
                if (rule.Type == UpgradeType.Unit)
                {
                    return CanAffordTroll(rule);
                }
                if (rule.Type == UpgradeType.Spell)
                {
                    return CanAffordSpell(rule);
                }
                if (rule.Type == UpgradeType.Ultimate) 
                {
                    return CanAffordSpell(rule);
                }
            }

            return false;
        }

        public void AddViking(SpawnTime nextSpawn)
        {
            UnitRule vikingRule = nextSpawn.EnemyRule;
            int lane = nextSpawn.Lane;
            int vikingLevel = nextSpawn.Level;
            int vikingStars = 0;
            AddViking(vikingRule, lane, vikingLevel, vikingStars);
        }

        /// <summary>
        /// Spawns at the right edge of the total field, in the given lane. With a width of 9, xMax
        /// is 8.5, so a rule offset of 1 puts the Viking at x 9.5.
        /// </summary>
        public void AddViking(UnitRule vikingRule, int lane, int vikingLevel, int vikingStars)
        { 
            Vector2 position = new Vector2(TotalField.xMax, lane);
            position.x += vikingRule.VikingSpawnXOffset;
            AddViking(vikingRule, position, vikingLevel, vikingStars);
        }

        /// <summary>
        /// Runs after the free-ultimate guide closes. When the cast succeeds with a positive
        /// duration, failure stays suppressed and the timer stays paused until
        /// WaitUntilUltimateIsDone finishes. Otherwise play resumes at once. Either way it undoes
        /// the pause added in FrameAboutToFail.
        /// </summary>
        private void OnClickFreeWin()
        {
            float maxDuration;
            if (UseUltimateAsLastResort(out maxDuration))
            {
                if (maxDuration > 0)
                {
                    StartCoroutine(WaitUntilUltimateIsDone(maxDuration));
                    _paidToWin = true;
                    TimerPaused = true;
                    --Brimedor.Pause.Instance.PauseCount;
                    return;
                }
            }
            State = LevelState.Playing;
            --Brimedor.Pause.Instance.PauseCount;
        }

        /// <summary>
        /// Handles the paid button. Only a successful cast with a positive duration closes the
        /// popup and releases the pause. On failure the popup stays open and the state stays
        /// AboutToFail.
        /// </summary>
        private void OnClickPayForWin()
        {
            float maxDuration;
            if ( UseUltimateAsLastResort(out maxDuration) )
            {
                if ( maxDuration > 0 )
                {
                    StartCoroutine( WaitUntilUltimateIsDone( maxDuration ) );
                    Singleton<PopupService>.Instance.CloseLastResort();
                    UIStack.Stack.Pop();
                    _paidToWin = true;
                    TimerPaused = true;
                    --Brimedor.Pause.Instance.PauseCount;
                }
            }
        }

        /// <summary>
        /// After the ultimate's maximum duration it kills any Vikings left, resets the objectives
        /// and clears both last-resort flags. The cleared flags mean a later failure in the same
        /// attempt can bring the offer up again.
        /// </summary>
        IEnumerator WaitUntilUltimateIsDone(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            KillAllVikings();
            _gameState.Objectives.ResetAll();
            _paidToWin = false;
            _askedForPayToWin = false;
            TimerPaused = false;
            State = LevelState.Playing;
        }

        /// <summary>
        /// Declining closes the popup and returns to Playing. Because _askedForPayToWin stays set,
        /// FramePlaying then moves the still-failed objectives straight to Defeat.
        /// </summary>
        private void OnClickContinueGameWithoutPaying()
        {
            Singleton<PopupService>.Instance.CloseLastResort();
            UIStack.Stack.Pop();

            State = LevelState.Playing;
            --Brimedor.Pause.Instance.PauseCount;
        }

        /// <summary>
        /// Runs only through the pausable update, and only after UpdateGeneratedLevel has set both
        /// the level rule and the generated level.
        /// </summary>
        protected override void PausableUpdate()
        {
            if ( LevelRule == null || GeneratedLevel == null ) 
                return;
            FrameUpdate();
        }

        private void FrameUpdate()
        {
            switch ( State )
            {
                case LevelState.AboutToFail:
                    FrameAboutToFail();
                    break;
                case LevelState.Victory:
                    FrameVictory();
                    break;
                case LevelState.Defeat:
                    FrameDefeat();
                    break;
                case LevelState.Surrender:
                    FrameSurrender();
                    break;
                case LevelState.Playing:
                    FramePlaying();
                    break;
                case LevelState.NotPlaying:
                case LevelState.Init:
                case LevelState.Paused:
                    break;
                default:
                    // Every LevelState value is listed above, so only a value outside the enum
                    // reaches this throw.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private float MojoTimer { get; set; }
        /// <summary>
        /// The per-frame core of play. It advances the clocks, harvests mojo, spawns at most one
        /// Viking per frame, updates objectives, and stops play once the state leaves Playing and
        /// AboutToFail.
        /// </summary>
        private void FramePlaying()
        {
            if ( !TimerPaused )
            {
                Time += deltaTime;
                RealTime += DeltaRealTime;
                VikingRushUI.Instance.UpdateTime( (_objectiveDuration - RealTime), _objectiveDuration );

                GameState.UpdateRechargeTimes();

                // Update normal mojo harvest
                if ( !GeneratedLevel.MojoDisabled && GeneratedLevel.MojoPerSecond > 0 )
                {
                    // Uses Unity's raw deltaTime times the gameplay scale, so triple speed also
                    // triples mojo income.
                    MojoTimer += UnityEngine.Time.deltaTime * _gameplayTimeScale;
                    // Mojo comes in lumps of 5. For example, 2 per second gives an interval of 2.5
                    // seconds. Subtracting the interval keeps any overshoot, and at most one lump
                    // is added per frame.
                    float harvestInterval = 5f / GeneratedLevel.MojoPerSecond;
                    if ( MojoTimer >= harvestInterval )
                    {
                        Mojo.UpdateValueAndApparent( 5 + Mojo.Value );
                        MojoTimer -= harvestInterval;
                    }
                }
            }
            // Only spawn Vikings if we're not in defense mode and not all Vikings have spawned yet
            if(!plannedDefenseMode && !GameState.AllVikingsSpawned )
            {
                int vikingCount = _registry.FindVikings().Count;
                if (vikingCount == 0)
                {
                    // An empty field triggers the GameState's speed-up, while the code below still
                    // pops at most one spawn per frame.
                    GameState.SpeedUp();
                }
            

                SpawnTime nextSpawn = GameState.PopSpawn();
                if (nextSpawn != null)
                {
                    AddViking(nextSpawn);
                }

                // A milestone pass plays the wave warning and removes one marker from the progress
                // bar.
                bool wavesChanged = GameState.PopMilestone();
                if( wavesChanged )
                {
                    GameOverlay.Instance.PlayWaveWarning();

                    WaveProgressBar.Instance.UpdateWaveProgressBar(Time, GeneratedLevel.TotalDuration);
                    WaveProgressBar.Instance.RemoveLastMarker();
                }
            }

            WaveProgressBar.Instance.UpdateWaveProgressBar(Time, GeneratedLevel.TotalDuration);
            _gameState.Update();
            // Paying to win suppresses failure while the ultimate runs. The last-resort offer
            // comes only once per attempt, and never in Challenge or Debug levels, which go
            // straight to defeat.
            if ( _gameState.Objectives.AnyObjectivesFailed && !_paidToWin )
            {
                if ( !_askedForPayToWin && LevelRule.Type != LevelType.Challenge && LevelRule.Type != LevelType.Debug )
                {
                    State = LevelState.AboutToFail;
                }
                else
                {
                    State = LevelState.Defeat;
                    reasonObject = _gameState.Objectives.FailureReason;
                }
            }
            else if ( _gameState.Objectives.AllObjectivesCompleted )
            {
                State = LevelState.Victory;
            }

            if ( State == LevelState.Playing || State == LevelState.AboutToFail )
                return;

            // Reached only for Victory, Defeat, or a Surrender set during the frame. The matching
            // Frame handler runs next frame and then sets NotPlaying, so each ending is handled
            // once.
            GameState.StopPlay();
            Stop();
        }

        /// <summary>
        /// Surrender ends with no reason object and 0 stars. Unlike defeat and victory, it sends no
        /// Stage/End request from here.
        /// </summary>
        void FrameSurrender()
        {
            EndLevel(null, Singleton<LevelSurrender>.Instance.Do(false), State, 0);
            State = LevelState.NotPlaying;
        }

        void FrameDefeat()
        {
            // Army units and spells are turned into rule ids. Empty slots and names without a rule
            // are skipped, so the request lists only real upgrades.
            IEnumerable<UpgradeRule> trollRules = Brimedor.Army.ArmyService.FindCurrentArmyData.Units.Where(upgradeName => !string.IsNullOrEmpty(upgradeName)).Select( Upgrades.UpgradeRule );
            List<int> trollIds = trollRules.Where(rule => rule != null).Select(rule => rule.Id).ToList();

            IEnumerable<UpgradeRule> spellRules = Brimedor.Army.ArmyService.FindCurrentArmyData.Spells.Where(upgradeName => !string.IsNullOrEmpty(upgradeName)).Select( Upgrades.UpgradeRule );
            List<int> spellIds = spellRules.Where(rule => rule != null).Select(rule => rule.Id).ToList();

            EndStageRequest endStageRequest = new EndStageRequest
            {
                CurrentStageId = LoginServer.CurrentStage._id,
                ArmySpells = spellIds,
                ArmyUnits = trollIds,
                Stars = 0,
                KillScore = StageStats.Instance.KillScore
            };
            LoginServer.Execute("Stage/End", endStageRequest);     
            // reasonObject is the failure reason captured by FramePlaying. If it is set, the
            // camera focuses on it before the defeat sequence plays.
            EndLevel(reasonObject, Singleton<LevelDefeat>.Instance.Do(false), State, 0);
            State = LevelState.NotPlaying;
        }

        /// <summary>
        /// Runs every frame in AboutToFail but acts only once per offer, because _askedForPayToWin
        /// is set straight away. The pause count raised here is lowered by whichever button or
        /// free-ultimate path finishes the prompt.
        /// </summary>
        void FrameAboutToFail()
        {
            if ( !_askedForPayToWin )
            {
                ++Brimedor.Pause.Instance.PauseCount;
                _askedForPayToWin = true;
                if ( _freeUltimate )
                {
                    StartCoroutine( ShowFreeUltimate());
                }
                else
                {
                    Singleton<PopupService>.Instance.ShowLastResort( OnClickPayForWin, OnClickContinueGameWithoutPaying,
                                                                     SpellService.GetCost(
                                                                         Rules.Upgrades.TryGetValue("UltimateRagnarok") ) );
                }
            }
        }

        void FrameVictory()
        {
            IEnumerable<UpgradeRule> trollRules = Brimedor.Army.ArmyService.FindCurrentArmyData.Units.Where(upgradeName => !string.IsNullOrEmpty(upgradeName)).Select( Upgrades.UpgradeRule );
            List<int> trollIds = trollRules.Where(rule => rule != null).Select(rule => rule.Id).ToList();

            IEnumerable<UpgradeRule> spellRules = Brimedor.Army.ArmyService.FindCurrentArmyData.Spells.Where(upgradeName => !string.IsNullOrEmpty(upgradeName)).Select( Upgrades.UpgradeRule );
            List<int> spellIds = spellRules.Where(rule => rule != null).Select(rule => rule.Id).ToList();

            int trollsLost = StageStats.Instance.TotalTrollsLost;
            int mojoSpent = StageStats.Instance.SpentMojo;

            // The score is trolls lost unless the rule says mojo spent, and the limits array
            // switches with it.
            StarCalculationRule starCalculation = GeneratedLevel.StarCalculation;
            int[] limits = starCalculation.MaxTrollsLost;
            int score = trollsLost;
            if ( starCalculation.Type == StarCalculationRule.StageResultType.MojoSpent )
            {
                limits = starCalculation.MaxMojoSpent;
                score = mojoSpent;
            }
            // Lower scores earn more stars. For example, with limits {0, 2}: 0 lost gives 3 stars,
            // 2 gives 2 and 3 gives 1. A victory is never worth fewer than 1 star.
            int starCount = score <= limits[0] ? 3 : score <= limits[1] ? 2 : 1;
            // Debug levels are not recorded as completed, but they still send the Stage/End
            // request below.
            if ( LevelRule != null )
                if ( LevelRule.Type != LevelType.Debug )
                    Levels.Complete( LevelRule.Name, starCount );

            

            EndStageRequest endStageRequest = new EndStageRequest
            {
                CurrentStageId = LoginServer.CurrentStage._id,
                ArmySpells = spellIds,
                ArmyUnits = trollIds,
                Stars = starCount,
                KillScore = StageStats.Instance.KillScore
            };
            LoginServer.Execute("Stage/End", endStageRequest);     

            EndLevel(reasonObject, Singleton<Brimedor.LevelVictory>.Instance.Do(starCount, trollsLost, false), State, starCount);
            State = LevelState.NotPlaying;
        }

        /// <summary>
        /// Opens the free-ultimate guide, waits until the player has seen and closed it, and then
        /// casts the ultimate through OnClickFreeWin.
        /// </summary>
        IEnumerator ShowFreeUltimate()
        {
            Singleton<Tutorials>.Instance.OpenGuide( new GuideRule( "TUTORIAL_USE_FREE_ULTIMATE", true, true ) { Position = GuidePosition.Center } );
            yield return DoWaitForGuideToClose();

            OnClickFreeWin();
        }

        /// <summary>
        /// Waits for the guide to open before waiting for it to close. A guide that opens a frame
        /// later therefore can't end the wait before it has appeared.
        /// </summary>
        static IEnumerator DoWaitForGuideToClose()
        {
            while (!Brimedor.Guide.Instance.IsOpen)
                yield return null;
            while (Brimedor.Guide.Instance.IsOpen)
                yield return null;
        }

        // ****************
        // Private and protected
        // ****************
        readonly Dictionary<UnitRule, int> _trollCounts;
        /// <summary>
        /// Per-attempt battle state: the troll counts, time scale, the two state machines set in
        /// the inspector, the Registry, the level state and the mojo resource.
        /// </summary>
        private float _gameplayTimeScale = 1f;
        [SerializeField]
        private FSMDesc mainFSM;
        [SerializeField]
        private FSMDesc playFSM;
        private Registry _registry;
        private LevelState _levelState;
        private Resource _mojo;

        public float WaveProgressPercent
        {
            // Fraction of the level's total duration reached, clamped to 0..1. For example, Time
            // 30 of 120 gives 0.25. Without a generated level the divisor is 1.
            get { return Mathf.Clamp01(Time / (GeneratedLevel != null ? GeneratedLevel.TotalDuration : 1)); }
        }

        public bool ScriptedWin
        {
            get { return _scriptedWin; }
            set { _scriptedWin = value; }
        }

        public LevelRule LevelRule { get; private set; }
        public GeneratedLevel GeneratedLevel { get; private set; }

        public GameState GameState { get { return _gameState; } }

        /// <summary>
        /// Shared ending path. It returns speed to normal, closes tips, logs the result, moves the
        /// play machine to Ending, and hands the end sequence to FocusOnReasonForEnd.
        /// </summary>
        private void EndLevel(GameObject reasonObject, IEnumerator action, LevelState state, int stars)
        {
            GameplaySpeed = GameplaySpeed.Normal;
            TutorialController.CloseTips();
            LogEvent("FinishStage", "Result", LeveStateToString(state, LevelRule), "Stars", stars, "Attempts", Levels.Attempts(LevelRule.Name));
            FSMService.Go( playFSM, "Ending" );
            StartCoroutine(FocusOnReasonForEnd(reasonObject, action, state));
        }

        /// <summary>
        /// Maps the ending state to its analytics label. A victory on a level that Levels reports
        /// as completed is labelled Victory, otherwise FirstTimeVictory. States that are not
        /// endings give "Playing".
        /// </summary>
        private static string LeveStateToString(LevelState state, LevelRule rule)
        {
            switch (state)
            {
                case LevelState.Victory:
                    return Levels.IsCompleted(rule) ? "Victory" : "FirstTimeVictory";
                case LevelState.Defeat:
                    return "Defeat";
                case LevelState.Surrender:
                    return "Surrender";
                default:
                    return "Playing";
            }
        }

        /// <summary>
        /// A victory celebrates for the rave party duration. A non-victory with a reason object
        /// waits, then runs the camera focus to completion. Only then are the stage UIs hidden and
        /// unsubscribed and the given end action started.
        /// </summary>
        IEnumerator FocusOnReasonForEnd(GameObject reasonObject, IEnumerator action, LevelState victory)
        {
            if ( victory == LevelState.Victory )
            {
                RaveParty();
                yield return new WaitForSeconds( GameConstants.Instance.RavePartyDuration );
            }
            else if ( reasonObject )
            {
                yield return new WaitForSeconds( GameConstants.Instance.FocusDelay );
                yield return StartCoroutine( CameraEffect.Instance.FocusOn( reasonObject, GameConstants.Instance.FocusDuration ) );
            }
            WaveProgressBar.Instance.Hide();
            WaveProgressBar.Instance.EndStage();
            StageStats.KillScoreChanged -= VikingRushUI.Instance.UpdateScore;
            VikingRushUI.Instance.Hide();
            VikingRushUI.Instance.EndStage();

            GameplaySpeed = GameplaySpeed.Normal;
            StartCoroutine(action);
        }

        /// <summary>
        /// Only trolls matched in the grid that are alive and have settings celebrate. Each waits a
        /// random delay of up to 0.25 seconds, so they don't move in unison.
        /// </summary>
        private void RaveParty()
        {
            IEnumerable<Troll> trolls = Registry.FindTrolls(Matchers.AllTrollsInGridMatcher);
            foreach (Troll troll in trolls)
            {
                if (!troll || troll.Dead || !troll.Settings)
                    continue;

                troll.Settings.Celebrate(UnityEngine.Random.value * 0.25f);
            }
        }

        public void SellTroll(Troll troll)
        {
            float healthPercent = troll.HealthPercent;
            // The refund scales with health and the sell factor and is rounded to a multiple of 5.
            // For example, cost 100 at half health with a factor of 0.8 gives 5 × round(8) = 40.
            int mojoValue = 5 * Mathf.RoundToInt(troll.MojoCost * healthPercent * Rules.Settings.Battle.MojoSellFactor / 5f);

            // In planned defense the whole cost comes back, whatever the troll's health.
            if (plannedDefenseMode)
                mojoValue = troll.MojoCost;

            // Selling also shortens that troop's recharge by the cooldown factor times its health
            // fraction.
            float cooldownDecreaseValue = Rules.Settings.Battle.CooldownSellFactor * healthPercent;
            string troopName = troll.UnitRule.Name;
            GameState.ReduceRechargeTime(troopName, cooldownDecreaseValue);

            Mojo.UpdateValueAndApparentDelta(mojoValue);
            // The refund is taken back out of spent mojo, so a sold troll counts less toward a
            // MojoSpent star limit.
            StageStats.Instance.DecreaseSpentMojo(mojoValue);

            Singleton<Sound>.Instance.PlaySellTroll();
            MojoEffectManager.Instance.Harvest(troll.Position, mojoValue);

            if (UnitSold != null)
            {
                UnitSold(troopName);
            }

            DestroyUnit(troll);
        }

        /// <summary>
        /// A reserved cell returns null before anything is spent. Without forcing and without
        /// charges, it then checks mojo and recharge, starts the recharge unless in planned
        /// defense, and deducts the cost. With charges, a charge is spent instead, even when
        /// forced.
        /// </summary>
        public Troll AddTroll(UpgradeRule rule, Vector2 grid, bool forced = false, float idleTime = -1)
        {
            // Make sure this grid is free
            if (_registry.IsReserved(grid))
            {
                return null;
            }

            if (!forced && unitCharges == null)
            {
                if (!CanAfford(rule))
                {
                    return null;
                }

                if (!GameState.GetRechargeProgress(rule).Done)
                {
                    return null;
                }

                if (!plannedDefenseMode)
                {
                    GameState.StartRechargeTimer(rule);
                    if (Singleton<DebugSettings>.Instance.FastRecharge)
                        GameState.SetRechargeTime(rule, 0.5f);
                }
                int cost = Brimedor.UnitService.GetCost(rule);
                StageStats.Instance.IncreaseSpentMojo(cost);
    		    Mojo.UpdateValueAndApparentDelta(-cost);
            }
            else if (unitCharges != null)
            {
                unitCharges.UseUnit(rule.Name);
            }

            UnitRule troopRule = Brimedor.UnitService.GetRule(rule);
            // Player trolls always use the level and stars of the player's own upgrade. Only
            // PreSpawnUnits can give an explicit level.
            Upgrade upgrade = Upgrades.Instance.Upgrade(rule.UpgradedEntityName);
            int troopLevel = upgrade.Level;
            int stars = upgrade.Stars;
            Troll trollUnit = CreateUnit<TrollAI, Troll>(troopRule, grid, Facing.Right, troopLevel, stars);
            trollUnit.OnSpawn(idleTime);
            
            // The cell is reserved only after the troll exists, so the next placement on it fails
            // the IsReserved check.
            _registry.Reserve(grid, trollUnit);
            LogUpgradeRuleEvent( rule );
            if ( UnitPlaced != null )
                UnitPlaced( trollUnit.UnitRule.Name );
            return trollUnit;
        }

        /// <summary>
        /// Reserves the cell that contains the spawn position, so a Viking spawned off the field's
        /// right edge reserves that off-field cell.
        /// </summary>
        public Viking AddViking(UnitRule vikingRule, Vector2 position, int vikingLevel, int vikingStars)
        {
            Viking viking = CreateUnit<VikingAI, Viking>(vikingRule, position, Facing.Left, vikingLevel, vikingStars);
            if ( viking == null )
            {
                Log.ErrorNullRef( "Game", "Viking", this );
                return null;
            }

            viking.OnSpawn();
            StageStats.Instance.VikingAdded(viking);
            _registry.Reserve(Vector2Helper.ToGrid(position), viking);
            if(VikingSpawned != null)
            {
                VikingSpawned(viking);
            }
            return viking;
        }

        /// <summary>
        /// Projectiles are clamped to the row range and taken from the pool. A null from the pool
        /// is logged and returned as null.
        /// </summary>
        public Entity CreateProjectile(EntityDesc entityDesc, Vector2 position)
        {
            Vector2 offsetPosition = ClampY(position);
            GameObject gameObject = AssetHelper.GetFromPool(entityDesc, offsetPosition);
            if (gameObject == null)
            {
                Log.Error("Game", "Unable to create " + entityDesc + " at " + position, this);
                return null;
            }

            Projectile projectile = gameObject.GetComponent<Projectile>();
            projectile.Desc = entityDesc;
            projectile.Facing = projectile.DefaultFacing;
            projectile.Position = offsetPosition;
            _registry.Add(projectile);
            return projectile;
        }

        public void DestroyUnit(Unit unit, bool count = true)
        {
            RemoveUnit(unit, count);
        }

        /// <summary>
        /// Bookkeeping runs only if the Registry actually held the unit. Passing count as false
        /// removes a Viking without adding to VikingsRemoved or raising VikingKilledEvent. The
        /// pooled object is released in every case.
        /// </summary>
        public void RemoveUnit(Unit unit, bool count = true)
        {
            if (_registry.Remove(unit))
            {
                unit.RemoveUnitFromStage();

                if (unit is Viking)
                {
                    if ( count )
                    {
                        VikingsRemoved++;

                        if ( VikingKilledEvent != null )
                        {
                            VikingKilledEvent(unit as Viking);
                        }
                    }
                }
                if (unit is Troll)
                {
                    UnitRule troopRule = (unit as Troll).UnitRule;
                    int unitCount = _trollCounts.TryGetValue(troopRule);
                    // Decrements the per-rule troll count read through the TryGetValue helper.
                    _trollCounts[troopRule] = unitCount - 1;

                    if( unitCharges != null )
                    {
                        // The unit's object name is passed to the charge system here.
                        unitCharges.RemoveUnit( unit.name );
                    }
                }
            }
            PoolService.Destroy(unit.GameObject);
        }

        public void DestroyProjectile(Projectile projectile)
        {
            _registry.Remove(projectile);
        }

        public bool CanAffordTroll(UpgradeRule rule)
        {
            // Always affordable when the generated level disables mojo. Otherwise the cost must
            // not exceed the current stored mojo value.
            return Brimedor.UnitService.GetCost(rule) <= Mojo.Value || GeneratedLevel != null && GeneratedLevel.MojoDisabled;
        }

        public bool CanAffordSpell(UpgradeRule rule)
        {
            int gemCost = SpellService.GetCost(rule);
            int gemCount = Currencies.Get(Currency.Gems);
            // A spell with zero gem cost is always affordable. Otherwise the player's gem balance
            // must cover it.
            return gemCost == 0 || gemCost <= gemCount;
        }

        public void Surrender()
        {
            // FramePlaying stops play on the next frame it runs, and FrameSurrender runs on the
            // frame after that.
            State = LevelState.Surrender;
        }

        /// <summary>
        /// Completes every objective, so the next FramePlaying moves to Victory. The score argument
        /// is not read.
        /// </summary>
        public void DebugCompleteCurrentLevel(int score)
        {
            _gameState.Objectives.CompleteAll();
        }

        private GameplaySpeed _gameplaySpeed;
        private bool _scriptedWin;
        private bool _askedForPayToWin;
        private bool _paidToWin;
        private bool _freeUltimate;
        private int _objectiveDuration;
        private int _testCount;
        private GameState _gameState;
        private bool fight;
        private GameObject reasonObject;

        /// <summary>
        /// Static, and returns quietly when there is no stage or registry. It iterates over a list
        /// copy, so registry changes during Kill don't affect the loop, and resets objectives once
        /// every Viking has been killed.
        /// </summary>
        public static void KillAllVikings()
        {
            if ( !Stage.HasInstance() || Stage.Instance.Registry == null )
                return;

            List<Viking> vikings = Stage.Instance.Registry.FindVikings( Matchers.AllVikingsInGridMatcher ).ToList();
            for ( int i = 0; i < vikings.Count; i++ )
            {
                Viking viking = vikings[i];
                if ( viking != null )
                {
                    viking.Kill( Death.Terminated );
                }
            }

            Stage.Instance._gameState.Objectives.ResetAll();
        }
}
