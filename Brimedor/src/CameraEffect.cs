using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the game camera (this object): frames the stage's field when a level starts, glides to
/// what ended it, and shakes on hard impacts.
/// </summary>
public class CameraEffect : PausableSingleton<CameraEffect>
{
    private const float ShakeDuration = 0.3f;

    private Vector3 restPosition;

    private float shakeStrength;

    private float shakeTimeLeft;

    /// <summary>
    /// Centres the camera on the stage's whole field, keeping its depth.
    /// </summary>
    public void ShowPlayArea()
    {
        var field = Stage.Instance.TotalField;
        restPosition = new Vector3(field.center.x, field.center.y, transform.position.z);
        transform.position = restPosition;
    }

    /// <summary>
    /// Glides to the target over the duration and stays there.
    /// </summary>
    public IEnumerator FocusOn(GameObject target, float duration)
    {
        var from = transform.position;
        var to = new Vector3(target.transform.position.x, target.transform.position.y, from.z);
        var time = 0f;
        while (time < duration)
        {
            transform.position = Vector3.Lerp(from, to, time / duration);
            time += deltaTime;
            yield return null;
        }
        transform.position = to;
        restPosition = to;
    }

    /// <summary>
    /// Shakes the camera up to strength away from where it rests; a stronger shake replaces a
    /// weaker one still running.
    /// </summary>
    public void Shake(float strength)
    {
        if (shakeTimeLeft > 0f && strength < shakeStrength)
        {
            return;
        }
        shakeStrength = strength;
        shakeTimeLeft = ShakeDuration;
    }

    protected override void PausableUpdate()
    {
        if (shakeTimeLeft <= 0f)
        {
            return;
        }

        shakeTimeLeft -= deltaTime;
        if (shakeTimeLeft > 0f)
        {
            var offset = new Vector3(Random.Range(-shakeStrength, shakeStrength), Random.Range(-shakeStrength, shakeStrength), 0f);
            transform.position = restPosition + offset;
        }
        else
        {
            transform.position = restPosition;
        }
    }
}
