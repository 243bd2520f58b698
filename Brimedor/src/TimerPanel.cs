/*
 * Writes a remaining time into a text label. The time is formatted by TimeFormat while it is
 * positive and replaced by a fixed fallback once it is zero or below.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerPanel : MonoBehaviour
{
    [SerializeField]
    private Text TimerText;

    public void UpdateDisplay(TimeSpan timeSpan)
    {
        if (timeSpan > TimeSpan.Zero)
        {
            TimerText.text = TimeFormat.ToString(timeSpan);
        }
        else
        {
            TimerText.text = "Finished";
        }
    }
    public void UpdateDisplay(float currentTime)
    {
        if (currentTime > 0.0f)
        {
            TimerText.text = TimeFormat.ToString(currentTime);
        }
        else
        {
            TimerText.text = "0";
        }
    }
}
