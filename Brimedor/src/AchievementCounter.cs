/*
 * Shows collected and total achievement level counts in a UI text label, refreshing it at Start
 * and each time the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementCounter : MonoBehaviour {
    /// <summary>
    /// Must be assigned before use, since UpdateLayout writes to it without a null check.
    /// </summary>
    public UnityEngine.UI.Text label;
    
    private void Start() {
        UpdateLayout();
    }
   
    private void OnEnable() {
        UpdateLayout();
    }

    private void UpdateLayout () {
        // Shows collected over total, for example "3/10".
        label.text = Achievements.CollectedAchievementLevelCount.ToString() + "/" + Achievements.TotalAchievementLevelCount.ToString();
    }
}
