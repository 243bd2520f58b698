/*
 * Debug overlay of star results drawn as stacked fill bars scaled by the win rate, shown only
 * while the StarCounts debug setting is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugStarCount : BehaviourExt
{
    [SerializeField]
    private GameObject content;
    [SerializeField]
    private Image stars1;
    [SerializeField]
    private Image stars2;
    [SerializeField]
    private Image stars3;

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

    public Image Stars1
    {
        get
        {
            return stars1;
        }

        set
        {
            stars1 = value;
        }
    }

    public Image Stars2
    {
        get
        {
            return stars2;
        }

        set
        {
            stars2 = value;
        }
    }

    public Image Stars3
    {
        get
        {
            return stars3;
        }

        set
        {
            stars3 = value;
        }
    }

    public void UpdateLayout(StageResult result)
    {
        float totalStars = result.TotalStars;
        float total = result.Total;
        // Division is in float; a Total of 0 gives NaN or infinity instead of throwing.
        float winrate = result.Victory / total;

        // For example, Total 10, Victory 8, TotalStars 8, Stars3 2 and Stars2 4 give stars1 0.8,
        // stars3 0.25 × 0.8 = 0.2, and stars2 0.2 + 0.5 × 0.8 = 0.6, so each bar includes the one
        // drawn above it.
        stars1.fillAmount = winrate;
        float stars3Amount = result.Stars3 / totalStars;
        stars3.fillAmount = stars3Amount * winrate;
        float stars2Amount = result.Stars2 / totalStars;
        stars2.fillAmount = stars3.fillAmount + (stars2Amount * winrate);
    }

    public void Update()
    {
        Content.SetActive(Singleton<DebugSettings>.Instance.StarCounts);
    }
}
