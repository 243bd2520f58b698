/// <summary>
/// PausableCoroutineBehaviour whose per-frame work, PausableUpdate, runs only while it is not
/// paused.
/// </summary>
public class PausableBehaviour : PausableCoroutineBehaviour
{
    protected virtual void Update()
    {
        if (!IsPaused)
        {
            PausableUpdate();
        }
    }

    protected virtual void PausableUpdate()
    {
    }
}
