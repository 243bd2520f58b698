/*
 * Supplies DebugRect with the stage's grid rectangle and ties its visibility to the GridRect debug
 * setting.
 */
using JetBrains.Annotations;
using UnityEngine;

public class DebugGridRect : DebugRect<DebugGridRect> {
    protected override Rect GetRect() {
        return Stage.Instance.GridRect;
    }

    protected override bool GetShow() {
        return DebugSettings.Instance.GridRect;
    }

    protected override void SetShow(bool value) {
        DebugSettings.Instance.GridRect = value;
    }
}
