using Polyglot;
using TrollsModel;
using UnityEngine;
using UnityEngine.UI;

public class LeagueLevelButton : MonoBehaviour
{
    public Text ScoreValueText;
    public Button MyButton;
    GeneratedLevel level;
    int gameIndex;

    public void SetActive(bool active)
    {
        MyButton.interactable = active;
    }

    public void UpdateData(GeneratedLevel level, int gameIndex)
    {
        this.level = level;
        this.gameIndex = gameIndex;

        MyButton.interactable = true;

        ScoreValueText.text = level.Difficulty.ToString("n0");
        // Playable with at least one ticket in hand or one still for sale. This overrides
        // the earlier `true`.
        MyButton.interactable = (Currencies.Get(TrollsModel.Rules.Currency.Tickets) > 0 || League.CanPurchaseTicket);
    }

    public void OnClick()
    {
        Singleton<League>.Instance.Play(level, gameIndex);
    }
}
