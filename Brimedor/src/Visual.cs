using UnityEngine;

/// <summary>
/// How a unit shows an ability. The AI gives each ability the visual whose Tag matches the rule's
/// VisualName; the ability calls DoAction when it acts. TimeScale speeds up or slows down what the
/// visual plays.
/// </summary>
public class Visual : PausableCoroutineBehaviour
{
    public string Tag;

    [SerializeField]
    private float timeScale = 1f;

    public float TimeScale
    {
        get { return timeScale; }
    }

    public virtual void DoAction(Ability ability)
    {
    }
}
