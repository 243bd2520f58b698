using Brimedor;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

/// <summary>
/// Popups and the connection screen in the game started as the example starts it: a popup asked of
/// PopupService loads its scene, enters its state and closes back; a refusal shows on the
/// connection screen.
/// </summary>
[Collection("Engine")]
public class PopupTests : ServerSession
{
    public PopupTests()
    {
        StartTests.StartGame();
    }

    public override void Dispose()
    {
        base.Dispose();
        StartTests.ForgetScenes();
    }

    [Fact]
    public void DialogPopupOpensItsStateAndClosesBack()
    {
        var dialog = Resources.Load<SceneState>("SceneStates/DialogPopup");

        PopupService.Instance.ShowDialogPopup("Title", "Text", "OK");
        Assert.True(Until(() => dialog.State.IsCurrentState));

        PopupService.Instance.CloseDialogPopup();
        Assert.False(dialog.State.IsCurrentState);
        Assert.Equal("Off", dialog.State.FSM.CurrentState.Name);
    }

    [Fact]
    public void EachRefusalShowsOnTheConnectionPanelAndLaterRequestsAreAnswered()
    {
        DailyGems.Collect();
        Assert.True(Until(() => ConnectionPanel.HasInstance() && ConnectionPanel.Instance.ErrorText.Text.text == "No daily gems to collect."));
        Assert.True(ConnectionPanel.Instance.ErrorContent.Content.activeSelf);

        Currencies.Remove(Currency.Gems, 1000000);
        Assert.True(Until(() => ConnectionPanel.Instance.ErrorText.Text.text.StartsWith("Not enough Gems")));

        Execute("Currencies/Spend", new CurrencyRequest { Id = (int)Currency.Gems, Amount = 1 });
        Assert.Equal(29, server.Account.Amount(Currency.Gems));
    }
}
