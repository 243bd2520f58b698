/*
 * Colors this object's Image and/or Text from a gradient at a position that eases toward value.
 * Work is done only while the current position differs from the target, in edit mode as well as in
 * play mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ColorAnimator : MonoBehaviour
{
    public Gradient color;

    [Range(0f, 1f)]
    public float value;

    [Range(0f, 1f)]
    public float lerp;

    private float currentValue;

    private void Update()
    {
        if (currentValue == value)
        {
            return;
        }
        // A lerp strictly between 0 and 1 moves that fraction of the remaining gap each frame, so
        // from 0 toward 1 with lerp 0.5 the steps are 0.5, 0.75, 0.875; a lerp of exactly 0 or 1
        // jumps straight to the target.
        if (lerp != 0f && lerp != 1f)
        {
            currentValue = Mathf.Lerp(currentValue, value, lerp);
        }
        else
        {
            currentValue = value;
        }
        // Both components are checked, so an object with both an Image and a Text gets the same
        // color on each.
        if (GetComponent<Image>() != null)
        {
            GetComponent<Image>().color = color.Evaluate(currentValue);
        }
        if (GetComponent<Text>() != null)
        {
            GetComponent<Text>().color = color.Evaluate(currentValue);
        }
    }
}
