/*
 * Pulses the tint alpha of a list of renderers up and down without end. Start picks a random phase
 * length and peak alpha. Each pausable update then fades from zero to the peak over one interval,
 * flips to fading back down over the same interval, and repeats. Only alpha changes; the RGB stays
 * at tintColor throughout.
 */
using System.Linq;

using System.Collections.Generic;

using UnityEngine;

public class GodRayAnimation : PausableBehaviour {

    [SerializeField, RequiredField]
    private List<Renderer> targetRenders;

    [SerializeField]
    private Vector2 intervalRange = new Vector2(3f, 6f);

    [SerializeField]
    private Vector2 maxAlphaRange = new Vector2(0.2f, 0.35f);

    [SerializeField]
    private Color tintColor = default(Color);

    private const string TintColor = "_TintColor";

    private Color initColor;

    private float interval;

    private float targetAlpha;

    private float time;

    private bool fadingOut;

    private Color color;


    /// <summary>
    /// An inspector reset collects every child renderer as a target and restores the default
    /// ranges.
    /// </summary>
    public void Reset() {
        targetRenders = GetComponentsInChildren<Renderer>().ToList();
        intervalRange = new Vector2(3f, 6f);
        maxAlphaRange = new Vector2(0.2f, 0.35f);
    }

    /// <summary>
    /// Writes _TintColor on each renderer's material; accessing Renderer.material gives each
    /// renderer its own material instance.
    /// </summary>
    public void SetColor (Color color) {
        for (int i = 0; i < targetRenders.Count; i++) {
            var r = targetRenders[i];
            r.material.SetColor(TintColor, color);
        }
    }

    public void Start() {
        // save init value
        initColor = tintColor;
        initColor.a = 0f;
        // reset alpha with value 0, as necessary
        SetColor(initColor);

        // random animation duration
        interval = UnityEngine.Random.Range(intervalRange.x, intervalRange.y);

        // random alpha
        targetAlpha = UnityEngine.Random.Range(maxAlphaRange.x, maxAlphaRange.y);

        // interval and targetAlpha are picked once here, so every later cycle uses the same timing
        // and peak.
        time = 0f;
    }

    // do fade in process
    void FadeIn() {
        color = initColor;
        color.a = Mathf.Lerp(0f, targetAlpha, time / interval);
        SetColor(color);
    }

    // do fade out process
    void FadeOut() {
        color = initColor;
        color.a = Mathf.Lerp(targetAlpha, 0f, time / interval);
        SetColor(color);
    }

    protected override void PausableUpdate() {
        if (fadingOut) {
            FadeOut();
        } else {
            FadeIn();
        }

        // delta time
        time += Time.deltaTime;

        // toggle flag if out of current phase
        if (time > interval) {
            // Example: with interval 4, time passes 4 after about four seconds, resets to 0 and
            // the direction flips, so a full in-and-out cycle takes about eight seconds.
            time = 0f;
            fadingOut = !fadingOut;
        }
    }
}
