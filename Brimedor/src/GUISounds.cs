/*
 * Groups the sound names for common interface events, such as clicks, opening and closing windows,
 * spending and buying gems, and placement success and failure. Marking the class serializable lets
 * it be edited as a field of another component.
 */
using UnityEngine;

/// <summary>
/// Each field is a string tagged with the Audio attribute, the same form as HealParticle's sound,
/// which is passed to Sound.Instance.Play.
/// </summary>
[System.Serializable]
public class GUISounds
{
    [Audio]
    [SerializeField]
    private string click;

    [Audio]
    [SerializeField]
    private string openWindow;

    [Audio]
    [SerializeField]
    private string closeWindow;

    [Audio]
    [SerializeField]
    private string fight;

    [Audio]
    [SerializeField]
    private string select;

    [Audio]
    [SerializeField]
    private string spendgems;

    [Audio]
    [SerializeField]
    private string purchaseGems;

    [Audio]
    [SerializeField]
    private string placement;

    [Audio]
    [SerializeField]
    private string placementFailed;

    [Audio]
    [SerializeField]
    private string sellTroll;

    /// <summary>
    /// The properties pass straight through to the fields with no validation, so an empty name set
    /// in the inspector reaches callers unchanged.
    /// </summary>
    public string Click
    {
        get
        {
            return this.click;
        }

        set
        {
            this.click = value;
        }
    }

    public string OpenWindow
    {
        get
        {
            return this.openWindow;
        }

        set
        {
            this.openWindow = value;
        }
    }

    public string CloseWindow
    {
        get
        {
            return this.closeWindow;
        }

        set
        {
            this.closeWindow = value;
        }
    }

    public string Fight
    {
        get
        {
            return this.fight;
        }

        set
        {
            this.fight = value;
        }
    }

    public string Select
    {
        get
        {
            return this.select;
        }

        set
        {
            this.select = value;
        }
    }

    public string SpendGems
    {
        get
        {
            return this.spendgems;
        }

        set
        {
            this.spendgems = value;
        }
    }

    public string PurchaseGems
    {
        get
        {
            return this.purchaseGems;
        }

        set
        {
            this.purchaseGems = value;
        }
    }

    public string Placement
    {
        get
        {
            return this.placement;
        }

        set
        {
            this.placement = value;
        }
    }

    public string PlacementFailed
    {
        get
        {
            return this.placementFailed;
        }

        set
        {
            this.placementFailed = value;
        }
    }

    public string SellTroll
    {
        get
        {
            return this.sellTroll;
        }

        set
        {
            this.sellTroll = value;
        }
    }
}
