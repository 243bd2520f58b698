/*
 * Scrolls a ScrollRect smoothly so that a target element or anchored position comes into view.
 * Each request is turned into a normalized scroll position, and Update then steps a timed
 * interpolation through MoveToTarget until it ends or a user drag cancels it. The callback fires
 * once, with false when the move ends or is instant and with true when a drag interrupts it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollRectFocus : MonoBehaviour, IBeginDragHandler
{	
	/// <summary>
	/// Receives true when a drag interrupted the move and false when the move reached its end.
	/// </summary>
	public delegate void DoneScrolling(bool interrupted);
	public enum LerpType { Linear, EaseOut, EaseIn, Exponential, SmoothStep, SmootherStep }

	#region Serialized Variables

	[SerializeField]
	public UnityEngine.UI.ScrollRect _ScrollRect;
	
	float lerpTime = 1;
	/// <summary>
	/// Extra multiplications applied in Exponential mode; at 1 the curve is perc squared.
	/// </summary>
	int ExponentialItterations = 1;

	#endregion Serialized Variable

	#region MonoBehaviour Functions

	void Start()
	{
		Initialize();
	}

	void Initialize()
	{
		if (_ScrollRect.content != null) {
			contentPanel = _ScrollRect.content;
		}
		if (_ScrollRect.viewport != null) {
			viewportPanel = _ScrollRect.viewport;
		}
	}

	void Update()
	{
		if(move){
			// Marks every transform under the scroll rect as changed while moving, so code that
			// watches Transform.hasChanged sees the scroll.
			var screenPositionables = _ScrollRect.GetComponentsInChildren<Transform>();
			
			for(int i=0; i<screenPositionables.Length;++i)
				screenPositionables[i].hasChanged = true;

			MoveToTarget();

			// The move ended this frame, so blockers are cleared.
			if (!move) {
				Singleton<InputBlocker>.Instance.ClearAllBlockers(false);
			}
		}
	}

	#endregion MonoBehaviour Functions

	#region Public Functions

	/// <summary>
	/// Lerps the scroll rect so that the given target comes into focus.
	/// </summary>
	public void FocusOnRectTransform(RectTransform target, DoneScrolling done, float duration, bool disableInputWhileLerping = false, LerpType type = LerpType.Linear)
	{
		if(target == null){
			Log.Error(LogTag.ScrollrectFocus, "No target to scoll to. returning.");
			return;
		}
		// Converts the target into a content anchored position offset by half the viewport, then
		// reuses the position-based path.
		Vector2 anchoredPos = GetAnchoredTargetPos(target);

		FocusOnPosition(anchoredPos, done, duration, disableInputWhileLerping, type);
	}

	/// <summary>
	/// Lerps the scroll rect so that its content ends up at the given anchored position.
	/// </summary>
	public void FocusOnPosition(Vector2 targetPos, DoneScrolling done, float duration, bool disableInputWhileLerping = false, LerpType type = LerpType.Linear)
	{

		if (_ScrollRect.content != null) {
			contentPanel = _ScrollRect.content;
		}

		// Snap ScrollRect to calculated position.
		var normalizedPos = _ScrollRect.normalizedPosition;

		// Set content position to our destination.
		contentPanel.anchoredPosition = targetPos;

		// Get normalized pos for that snapped position.
		var tempDest = _ScrollRect.normalizedPosition;

		// Clamping to 0..1 keeps the destination inside the scrollable range when the requested
		// position lies past an edge.
		tempDest = new Vector2(Mathf.Clamp01(tempDest.x), Mathf.Clamp01(tempDest.y));

		// Revert ScrollRect back to original position.
		_ScrollRect.normalizedPosition = normalizedPos;

		// Normalized position to move the ScrollRect to with specified lerping.
		SetNormalizedDestination(tempDest, done, duration, disableInputWhileLerping, type);
	}

	public void SetNormalizedDestination(Vector2 targetPos, DoneScrolling done, float duration, bool disableInputWhileLerping = false, LerpType type = LerpType.Linear)
	{
		// A move starts from the current normalized position, so a new request made during a move
		// starts from wherever the previous one had reached.
		lerpStartPos = _ScrollRect.normalizedPosition;
		lerpEndPos = new Vector2(Mathf.Clamp01(targetPos.x), Mathf.Clamp01(targetPos.y));
		whenDone = done;

		// A zero or negative duration jumps straight to the end and calls back at once, without
		// touching input blockers or starting Update's loop.
		if (duration <= 0)
		{
			_ScrollRect.normalizedPosition = lerpEndPos;
			if (whenDone != null) {
				// The field is cleared before the call, so a new callback set from inside this one
				// is not wiped afterwards.
				DoneScrolling callback = whenDone;
				whenDone = null;
				callback (false);
			}
			return;
		}
		if (disableInputWhileLerping) {
			Singleton<InputBlocker>.Instance.AddBlocker();
		}
		else
		{
			Singleton<InputBlocker>.Instance.ClearAllBlockers(false);
		}
		disableInput = disableInputWhileLerping;
		lerpTime = duration;
		currentLerpTime =0;
		lerpType = type;
		move = true;
	}

	/// <summary>
	/// Main lerping function
	/// </summary>
	public void MoveToTarget()
	{
		// Overshoot is clamped so the last frame lands exactly on perc 1; for example, a duration
		// of 0.5 with 0.25 elapsed gives perc 0.5, which EaseOut turns into about 0.71.
		currentLerpTime+=Time.deltaTime;
		if(currentLerpTime > lerpTime)
		{
			currentLerpTime = lerpTime;
			move = false;
		}

		float perc = currentLerpTime/lerpTime;

		// Linear has no case and keeps perc unchanged.
		switch (lerpType)
		{
		case LerpType.EaseOut:
			perc = Mathf.Sin(perc * Mathf.PI * 0.5f);
			break;
		case LerpType.EaseIn:
			perc = 1.0f - Mathf.Cos(perc * Mathf.PI * 0.5f);
			break;
		case LerpType.Exponential:
			float tPow = perc;
			for(int i =0; i< ExponentialItterations; ++i){
				perc*=tPow;
			}
			break;
		case LerpType.SmoothStep:
			perc = perc * perc * (3.0f - 2.0f * perc);
			break;
		case LerpType.SmootherStep:
			perc = perc * perc * perc * (perc * (6.0f * perc - 15.0f) + 10.0f);
			break;
		}
		_ScrollRect.normalizedPosition = Vector2.Lerp(lerpStartPos, lerpEndPos, perc);

		if(currentLerpTime >= lerpTime) {
			move = false;
			if (whenDone != null) {
				DoneScrolling callback = whenDone;
				whenDone = null;
				callback (false);
			}
		}
	}

	public Vector2 GetAnchoredTargetPos(RectTransform target)
	{
		// Falls back to the scroll rect's own content and viewport when they are not cached yet;
		// if either is missing, it logs and returns (-1, -1).
		if (contentPanel == null) {
			if (_ScrollRect.content == null) {
				Debug.LogError ("ScrollRectFocus: _ScrollRect.content is null! Returning Vector2.NegativeOne");
				return Vector2.one * -1.0f;
			}
			contentPanel = _ScrollRect.content;
		}

		if (viewportPanel == null) {
			if (_ScrollRect.viewport == null) {
				Debug.LogError ("ScrollRectFocus: _ScrollRect.viewport is null! Returning Vector2.NegativeOne");
				return Vector2.one * -1.0f;
			}
			viewportPanel = _ScrollRect.viewport;
		}

		// Forces pending layout so the world positions read below match the current frame.
		Canvas.ForceUpdateCanvases();

		// For example, content at (0, 0) and target at (300, -200) in scroll-rect space, with a
		// 400 by 300 viewport, give (-300, 200) plus (200, 150), which is (-100, 350).
		Vector2 anchoredPos = (Vector2)_ScrollRect.transform.InverseTransformPoint(contentPanel.position)
			- (Vector2)_ScrollRect.transform.InverseTransformPoint(target.position);

		anchoredPos +=  new Vector2(viewportPanel.rect.width *0.5f, viewportPanel.rect.height * 0.5f);

		return anchoredPos;
	}

	#endregion Public Functions

	#region Private Functions

	public void OnBeginDrag(PointerEventData data)
	{
		if (disableInput) {
			return;
		}

		// Stop any funny business.
		move = false;
		// An interrupted move reports true, unlike normal completion.
		if(whenDone != null){
			whenDone(true);
			whenDone = null;
		}
	}

	#endregion Private Functions

	#region Variables

	bool move = false;
	RectTransform contentPanel;
	RectTransform viewportPanel;

	float currentLerpTime;
	Vector2 lerpStartPos;
	Vector3 lerpEndPos;
	LerpType lerpType;

	DoneScrolling whenDone;
	bool disableInput = false;

	#endregion Variables
}
