/*
 * Debug rectangle for the stage's game field: visibility is read from and stored in
 * DebugSettings.GameFieldRect, and the rectangle comes from Stage.GameField.
 */
using UnityEngine;

public class DebugGameFieldRect : DebugRect<DebugGameFieldRect>
{
    protected override bool GetShow()
    {
        return DebugSettings.Instance.GameFieldRect;
    }

    protected override void SetShow(bool value)
    {
        DebugSettings.Instance.GameFieldRect = value;
    }

    protected override Rect GetRect()
    {
        return Stage.Instance.GameField;
    }
}
