/*
 * Shows a one-time panel for the first shard. CheckInitial hides the panel when any upgrade
 * already has shards; otherwise it leaves the panel active but transparent and click-through. Show
 * sets the background and shard icon, and its coroutine opens a guide, waits until the guide
 * closes and fades the panel in. Close fades it out, deactivates it and runs the callback given to
 * Show.
 */
using System.Collections;
using Brimedor;
using Brimedor.Tutorial;
using TrollsModel.TutorialRules;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

public class FirstShardPanel : MonoBehaviour {
    public RawImage background;

    public CanvasGroup canvasGroup;
    public Image shardIcon;

    private UnityEngine.Events.UnityAction onCloseAction;

    private bool isActive;

    public float fadeSpeed = 3.0f;

    public bool IsBeingShown()
    {
        return isActive;
    }

    /// <summary>
    /// Example: with every upgrade at 0 shards, the loop finishes and the panel stays active at
    /// alpha 0. A single upgrade with 2 shards deactivates the panel at once without touching
    /// alpha.
    /// </summary>
    public void CheckInitial() {
        gameObject.SetActive(true);

        foreach (var rule in Rules.Upgrades.Values) {
            var upgrade = Upgrades.Instance.Upgrade(rule);

            if (upgrade.Shards <= 0) {
                continue;
            }

            gameObject.SetActive(false);
            return;
        }
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }

    public void Show(Texture backgroundImage, string unitID, UnityEngine.Events.UnityAction onClose = null) {

		background.texture = backgroundImage;
        shardIcon.sprite = ShardSpriteRegistry.FindByName(unitID).Sprite;

		onCloseAction = onClose;
		
		StartCoroutine(OpenAnim());
    }

    IEnumerator OpenAnim() {
        // IsBeingShown reports true from here until the fade-in ends, covering both one-second
        // waits and the time the guide is open.
        isActive = true;

		yield return new WaitForSeconds(1);

        Tutorials.Instance.OpenGuide(new GuideRule("GUIDE_FIRST_SHARD", false, true) { Position = GuidePosition.BottomLeft }); // Bottom, because the stage is top aligned

        yield return new WaitForSeconds(1);

		while (Brimedor.Guide.Instance.IsOpen) {
			yield return null;
		}

        canvasGroup.blocksRaycasts = true;
		// With fadeSpeed 3 the fade-in takes about a third of a second.
		while (canvasGroup.alpha < 1.0f) {
			canvasGroup.alpha += Time.deltaTime * fadeSpeed;
			yield return null;
		}

        isActive = false;
    }

    public void Close() {
        StartCoroutine(CloseAnim());
    }

	IEnumerator CloseAnim() {

		while (canvasGroup.alpha > 0.0f) {
			canvasGroup.alpha -= Time.deltaTime * fadeSpeed;
			yield return null;
		}

        canvasGroup.blocksRaycasts = false;

		gameObject.SetActive(false);

		if (onCloseAction != null) {
			onCloseAction();
		}
	}
}
