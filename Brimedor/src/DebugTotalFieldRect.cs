/*
 * Supplies DebugRect with the stage's total field rectangle and ties its visibility to the
 * TotalFieldRect debug setting.
 */
using JetBrains.Annotations;
using UnityEngine;

public class DebugTotalFieldRect : DebugRect<DebugTotalFieldRect> {
    protected override bool GetShow() {
        return DebugSettings.Instance.TotalFieldRect;
    }

    protected override void SetShow(bool value) {
        DebugSettings.Instance.TotalFieldRect = value;
    }

    protected override Rect GetRect() {
        return Stage.Instance.TotalField;
    }
}
