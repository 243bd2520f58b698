using System.Reflection;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Job 27: a popup asked of PopupService loads its scene, enters its state and closes back.
/// </summary>
[Collection("Engine")]
public class PopupTests : EngineSession
{
    public PopupTests()
    {
        EngineLoop.Start();
        // As the host does: every scene loaded gets a blank root with its SceneRoot.
        SceneManager.sceneLoaded += (scene, mode) => Root(scene.path);
        Root("Assets/Scenes/Loading.unity");
    }

    static void Root(string path)
    {
        var root = new GameObject(path);
        root.SetActive(false);
        root.AddComponent<SceneRoot>().Scene = path;
        root.SetActive(true);
    }

    /// <summary>
    /// The scene state and the off state PopupService's scene object would hold.
    /// </summary>
    static void Serialize(PopupService popups, string field, UnityEngine.Object value)
    {
        typeof(PopupService).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(popups, value);
    }

    [Fact]
    public void DialogPopupOpensItsStateAndClosesBack()
    {
        var dialog = Resources.Load<SceneState>("SceneStates/DialogPopup");
        var off = Resources.Load<StateDesc>("FSM/Off");
        var popups = PopupService.Instance;
        Serialize(popups, "dialogScene", dialog);
        Serialize(popups, "offState", off);

        popups.ShowDialogPopup("Title", "Text", "OK");
        Assert.True(EngineLoop.RunUntil(() => dialog.State.IsCurrentState, 100));

        popups.CloseDialogPopup();
        Assert.False(dialog.State.IsCurrentState);
        Assert.Equal(off, dialog.State.FSM.CurrentState);
    }
}
