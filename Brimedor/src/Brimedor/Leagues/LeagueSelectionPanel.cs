/*
 * Drives the league screen: scoreboard, attempt counts, ticket timer, round number, the player's
 * score, three stage buttons and the round-over panel. OnEnable subscribes UpdateLayout and
 * SetupStages to league and account update events, asks League to refresh, and then builds
 * everything once right away. OnDisable removes the same handlers. Every frame, Update polls the
 * server ticket timer, and once it reaches zero UpdateLayout runs again. CheckIfLeagueIsOver reads
 * the timer value that UpdateTimer stores, so the timer must be read before the layout is judged.
 */
using UnityEngine;
using System.Collections;
using Brimedor;
using System.Collections.Generic;
using TrollsModel.Rules;
using System;
using UnityEngine.UI;
using Polyglot;
using Brimedor.Db;

namespace Brimedor.Leagues
{
    public class LeagueSelectionPanel : AbstractStateSingleton<LeagueSelectionPanel>
    {
        public Scoreboard LeagueScoreboard;
        public AttemptPanel LeagueAttemptDisplay;
        public TimerPanel LeagueTimer;
        public LeagueLevelButton EasyLevelButton, MediumLevelButton, HardLevelButton;
        public LocalizedText RoundNrText;
        public LeagueTierDisplay CurrentLeagueTierDisplay;
        public LocalizedText PlayerScoreText;
        public GameObject CollectRewardPanel;
        public GameObject PlayLevelsPanel, NoMoreAttemptsText, ComeBackForNextRoundText, ComeBackForRewardsText;
        /// <summary>
        /// SetupStages compares this array against League.Stages to decide whether the buttons need
        /// rebuilding.
        /// </summary>
        DbLeagueStage[] stages;
        /// <summary>
        /// UpdateTimer writes this value and CheckIfLeagueIsOver reads it. Zero or less counts as
        /// the round being over.
        /// </summary>
        float secondsUntillCollectable = 0;

        public LocalizedText RoundOverTopText, RoundOverBottomText;

		/// <summary>
		/// Only shows or hides Content; the component itself stays enabled.
		/// </summary>
		protected override void Toggle(bool isOn)
		{
			Content.SetActive(isOn);
		}

        void OnEnable()
        {
            // Each handler added here is removed in OnDisable, so a hidden panel gets no
            // callbacks.
            League.GroupUpdated += UpdateLayout;
            LoginServer.AccountUpdated += UpdateLayout;
            League.GroupUpdated += SetupStages;
            Singleton<League>.Instance.Refresh();
            // Runs before UpdateLayout so that CheckIfLeagueIsOver sees a fresh timer value and
            // not the field's initial 0.
            UpdateTimer();
            UpdateLayout();
            SetupStages();
            CheckIfLeagueIsOver();
            LeagueAttemptDisplay.Initialize(League.MaxFreeTickets, League.MaxTicketsAvailableForPurchase, League.CurrentFreeTickets, League.TicketsAvailableForPurchase);
        }

        void OnDisable()
        {
            League.GroupUpdated -= UpdateLayout;
            LoginServer.AccountUpdated -= UpdateLayout;
            League.GroupUpdated -= SetupStages;
        }


        public void UpdateLayout()
        {
            UpdateBottomPanel();

            CheckIfLeagueIsOver();
            LeagueScoreboard.CreateLeaguePlayers(League.Players);
            LeagueAttemptDisplay.SetCurrentAttempts(League.CurrentFreeTickets, League.TicketsAvailableForPurchase);
            UpdatePlayerPanel();
            CurrentLeagueTierDisplay.UpdateTierDisplay(League.Tier);

            // The parameter is added once and overwritten afterwards. Days are zero-based, so day
            // 0 shows as round 1.
            if (RoundNrText.Parameters.Count == 0)
                RoundNrText.AddParameter(League.CurrentLeagueDay + 1);
            else
                RoundNrText.Parameters[0] = League.CurrentLeagueDay + 1;

            RoundNrText.Key = "LEAGUE_ROUNDNR";//League Round
        }

        private void UpdatePlayerPanel()
        {
            League.LeaguePlayer player = League.Me;

            // "n0" adds group separators and drops decimals; for example, 12345 becomes "12,345"
            // in an English culture.
            string score = string.Format("{0:n0}", player.TodaysPoints);

            if (PlayerScoreText.Parameters.Count == 0)
                PlayerScoreText.AddParameter(score);
            else
                PlayerScoreText.SetParameter(score);

            PlayerScoreText.Key = "LEAGUE_SCORE";
        }

        void Update()
        {
            // While the timer stays at or below zero, UpdateTimer rebuilds the whole layout every
            // frame.
            UpdateTimer();
        }

        private void UpdateBottomPanel() {
            // Free tickets plus purchasable ones. If none are left, one of the two come-back texts
            // is chosen from the whole days until FinishAt. For example, 2 days 3 hours gives Days
            // = 2 and shows the next-round text, while 1 day 23 hours gives Days = 1 and shows the
            // rewards text. A FinishAt already in the past also gives the rewards text.
            int tickets = League.LeagueTicketTimer.Tickets + League.TicketsAvailableForPurchase;
            PlayLevelsPanel.SetActive(tickets > 0);
            NoMoreAttemptsText.SetActive(tickets == 0);
            TimeSpan ts = League.FinishAt - DateTime.UtcNow;
            ComeBackForNextRoundText.SetActive(tickets == 0 && ts.Days > 1);
            ComeBackForRewardsText.SetActive(tickets == 0 && ts.Days <= 1);
        }

        private void UpdateTimer() {
            // Reads the server timer named "LeagueTicket".
            secondsUntillCollectable = ServerTimers.SecondsUntilCollectable("LeagueTicket");
            if (secondsUntillCollectable <= 0) {
                UpdateLayout();
            }
            LeagueTimer.UpdateDisplay(secondsUntillCollectable);
        }

        void SetupStages()
        {
            List<DbLeagueStage> dbStages = League.Stages;
            // With no stages the current buttons are left as they are. When stages exist there
            // must be at least three, because indexes 0 to 2 are read below.
            if (dbStages.IsNullOrEmpty())
                return;

            bool rebuildStages = false;

            // Rebuilds when there is no stored array, when the lengths differ, or when any pair of
            // stages differs.
            if (stages != null)
            {
                if (stages.Length == dbStages.Count)
                {
                    for (int i = 0; i < dbStages.Count; i++)
                    {
                        if (!CompareDbStages(dbStages[i], stages[i]))
                        {
                            rebuildStages = true;
                            break;
                        }
                    }
                }
                else
                    rebuildStages = true;
            }
            else
                rebuildStages = true;

            if (rebuildStages)
            {
                // Buttons map to stages by position: 0 is easy, 1 is medium, 2 is hard.
                EasyLevelButton.UpdateData(GetGeneratedLevel(dbStages[0]), 0);
                MediumLevelButton.UpdateData(GetGeneratedLevel(dbStages[1]), 1);
                HardLevelButton.UpdateData(GetGeneratedLevel(dbStages[2]), 2);
            }
        }

        /// <summary>
        /// Two stages match when Difficulty, Seed, VikingLevel and VikingStars are all equal; other
        /// fields are ignored.
        /// </summary>
        public bool CompareDbStages(DbLeagueStage a, DbLeagueStage b)
        {
            if (a.Difficulty != b.Difficulty)
                return false;

            if (a.Seed != b.Seed)
                return false;

            if (a.VikingLevel != b.VikingLevel)
                return false;

            if (a.VikingStars != b.VikingStars)
                return false;

            return true;
        }

        public GeneratedLevel GetGeneratedLevel(DbLeagueStage dbStage)
        {
            // Builds a league rule from the stage's VikingLevel and Difficulty and a fixed
            // template list, then generates the level with the stage's Seed.
            LevelRule levelRule = new LevelRule()
            {
                Name = "LeagueStage",
                EnemyLevel = dbStage.VikingLevel,
                Difficulty = dbStage.Difficulty,
                Templates = new List<string>()
                {
                    "Forest",
                    "League",
                    "ForestLeague"
                },
                Type = LevelType.League
            };

            GeneratedLevel generatedLevel = Singleton<Templates>.Instance.GenerateLevel(levelRule, dbStage.Seed);
            return generatedLevel;
        }

        public void LoadLeagueRewards()
        {
            SceneService.LoadLeagueReward(null);
        }

        public void LeagueEnded()
        {
            // Pops the UI stack to its root first. Only then does it fade to black and reload the
            // league, passing LastRootScene as the scene to return to.
            UIStack.Stack.PopToRoot(() => {
                SceneService.LoadSceneFadeToBlack(()=> {
                    SceneService.LoadLeague(null, SceneService.LastRootScene);
                });
                
            });
        }

        public void CheckIfLeagueIsOver()
        {
            // The collect panel, and the texts below, appear when the league is finished or the
            // ticket timer has run out.
            CollectRewardPanel.SetActive(League.Finished || secondsUntillCollectable <= 0);

            if(League.Finished || secondsUntillCollectable <= 0)
            {
                // LeagueIsOpen chooses between the round-over and league-finished key pairs. The
                // top text gets the one-based round number.
                string textTop = Singleton<League>.Instance.LeagueIsOpen ? "LEAGUE_ROUNDOVER" : "LEAGUE_FINISHED";
                string textBottom = Singleton<League>.Instance.LeagueIsOpen ? "LEAGUE_GETREADYFRONEXTROUND" : "LEAGUE_CHECKTHERESULT";

                RoundOverTopText.UpdateLayout(textTop, League.CurrentLeagueDay + 1);
                RoundOverBottomText.Key = textBottom;
            }
        }
    }
}
