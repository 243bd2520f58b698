/*
 * Teaches recycling on one level. It points at the recycle button, drags a hint hand to the
 * rock-shield troll, and waits for that troll to be gone. DoTutorial keeps the pause count raised
 * across the whole sequence and the closing guide. Only after that does it re-enable the pause
 * button and start the tips. The recycle button comes back during the lesson, or in DoStopTutorial
 * if the lesson is stopped.
 */
using System.Collections;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class RecycleTutorialStage : TutorialStage {
		[SerializeField]
		float initialWait = 1f;
		[SerializeField]
		float finishWait = 1f;
		[RuleName ("Levels"), SerializeField]
		string levelName = "Tutorial1_5";
		[RuleName ("Units"), SerializeField]
		string unitRuleName = "TrollRockShield";

		protected override bool ShouldPlayThisTutorial (LevelRule levelRule) {
			return levelRule.Name == levelName;
		}

		protected override void SetupTutorial () {
			SetPauseButtonActive (false);
			SetRecycleButtonActive (false);
		}

		protected override void DoStopTutorial () {
			base.DoStopTutorial ();
			SetRecycleButtonActive (true);
			SetPauseButtonActive (true);
		}

		protected override void StartTutorial () {
			StartCoroutine (DoTutorial ());
		}

		IEnumerator ShowRecycleTutorial () {
			// Looks up the player's troll by unit name. The hand is aimed at its grid cell once,
			// before the wait loop.
			Troll trollRock = Stage.Instance.Registry.FindTroll (new UnitNameMatcher (UnitSide.Player, unitRuleName));
			OpenGuide ("TUTORIAL_USE_RECYCLE_GUIDE", GuidePosition.BottomLeft, false, true);

			yield return new WaitForSeconds (0.2f);
			ShowTutorialAtRecycleButton (true, false, TutorialFocusRule.Default, false, null);
			yield return new WaitForSeconds (0.5f);

			SetRecycleButtonActive (true);
			yield return WaitForFocusToComplete ();
			yield return new WaitForSeconds (1f);
			// FinishStart runs only when a focus instance exists.
			if (TutorialFocus.HasInstance ())
				TutorialFocus.Instance.FinishStart ();
			DragHandFromRecycleButtonToGrid (trollRock.Grid);
			yield return new WaitForSeconds (0.4f);

			// Ends when the troll reference compares equal to null.
			while (trollRock != null) {
				yield return null;
			}
			CloseGuide ();
			ClearAllTutorial ();
		}

		IEnumerator DoTutorial () {
			Stage.Instance.AllowFreeUltimate ();

			yield return new WaitForSeconds (initialWait);
			Pause.Instance.PauseCount++;
			yield return ShowRecycleTutorial ();
			yield return new WaitForSeconds (finishWait);
			OpenGuide ("TUTORIAL_USE_RECYCLE_GUIDE_FINISH", GuidePosition.BottomLeft, true, true);
			yield return WaitForGuideToClose ();
			Pause.Instance.PauseCount--;
			SetPauseButtonActive (true);
			StartCoroutine (ShowDefendLaneWithUnitTips ());
			StartCoroutine (ShowDefendLaneWithSpellsTips ());
		}
	}
}
