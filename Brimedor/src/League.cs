/*
 * Holds the player's league state as static data on a singleton and talks to the server through
 * LoginServer requests. Join, Refresh and RerollStages share OnServerUpdate, which stores the
 * global league state and raises GroupUpdated and LeagueJoined. UpdateLeagueGroup separately takes
 * a group record, rebuilds the ranked Players list and assigns placements and gem rewards from the
 * current tier rule. Ticket counts live on the LeagueTicketTimer server timer, and ticket prices
 * come from the tier of the player's group. Play records the chosen stage on the server, then
 * leaves the league screens and loads army selection after a fade.
 */
using Brimedor;
using Brimedor.Db;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class League : Singleton<League>
{
    /// <summary>
    /// Set only through the DbGlobalLeagueState property, and null until something assigns it.
    /// </summary>
    static DbGlobalLeagueState globalLeagueState;

    public static event Action GroupUpdated;
    public static event Action LeagueJoined;

    /// <summary>
    /// Refilled in place by UpdateLeagueGroup and sorted by Difficulty, highest first; the list
    /// object itself is never replaced.
    /// </summary>
    public static readonly List<LeaguePlayer> Players = new List<LeaguePlayer>();

    static DbLeagueGroup Group { get; set; }
    static DbPlayerLeagueGroup PlayerGroup { get; set; }

    public static List<DbLeagueStage> Stages
    {
        get
        {
            // Builds a new list on each call, so changes to it do not reach PlayerGroup. No group,
            // or no stages, gives an empty list.
            return PlayerGroup != null && PlayerGroup.Stages != null && PlayerGroup.Stages.Length > 0 ?
                  PlayerGroup.Stages.ToList() :
                  new List<DbLeagueStage>();
        }
    }

    public static LeaguePlayer Me
    {
        get
        {
            // The entry flagged Me during UpdateLeagueGroup, or null when the list is empty or no
            // entry matched the player.
            return Players != null && Players.Count > 0 ? Players.FirstOrDefault(leaguePlayer => leaguePlayer.Me) : null;
        }
    }

    public static bool InLeague
    {
        get
        {
            return Group != null && !string.IsNullOrEmpty(Group._id);
        }
    }

    public static bool CurrentGroupFinished
    {
        get
        {
            return Group != null && Group.Finished;
        }
    }

    public static bool CanPurchaseTicket
    {
        get
        {
            // Paid tickets and ad-watched tickets share one cap, the number of gem costs in the
            // current tier. With three costs, one purchase and one ad, 2 is below 3, so another
            // ticket can be bought.
            return (TicketsPurchased + AdsWatched) < MaxTicketsAvailableForPurchase;
		}
	}

	/// <summary>
	/// Tier indexes the settings' tier list directly, and Tier is 0 when there is no player group.
	/// </summary>
	static TrollsModel.Rules.LeagueTierRule CurrentTierRule { get { return Rules.Settings.League.Tiers[Tier]; } }

    public static CurrencyValue TicketCost
    {
        get
        {
            // The next ticket's price is the cost at index TicketsPurchased, so prices step
            // through the tier's list: with costs [10, 20, 30] and one purchase, the next ticket
            // costs 20.
            return CanPurchaseTicket ? new CurrencyValue(Currency.Gems, TicketGemCosts[TicketsPurchased]) : CurrencyValue.None;
        }
    }

	public static int MyLeaguePoints
    {
		get
		{
			// The player's Difficulty serves as the league point value, and it is 0 when the
			// player is not among Players.
			return Me != null ? Me.Difficulty : 0;
		}
	}

    public static DbGlobalLeagueState DbGlobalLeagueState
    {
        private get
        {
            return globalLeagueState;
        }
        set
        {
            globalLeagueState = value;
        }
    }

    public int PreviousDifficulty;

    public void Join()
    {
        LoginServer.Execute("LeagueGroup/Join", ServerRequest.Default, OnServerUpdate);
    }

    public static int CurrentLeagueDay
    {
        get
        {
            // -1 marks that no global state has been received.
            return DbGlobalLeagueState != null ? DbGlobalLeagueState.CurrentLeagueDay : -1;
        }
    }

    public bool LeagueIsOpen
    {
        get
        {
            // Open on days 0 through 5 inclusive. The -1 default keeps the league closed without a
            // state.
            return CurrentLeagueDay >= 0 && CurrentLeagueDay <= 5;
        }
    }

    public static List<int> TicketGemCosts { get { return CurrentTierRule.TicketGemCosts; } }

    public static DateTime FinishAt
    {
        get
        {
            // Without a group, the end time is DateTime.MaxValue, which compares later than any
            // real time.
            return Group != null ? Group.FinishAt : DateTime.MaxValue;
        }
    }

    public static int TicketsAvailableForPurchase
    {
        // Clamped at zero: with a cap of 3, two purchases and two ads, the raw value is -1, so 0
        // is returned.
        get { return Mathf.Max(MaxTicketsAvailableForPurchase - TicketsPurchased - AdsWatched, 0); }
    }

    public static int TicketsPurchased
    {
        get
        {
            return LeagueTicketTimer.TicketsPurchased;
        }
        set
        {
            LeagueTicketTimer.TicketsPurchased = value;
        }
    }

    public static ServerTimer LeagueTicketTimer
    {
        // Looked up by name on each access. Purchase counts, free tickets and ad state are all
        // read from this timer.
        get { return ServerTimers.Get("LeagueTicket"); }
    }

    public static int MaxTicketsAvailableForPurchase
    {
        get
        {
            return TicketGemCosts.Count;
        }
    }

    public static int MaxFreeTickets
    {
        get { return LeagueTicketTimer.MaxTickets; }
    }

    public static int CurrentFreeTickets
    {
        get
        {
            return LeagueTicketTimer.Tickets;
        }
    }

    public static bool Finished
    {
        get
        {
            return Group != null && Group.Finished;
        }
    }

    public static string Id
    {
        // Reads Group directly, so it needs a group to be set; InLeague reports whether one is.
        get { return Group._id; }
    }

    public static int Tier
    {
        get
        {
            return PlayerGroup != null ? PlayerGroup.Tier : 0;
        }
    }

    public void RerollStages()
    {
        LoginServer.Execute("LeagueGroup/Reroll", ServerRequest.Default, OnServerUpdate);
    }

    public void Refresh()
    {
        LoginServer.Execute("LeagueGroup/Get", ServerRequest.Default, OnServerUpdate);
    }

    /// <summary>
    /// The server is sent the stage name, the game index and a fixed reward value. Army selection
    /// opens only from the response callback.
    /// </summary>
    public void Play(GeneratedLevel level, int gameIndex)
    {
        LoginServer.Execute("LeagueGroup/Select", new SelectLeagueStageRequest()
        {
            Name = level.Name,
            Reward = "Default",
            StageIndex = gameIndex
        },
        playerResponse =>
        {
            OpenArmySelection(level);
        });
    }

    void OpenArmySelection(GeneratedLevel level)
    {
        // Pop the league starter out of the stack..
        UIStack.Stack.Pop();

        // and pop the league tracker out of the stack too.
        UIStack.Stack.Pop();

        // The scene load runs in a coroutine so it can wait for the fade to finish.
        StartCoroutine(DoOpenArmySelection(level));
    }

    public void CollectLeagueRewards(Action<PlayerResponse> callback = null)
    {
        // Collection is refused locally, with an error log, until the current group is finished.
        // The callback may be null.
        if (!Finished)
        {
            Log.Error(nameof(League), "League group must be finished in order to collect.");
            return;
        }
        LoginServer.Execute("LeagueGroup/Collect", ServerRequest.Default, callback);
    }

    IEnumerator DoOpenArmySelection(GeneratedLevel generated)
    {
        // FadeOut
        yield return Singleton<FadeToBlack>.Instance.HideGame();

        // Load Level service
        SceneService.LoadArmySelection(generated);
    }

    /// <summary>
    /// A null response is ignored. The global state is replaced only when the response carries one.
    /// Events fire only when a league or player group is present, and LeagueJoined also needs a
    /// player group with a non-empty Id.
    /// </summary>
    void OnServerUpdate(PlayerResponse res)
    {
        if (res == null)
        {
            return;
        }

        if (res.GlobalLeagueState != null)
        {
            DbGlobalLeagueState = res.GlobalLeagueState;
        }

        if (res.PlayerLeagueGroup != null || res.LeagueGroup != null)
        {
            if (GroupUpdated != null)
            {
                GroupUpdated();
            }
            if (LeagueJoined != null && res.PlayerLeagueGroup != null && !string.IsNullOrEmpty(res.PlayerLeagueGroup.Id))
            {
                LeagueJoined();
            }
        }
    }

    public void UpdateLeagueGroup([JetBrains.Annotations.NotNull] DbLeagueGroup dbLeagueGroup)
    {
        // Captures the player's old Difficulty before Players is cleared, so PreviousDifficulty
        // holds the value from the last ranking.
        if (Me != null)
        {
            PreviousDifficulty = Me.Difficulty;
        }

        // Get league info
        PlayerGroup = Singleton<LoginServer>.Instance.Account.LeagueGroup;
        // The account's Index picks out the player among the group's players in server order,
        // before sorting. -1 leaves no entry flagged Me.
        int playerIndex = PlayerGroup != null ? PlayerGroup.Index : -1;

        Group = dbLeagueGroup;

        Players.Clear();

        var leaguePlayers = Group.Players;
        if (leaguePlayers == null || leaguePlayers.Length == 0)
        {
            // Returns with Players empty and Group already replaced.
            Log.WarnNullRef("league", "leaguePlayers", this);
            return;
        }

        List<int> gemRewards = CurrentTierRule.GemRewards;

        for (int i = 0; i < leaguePlayers.Length; i++)
        {
            DbLeaguePlayer dbLeaguePlayer = leaguePlayers[i];
            bool me = i == playerIndex;
            Players.Add(new LeaguePlayer(dbLeaguePlayer, me, 0));
        }

        // Highest Difficulty first. List.Sort is not stable, so tied players may swap order
        // between rebuilds.
        Players.Sort((a, b) => b.Difficulty - a.Difficulty);
        for (int i = 0; i < Players.Count; i++)
        {
            // Placements are zero-based, and rewards past the end of the tier's list repeat its
            // last entry. With rewards [100, 50, 20] and five players, placements 0 to 4 get 100,
            // 50, 20, 20, 20. An empty list leaves every reward at 0.
            Players[i].Placement = i;

            if (gemRewards.Count > 0)
            {
                int reward = i < gemRewards.Count
                    ? gemRewards[i]
                    : gemRewards[gemRewards.Count - 1];
                Players[i].GemReward = reward;
            }
        }
    }

    public class LeaguePlayer
    {
        public LeaguePlayer(DbLeaguePlayer dbLeaguePlayer, bool me, int gemReward)
        {
            Me = me;
            DbLeaguePlayer = dbLeaguePlayer;
            GemReward = gemReward;
        }

        public int GemReward { get; set; }

        public bool Me { get; private set; }

        public int Placement { get; set; }

        /// <summary>
        /// Difficulty and PlayerName read straight through this record.
        /// </summary>
        DbLeaguePlayer DbLeaguePlayer { get; set; }

        public int Difficulty
        {
            get
            {
                return DbLeaguePlayer.Difficulty;
            }
        }

        [Obsolete("Today points are gone, returning Difficulty.")]
        public int TodaysPoints
        {
            get
            {
                return Difficulty;
            }
        }

        [Obsolete("Weekly points are gone, returning array of nulls.")]
        public int[] WeeklyPoints
        {
            get
            {
                // Six entries, each set to the current Difficulty.
                var len = 6;
                var weeklyPoints = new int[len];
                for (int i = 0; i < len; ++i) {
                    weeklyPoints[i] = Difficulty;
                }
                return weeklyPoints;
            }
        }

        public string PlayerName
        {
            get
            {
                return DbLeaguePlayer.PlayerName;
            }
        }
    }

    /// <summary>
    /// Both values live on the ticket timer, and AdsWatched counts against the same cap as
    /// purchases.
    /// </summary>
    public static int AdsWatched { get { return LeagueTicketTimer.AdsWatched; } set { LeagueTicketTimer.AdsWatched = value; } }
    public static bool CanWatchAdForAttempt { get { return LeagueTicketTimer.PurchaseableByWatchingAd; } }
}
