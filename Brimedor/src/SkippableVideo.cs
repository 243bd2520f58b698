/*
 * Plays a video on a raw image and lets the user skip it by holding input. RunPlay keeps the image
 * hidden until playback starts, then shows the player's texture and deactivates the object when
 * playback stops. Update fills the skip image while input is held; a full image stops the player,
 * which ends RunPlay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class SkippableVideo : MonoBehaviour
{
    public VideoPlayer videoPlayer;
    public RawImage videoDisplay;
    public Image skipDisplay;

    private bool waitingForPlay;

    private void Update()
    {
        if (videoPlayer.isPlaying)
        {
            if (Input.GetMouseButton(0) || Input.touchCount > 0)
            {
                // Fill grows by elapsed seconds, so about one second of unbroken holding stops
                // playback.
                skipDisplay.fillAmount += Time.deltaTime;
                if (skipDisplay.fillAmount >= 1f)
                    videoPlayer.Stop();
            }
            else
                skipDisplay.fillAmount = 0f;
        }
    }

    public void Play()
    {
        // Activation comes first because Unity cannot start a coroutine on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(RunPlay());
    }

    public IEnumerator RunPlay()
    {
        waitingForPlay = true;
        videoDisplay.enabled = false;
        gameObject.SetActive(true);
        videoPlayer.Play();
        skipDisplay.fillAmount = 0f;

        // Polls each frame, since the player may not report playing right after Play is called.
        while (waitingForPlay)
        {
            if (videoPlayer.isPlaying)
                waitingForPlay = false;
            yield return 0;
        }

        while (videoPlayer.isPlaying)
        {
            if (!videoDisplay.enabled)
            {
                videoDisplay.enabled = true;
                videoDisplay.texture = videoPlayer.texture;
            }
            yield return 0;
        }

        gameObject.SetActive(false);
    }
}
