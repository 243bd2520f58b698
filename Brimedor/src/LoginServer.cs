using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor;
using Brimedor.Db;
using Brimedor.Village.UI;
using TrollsModel.Ads;
using UnityEngine;
using UnityEngine.Events;

public class LoginServer : ServiceSingleton<LoginServer>
{
    const string DefaultPlayerName = "Player";

    public static event Action AccountUpdated;
    public static event Action StageRewardUpdated;
    public static event Action AccountFound;
    public static event Action WarchiefUpdated;
    public static event Action PlayerLoggedIn;
    public static event Action PotionSuccessfullyConsumed;
    public static event Action PlayerNameChanged;
    public static event Action<Dictionary<AdNetwork, int>> AdConfigReceived;

    public static bool HasDefaultPlayerName { get { return PlayerName.Equals(DefaultPlayerName); } }
    public static bool LoggedIn { get; private set; }
    public static Version RequiredVersion { get; private set; }

    public DbPlayer Account { get; private set; }

    public List<DbPlayer> MultipleAccounts { get; private set; }
    private DbPlayer selectedAccount;
    public DbPlayer SelectedAccount { get { return selectedAccount; } set { selectedAccount = value; } }

    public bool MultipleAccountsDetected { get { return MultipleAccounts != null && MultipleAccounts.Count >= 2; } }
    public DbDailyGems DailyGems { get { return Account != null ? Account.DailyGems : null; } }

    public static DbCurrentStage CurrentStage { get; private set; }

    public static DbStageReward StageReward { get; private set; }

    public static string AssetBundlesForClientVersion { get; private set; }
    public static string[] RequiredAssetBundles { get; private set; }

    public static List<DbGuests> GuestPlayers { get; private set; }

    protected override void InitializeService()
    {
        CurrentStage = new DbCurrentStage();

        StageReward = new DbStageReward();
    }

    private PlayerLoginRequest CreatePlayerLoginRequest()
    {
        PlayerLoginRequest request = new PlayerLoginRequest
        {
            ClientVersion = ClientVersion.CurrentString,
            FacebookId = SocialUtil.FacebookId,
            GameCenterId = SocialUtil.GameCenterId,
            PlayGamesId = SocialUtil.PlayGamesId,
            DevicePlatform = LoginServer.DevicePlatform,
            DeviceManufacturer = DeviceManufacturer,
            DeviceModel = DeviceModel,
            DeviceGeneration = DeviceGeneration
        };

        return request;
    }

    public IEnumerator LoginPlayer()
    {
        Account = null;

        MultipleAccounts = null;

        LoggedIn = false;

        AccountResponse accountResponse = null;
        string error = string.Empty;

        yield return RestTools.Post<AccountResponse>(RestTools.BaseUrl, "LoginPlayer", CreatePlayerLoginRequest(), (s, response) =>
        {
            error = s;
            accountResponse = response;
        });

        if (!String.IsNullOrEmpty(error) || accountResponse == null)
        {
            yield break;
        }

        Clock.UtcNow = accountResponse.Time;

        AssetBundlesForClientVersion = accountResponse.AssetBundlesForClientVersion;
        RequiredAssetBundles = accountResponse.AssetBundles ?? new string[0];

        RequiredVersion = new Version(accountResponse.RequiredClientVersion);

        if (!ClientVersion.IsValid)
        {
            AnalyticsService.LogEvent("ClientUpdateForced");
            yield break;
        }

        if (accountResponse.Accounts == null || accountResponse.Accounts.Count == 0)
        {
            Log.Error("Login", "Login to server at " + RestTools.BaseUrl + " on platform '" + DevicePlatform + "' did not return any accounts.", this);
            yield break;
        }

        if (AccountFound != null)
        {
            AccountFound();
        }

        Version currentVersion = ClientVersion.Current;
        AnalyticsService.LogEvent(
            "LoggedIn",
            "MajorVersion", currentVersion.Major,
            "MinorVersion", currentVersion.Minor,
            "BuildVersion", currentVersion.Build,
            "RuleVersion", 9);

        if (accountResponse.Accounts.Count > 1)
        {
            //Let the player choose their account.
            if (selectedAccount == null)
            {
                MultipleAccounts = accountResponse.Accounts;
                SelectAccountFromList();
                while (Account == null)
                {
                    yield return null;
                }
            }
            else
            {
                SelectAccount(selectedAccount);
            }
        }
        else
        {
            MultipleAccounts = null;
            SelectAccount(accountResponse.Accounts[0]);
        }
    }

    private void SelectAccountFromList()
    {
        SceneService.LoadAccountSelection(MultipleAccounts);
    }

    public static string DevicePlatform
    {
        get
        {
            return "Android";
        }
    }

    public static string StorePlatform
    {
        get
        {
            return "Google";
        }
    }

    private string DeviceManufacturer
    {
        get
        {
            #if UNITY_EDITOR
            return "Unity";
            #elif UNITY_IPHONE
            return "Apple";
            #else
            return Singleton<AndroidModelInfo>.Instance.Manufacturer;
            #endif
        }
    }

    private string DeviceModel
    {
        get
        {
            #if UNITY_EDITOR
            return "Editor";
            #elif UNITY_IPHONE
            return UnityEngine.iOS.Device.generation.ToString();
            #else
            return Singleton<AndroidModelInfo>.Instance.Model;
            #endif
        }
    }

    private string DeviceGeneration
    {
        #if UNITY_IPHONE
        get { return UnityEngine.iOS.Device.generation.ToString(); }
        #else
        get { return null; }
        #endif
    }

    public void SelectAccount(DbPlayer player)
    {
        StartCoroutine(DoSelectAccount(player));
    }

    private IEnumerator DoSelectAccount(DbPlayer player)
    {
        LoggedIn = true;

        Account = player;

        LoginSettings.PlayerId = player._id;

        while (!Rules.IsLoaded)
        {
            yield return null;
        }

        MultipleAccounts = null;


        Singleton<League>.Instance.Refresh();

        Unlocks.UpdateFromDb(Account.Unlocks);
        Upgrades.UpdateFromDb(Account.Upgrades);
        Chests.UpdateFromDb(Account.LootQueue);
        Currencies.UpdateCurrencies(Account.Currencies);
        ConsumableItems.UpdateFromDb(Account.ConsumableItems);

        AnalyticsService.UpdateUser(player._id, 0, null);

        Mailbox.UpdateFromDb(player.Mailbox);

        UnityCrashService.SetUser(player._id);

        // Atm a possibility that warchief is null - unable to recover
        if (Account.Warchief != null)
        {
            Warchief.UpdateFromServer(Account.Warchief);
        }
        else
        {
            Log.Error("GameServer", "Warchief data missing.");
        }

        try
        {
            Singleton<GameProgress>.Instance.Load(Account.SaveGame);
        }
        catch (System.Exception ex)
        {
            Log.Error("GameServer", "Unable to load save game from account: " + ex, this);
        }

        Achievements.UpdateFromServer(Account.Achievements, true);

        if (PlayerLoggedIn != null)
        {
            PlayerLoggedIn();
        }
    }

    public static string AccountName
    {
        get
        {
            if (!HasInstance()) return DefaultPlayerName;
            LoginServer server = Instance;
            return server.Account != null ? server.Account.AccountName : DefaultPlayerName;
        }
    }

    public static string PlayerName
    {
        get
        {
            if (!HasInstance()) return DefaultPlayerName;
            LoginServer server = Instance;
            return server.Account != null ? server.Account.PlayerName : DefaultPlayerName;
        }
    }

    public void LinkSocialNetwork(string socialNetwork, string socialNetworkId, string socialNetworkName)
    {
        LinkSocialNetworkRequest req = new LinkSocialNetworkRequest
        {
            SocialNetwork = socialNetwork,
            SocialNetworkId = socialNetworkId,
            SocialNetworkName = socialNetworkName
        };

        ServerRequestQueue.Add<AccountResponse>(
            "ConnectSocialNetwork",
            req,
            OnSocialNetworkLinked);
    }

    public void UnlinkSocialNetwork(SocialNetwork socialNetwork, string socialNetworkId)
    {
        UnlinkSocialNetworkRequest req = new UnlinkSocialNetworkRequest
        {
            SocialNetwork = socialNetwork.ToString(),
            SocialNetworkId = socialNetworkId
        };

        ServerRequestQueue.Add<ServerResponse>(
            "DisconnectSocialNetwork",
            req,
            OnSocialNetworkUnlinked);
    }

    private void OnSocialNetworkLinked(string err, AccountResponse res)
    {
        if (!string.IsNullOrEmpty(err))
            return;

        if (LoggedIn)
            if (res.Accounts.Count >= 2)
                MultipleAccounts = res.Accounts;
    }

    private void OnSocialNetworkUnlinked(string err, ServerResponse res)
    {
        if (err != null)
        {
            return;
        }
    }

    public void UpdateEventCalendar()
    {
        Execute("EventCalendar/GetUpdate");
    }

    private IEnumerator WaitForSetGuestPlayer(string playerName, UnityAction<string> callback)
    {
        var req = new SetGuestRequest();
        req.GuestName = playerName;

        yield return RestTools.Post<DbPlayer>(RestTools.BaseUrl, "SetGuestPlayer", req, (s, response) =>
        {
            var newGuestPlayerId = response != null ? response._id : string.Empty;
            if (callback != null)
                callback(newGuestPlayerId);
        });
    }

    private IEnumerator WaitForLoadGuestPlayer(string guestId, UnityAction<string> callback)
    {
        var req = new LoadGuestRequest();
        req.GuestId = guestId;

        yield return RestTools.Post<DbPlayer>(RestTools.BaseUrl, "LoadGuestPlayer", req, (s, response) =>
        {
            var newGuestPlayerId = response != null ? response._id : string.Empty;
            if (callback != null)
                callback(newGuestPlayerId);
        });
    }

    public void LoadGuestPlayer(string guestId, UnityAction<string> callback)
    {
        if (!string.IsNullOrEmpty(guestId))
        {
            StartCoroutine(WaitForLoadGuestPlayer(guestId, callback));
        }
    }

    public void SetGuestPlayer(string playerName, UnityAction<string> callback)
    {
        if (!string.IsNullOrEmpty(playerName))
        {
            StartCoroutine(WaitForSetGuestPlayer(playerName, callback));
        }
    }

    public int AccountRenameCost
    {
        get
        {
            if (Account == null)
            {
                Log.ErrorNullRef("GameServer", "Account", this);
                return 0;
            }
            var settingsRule = Rules.Settings;
            if (settingsRule == null)
            {
                Log.ErrorNullRef("GameServer", "Rules.Settings", this);
                return 0;
            }
            var accountRenameGemCosts = settingsRule.AccountRenameGemCosts;
            if (accountRenameGemCosts == null || accountRenameGemCosts.Length <= 0)
            {
                Log.ErrorNullRef("GameServer", "Rules.Settings.AccountRenameGemCosts", this);
                return 0;
            }

            var nameChangeIndex = Mathf.Clamp(AccountRenameCount, 0, accountRenameGemCosts.Length - 1);
            return accountRenameGemCosts[nameChangeIndex];
        }
    }

    public static int AccountRenameCount
    {
        get
        {
            return Instance.Account != null ? Instance.Account.AccountRenameCount : 0;
        }
    }

    public void RenameAccount(string accountName)
    {
        var req = new SetAccountNameRequest
        {
            AccountName = accountName,
            GemCost = AccountRenameCost,
            Gems = Currencies.Get(TrollsModel.Rules.Currency.Gems)
        };

        Execute("RenameAccount", req, res => AccountNameCallback(accountName));
    }

    private void AccountNameCallback(string playerResponse)
    {
        if (!string.IsNullOrEmpty(playerResponse))
        {
            Account.PlayerName = playerResponse;
            Account.AccountName = playerResponse;
            EvokeOnPlayerNameChanged();
        }
    }

    public void UploadSaveGame(string base64EncodedSaveGame)
    {
        var req = new UploadSaveGameRequest { SaveGame = base64EncodedSaveGame };
        Execute("SetSaveGame", req);
    }

    public static void Execute(string path)
    {
        ServerRequestQueue.Add<PlayerResponse>(path, ServerRequest.Default, (err, response) => OnPlayerUpdateReceived(err, response));
    }

    public static void Execute(string path, ServerRequest req, Action<PlayerResponse> callback = null)
    {
        ServerRequestQueue.Add<PlayerResponse>(path, req, (err, response) => OnPlayerUpdateReceived(err, response, callback));
    }

    private static void OnPlayerUpdateReceived(string err, PlayerResponse response, Action<PlayerResponse> callback = null)
    {
        if (!string.IsNullOrEmpty(err) || response == null)
        {
            return;
        }

        ProcessPlayerResponse(response, callback);
    }

    private static void ProcessPlayerResponse(PlayerResponse response, Action<PlayerResponse> callback)
    {
        if (response.ConsumableItems != null)
        {
            Instance.Account.ConsumableItems = response.ConsumableItems;
            ConsumableItems.UpdateFromDb(response.ConsumableItems);
        }

        if (response.Upgrades != null && response.Upgrades.Count > 0)
        {
            Upgrades.UpdateFromDb(response.Upgrades, response.Event);
        }

        if (response.Currencies != null && response.Currencies.Count > 0)
        {
            Currencies.UpdateCurrencies(response.Currencies);
        }

        if (response.LootQueue != null)
        {
            Chests.UpdateFromDb(response.LootQueue);
        }

        if (response.Mailbox != null && response.Mailbox.Count > 0)
        {
            Instance.Account.Mailbox = response.Mailbox;
            Mailbox.UpdateFromDb(response.Mailbox);
        }

        if (response.DailyGems != null)
        {
            Instance.Account.DailyGems = response.DailyGems;
        }

        if (response.Achievements != null && response.Achievements.Count > 0)
        {
            Achievements.UpdateFromServer(response.Achievements, false);
        }

        if (response.Message != PlayerResponseCode.None)
        {
            ProcessServerMessage(response);
        }

        if (response.CurrentStage != null)
        {
            CurrentStage = response.CurrentStage;
        }

        if (response.XPReward != null)
        {
            OnXpUpdated(response.XPReward);
        }

        if (response.Warchief != null)
        {
            Warchief.UpdateFromServer(response.Warchief);
        }

        if (response.StageReward != null)
        {
            StageReward = response.StageReward;
            if (StageReward.XPReward != null)
            {
                OnXpUpdated(StageReward.XPReward);
            }

            if (StageRewardUpdated != null)
            {
                StageRewardUpdated();
            }
        }

        if (response.PlayerLeagueGroup != null)
        {
            Instance.Account.LeagueGroup = response.PlayerLeagueGroup;
        }

        if (response.LeagueGroup != null)
        {
            response.LeagueGroup.FinishAt = response.LeagueGroup.FinishAt.ToUniversalTime();
            Singleton<League>.Instance.UpdateLeagueGroup(response.LeagueGroup);
        }

        if (response.ServerTimers != null)
        {
            ServerTimers.UpdateCalendar(response.ServerTimers);
        }

        if (response.GlobalLeagueState != null)
        {
            League.DbGlobalLeagueState = response.GlobalLeagueState;
        }

        if (callback != null)
        {
            callback(response);
        }

        if (AccountUpdated != null)
        {
            AccountUpdated();
        }
    }

    private static void OnXpUpdated(DbXPReward reward)
    {
        if (reward == null)
        {
            Log.ErrorNullRef("GameServer", "reward", null);
            return;
        }

        ProfileDataSource.UnitExperienceIncrease = Mathf.CeilToInt(Rules.Settings.UnitXPRatio * Warchief.LastExperienceIncrease);

        if (WarchiefUpdated != null)
        {
            WarchiefUpdated();
        }
    }

    private static void ProcessServerMessage(PlayerResponse response)
    {
        if (response == null)
        {
            Log.WarnNullRef("GameServer", "response", null);
            return;
        }

        switch (response.Message)
        {
            case PlayerResponseCode.GoldStorageFull:
                Singleton<PopupService>.Instance.ShowBannerPopup("MAX_RESOURCE_GOLD");
                break;
            case PlayerResponseCode.SupplyStorageFull:
                Singleton<PopupService>.Instance.ShowBannerPopup("MAX_RESOURCE_SUPPLY");
                break;
        }
    }

    public static bool HasPlayerName
    {
        get
        {
            string playerName = PlayerName;
            return !string.IsNullOrEmpty(playerName) && !playerName.Equals("Unknown", StringComparison.InvariantCultureIgnoreCase) && !playerName.Equals(DefaultPlayerName, StringComparison.InvariantCultureIgnoreCase);
        }
    }

    public static void EvokeOnPotionSuccessfullyConsumed()
    {
        if (PotionSuccessfullyConsumed != null)
        {
            PotionSuccessfullyConsumed();
        }
    }

    public static void EvokeOnPlayerNameChanged()
    {
        if (PlayerNameChanged != null)
        {
            PlayerNameChanged();
        }
    }
}
