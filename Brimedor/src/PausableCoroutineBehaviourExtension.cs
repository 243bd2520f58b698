/// <summary>
/// Pause and Resume for one PausableCoroutineBehaviour. They are extensions, not members, so the
/// name Pause inside its subclasses still means Brimedor.Pause.
/// </summary>
public static class PausableCoroutineBehaviourExtension
{
    public static void Pause(this PausableCoroutineBehaviour behaviour)
    {
        behaviour.Paused = true;
    }

    public static void Resume(this PausableCoroutineBehaviour behaviour)
    {
        behaviour.Paused = false;
    }
}
