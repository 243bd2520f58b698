/*
 * Shows an integer score in a Text, digit-grouped with no decimals.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour {
    public Text ScoreText;

    public void UpdateValue(int newScore) {
        ScoreText.text = string.Format("{0:n0}", newScore);
    }
}
