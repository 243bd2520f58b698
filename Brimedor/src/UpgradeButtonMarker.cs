/*
 * Hides an upgrade marker when an upgrade completes or is collected, or when the state machine
 * enters the configured upgrades scene state. Every call to UpdateMarker passes false, so this
 * class only ever hides the marker.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

public class UpgradeButtonMarker : BehaviourExt {
    [SerializeField]
    private GameObject upgradeMarker;

    [SerializeField]
    private SceneState currentUpgradesScene;

    [UsedImplicitly]
    public IEnumerator Start() {
        // The state listener is added only after rules and progress have loaded.
        yield return new Brimedor.WaitForRulesAndProgress();

        // add current upgrades scene listener
        FSMService.AddStateChangedListener(OnStateChanged);
    }

    [UsedImplicitly]
    public void OnEnable() {
        // Each handler is removed before being added, so repeated enables keep one subscription.
        Upgrades.UpgradeCompleted -= UpgradesChanged;
        Upgrades.UpgradeCompleted += UpgradesChanged;
        Upgrades.UpgradeCollected -= UpgradesChanged;
        Upgrades.UpgradeCollected += UpgradesChanged;

        if (!GameProgress.IsLoaded) {
            return;
        }
    }

    private void UpgradesChanged(TrollsModel.Rules.Upgrade obj) {
        UpdateMarker(upgradeMarker, false);
    }

    private void OnStateChanged(FSMDesc fsm, StateDesc state) {
        if (currentUpgradesScene.State.Is(fsm, state)) {
            UpdateMarker(upgradeMarker, false);
        }
    }

    private void UpdateMarker(GameObject marker, bool toggle) {
        marker.SetActive(toggle);
    }
}
