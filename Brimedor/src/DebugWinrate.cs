using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Debug win-rate widget. Stacked bars show wins, and wins plus surrenders, as shares of all
/// results, and a hover panel lists the percentages and the total. The stored StageResult is
/// re-read on UpdateLayout(result) and on each pointer enter, and the widget is visible only while
/// the Winrates debug setting is on.
/// </summary>
public class DebugWinrate : BehaviourExt, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private GameObject content;
    [SerializeField]
    private GameObject hoverContent;
    [SerializeField]
    private Image win;
    [SerializeField]
    private Image surrender;
    [SerializeField]
    private Text text;

    public GameObject Content
    {
        get
        {
            return content;
        }

        set
        {
            content = value;
        }
    }

    public GameObject HoverContent
    {
        get
        {
            return hoverContent;
        }

        set
        {
            hoverContent = value;
        }
    }

    public Image Win
    {
        get
        {
            return win;
        }

        set
        {
            win = value;
        }
    }

    public Image Surrender
    {
        get
        {
            return surrender;
        }

        set
        {
            surrender = value;
        }
    }

    public Text Text
    {
        get
        {
            return text;
        }

        set
        {
            text = value;
        }
    }

    public StageResult StageResult { get; set; }

    public void UpdateLayout(StageResult result)
    {
        StageResult = result;
        UpdateLayout();
    }

    private void UpdateLayout()
    {
        // Hovering before any result is set leaves the bars and text unchanged.
        if (StageResult == null)
        {
            return;
        }

        float total = StageResult.Total;
        float winrate = StageResult.Victory / total;
        win.fillAmount = winrate;
        // Defeats get no bar; they only appear in the text.
        float defeatrate = StageResult.Defeat / total;
        float surrenderrate = StageResult.Surrender / total;
        // For example, Total 20, Victory 10 and Surrender 4 give a win bar of 0.5 and a surrender
        // bar of 0.7, so the surrender bar shows only past the end of the win bar.
        surrender.fillAmount = win.fillAmount + surrenderrate;

        if (Singleton<DebugSettings>.Instance.StarCounts)
        {
            // Star lines are shares of victories, not of all results; the float cast makes that
            // division fractional, and zero victories print NaN or infinity. P2 prints 0.5 as
            // 50.00 %, and F0 prints the total with no decimals.
            Text.text = string.Format("1: {3:P2}\n2: {4:P2}\n3: {5:P2}\nW: {0:P2}\nD: {1:P2}\nS: {2:P2}\n{6:F0}",
                winrate,
                defeatrate,
                surrenderrate,
                (float)StageResult.Stars1 / StageResult.Victory,
                (float)StageResult.Stars2 / StageResult.Victory,
                (float)StageResult.Stars3 / StageResult.Victory,
                total);
        }
        else
        {
            Text.text = string.Format("W: {0:P2}\nD: {1:P2}\nS: {2:P2}\n{3:F0}", winrate, defeatrate, surrenderrate, total);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UpdateLayout();
        HoverContent.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HoverContent.SetActive(false);
    }

    public void Update()
    {
        Content.SetActive(Singleton<DebugSettings>.Instance.Winrates);
    }
}
