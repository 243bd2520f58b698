/*
 * Shows the stage's apparent mojo on a counter label. Start jumps to the current value and follows
 * later changes. A change either jumps immediately or animates toward a target clamped at zero.
 */
using Brimedor;
using Brimedor.UI;
using TrollsModel;
using UnityEngine;

public class MojoLabel : SingletonMonoBehaviour<MojoLabel>
{
    [SerializeField] private LabelCounter labelCounter;

    [SerializeField] private TutorialElement tutorialElement;

    public TutorialElement TutorialElement
    {
        get { return tutorialElement; }
        set { tutorialElement = value; }
    }

    [SerializeField] private Transform effectPoint;

    public Transform EffectPoint
    {
        get { return effectPoint; }
        set { effectPoint = value; }
    }

    private bool isActive = true;


    public void Start()
    {
        if (PausableSingleton<Stage>.HasInstance())
        {
            labelCounter.JumpToValue(PausableSingleton<Stage>.Instance.Mojo.Apparent);
            PausableSingleton<Stage>.Instance.Mojo.ApparentChanged += MojoChangedEvent;
        }

    }

    public void OnEnable()
    {
        labelCounter.SetActive(IsActive);

    }

    /// <summary>
    /// Visible only when a stage with a generated level exists, that level does not disable mojo,
    /// and SetActive has not turned the label off.
    /// </summary>
    private bool IsActive
    {
        get
        {
            return PausableSingleton<Stage>.HasInstance() && PausableSingleton<Stage>.Instance.GeneratedLevel != null && !PausableSingleton<Stage>.Instance.GeneratedLevel.MojoDisabled && isActive;
        }
    }

    public Vector3 TutorialEffectPosition
    {
        get { return EffectPoint.position; }
    }

    private void MojoChangedEvent(int apparentMojo, bool immediate)
    {
        labelCounter.SetActive(IsActive);
        if (immediate)
        {
            ChangeMojoImmediately(apparentMojo);
        }
        else
        {
            ChangeMojo(apparentMojo);
        }
    }

    private void ChangeMojoImmediately(int apparentMojo)
    {
        labelCounter.JumpToValue(apparentMojo);
    }

    private void ChangeMojo(int apparentMojo)
    {
        // Negative values animate toward 0, while the immediate path jumps to the value unclamped.
        labelCounter.TargetValue = Mathf.Clamp(apparentMojo, 0, int.MaxValue);
    }

    /// <summary>
    /// Stores the flag and recomputes visibility, so turning it on still depends on the stage
    /// conditions in IsActive.
    /// </summary>
    public void SetActive(bool active)
    {
        isActive = active;
        labelCounter.SetActive(IsActive);
    }

    public bool IsCounterAtTargetValue
    {
        get
        {
            return labelCounter.IsAtTargetValue;
        }
    }

}
