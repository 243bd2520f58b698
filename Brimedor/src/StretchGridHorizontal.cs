/*
 * Resizes a grid's cells so that constraintCount columns exactly span this object's width. The
 * layout is recomputed, in edit mode as well, whenever the content transform reports a change.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class StretchGridHorizontal : BehaviourExt
{
    [SerializeField]
    private GridLayoutGroup gridLayout;

    /// <summary>
    /// Only this transform's change flag is watched; the width itself comes from this object's own
    /// RectTransform.
    /// </summary>
    [SerializeField]
    private RectTransform content;

    public void Update()
    {
        if (content.hasChanged)
        {
            UpdateLayout();
        }
    }

    public void UpdateLayout()
    {
        if (gridLayout != null)
        {
            // Fits constraintCount cells across the width and keeps the height. Width 600, 3
            // columns, spacing 20: (600 - 2*20)/3 = 186.67.
            gridLayout.cellSize = new Vector2((RectTransform.rect.width - gridLayout.spacing.x * (gridLayout.constraintCount - 1)) / gridLayout.constraintCount, gridLayout.cellSize.y);
        }
    }
}
