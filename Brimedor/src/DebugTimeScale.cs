/*
 * Picks Time.timeScale from a fixed table of steps, driven either by a slider or by the static Inc
 * and Dec calls. The chosen index is a static field, so the slider and the static calls share it
 * and it survives re-enabling the panel. It starts at index 4, which is the 1x step.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTimeScale : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Text text;

    private static int stepIndex = 4;
    public static readonly float[] Steps = new[] { 0.05f, 0.1f, 0.25f, 0.5f, 1f, 1.5f, 2, 5, 10, 20, 40, 80, 100 };

    public void OnEnable()
    {
        slider.minValue = 0;
        slider.maxValue = Steps.Length - 1;
        slider.wholeNumbers = true;
        // The slider is placed on the shared index before this call adds its listener.
        slider.value = stepIndex;
        slider.onValueChanged.AddListener(UpdateTimeScale);
    }

    private void UpdateTimeScale(float arg0)
    {
        stepIndex = (int)arg0;
        UpdateTimescale();
        if (this.text != null)
        {            
            // The label is refreshed only on slider changes. Inc and Dec change the scale without
            // updating it.
            this.text.text = string.Format("{0}", Time.timeScale);
        }
    }

    public static void Inc()
    {
        // Clamped to the last step. At index 12 (100x), Inc stays at 12, and Dec at index 0
        // likewise stays at 0.05x.
        stepIndex = Mathf.Min(stepIndex + 1, Steps.Length - 1);
        UpdateTimescale();
    }

    public static void Dec()
    {
        stepIndex = Mathf.Max(stepIndex - 1, 0);
        UpdateTimescale();
    }

    private static void UpdateTimescale()
    {
        Time.timeScale = Steps[stepIndex];
    }
}
