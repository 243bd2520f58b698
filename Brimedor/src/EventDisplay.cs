/*
 * Runs a countdown for an event display. Setup writes the title and timer text and sets the count,
 * and each frame Update takes the elapsed time off the count, then redraws the timer text and
 * colour until the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventDisplay : MonoBehaviour {
    public Text title;
    public Image icon;
    public Text timer;

    private float secondsRemaining;

    public void Setup()
    {
        title.text = "Event!";
        timer.text = GetTimeRemaining();
        secondsRemaining = 35;
    }

    private void Update()
    {
        secondsRemaining -= Time.deltaTime;
        // Once the count is zero or below, this returns before redrawing, so the last drawn text
        // and colour stay on screen.
        if (secondsRemaining <= 0)
        {
            return;
        }

        timer.color = secondsRemaining < 30 ? Color.red : Color.white;
        timer.text = GetTimeRemaining();
    }

    private string GetTimeRemaining()
    {
        int hours = 0;
        int minutes = 0;
        int seconds = Mathf.RoundToInt(secondsRemaining);

        // Splits whole seconds into minutes by repeated subtraction. For example, 125 becomes 65
        // and then 5, with minutes at 2, which gives "0:02:05".
        for (; seconds > 60; seconds -= 60)
        {
            minutes++;
        }

        for (; minutes > 60; minutes -= 60)
        {
            hours++;
        }
        return hours + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
