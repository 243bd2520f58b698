/*
 * Singleton for the village overlay. It listens for changes on the state machines of the
 * main-village, village-off and settings-off states, and on each change shows the button panel
 * only while the Barracks upgrade is above level 0. The world map and achievements buttons finish
 * their tutorial step before loading their scene. OpenVillageButton lets the tutorial highlight
 * either button by name. The world map loads between a fade to black and a fade back in.
 */
using System;
using System.Collections;
using Brimedor;
using Brimedor.Tutorial;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

public class VillageOverlay : Singleton<VillageOverlay> {
    [SerializeField]
    private GameObject content;

    [SerializeField]
    private Brimedor.StateMachine.FSMState mainVillage;

    [SerializeField]
    private Brimedor.StateMachine.FSMState villageOff;

    [SerializeField]
    private Brimedor.StateMachine.FSMState settingsOff;

    [SerializeField]
    private Brimedor.StateMachine.FSMState currencyOff;

    [SerializeField]
    private Brimedor.ButtonContent achievementButton;

    [SerializeField]
    private Brimedor.ButtonContent settingsButton;

    [SerializeField]
    private Brimedor.ButtonContent worldMapButton;

    [SerializeField]
    private GameObject buttonPanel;

    [SerializeField]
    private TutorialButtonElement warchiefTutorial;

    [SerializeField]
    private Camera villageCamera;

    public GameObject Content {
        get { return content; }
        set { content = value; }
    }

    public Brimedor.StateMachine.FSMState MainVillage {
        get { return mainVillage; }
        set { mainVillage = value; }
    }

    public Brimedor.StateMachine.FSMState VillageOff {
        get { return villageOff; }
    }

    public Brimedor.StateMachine.FSMState SettingsOff {
        get { return settingsOff; }
        set { settingsOff = value; }
    }

    public Brimedor.StateMachine.FSMState CurrencyOff {
        get { return currencyOff; }
        set { currencyOff = value; }
    }

    public Brimedor.ButtonContent AchievementButton {
        get { return achievementButton; }
        set { achievementButton = value; }
    }

    public Brimedor.ButtonContent SettingsButton {
        get { return settingsButton; }
        set { settingsButton = value; }
    }

    public Brimedor.ButtonContent WorldMapButton {
        get { return worldMapButton; }
        set { worldMapButton = value; }
    }

    public GameObject ButtonPanel {
        get { return buttonPanel; }
        set { buttonPanel = value; }
    }

    public TutorialButtonElement WarchiefTutorial {
        get { return warchiefTutorial; }
        set { warchiefTutorial = value; }
    }

    public Camera VillageCamera {
        get { return villageCamera; }
        set { villageCamera = value; }
    }

    protected override void Initialize() {
        // The same handler is registered on each of the three FSMs, so a change in any of them
        // refreshes the panel.
        Brimedor.StateMachine.FSMService.AddStateChangedListener(OnVillageStateChanged, MainVillage.FSM);
        Brimedor.StateMachine.FSMService.AddStateChangedListener(OnVillageStateChanged, VillageOff.FSM);
        Brimedor.StateMachine.FSMService.AddStateChangedListener(OnVillageStateChanged, SettingsOff.FSM);

        AchievementButton.AddListener(OnAchievementButton);
        WorldMapButton.AddListener(OnWorldMapButton);
    }

    public void OpenVillageButton(string entityName, TutorialActionRule action, string key) {
        TutorialElement tutorialElement = null;
        // The name is trimmed before matching, so surrounding spaces still resolve. Any other name
        // logs an error and shows nothing.
        switch (entityName.Trim()) {
            case "WorldMap":
                tutorialElement = WorldMapButton.TutorialElement;
                break;
            case "Achievements":
                tutorialElement = AchievementButton.TutorialElement;
                break;

            default:
                Debug.LogError("Open Village Button with invalid village button identifier: " + entityName);
                return;
        }

        // The flags come straight from the action, and the text key is passed only when
        // action.Text is set.
        TutorialController.ShowTutorial(tutorialElement, null, action.Force, action.Arrow, action.Focus, action.Tap, action.Text ? key : null);
    }

    private void OnWorldMapButton() {
        // The tutorial step is finished before the world map load starts.
        Brimedor.VillageController.FinishOpenVillageButtonTutorial("WorldMap");
        StartCoroutine(LoadWorldMap());
    }

    public void ShowWorldMap() {
        StartCoroutine(LoadWorldMap());
    }

    /// <summary>
    /// The scene loads while the screen is black, and the fade back in waits until LoadWorldmap has
    /// returned.
    /// </summary>
    private IEnumerator LoadWorldMap() {
        yield return FadeToBlack.Instance.HideGame();
        Brimedor.SceneService.LoadWorldmap();
        yield return FadeToBlack.Instance.ShowGame();
    }

    private void OnAchievementButton() {
        Brimedor.VillageController.FinishOpenVillageButtonTutorial("Achievements");
        Brimedor.SceneService.LoadAchievements(VillageCamera);
    }

    private void OnVillageStateChanged(Brimedor.StateMachine.FSMDesc fsm, Brimedor.StateMachine.StateDesc stateDesc) {
        SetContentActive(MainVillage.IsCurrentState, VillageOff.IsCurrentState, SettingsOff.IsCurrentState);
    }

    /// <summary>
    /// Visibility comes from the Barracks level alone, not from the three state flags. Before rules
    /// load nothing changes. Without a Barracks building the panel is hidden; otherwise level 0
    /// hides it and level 1 or more shows it.
    /// </summary>
    private void SetContentActive(bool isVillage, bool isVillageOff, bool isSettingsOff) {
        if (!Rules.IsLoaded) {
            return;
        }

        if (Rules.Buildings.ContainsKey("Barracks")) {
            var barracksLevel = Upgrades.Instance.UpgradeLevel("Barracks");
            buttonPanel.gameObject.SetActive(barracksLevel > 0);
        } else {
            buttonPanel.gameObject.SetActive(false);
        }
    }

}
