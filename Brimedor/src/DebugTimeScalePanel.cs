/*
 * Debug buttons step the game speed through DebugTimeScale. The label is set to Time.timeScale
 * every frame, so it also reflects changes made by the slider or by other code.
 */
using UnityEngine;

public class DebugTimeScalePanel : MonoBehaviour
{
    [SerializeField]
    private FloatLabel label;
	
    private void OnIncrease()
    {
        DebugTimeScale.Inc();
    }

    private void OnDecrease()
    {
        DebugTimeScale.Dec();
    }

    private void Update()
    {
        label.Value = Time.timeScale;
    }

}
