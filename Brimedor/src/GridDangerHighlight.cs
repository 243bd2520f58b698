/*
 * Shows two grid highlights, a field and a lane, and pulses them when a tracked enemy's grid
 * column comes within dangerzoneSize. Every TickDuration seconds CheckDangerArea either finds an
 * enemy to track or re-checks the tracked one, then places or hides both highlights. On every
 * frame while the zone is on, PulseColors sets the overlay alpha of both materials from how close
 * that enemy is. The materials are cached in Start, and the pulse skips whichever one is missing.
 */
using System;
using UnityEngine;
using TrollsModel.Rules;

public class GridDangerHighlight : Singleton<GridDangerHighlight>
{
    public float dangerzoneSize = 3f;

    public GridHighlight DangerHighlightField;
    public GridHighlight DangerHighlightLane;
    public float TickDuration = 0.3f;

    #region ColorParameter
    public Color fieldColor = Color.red;
    public float fieldBaseAmplitude = 0.3f;
    public float fieldFinalAmplitudeMultiplier = 0.15f;

    public Color laneColor = Color.red;
    public float laneBaseAmplitude = 0.25f;
    public float laneFinalAmplitudeMultiplier = 0.25f;

    public float AnimFrequency = 2.5f;
    #endregion

    #region PrivateMembers
    private float tickTimer = 0f;
    private Viking firstViking = null;
    private float animTime = 0f;
    private Material fieldMaterial;
    private Material laneMaterial;
    private bool dangerZonesIsOn = false;

    #endregion

    #region UnityMethods

    void Start()
    {
        // Renderer.material returns this renderer's own material copy, so colour changes here do
        // not affect other renderers.
        fieldMaterial = DangerHighlightField.GetComponent<MeshRenderer>().material;
        laneMaterial = DangerHighlightLane.GetComponent<MeshRenderer>().material;
    }
    void Update()
    {
        UpdateTick();
    }
    #endregion

    private void UpdateTick()
    {
        // The timer does not advance on the frame a tick fires, so ticks are about TickDuration
        // plus one frame apart.
        if (tickTimer >= TickDuration)
        {
            CheckDangerArea();
            tickTimer = 0f;
        }
        else
        {
            tickTimer += Time.deltaTime;
        }

        if (dangerZonesIsOn)
        {
            PulseColors();
        }
    }

    private void CheckDangerArea()
    {
        if (firstViking == null) // find it
        {
            // On the tick that finds an enemy the highlights stay hidden. The distance check first
            // runs on the following tick.
            firstViking = Stage.Instance.Registry.FindViking(
                new UnitSideMatcher(UnitSide.Enemy, TargetingSelectionType.Random));
            dangerZonesIsOn = false;
            DangerHighlightField.Hide();
            DangerHighlightLane.Hide();
            return;
        }
        // With the default size of 3, columns 0 through 3 turn the zone on.
        if (firstViking.Grid.x <= dangerzoneSize) //red zone!
        {
            // animTime resets only when the zone switches from off to on, not on every tick inside
            // it.
            if (!dangerZonesIsOn) //restart animation
            {
                dangerZonesIsOn = true;
                animTime = 0f;
            }

            // The field starts at column 1, is dangerzoneSize columns wide, and uses animator
            // speed 1.
            DangerHighlightField.PlaceDangerField(1f, 2, dangerzoneSize, 1f);
            // The lane column is clamped to 0 through size-1. An enemy at column 3 with size 3
            // puts the lane at column 2, one column wide, with animator speed 2.
            DangerHighlightLane.PlaceDangerField(Mathf.Clamp(firstViking.Grid.x, 0, dangerzoneSize-1), 2, 1,2);
        }
        else //nothing to danger
        {
            dangerZonesIsOn = false;
            DangerHighlightField.Hide();
            DangerHighlightLane.Hide();
        }
    }

    private void PulseColors()
    {
        if (firstViking == null)
        {
            return;
        }

        // Uses the world position, not the grid column. The result is 1 at x <= 0 and 0 at x >=
        // size. For example, x = 1.5 with size 3 gives 0.5.
        var vikingDistMultiplier = 1f - Mathf.Clamp01(firstViking.Position.x/ dangerzoneSize);

        print("vikingDistMultiplier = " + vikingDistMultiplier);
        print("(animTime * AnimFrequency) * vikingDistMultiplier) = " + ((animTime * AnimFrequency) * vikingDistMultiplier));
        float fieldAmplitude = 0f;
        fieldAmplitude += fieldBaseAmplitude;
        fieldAmplitude *= vikingDistMultiplier;
        // Amplitude is base times closeness, capped at 0.5. With the default base 0.3 and a
        // closeness of 0.5, it is 0.15.
        fieldAmplitude = Mathf.Clamp(fieldAmplitude, 0f,0.5f);

        if (fieldMaterial != null)
        {
            // Multiplying by (1, 1, 1, a) keeps the RGB and scales only alpha, giving fieldColor.a
            // * amplitude.
            fieldMaterial.SetColor("_OverlayColor", fieldColor * new Color(1, 1, 1, (fieldAmplitude)));
        }

        float laneAmplitude = 0f;
        laneAmplitude += laneBaseAmplitude;
        laneAmplitude *= vikingDistMultiplier;
        laneAmplitude = Mathf.Clamp(laneAmplitude, 0f, 0.5f);

        if (laneMaterial != null)
        {
            laneMaterial.SetColor("_OverlayColor", laneColor * new Color(1, 1, 1, (laneAmplitude)));
        }

        animTime += Time.deltaTime;

    }
}
