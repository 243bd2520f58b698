/*
 * Moves a fireball right along local x at Speed from StartX. Its y scale and alpha are driven by
 * its progress toward EndX, and it is destroyed once past EndX. On destroy it raises Dead for its
 * owner and releases its material instance.
 */
using UnityEngine;
using System;

public class FirebreathBallAnimation : PausableBehaviour
{
    public float Speed;
    public float StartScale;
    public float EndScale;
    public float FadeInPosition;
    public float FadeOutPosition;

    [HideInInspector]
    public float StartX;
    [HideInInspector]
    public float EndX;

    public event Action<FirebreathBallAnimation> Dead;

    private Material material;
    private Color color;

    public void Awake()
    {
        // Zero scale keeps the ball invisible until the first update gives it a size.
        Transform.localScale = Vector3.zero;
    }

    private void Start()
    {
        material = GetComponentInChildren<Renderer>().material;
        color = material.color;

        Transform.localPosition = new Vector3(StartX, 0, 0);
    }

    protected override void PausableUpdate()
    {
        Transform.localPosition += Vector3.right * Speed * Time.deltaTime;

        // InverseLerp clamps to 0 to 1. With StartX 0, EndX 4 and x 1, the factor is 0.25; with
        // FadeInPosition 0.5, alpha becomes 0.5.
        float factor = Mathf.InverseLerp(StartX, EndX, Transform.localPosition.x);
        Transform.localScale = new Vector3(1, Mathf.Lerp(StartScale, EndScale, factor), 1);

        if (factor < FadeInPosition)
        {
            color.a = Mathf.Lerp(0, 1, factor / FadeInPosition);
        }
        else if (factor > FadeOutPosition)
        {
            // With FadeOutPosition 0.8 and factor 0.9, alpha is 1 lerped to 0 at 0.5, so 0.5.
            color.a = Mathf.Lerp(1, 0, (factor - FadeOutPosition) / (1 - FadeOutPosition));
        }
        else
        {
            color.a = 1;
        }
        material.color = color;

        if (Transform.localPosition.x > EndX)
        {
            PoolService.Destroy(GameObject);
        }
    }

    private void OnDestroy()
    {
        // Dead is raised before the material is released so the owner stops tracking the ball.
        if (Dead != null)
        {
            Dead(this);
        }
        PoolService.Destroy(material);
    }
}
