using System.Collections;
using UnityEngine;

/// <summary>
/// A black cover over the whole game for scene changes. HideGame fades it in and ShowGame fades it
/// out; both run in real time, so a paused game still fades, and can be waited on.
/// </summary>
public class FadeToBlack : Singleton<FadeToBlack>
{
    [SerializeField]
    private CanvasGroup cover;

    [SerializeField]
    private float duration = 0.3f;

    /// <summary>
    /// True once a fade to black has finished, false again once the game shows.
    /// </summary>
    public bool IsHidden { get; private set; }

    public Coroutine HideGame()
    {
        return StartCoroutine(Fade(true));
    }

    public Coroutine ShowGame()
    {
        return StartCoroutine(Fade(false));
    }

    private IEnumerator Fade(bool hide)
    {
        float from = hide ? 0 : 1;
        float to = hide ? 1 : 0;
        if (cover != null)
        {
            cover.blocksRaycasts = true;
            for (float time = 0; time < duration; time += Time.unscaledDeltaTime)
            {
                cover.alpha = Mathf.Lerp(from, to, time / duration);
                yield return null;
            }
            cover.alpha = to;
            // Input reaches the game again only once it shows.
            cover.blocksRaycasts = hide;
        }
        IsHidden = hide;
    }
}
