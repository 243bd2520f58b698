/*
 * Opens the pause scene from the play state, either by click, by Escape or by app suspension
 * outside a tutorial; while pausing, Escape closes the dialog popup instead.
 */
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;
using JetBrains.Annotations;

public class PauseButton : AbstractButton
{
    [SerializeField] private FSMState play;
    [SerializeField] private FSMState pause;
    [SerializeField] private GameObject content;

    private bool isActive = true;

    private bool IsActive
    {
        get
        {
            // Visible only when a stage exists with a generated level and SetActive has not
            // switched it off.
            return PausableSingleton<Stage>.HasInstance() && PausableSingleton<Stage>.Instance.GeneratedLevel != null && isActive;
        }
    }

    /// <summary>
    /// Pauses automatically when the app is suspended, except while a tutorial is running.
    /// </summary>
    [UsedImplicitly]
    public void OnApplicationPause(bool isPausing)
    {
        if (isPausing && Tutorials.CurrentTutorial == null)
        {
            // OnClick returns unless in the play state, so suspension elsewhere does nothing.
            OnClick();
        }
    }

    [UsedImplicitly]
    public void Update()
    {
        // The button works only while in the play state.
        Interactable = play.IsCurrentState;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (play.IsCurrentState)
            {
                SceneService.LoadPause(GameOverlay.Instance.GameCamera);
            }
            else if (pause.IsCurrentState)
            {
                PopupService.Instance.CloseDialogPopup();
            }
        }
    }

    public override void OnClick()
    {
        if (!play.IsCurrentState)
        {
            return;
        }
        SceneService.LoadPause(GameOverlay.Instance.GameCamera);
    }

    public void SetActive(bool active)
    {
        isActive = active;
        // Goes through IsActive, so passing true still hides the content without a generated
        // level.
        content.SetActive(IsActive);
    }
}
