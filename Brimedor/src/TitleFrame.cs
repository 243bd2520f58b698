/*
 * Sizes a title frame around its text, in edit mode as well. When the text transform changes, the
 * frame becomes the text size plus padding on both sides, never smaller than minFrameSize. The
 * left and right transforms then move to the frame's edges.
 */
using JetBrains.Annotations;
using UnityEngine;

[ExecuteInEditMode]
public class TitleFrame : MonoBehaviour
{
    [SerializeField]
    private RectTransform frame;

    [SerializeField]
    private Vector2 minFrameSize;

    [SerializeField]
    private Vector2 padding;

    [SerializeField]
    private RectTransform text;

    [SerializeField]
    private RectTransform left;

    [SerializeField]
    private RectTransform right;

    [UsedImplicitly]
    public void Update()
    {
        if (text.hasChanged)
        {
            var titleWidth = text.sizeDelta.x + padding.x * 2;
            var titleHeight = text.sizeDelta.y + padding.y * 2;
            frame.sizeDelta = new Vector2(Mathf.Max(minFrameSize.x, titleWidth), Mathf.Max(minFrameSize.y, titleHeight));
            titleWidth = frame.sizeDelta.x;
            // Uses the frame's final width. With 60-wide text, padding 10 and a 100-wide minimum,
            // the frame is 100 wide and the side transforms sit at -50 and 50.
            var titleRadius = titleWidth / 2;
            var position = left.localPosition;
            left.localPosition = new Vector2(-titleRadius, position.y);
            position = right.localPosition;
            right.localPosition = new Vector2(titleRadius, position.y);
        }
    }
}
