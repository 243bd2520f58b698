/*
 * Shows the stage's gameplay speed and toggles it on click, refreshing the label right after the
 * toggle.
 */
using Brimedor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SpeedUpButton : AbstractButton
{
    static readonly string NormalSpeedText = "X1";
    static readonly string DoubleSpeedText = "X2";
    static readonly string TripleSpeedText = "X3";
    static readonly string QuadSpeedText = "X4";
    [SerializeField]
    Text text;

    [SerializeField]
    Image image;
    
    public Sprite normalSpeedIcon;
    public Sprite fasterSpeedIcon;

    /// <summary>
    /// Start sets the label once; later changes are shown because OnClick calls UpdateSpeedLabel.
    /// </summary>
    void Start()
    {
        UpdateSpeedLabel();
    }

    public void UpdateSpeedLabel()
    {
        switch (PausableSingleton<Stage>.Instance.GameplaySpeed)
        {
            // Only Triple gets its own text and icon; Normal and every other speed value show X1
            // with the normal icon.
            case GameplaySpeed.Normal:
            default:
                text.text = NormalSpeedText;
                image.sprite = normalSpeedIcon;
                break;

            case GameplaySpeed.Triple:
                text.text = TripleSpeedText;
                image.sprite = fasterSpeedIcon;
                break;
        }
    }

    public override void OnClick()
    {
        PausableSingleton<Stage>.Instance.ToggleSpeedup();
        UpdateSpeedLabel();
    }
}
