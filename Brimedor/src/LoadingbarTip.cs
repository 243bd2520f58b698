/*
 * Shows a loading tip once TipService exists and swaps it every tipRecycleTime seconds while
 * Loading.IsLoading holds, closing the animation when loading ends; a click shows a new tip and
 * restarts the timer.
 */
using System.Collections;
using Brimedor;
using UnityEngine;
using UnityEngine.UI;

public class LoadingbarTip : MonoBehaviour
{
	[SerializeField] private Text loadingLabel;
	[SerializeField] private GameObject content;
	[SerializeField] private Animator tween;
	[SerializeField] private float tipRecycleTime = 10;
	private float startTime;

	public IEnumerator Start()
	{
		while (!TipService.HasInstance())
		{
			yield return null;
		}
		this.loadingLabel.text = TipService.Instance.GenerateTipLoc();
		this.tween.SetBool("IsOpen", true);
		startTime = Time.time;

		while (Loading.IsLoading)
		{
			yield return null;
			// Resetting startTime before starting ChangeTip keeps it to one swap per interval.
			if (Time.time >= startTime + tipRecycleTime)
			{
				startTime = Time.time;
				StartCoroutine(this.ChangeTip());
			}
		}

		this.tween.SetBool("IsOpen", false);
	}

	private IEnumerator ChangeTip()
	{
		this.tween.SetBool("IsOpen", false);
		// The 0.1-second pause lets the closing animation run before the text changes.
		yield return new WaitForSeconds(0.1f);
		this.loadingLabel.text = TipService.Instance.GenerateTipLoc();
		this.tween.SetBool("IsOpen", true);
	}

	public void OnClick()
	{
		if (TipService.HasInstance() && Loading.IsLoading)
		{
			startTime = Time.time;
			this.loadingLabel.text = TipService.Instance.GenerateTipLoc();
		}
	}
}
