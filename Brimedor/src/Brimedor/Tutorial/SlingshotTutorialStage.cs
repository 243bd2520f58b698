/*
 * Runs the slingshot lesson on one level. After guiding placement of the slingshot troll, it waits
 * for the leftmost viking to die. It then plays a mojo harvest at that viking's position and
 * focuses on the mojo display before a guide explains it. Setup hides Pyroblast, the unit button,
 * the mojo display and the pause button. The mojo display returns in ShowMojo, and the pause
 * button and Pyroblast return at the end.
 */
using System.Collections;
using Brimedor.Army;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class SlingshotTutorialStage : TutorialStage {
		[SerializeField]
		GameObject mojoPrefab;
		[SerializeField]
		float initialWait = 1f;
		[RuleName ("Levels"), SerializeField]
		string levelName = "Tutorial1_2";
		[RuleName ("Units"), SerializeField]
		string unitRule = "TrollSlingshotMulti";

		[SerializeField]
		Vector2 grid = new Vector2 (0, 2);

		[SerializeField]
		int mojoDiameter = 300;

		protected override bool ShouldPlayThisTutorial (LevelRule levelRule) {
			return levelRule.Name == levelName;
		}

		protected override void SetupTutorial () {
			SetSpellButtonActive ("SpellPyroblast", false);
			SetUnitButtonActive (unitRule, false);
			SetMojoActive (false);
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

			// Captured before the wait, and its position and reward are read only after it dies.
			Viking viking = Stage.Instance.Registry.FindViking (new UnitSideMatcher (UnitSide.Enemy, TargetingSelectionType.Left, null, null, null));

			yield return new WaitForSeconds (initialWait);
			if (ArmyService.FindCurrentArmyData.Units.Contains (unitRule)) {
				Pause.Instance.PauseCount++;
				yield return StartCoroutine (ShowUnit ("TUTORIAL_USE_SLINGSHOT_GUIDE", unitRule, grid, TutorialFocusRule.Quick));
				Pause.Instance.PauseCount--;
			}
			yield return WaitUntilUnitIsDead (viking);

			Vector2 position = viking.Position;
			// The reward comes from the viking's enemy rule, so the harvest shows the amount this
			// viking gives.
			int amount = viking.Rule.Enemy.MojoReward;
			yield return WaitForSeconds (1f);
			Pause.Instance.PauseCount++;
			yield return StartCoroutine (ShowMojo (position, amount));

			Pause.Instance.PauseCount--;
			SetPauseButtonActive (true);
			SetSpellButtonActive ("SpellPyroblast", true);
			StartCoroutine (ShowDefendLaneWithUnitTips ());
			StartCoroutine (ShowDefendLaneWithSpellsTips ());
		}

		IEnumerator ShowMojo (Vector3 position, int amount) {
			Singleton<MojoEffectManager>.Instance.Harvest (position, amount);
			SetMojoActive (true);

			yield return new WaitForSeconds (0.5f);
			// The focus circle goes from the default start size to mojoDiameter, 300 by default,
			// over 0.5 s in and 0.5 s out.
			ShowTutorialAtMojo (false, false, new TutorialFocusRule {
				Diameter = mojoDiameter,
				StartDiameter = TutorialFocusRule.Default.StartDiameter,
				StartDuration = 0.5f,
				EndDuration = 0.5f
			}, false, null);
			yield return WaitForFocusToComplete ();
			OpenGuide ("TUTORIAL_MOJO_GUIDE", GuidePosition.BottomLeft, true, false);
			yield return WaitForGuideToClose ();
			// Called after the guide closes to complete the focus.
			Singleton<TutorialFocus>.Instance.FinishStart ();
		}
	}
}
