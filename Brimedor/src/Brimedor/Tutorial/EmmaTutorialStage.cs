/*
 * Runs the TrollEmmaTrilane lesson on one level. Setup hides that unit's button and the pause
 * button. After a short wait, if the army contains the unit, the coroutine shows the unit guide at
 * a fixed grid cell and keeps the pause count raised only while that guide runs. The pause button
 * comes back at the normal end and also in DoStopTutorial, and the lane-defence tips then start.
 */
using System.Collections;
using Brimedor.Army;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class EmmaTutorialStage : TutorialStage {
		[SerializeField]
		float initialWait = 1f;
		[RuleName ("Levels"), SerializeField]
		string levelName = "Tutorial1_4";
		[RuleName ("Units"), SerializeField]
		string unitRule = "TrollEmmaTrilane";

		[SerializeField]
		Vector2 grid = new Vector2 (0, 2);

		protected override bool ShouldPlayThisTutorial (LevelRule levelRule) {
			return levelRule.Name == levelName;
		}

		protected override void SetupTutorial () {
			SetUnitButtonActive (unitRule, false);
			SetPauseButtonActive (false);
		}

		protected override void DoStopTutorial () {
			base.DoStopTutorial ();
			SetPauseButtonActive (true);
		}

		protected override void StartTutorial () {
			StartCoroutine (DoTutorial ());
		}

		IEnumerator DoTutorial () {
			Stage.Instance.AllowFreeUltimate ();

			yield return new WaitForSeconds (initialWait);
			if (ArmyService.FindCurrentArmyData.Units.Contains (unitRule)) {
				Pause.Instance.PauseCount++;
				yield return StartCoroutine (ShowUnit ("TUTORIAL_USE_EMMA_GUIDE", unitRule, grid, TutorialFocusRule.Default));
				Pause.Instance.PauseCount--;
			}

			SetPauseButtonActive (true);
			StartCoroutine (ShowDefendLaneWithUnitTips ());
			StartCoroutine (ShowDefendLaneWithSpellsTips ());
		}
	}
}
