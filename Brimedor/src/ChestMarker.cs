/*
 * Sets the sprite and uniform scale of a chest image; ChapterStarMeter uses it for milestone
 * chests.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestMarker : MonoBehaviour
{
    public Image ChestImageHolder;

    public void SetChestSprite(Sprite sprite)
    {
        ChestImageHolder.sprite = sprite;
    }

    public void SetChestScale(float scale)
    {
        ChestImageHolder.transform.localScale = Vector3.one * scale;
    }
}
