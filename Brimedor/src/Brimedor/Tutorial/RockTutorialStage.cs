/*
 * Runs the rock-shield lesson on one level. Setup makes the slingshot button non-interactable and
 * hides Pyroblast, the rock-shield button and the pause button. After the initial wait, if the
 * army contains the unit, the coroutine shows it and guides its placement at a fixed cell, raising
 * the pause count only during that guide. Afterwards the slingshot button and Pyroblast return and
 * the tips start. The pause button is restored only in DoStopTutorial.
 */
using System.Collections;
using Brimedor.Army;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class RockTutorialStage : TutorialStage {
		[SerializeField]
		float initialWait = 1f;
		[RuleName ("Levels"), SerializeField]
		string levelName = "Tutorial1_3";
		[RuleName ("Units"), SerializeField]
		string unitRule = "TrollRockShield";

		[SerializeField]
		Vector2 grid = new Vector2 (4, 2);

		protected override bool ShouldPlayThisTutorial (LevelRule levelRule) {
			return levelRule.Name == levelName;
		}

		protected override void SetupTutorial () {
			SetUnitButtonInteractable ("TrollSlingshotMulti", false);
			SetSpellButtonActive ("SpellPyroblast", false);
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

			Viking viking = Stage.Instance.Registry.FindViking (new UnitSideMatcher (UnitSide.Enemy, TargetingSelectionType.Left, null, null, null));

			yield return new WaitForSeconds (initialWait);
			if (ArmyService.FindCurrentArmyData.Units.Contains (unitRule)) {
				SetUnitButtonActive (unitRule, true);
				Pause.Instance.PauseCount++;
				// The placement cell is grid (4, 2) unless it is changed in the inspector.
				yield return StartCoroutine (ShowUnit ("TUTORIAL_USE_ROCK_GUIDE", unitRule, grid, TutorialFocusRule.Quick));
				Pause.Instance.PauseCount--;
			}
			SetUnitButtonInteractable ("TrollSlingshotMulti", true);
			SetSpellButtonActive ("SpellPyroblast", true);
			StartCoroutine (ShowDefendLaneWithUnitTips ());
			StartCoroutine (ShowDefendLaneWithSpellsTips ());
		}
	}
}
