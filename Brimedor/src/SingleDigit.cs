using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sizes one digit image by a scale factor and copies the result into the LayoutElement's minimum
/// size so layout groups keep the space.
/// </summary>
public class SingleDigit : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private LayoutElement layoutElement;
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField, HideInInspector]
    private float scale;

    public float Scale
    {
        get
        {
            return scale;
        }
        set
        {
            scale = value;
            if (image != null)
            {
                // Starting from the sprite's native size each time keeps repeated sets from
                // compounding; for example, a 40×60 sprite at Scale 0.5 becomes 20×30, and the
                // minimum width and height become 20 and 30.
                image.SetNativeSize();
                Vector2 oldSizeDelta = rectTransform.sizeDelta;
                Vector2 sizeDelta = oldSizeDelta * scale;
                rectTransform.sizeDelta = sizeDelta;

                if (layoutElement != null && rectTransform != null)
                {
                    layoutElement.minWidth = rectTransform.sizeDelta.x;
                    layoutElement.minHeight = rectTransform.sizeDelta.y;
                }
            }
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it fetches the sibling
    /// components, then applies Scale 1.
    /// </summary>
    private void Reset()
    {
        image = GetComponent<Image>();
        layoutElement = GetComponent<LayoutElement>();
        rectTransform = GetComponent<RectTransform>();
        Scale = 1f;
    }
}
