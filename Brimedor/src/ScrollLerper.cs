/*
 * While move is set, Update sweeps the scroll view's horizontal position from 0 to 1 over duration
 * seconds. It then holds at 1 because Mathf.Lerp clamps its input. Play starts the sweep and Reset
 * rewinds it.
 */
using UnityEngine;

public class ScrollLerper : MonoBehaviour {

	public ScrollRectExt scrollrect;
	float timer;
	bool  move;
	public float duration = 4f;

	void Update()
	{
		if (move)
		{
			scrollrect.normalizedPosition = new Vector2(Mathf.Lerp(0f, 1f, timer / duration), scrollrect.normalizedPosition.y);
			timer += Time.deltaTime;
		}
	}

	[ExposeInEditor]
	void Play()
	{
		move = true;
	}

	[ExposeInEditor]
	void Reset()
	{
		timer = 0;
		move = false;
		scrollrect.normalizedPosition = new Vector2(0, scrollrect.normalizedPosition.y);
	}
}
