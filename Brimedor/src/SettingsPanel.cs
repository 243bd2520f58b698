/*
 * Builds the settings list from scratch on every UpdateLayout. Base-panel helpers add titles,
 * sliders, toggles, buttons and labels, each wired to a callback that writes straight to a service
 * or LocalSettings. Start waits for game progress to load and then subscribes to localization, so
 * OnLocalize can rebuild the list in a new language. Game-services login and logout also rebuild
 * it so the button matches the sign-in state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Brimedor;
using Brimedor.Village.UI;
using Polyglot;
using TrollsModel.Push;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using JetBrains.Annotations;

public class SettingsPanel : UGUIComponentPanel<SettingsPanel>, ILocalize {
    #region Serializable Private

    [SerializeField]
    LocalizedText title;

    [SerializeField]
    GameObject userIdPrefab;

    #endregion Serializable

    #region Private members

    Dropdown languageDropdown;

	#endregion Private members

	[UsedImplicitly]
    public IEnumerator Start() {

        // Until progress loads the panel is not subscribed, so language changes before then do not
        // rebuild it.
        while (!GameProgress.IsLoaded) {
            yield return null;
        }

		Localization.Instance.AddOnLocalizeEvent(this);
    }

    public void UpdateLayout()
    {
        title.Key = "SETTINGS_TITLE";

        // Clearing first keeps repeated rebuilds from stacking duplicate rows.
        DestroyItems();
        List<string> langs = Localization.Instance.LocalizedLanguageNames;

        // The language dropdown appears only when there is more than one language to choose.
        if (langs.Count > 1)
        {
            languageDropdown = AddLanguageSelect("MENU_LABEL_LANGUAGE", langs, OnLanguageChanged, Localization.Get("MENU_LANGUAGE_THIS"));
            AddSeparator();
        }

        // Audio
        AddTitle("SETTINGS_AUDIO_TITLE");
        // Each slider starts at the current volume and writes changes straight back to its
        // service.
        AddSlider("SETTINGS_AUDIO_SOUND", OnSoundVolumeChanged, Sound.Instance.SfxVolume);
        AddSlider("SETTINGS_AUDIO_MUSIC", OnMusicVolumeChanged, Music.Instance.Volume);
        AddSlider("SETTINGS_AUDIO_UI", OnUIVolumeChanged, Sound.Instance.UIVolume);
        AddSeparator();

        // Visual
        AddTitle("SETTINGS_VISUAL_TITLE");
        // The vibration toggle is offered only on devices that can vibrate.
        if (VibrationService.Instance.IsVibratePossible) {
            AddToggle("SETTINGS_VIBRATION", OnVibrationToggled, VibrationService.Instance.IsVibrateEnabled);
            AddSeparator();
		}
		
		AddToggle("SETTINGS_HEALTH_BARS", (bool v) => {
			LocalSettings.Instance.Healthbars = v;
		}, LocalSettings.Instance.Healthbars);
		
		AddToggle("SETTINGS_DAMAGE_NUMBERS", (bool v) => {
			LocalSettings.Instance.DamageNumbers = v;
		}, LocalSettings.Instance.DamageNumbers);
		
		AddToggle("SETTINGS_MOJO_NUMBERS", (bool v) => {
			LocalSettings.Instance.MojoNumbers = v;
		}, LocalSettings.Instance.MojoNumbers);
		
		AddSeparator();

        // Push Notifications
        AddTitle("SETTINGS_PUSH_TITLE");
        // Each push toggle passes its own PushType to Callback, which stores the flag in
        // LocalSettings.
        AddToggle("SETTINGS_PUSH_HARVESTSUPPLY", c=>Callback(PushType.HarvestSupply, c), LocalSettings.Instance.IsPushEnabled(PushType.HarvestSupply));
        AddToggle("SETTINGS_PUSH_HARVESTGOLD",   c=>Callback(PushType.HarvestGold, c), LocalSettings.Instance.IsPushEnabled(PushType.HarvestGold));
        AddToggle("SETTINGS_PUSH_HARVESTGEMS",   c=>Callback(PushType.HarvestGems, c), LocalSettings.Instance.IsPushEnabled(PushType.HarvestGems));
        AddToggle("SETTINGS_PUSH_EVENTS",        c=>Callback(PushType.ServerTimer, c), LocalSettings.Instance.IsPushEnabled(PushType.ServerTimer));
        AddSeparator();


        // Google play login
        if (UnityEngine.Social.localUser.authenticated) {
            AddButton("SETTINGS_GOOGLE_PLAY_GAMES", "SETTINGS_GOOGLE_PLAY_GAMES_LOGOUT", LogoutFromGameCenter);   
        }
        else {
            AddButton("SETTINGS_GOOGLE_PLAY_GAMES", "SETTINGS_GOOGLE_PLAY_GAMES_LOGIN", LoginToGameCenter);
        }
        AddSeparator();

        // Info
        AddCopyLabel("SETTINGS_USERID", LoginSettings.PlayerId, ()=>CopyToClipboard(LoginSettings.PlayerId));
        AddLabel("SETTINGS_VERSION", ClientVersion.CurrentVerbose);
		
        AddButton("FEEDBACK", "SEND FEEDBACK", OnFeedback);
    }

    private void LoginToGameCenter() {
        // UpdateLayout is passed as the completion callback so the button switches to logout once
        // sign-in finishes; logout instead rebuilds at once.
        PlayGamesService.Instance.Login(UpdateLayout);
    }

    private void LogoutFromGameCenter() {
        PlayGamesService.Instance.Logout();
        UpdateLayout();
    }

    private void OnFeedback() {
        string email = "feedback@game-studio.example";
        string subject = "Trolls vs Vikings 2 Feedback";
        string header = "Version: " + Application.version 
            + "\nAccountID: " + ProfileDataSource.AccountId + ""
            + "\nDevice: " + SystemInfo.deviceModel 
            + "\nOperating System: " + SystemInfo.operatingSystem
            + "\n\n Please add your feedback below: \n\n";

        // EscapeURL turns spaces into '+', which are replaced with %20 so the mail client shows
        // spaces in the subject and body.
        string mailto = "mailto:" + email + "?subject=" + WWW.EscapeURL(subject).Replace("+", "%20") + "&body=" + WWW.EscapeURL(header)
            .Replace("+", "%20");

        Application.OpenURL(mailto);
    }

	#region Debug functionality

	/// <summary>
	/// Conditional("DEBUG") removes calls to this method from builds without the DEBUG symbol.
	/// </summary>
	[Conditional("DEBUG")]
    void AddAssetBundleList() {
        if (LoginServer.RequiredAssetBundles == null) {
            return;
        }

        AddSeparator();

        AddTitle("SETTINGS_ASSETBUNDLES");

        foreach (string assetBundle in LoginServer.RequiredAssetBundles) {
            // Each bundle name is split on '_': the first part becomes the label and the second
            // the value. A name with no '_' throws IndexOutOfRangeException.
            string[] assetData = assetBundle.Split('_');

            AddLabel(assetData[0], assetData[1]);
        }
    }

	#endregion

	void Callback(PushType type, bool arg0)
	{
		LocalSettings.Instance.SetPushEnabled(type, arg0);
	}

	/// <summary>
	/// Creates a row from userIdPrefab, with labelKey as the label and textKey as the button text.
	/// The button is wired first to the copy action and then to the animator's "Copied" trigger,
	/// and the listeners run in that order.
	/// </summary>
	Button AddCopyLabel(string labelKey, string textKey, UnityAction copy) {
        Transform copyItem = CreateItem(userIdPrefab).transform;

        Button background = copyItem.FindComponent<Button>("Background");
        background.onClick.AddListener(copy);

        UpdateLabelText(copyItem, labelKey);

        Transform textBtn   = background.transform;
		Text text = textBtn.FindComponent<Text>("Text");
        text.text = textKey;

		Animator animator = copyItem.FindComponent<Animator>("Background");
		background.onClick.AddListener(() => animator.SetTrigger("Copied"));

		return background;
    }

    void CopyToClipboard(string copy) {
		GUIUtility.systemCopyBuffer = copy;
	}

    void OnSocialConnect() {
    }

    void OnLanguageChanged(int value) {
        if (languageDropdown != null) {
			// Unsubscribing around SelectLanguage keeps any localize event it raises from
			// rebuilding this panel, and destroying its dropdown, during the dropdown's own
			// callback.
			Localization.Instance.RemoveOnLocalizeEvent(this);
			Localization.Instance.SelectLanguage(value);
            LocalSettings.Instance.Language = value;
			Localization.Instance.AddOnLocalizeEvent(this);
		}
    }

    void OnVibrationToggled(bool value) {
        VibrationService.Instance.IsVibrateEnabled = value;
    }

    void OnSoundVolumeChanged(float value) {
        Sound.Instance.SfxVolume = value;
    }

    void OnUIVolumeChanged(float value) {
        Sound.Instance.UIVolume = value;
    }

    void OnMusicVolumeChanged(float value) {
        Music.Instance.Volume = value;
    }

	#region Event calls

	/// <summary>
	/// Rebuilds every row so all texts are re-read in the current language.
	/// </summary>
	public void OnLocalize() {
        UpdateLayout();
	}


	#endregion
}
