/*
 * Builds one campaign chapter's map inside a scroll view. Initialize makes this object the
 * ScrollRect content, wires the stabilizer and parallax layers, and clears the old button from
 * each slot. It then instantiates one button prefab per level name at the matching slot in
 * buttonPositions and matches each button to its Level by rule name. The last Available or
 * Unlocked level found decides where the view scrolls. UpdateButtons repeats the state and scroll
 * pass on the buttons Initialize created, so Initialize must run first. Levels beyond the number
 * of slots get no button, only an error log.
 */
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using TrollsModel.Rules;
using static Levels;

namespace Brimedor.Campaign
{
	public class CampaignChapterLayout : BehaviourExt
	{
		/// <summary>
		/// Set by Initialize. UpdateButtons reads the level names from it, so it must be set before
		/// that call.
		/// </summary>
		public CampaignChapterRule Rule { get; set; }

		[SerializeField]
		LevelButton levelButton = null;

		[SerializeField]
		LevelButton specialButton = null;

		[SerializeField]
		LevelButton finalButton = null;

		[SerializeField]
		ScrollRectParallax[] parallaxLayers = null;

		[SerializeField]
		Transform[] buttonPositions = null;

		/// <summary>
		/// Duration passed to ScrollRectFocus for the animated move from the previous level to a
		/// newly unlocked one in Initialize.
		/// </summary>
		const float scrollToNextLevelSpeed = 1.8f;

		public void Initialize(ScrollRect scrollRect, LocalizedText titleText, CampaignChapterRule thisRule)
		{
			// Assumes the ScrollRect carries a ScrollRectContentTransformStabilizer, because
			// SetValues is called on it with no null check.
			var stabilizer = scrollRect.GetComponent<ScrollRectContentTransformStabilizer>();
			stabilizer.SetValues(gameObject, parallaxLayers);

			Rule = thisRule;
			// Makes this chapter's RectTransform the scrolled content, so it replaces whatever
			// content the ScrollRect showed before.
			scrollRect.content = transform as RectTransform;

			titleText.Key = Rule.NameLocalizationKey;

			foreach(var parallax in parallaxLayers)
			{
				parallax.ScrollRect = scrollRect;
			}

			// Only the first child of each slot is removed, which is the button left by an earlier
			// Initialize. Destroy is deferred to the end of the frame, so that old object still
			// exists for the rest of this method.
			foreach(var lb in buttonPositions)
			{
				if(lb.childCount > 0)
				{
					Destroy(lb.GetChild(0).gameObject);
				}
			}

			int availableIndex = 0;
			// These two locals track the scroll target. availableIndex is the last level that
			// passes the Available or Unlocked check. lastLevelCompleted is false when that last
			// match came from the Unlocked check, which runs second. Example: levels 0-3 Available
			// and level 4 Unlocked give 4 and false. If no level matches, they stay 0 and true.
			bool lastLevelCompleted = true;
			for(int i = 0; i < Rule.LevelNames.Count; ++i)
			{
				if(i < buttonPositions.Length)
				{
					GameObject go = null;
					// Slot 5 uses the special prefab and slot 11 uses the final prefab when those
					// are assigned. Any other index, or an unassigned special or final prefab,
					// falls back to the regular level button.
					if (i == 5 && specialButton != null)
					{
						go = Instantiate(specialButton.gameObject);
					}
					else if (i == 11 && finalButton != null)
					{
						go = Instantiate(finalButton.gameObject);
					}
					else if (this.levelButton != null)
					{
						go = Instantiate(this.levelButton.gameObject);
					}
					else
					{
						UnityEngine.Debug.LogError("Nullref to levelButtonPrefab"); 
					}
					go.transform.SetParent(buttonPositions[i]);
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localScale = Vector3.one;
					go.name = Rule.LevelNames[i];


					var levelButton = go.GetComponent<LevelButton>();
					// Searches all levels by rule name again for every button.
					levelButton.Level = Levels.AllLevels().Find(x => x.LevelRule.Name == Rule.LevelNames[i]);
					if (levelButton.Level.Available)
					{
						availableIndex = i;
						lastLevelCompleted = true;
					}
					if (levelButton.Level.Unlocked)
					{
						availableIndex = i;
						lastLevelCompleted = false;
					}
					levelButton.index = i;
					levelButton.UpdateLayout();
				}
				else
				{
					Log.Error(string.Empty, "Not enough button locations for " + Rule.Name, null);
				}
			}

			// Resets the content's anchored position to the origin before the scroll target is
			// applied.
			RectTransform.anchoredPosition = Vector2.zero;

			var scrollRectFocus = scrollRect.GetComponent<ScrollRectFocus>();
			if(scrollRectFocus != null)
			{
				// When the target is unlocked but not completed, the view first snaps to the level
				// before it, then moves on to the target over scrollToNextLevelSpeed, showing
				// progress advance.
				if (!lastLevelCompleted)
				{
					scrollRectFocus.FocusOnRectTransform(buttonPositions[availableIndex - 1] as RectTransform, null, 0f, type: ScrollRectFocus.LerpType.Linear);
				}
				scrollRectFocus.FocusOnRectTransform(buttonPositions[availableIndex] as RectTransform, null, lastLevelCompleted ? 0 : scrollToNextLevelSpeed, type: ScrollRectFocus.LerpType.SmoothStep);
			}
			else if(Rule.LevelNames.Count > 0)
			{
				// Without a focus component, the view jumps to a fraction of the scroll width. For
				// example, availableIndex 3 of 12 levels gives 0.25. The Count check avoids
				// dividing by zero.
				scrollRect.horizontalNormalizedPosition = (float)availableIndex / Rule.LevelNames.Count;
			}
		}

		/// <summary>
		/// Refreshes in place the buttons Initialize created, finding each slot's LevelButton with
		/// GetComponentInChildren, then recomputes the scroll target with the same rules.
		/// </summary>
		public void UpdateButtons(ScrollRect scrollRect)
		{
			int availableIndex = 0;
			bool lastLevelCompleted = true;
			for(int i = 0; i < Rule.LevelNames.Count; ++i)
			{
				if(i < buttonPositions.Length)
				{
					var levelButton = buttonPositions[i].GetComponentInChildren<LevelButton>();
					levelButton.Level = Levels.AllLevels().Find(x => x.LevelRule.Name == Rule.LevelNames[i]);
					if (levelButton.Level.Available)
					{
						availableIndex = i;
						lastLevelCompleted = true;
					}
					if (levelButton.Level.Unlocked)
					{
						availableIndex = i;
						lastLevelCompleted = false;
					}
					levelButton.index = i;
					levelButton.UpdateLayout();
				}
				else
				{
					Log.Error(string.Empty, "Not enough button locations for " + Rule.Name, null);
				}
			}

			RectTransform.anchoredPosition = Vector2.zero;

			var scrollRectFocus = scrollRect.GetComponent<ScrollRectFocus>();
			if(scrollRectFocus != null)
			{
				if (!lastLevelCompleted)
				{
					scrollRectFocus.FocusOnRectTransform(buttonPositions[availableIndex - 1] as RectTransform, null, 0f, type: ScrollRectFocus.LerpType.Linear);
				}
				// The time here is a literal 2 rather than scrollToNextLevelSpeed.
				scrollRectFocus.FocusOnRectTransform(buttonPositions[availableIndex] as RectTransform, null, lastLevelCompleted ? 0 : 2, type: ScrollRectFocus.LerpType.SmoothStep);
			}
			else if(Rule.LevelNames.Count > 0)
			{
				scrollRect.horizontalNormalizedPosition = (float)availableIndex / Rule.LevelNames.Count;
			}
		}

		/// <summary>
		/// Draws a red sphere at each button slot's world position in the Scene view.
		/// </summary>
		void OnDrawGizmos()
		{
			Gizmos.color = Color.red;
			for(int i = 0; i < buttonPositions.Length; ++i)
			{
				Gizmos.DrawSphere(buttonPositions[i].position, 0.25f);
			}
		}
	}
}
