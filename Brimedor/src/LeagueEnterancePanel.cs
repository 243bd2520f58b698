/*
 * Runs the league entrance dialog, showing either the finished league's results or the live
 * league's tier, day, countdowns, attempts and join button. Open subscribes UpdateUI to
 * League.GroupUpdated, draws once from current data, then asks the league to refresh; Close
 * unsubscribes. Update polls the shared "LeagueTicket" server timer every frame, and redraws and
 * refreshes when it runs out. Joining may first pass through a rename screen, then calls Join and
 * shows a loading popup that OnLeagueJoined reports as successful. Collecting rewards goes through
 * a callback that can open a blurred reward screen, and the isJoiningLeague and isWaitingForReward
 * flags gate the join and close buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;
using Brimedor.UI;
using Brimedor;
using Brimedor.Db;
using TrollsModel;

public class LeagueEnterancePanel : StateDialogSingleton<LeagueEnterancePanel>
{
    public LeagueTierDisplay CurrentTierDisplay;
    public TimerPanel CurrentLeagueTimer;
    public LocalizedText CurrentDayNumber;
    public AttemptPanel CurrentAttemptPanel;

    public TimerPanel NextLeagueTimer;

    public GameObject LeagueClosedNotice;

    public GameObject LeagueOpenNotice;

    public ButtonContent JoinButton;
    public LocalizedText JoinButtonText;

    public GameObject ResultsPanel;
    public Scoreboard ResultsScoreboard;
    public GameObject ResultCongratulationsText;
    public GameObject DidNotScorePointsText;
    public LocalizedText ResultRankTierText;
    public Text RewardAmountText;
    public GameObject CollectRewardNowText;
    public GameObject ScoringPointsWillHelpYouText;
    public GameObject ResultOKButton;
    public GameObject ResultCollectButton;

    public GameObject PromotedText;
    public GameObject DemotedText;
    public GameObject SameTierText;
    public GameObject MaxedTierText;

    public LeagueTierDisplay NextTierDisplay;

    /// <summary>
    /// While true the join button is disabled, shows the wait text, and the close button is
    /// blocked.
    /// </summary>
    private bool isJoiningLeague = false;
    private bool isWaitingForReward = false;
    /// <summary>
    /// Stops UpdateTimers from re-entering its own refresh, because UpdateUI calls UpdateTimers
    /// again.
    /// </summary>
    private bool isRefreshingOnLeagueChange = false;

    protected override void Open()
    {
        base.Open();

        League.GroupUpdated += UpdateUI;
        UpdateUI();

        // The first draw uses cached data; refreshed data comes back through GroupUpdated and
        // redraws.
        Singleton<League>.Instance.Refresh();
    }

    protected override void Close()
    {
        League.GroupUpdated -= UpdateUI;

        base.Close();
    }

    private void UpdateUI()
    {
        DbPlayerLeagueGroup leagueGroup = Singleton<LoginServer>.Instance.Account.LeagueGroup;

        // Results show only when the league has finished and the account has a group with a
        // non-empty id; otherwise the live view below is drawn.
        ResultsPanel.SetActive(League.Finished && leagueGroup != null && !string.IsNullOrEmpty(leagueGroup.Id));
        if (League.Finished && leagueGroup != null && !string.IsNullOrEmpty(leagueGroup.Id))
        {
            ResultsScoreboard.CreateLeaguePlayers(League.Players);
            SetResultText();
        }
        else
        {
            // Uses League.Tier when the account has no league group yet.
            CurrentTierDisplay.UpdateTierDisplay(Singleton<LoginServer>.Instance.Account.LeagueGroup == null ? League.Tier : Singleton<LoginServer>.Instance.Account.LeagueGroup.Tier);
            // CurrentLeagueDay is zero-based, so day 0 is shown as 1.
            CurrentDayNumber.SetParameter(League.CurrentLeagueDay + 1);

            NextLeagueTimer.gameObject.SetActive(!Singleton<League>.Instance.LeagueIsOpen);
            UpdateTimers();

            // A closed league shows 0 of each kind; an open one shows the full maxima, not the
            // player's current ticket counts.
            int freeAttempts = Singleton<League>.Instance.LeagueIsOpen ? League.MaxFreeTickets : 0;
            int paidAttempts = Singleton<League>.Instance.LeagueIsOpen ? League.MaxTicketsAvailableForPurchase : 0;

            CurrentAttemptPanel.Initialize(League.MaxFreeTickets,
                                          League.MaxTicketsAvailableForPurchase,
                                          freeAttempts,
                                          paidAttempts);

            LeagueOpenNotice.SetActive(Singleton<League>.Instance.LeagueIsOpen);
            LeagueClosedNotice.SetActive(!Singleton<League>.Instance.LeagueIsOpen);

            JoinButton.SetActive(Singleton<League>.Instance.LeagueIsOpen);
            JoinButton.Interactable = !isJoiningLeague;

            JoinButtonText.Key = isJoiningLeague ? "LEAGUE_WAIT" : "LEAGUE_JOIN";

            // Closing is blocked while a join or reward request is in flight.
            CloseButton.Interactable = !(isJoiningLeague || isWaitingForReward);
        }
    }

    private void Update()
    {
        UpdateTimers();
    }


    private void UpdateTimers()
    {
        // One timer counts both to the end of the open league and to the next opening;
        // LeagueIsOpen decides which panel shows it.
        var secondsUntilLeagueChange = ServerTimers.SecondsUntilCollectable("LeagueTicket");
        // This fires on every frame while the timer is at or below zero. The flag only blocks the
        // nested call from UpdateUI, and finally clears it even if drawing throws.
        if (secondsUntilLeagueChange <= 0 && !isRefreshingOnLeagueChange)
        {
            isRefreshingOnLeagueChange = true;
            try
            {
                UpdateUI();
                Singleton<League>.Instance.Refresh();
            }
            finally
            {
                isRefreshingOnLeagueChange = false;
            }
        }

        if (Singleton<League>.Instance.LeagueIsOpen)
        {
            CurrentLeagueTimer.UpdateDisplay(secondsUntilLeagueChange);
        }
        else
        {
            NextLeagueTimer.UpdateDisplay(secondsUntilLeagueChange);
        }
    }

    public void JoinLeague()
    {
		// The tutorial step is finished before the open and joining checks, so it completes even
		// when the join is refused.
		if (Tutorials.IsCurrentTutorialActionId(LocationType.LeagueEnterance, TrollsModel.TutorialRules.ActionId.CLICK))
		{
			Singleton<Tutorials>.Instance.FinishTutorial(Tutorials.CurrentTutorial);
		}

        // A repeat click while joining, or a click after the league closed, only redraws.
        if (isJoiningLeague || !Singleton<League>.Instance.LeagueIsOpen)
        {
            UpdateUI();
            return;
        }

        // Players still on the default name who have never renamed go to the rename screen first,
        // with TryJoinLeague as its completion action.
        if (LoginServer.HasDefaultPlayerName && Singleton<LoginServer>.Instance.Account.AccountRenameCount == 0)
        {
            SceneService.LoadChangeName(dialogPanel.camera, completeScreenAction: TryJoinLeague);
        }
        else
        {
            TryJoinLeague();
        }
    }

    private void TryJoinLeague()
    {
        // Subscribed before Join so an immediate join event is not missed; OnLeagueJoined removes
        // the handler again.
        League.LeagueJoined += OnLeagueJoined;
        Singleton<League>.Instance.Join();
        // The popup is given a 10-second limit. Its first callback pops to the root and loads the
        // league scene from the last root scene.
        SceneService.LoadLoadingPopup("Logging into League",
                                      () => UIStack.Stack.PopToRoot(() => SceneService.LoadLeague(dialogPanel.camera, SceneService.LastRootScene, null, null, true)),
                                      null, maxLoadTime: 10);
    }

    private void OnLeagueJoined()
    {
        // Reports success to the loading popup opened in TryJoinLeague, then unsubscribes so a
        // later join does not call this handler again.
        LoadingPopupPanel.Instance.Success();
        League.LeagueJoined -= OnLeagueJoined;
    }

    public void OnCollectReward()
    {
        Singleton<League>.Instance.CollectLeagueRewards(OnReceivedReward);
        // Cleared in OnReceivedReward, which also redraws.
        isWaitingForReward = true;
    }

    private void OnReceivedReward(PlayerResponse res)
    {
        isWaitingForReward = false;
        UpdateUI();

        print("response recieved");
        if (res != null)
        {
            print("response is not empty");
            // The reward screen opens only for a non-null response with pending fixed chests from
            // a league source. It sits on a quarter-size blurred capture of the dialog camera, for
            // example 480x270 from 1920x1080, and redraws this dialog when closed.
            if (Chests.FixedChests != null && Chests.FixedChests.Count > 0 && Chests.CurrentSource == TrollsModel.Rules.LootSourceType.League)
            {
                var cam = dialogPanel.camera;
                var renderTexture = Singleton<DownscaleAndBlur>.Instance.CaptureAndBlur(cam, cam.pixelWidth / 4, cam.pixelHeight / 4);
                SceneService.LoadStaticRewards(renderTexture, onScreenClose: UpdateUI);
            }
        }
    }

    public void LoadLeagueRewards()
    {
        SceneService.LoadLeagueReward(dialogPanel.camera);
    }

    public void SetResultText()
    {
        bool hasPointsEarned = League.MyLeaguePoints > 0;
        int newTierAfterLeague;

        // Placement is zero-based, as the Placement + 1 display below shows. Placements 0 to 10
        // with points move up a tier, later placements with points stay, and no points move down.
        // Moves are clamped to 0..Tiers.Count-1, so with 5 tiers a tier-4 player placed first
        // stays at 4.
        if (League.Me.Placement <= 10 && hasPointsEarned)
        {
            newTierAfterLeague = Mathf.Clamp(Singleton<LoginServer>.Instance.Account.LeagueGroup.Tier + 1, 0, Rules.Settings.League.Tiers.Count - 1);
        }
        else if (League.Me.Placement > 10 && hasPointsEarned)
        {
            newTierAfterLeague = Singleton<LoginServer>.Instance.Account.LeagueGroup.Tier;
        }
        else
        {
            newTierAfterLeague = Mathf.Clamp(Singleton<LoginServer>.Instance.Account.LeagueGroup.Tier - 1, 0, Rules.Settings.League.Tiers.Count - 1);
        }

        // The prediction starts from the account group's tier but is compared with League.Tier to
        // choose the promoted, demoted or same text.
        int currentTier = League.Tier;
        int maxTier = Rules.Settings.League.Tiers.Count - 1;

        NextTierDisplay.UpdateTierDisplay(newTierAfterLeague);
        PromotedText.SetActive(newTierAfterLeague > currentTier);
        DemotedText.SetActive(newTierAfterLeague < currentTier);
        // At the top tier, staying put shows the maxed text instead of the same-tier text.
        SameTierText.SetActive(newTierAfterLeague == currentTier && newTierAfterLeague != maxTier);
        MaxedTierText.SetActive(newTierAfterLeague == currentTier && newTierAfterLeague == maxTier);

        ResultCongratulationsText.SetActive(hasPointsEarned);
        DidNotScorePointsText.SetActive(!hasPointsEarned);

        ResultRankTierText.gameObject.SetActive(hasPointsEarned);
        // The rank key is capped at 8, so Placement 0 uses key _1 with number 1, and Placements 7
        // and above all use key _8 with their own number.
        ResultRankTierText.SetParameters(new[]
                                         {
                                             string.Format(Polyglot.Localization.Get("LEAGUE_PLAYERENTRY_RANKING_" + Mathf.Min(League.Me.Placement + 1, 8)),
                                                           League.Me.Placement + 1),
                                             Polyglot.Localization.Get("LEAGUE_TIER_" + League.Tier)
                                         });

        if (hasPointsEarned)
        {
            // The gem reward is read from the current tier's GemRewards at the zero-based
            // placement.
            RewardAmountText.text = "x" + Rules.Settings.League.Tiers[League.Tier].GemRewards[League.Me.Placement];
        }
        else
        {
            RewardAmountText.text = "x" + 0;
        }

        CollectRewardNowText.SetActive(hasPointsEarned);
        ScoringPointsWillHelpYouText.SetActive(!hasPointsEarned);
        ResultOKButton.SetActive(!hasPointsEarned);
        ResultCollectButton.SetActive(hasPointsEarned);
    }


    /// <summary>
    /// Only a CLICK action aimed at the entity "JoinButton" does anything; it shows the tutorial on
    /// the join button.
    /// </summary>
    public override void DoAction(TrollsModel.TutorialRules.TutorialRule tutorial, TrollsModel.TutorialRules.TutorialActionRule action)
    {
		switch (action.Id)
		{
		case TrollsModel.TutorialRules.ActionId.CLICK:
			if (action.Entity == "JoinButton")
			{
                JoinButton.ShowTutorial(dialogPanel.camera, action, tutorial.TextLocalizationKey);
			}
			break;
		}
    }


}
