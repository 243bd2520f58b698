/*
 * Runs the startup sequence as one coroutine. It loads the currency and guide scenes, starts Play
 * Games and Facebook, and waits for settings, client version, authentication and game progress. It
 * then fetches the server list, logs in with retries, loads rules, and finally either starts the
 * loading tutorial or loads the village. Each step is wrapped in a GameLoadTimer with a step
 * number, and the progress bar eases towards targets set through SetProgressBarTargetValue. When
 * loading is done it fades the panel out, releases its content and texture, and deactivates
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using JetBrains.Annotations;
using Brimedor;
using Polyglot;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main class for when the game is loading from clicked on by the user until borders opened.
/// </summary>
public class Loading : Singleton<Loading>
{
	[SerializeField, RequiredField] private SceneState scene;
	[SerializeField] private List<SceneState> preloadedScenes;
	[SerializeField] private SceneState sceneToLoad;
	[SerializeField] private SkippableVideo introCutscene;
	[SerializeField] private bool AlwaysShowCutscene;

	[SerializeField] private GameObject content;

	[SerializeField] private Image texture;
	[SerializeField] private Slider loadingProgressBar;
	[SerializeField] private Image loadingBarWhite;
	[SerializeField] private GameObject loadingBar;
	[SerializeField] private CanvasGroup panel;
	[SerializeField] private float fadeSpeed = 1.0f;
	[SerializeField] private Animator glow;
	[SerializeField] private LocalizedText loadingText;
	[SerializeField] private LocalizedText errorText;
	[SerializeField] private Text versionText;

	[SerializeField] private int targetFrameRate = 30;

	private bool isLoading;
	private bool isDownloadingBundleHistory;
	private float bundleCount;
	private const float CumulativeConnectionRetryDelay = 2;
	private bool waitingForLoadingFailedDismiss;
	private bool firstServerConnectionHasResponded;

	public SceneState Scene { get { return this.scene; } }

	public GameObject Content { get { return this.content; } set { this.content = value; } }

	/// <summary>
	/// True while there is no instance, the component is disabled, the loading flag is set or
	/// Instance.GameObject is active; any one of these is enough, so clearing the flag alone keeps
	/// it true until the object is deactivated at the end of Start.
	/// </summary>
	public static bool IsLoading
	{
		get { return !HasInstance() || !Instance.enabled || Instance.isLoading || Instance.GameObject.activeSelf; }
		set { Instance.isLoading = value; }
	}

	//Storage of loaded AssetBundles by their top-level name (plant, vegetable, woodpile, etc.)
	public static readonly Dictionary<string, AssetBundle> AssetBundles = new Dictionary<string, AssetBundle>();

	/// <summary>Unity event function.</summary>
	public void Awake()
	{
		Debug.Log("Start of game");
		Log.LogEverything = false;

		base.Awake();

		this.loadingProgressBar.value = 0f;
	}

	private float targetValue = 0;

	private void Update()
	{
		// Advances the bar by a fifth of the unscaled frame time, so it fills at 0.2 per second
		// whatever the time scale, and never passes targetValue.
		this.loadingProgressBar.value = Mathf.Min(this.loadingProgressBar.value + Time.unscaledDeltaTime / 5f, this.targetValue);
	}

	internal void SetProgressBarTargetValue(int step)
	{
		// Targets only grow, and step 14 maps to a full bar; step 7 gives 0.5, which the bar
		// reaches from 0 in 2.5 seconds.
		this.targetValue = Mathf.Max(this.targetValue, step / 14f);
	}

	/// <summary>Unity event function.</summary>
	[UsedImplicitly] public IEnumerator Start()
	{
		#region early timings

		using (new GameLoadTimer(0, "Load Currency scene."))
		{
			SceneService.LoadCurrency();
			yield return null;
		}

		using (new GameLoadTimer(1, "Load Guide scene."))
		{
			SceneService.LoadGuide(TrollsModel.LocationType.Village);
			yield return null;
		}

		using (new GameLoadTimer(2, "Connect to PlayGamesService."))
		{
			PlayGamesService.Instance.Init();
		}

		using (new GameLoadTimer(3, "Connect to Facebook."))
		{
			// Facebook initialisation runs as its own coroutine, so Start goes on without waiting
			// for the SDK callback.
			StartCoroutine(this.LoadSocial());
			yield return null;
		}

		using (new GameLoadTimer(4, "Loading initialization."))
		{
			yield return this.InitializeLoading();
			yield return null;
		}

		#endregion

		using (new GameLoadTimer(6, "Wait for PlayGamesService authentication."))
		{
			yield return WaitForPlayGamesAuthentication();
			yield return null;
		}

		using (new GameLoadTimer(7, "Load GameProgress."))
		{
			yield return LoadGameProgress();
			yield return null;
		}

		using (new GameLoadTimer(8, "Get Server List."))
		{
			yield return this.GetServerList();
			yield return null;
		}

		using (new GameLoadTimer(9, "Connect to GameServer."))
		{
			yield return this.LoginToGameServer();
			yield return null;
		}

		// When a required version is set and the client is invalid, the popup reopens after every
		// dismissal, and this endless loop keeps the coroutine from reaching any later step.
		if (LoginServer.RequiredVersion != null && !ClientVersion.IsValid)
		{
			this.ShowVersionPopup();
			while (true)
				yield return null;
		}

		using (new GameLoadTimer(10, "Load assets."))
		{
			yield return this.LoadAssets();
			yield return null;
		}

		using (new GameLoadTimer(11, "Load rules."))
		{
			Loading.LoadRules();
			yield return null;
		}

		using (new GameLoadTimer(12, "Do some editor only stuff."))
		{
		}
		// Exceptions from building the SDK or setting the player id are logged, and loading
		// carries on.
		try
		{
			Flaregames.IFlareSdk flareSdk = new Flaregames.FlareSdkBuilder().Build();
			if (flareSdk == null)
			{
				Log.ErrorNullRef("Flare", "flareSdk", null);
			}
			else
			{
				Debug.Log("Calling flareSdk.SetGameUserId(" + LoginSettings.PlayerId + ")...");
				flareSdk.SetGameUserId(LoginSettings.PlayerId);
				Debug.Log("Calling flareSdk.SetGameUserId(" + LoginSettings.PlayerId + ")... done.");
			}
		}
		catch (Exception e)
		{
			Log.Error("Flare", e.ToString(), null);
		}

		var currentTutorial = Tutorials.FindCurrentTutorial(TrollsModel.LocationType.Loading);

		// The debug setting that skips tutorials forces the normal path even when a loading
		// tutorial is pending.
		var showStartingTutorial = currentTutorial != null && !Singleton<DebugSettings>.Instance.SkipTutorials;

		if (showStartingTutorial)
		{
			if (this.introCutscene != null)
			{
				yield return this.introCutscene.RunPlay();
			}

			#region early timings
			using (new GameLoadTimer(12, "Load loading tutorial."))
			{
				GameProgress.Instance.AddLocationViewed(TrollsModel.LocationType.Loading);

				if (currentTutorial.Action.Id == ActionId.WaypointDestination)
				{
					yield return FadeToBlack.Instance.HideGame();
				}

				Tutorials.Instance.PlayTutorial(currentTutorial);

				// This branch does not load the village; it raises the progress target to half and
				// clears the loading flag for the tutorial.
				this.SetProgressBarTargetValue(7);

				IsLoading = false;

			}
			#endregion
		}
		else
		{
			if (this.AlwaysShowCutscene && this.introCutscene != null)
			{
				yield return this.introCutscene.RunPlay();
			}
			#region early timings
			using (new GameLoadTimer(13, "Load Village scene."))
			{
				SceneService.LoadVillage();
			}
			#endregion
		}

		this.loadingProgressBar.value = 1;

		this.glow.SetTrigger("Glow");

		// Waits 0.2 seconds of scaled time after the glow trigger before the bar is hidden.
		float startTime = Time.time;
		//wait for delay then close loadingbar and open borders;
		while (startTime + 0.2f > Time.time)
		{
			yield return null;
		}

		this.loadingBar.SetActive(false);
		IsLoading = false;
		float alpha = 1;

		// Alpha drops by fadeSpeed per second of scaled time, so with the default of 1 the fade
		// takes about a second; the assignment after the loop pins it at exactly zero.
		while (alpha > 0)
		{
			yield return null;
			alpha = Mathf.Clamp01(alpha - fadeSpeed * Time.deltaTime);
			panel.alpha = alpha;
		}
		panel.alpha = 0;
	
		#region early timings

		using (new GameLoadTimer(14, "Unload."))
		{
			PoolService.Destroy(Content);
			Resources.UnloadAsset(texture.mainTexture);
		}
		this.gameObject.SetActive(false);
		Log.LogEverything = false;
		#endregion
	}

	private static IEnumerator WaitForPlayGamesAuthentication()
	{
		// With Play Games disabled in the debug settings, no authentication response is awaited.
		if (Singleton<DebugSettings>.Instance.PlayGamesDisabled)
		{
			yield break;
		}

		while (!PlayGamesService.AuthenticationResponseReceived)
		{
			yield return null;
		}
	}

	private IEnumerator LoadGameProgress()
	{
		while (!GameProgress.HasInstance())
		{
			yield return null;
		}
	}

	private IEnumerator InitializeLoading()
	{
		if (this.content != null)
		{
			this.content.SetActive(true);
		}
		this.StartCoroutine(this.CycleLoadingText());

		IsLoading = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Application.targetFrameRate = this.targetFrameRate;

		// Polls frame by frame for local settings and a non-empty client version string before
		// showing the version text.
		while (!LocalSettings.HasInstance())
		{
			yield return null;
		}
		while (string.IsNullOrEmpty(ClientVersion.CurrentString))
		{
			yield return null;
		}
		this.versionText.text = ClientVersion.CurrentString;
	}

	private IEnumerator GetServerList()
	{
		ServerListRequest request = new ServerListRequest();
		yield return RestTools.Post<List<string>>(RestTools.BaseUrl, "Server/List", request, (s, list) =>
		{
			RestTools.ServerList = list;
		});
	}

	private IEnumerator LoginToGameServer()
	{
		// After each failed login, retries grows and the delay doubles up to 8 seconds, so the
		// waits run 2, 4, 8, 8, 8. Once retries reaches 5, a popup blocks until it is dismissed,
		// the counters reset, and the next attempt follows after 1 second.
		float retryDelay = 1;
		int retries = 0;
		this.StartCoroutine(this.SlowLoginWarning());
		yield return LoginServer.Instance.LoginPlayer();
		// Set once the first attempt returns, whatever its outcome, so SlowLoginWarning stays
		// silent after any response.
		this.firstServerConnectionHasResponded = true;

		while (!LoginServer.LoggedIn)
		{
			if (LoginServer.RequiredVersion != null && !ClientVersion.IsValid)
			{
			this.ShowVersionPopup();
			while (true)
				yield return null;
			}

			if (retries >= 5)
			{
				this.waitingForLoadingFailedDismiss = true;
				PopupService.Instance.ShowSystemPopup("LOADING_LOGIN_FAILED_TITLE", "LOADING_LOGIN_FAILED_DESC", this.LoadingFailedCallback, "LOADING_LOGIN_FAILED_RETRY_ACTION");
				while (this.waitingForLoadingFailedDismiss) yield return null;
				retries = 0;
				retryDelay = 1;
			}
			else
			{
				retries++;
				retryDelay = Mathf.Min(8, retryDelay * 2);
				// The first retry shows no counter; from the second on, the error text reads
				// attempt n of 5.
				if (retries > 1)
				{
					this.errorText.UpdateLayout("LOADING_LOGIN_FAILED_ATTEMPT_X", retries, 5);
				}

			}
			yield return this.WaitForSeconds(retryDelay);
			yield return LoginServer.Instance.LoginPlayer();
		}
	}

	private IEnumerator CycleLoadingText()
	{
		const int textCount = 31;

		while(!LoginServer.LoggedIn)
		{
			// Integer Random.Range excludes its maximum and the format pads to two digits, giving
			// keys SERVER_CONNECTING_00 to SERVER_CONNECTING_30; the key changes every 5 seconds
			// until login.
			this.loadingText.Key = string.Format("SERVER_CONNECTING_{0:00}", UnityEngine.Random.Range(0, textCount));
			yield return this.WaitForSeconds(5);
		}
	}

	private IEnumerator SlowLoginWarning()
	{
		// If the first login attempt has not returned within 4 seconds, the error text shows
		// attempt 1 of 5 as an early warning.
		yield return this.WaitForSeconds(4);
		if (!this.firstServerConnectionHasResponded && !LoginServer.LoggedIn)
		{
			this.errorText.UpdateLayout("LOADING_LOGIN_FAILED_ATTEMPT_X", 1, 5);
		}
	}

	private void LoadingFailedCallback(string arg0)
	{
		// Releases the wait loop in LoginToGameServer so the retry cycle starts again.
		this.waitingForLoadingFailedDismiss = false;
	}

	private static void LoadRules()
	{
		Rules.LoadAllRules();
	}

	private IEnumerator LoadAssets()
	{
		yield break;
	}

	private IEnumerator LoadSocial()
	{

		FB.Init(this.OnInitComplete);
		yield return null;
	}

	private void OnInitComplete()
	{
		FB.ActivateApp();

		// The social analytics event is logged only for a user already logged in to Facebook.
		if (FB.IsLoggedIn)
		{
			LogEvent(SocialNetwork.Facebook);
		}
	}

	private static void LogEvent(SocialNetwork platform)
	{
		AnalyticsService.LogEvent("Social", "AnalyticsId", (int)platform);
	}

	private void ShowVersionPopup()
	{
		PopupService.Instance.ShowSystemPopup(
			"VERSION_DIALOG_TITLE",
			"VERSION_DIALOG_DESC",
			s => this.OnVersionPopupDismissed(),
			"VERSION_DIALOG_BUTTON");
	}

	/// <summary>
	/// Reopens the popup right after opening the store page, so the dialog can never be closed.
	/// </summary>
	private void OnVersionPopupDismissed()
	{
		OpenAppStoreUrl();
		this.ShowVersionPopup();
	}

	private static void OpenAppStoreUrl()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimedorgames.trolls2");
	}

	private IEnumerator DownloadAllAssetBundles(int step)
	{
		for (int i = 0; i < LoginServer.RequiredAssetBundles.Length; i++)
		{
			var assetBundle = LoginServer.RequiredAssetBundles[i];
			var remotePath = LoginServer.DevicePlatform + "/" + assetBundle;
			string url = AzureWebServiceClient.GetAzureResourceFolderUrl() + remotePath;
			WWW www = WWW.LoadFromCacheOrDownload(url, 0);
			yield return www;

			if (string.IsNullOrEmpty(www.error))
			{
				var key = assetBundle.Substring(0, assetBundle.IndexOf("_", StringComparison.OrdinalIgnoreCase));
				www.assetBundle.name = assetBundle;
				AssetBundles.Add(key, www.assetBundle);
			}
			else
			{
				Log.Error("AssetBundle", "Failed to download '" + assetBundle + "': " + www.error, this);
			}
		}
	}

	public void SetErrorMessage(string message)
	{
		this.errorText.ClearParameters();
		this.errorText.Key = null;
	}
}
