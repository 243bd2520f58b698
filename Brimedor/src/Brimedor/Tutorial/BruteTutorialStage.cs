/*
 * Runs the brute lesson on one configured level. Setup makes three other unit buttons
 * non-interactable and hides the brute button, the pause button and the Pyroblast spell. A
 * coroutine then guides the player to place a brute in front of the leftmost enemy viking and to
 * aim the brute's ability at the next viking. Each step waits until the previous viking is gone.
 * The pause count is raised around the placement prompt and the closing guide, but not around the
 * targeting prompt. At the end every control that setup changed is restored, and both lane-defence
 * tip coroutines start.
 */
using System;
using System.Collections;
using Brimedor.Army;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class BruteTutorialStage : TutorialStage {
		const string BruteName = "TrollFighterBrute";
		[SerializeField]
		float initialWait = 3f;
		[RuleName ("Levels"), SerializeField]
		string levelName = "Tutorial1_5";

		readonly UnitNameMatcher BruteMatcher = new UnitNameMatcher (UnitSide.Player, "TrollFighterBrute");

		[SerializeField]
		Vector2 placeBruteGrid = new Vector2 (3f, 1f);

		#region implemented abstract members of TutorialStage

		/// <summary>
		/// Returns true only when the level's name equals levelName exactly.
		/// </summary>
		protected override bool ShouldPlayThisTutorial (TrollsModel.Rules.LevelRule levelRule) {
			return levelRule.Name == levelName;
		}


		protected override void SetupTutorial () {
			base.SetupTutorial ();

			SetUnitButtonInteractable ("TrollSlingshotMulti", false);
			SetUnitButtonInteractable ("TrollRockShield", false);
			SetUnitButtonInteractable ("TrollShamanLightning", false);
			SetUnitButtonActive (BruteName, false);
			SetPauseButtonActive (false);
			SetSpellButtonActive ("SpellPyroblast", false);
			SetSpellButtonInteractable("SpellPyroblast", false);
		}


		protected override void StartTutorial () {
			StartCoroutine (DoTutorial ());
		}

		#endregion

		IEnumerator DoTutorial () {
			SetRecycleButtonInteractable (false);
			Stage.Instance.AllowFreeUltimate ();
			// The first viking is captured before the initial wait, and the later loop watches
			// this same reference.
			Viking firstViking = Stage.Instance.Registry.FindViking (new UnitSideMatcher (UnitSide.Enemy, TargetingSelectionType.Left, null, null, null));
			yield return new WaitForSeconds (initialWait);
			// The placement prompt appears only if the current army contains a brute.
			if (ArmyService.FindCurrentArmyData.Units.Contains (BruteName)) {
				SetUnitButtonActive (BruteName, true);
				Pause.Instance.PauseCount++;
				// The target cell is two columns to the left of the viking, so a viking at grid
				// (7, 2) gives (5, 2).
				yield return StartCoroutine (ShowUnit ("TUTORIAL_PLACE_BRUTE", BruteName, firstViking.Grid - Vector2.right * 2f, TutorialFocusRule.Quick));
				BlockInteractionArea ();
				yield return WaitForGuideToClose ();
				Pause.Instance.PauseCount--;
			}

			// From here the brute button stays unusable until the final restore, whether or not
			// the placement step ran.
			SetUnitButtonInteractable (BruteName, false);

			// Polls once per frame until the reference compares equal to null.
			while (firstViking != null) {
				yield return null;
			}
			Viking secondViking = Stage.Instance.Registry.FindViking (new UnitSideMatcher (UnitSide.Enemy, TargetingSelectionType.Left, null, null, null));
			yield return new WaitForSeconds (2f);
			Troll brute = Stage.Instance.Registry.FindTroll (new UnitNameMatcher (UnitSide.Player, BruteName));
			// The ability target uses the same two-columns-left offset, now taken from the second
			// viking.
			yield return StartCoroutine (ShowCastAbility ("TUTORIAL_USE_BRUTE_TARGETING", brute, secondViking.Grid - Vector2.right * 2f, null));
			BlockInteractionArea ();
			yield return WaitForGuideToClose ();

			while (secondViking != null) {
				yield return null;
			}

			SetUnitButtonInteractable ("TrollSlingshotMulti", true);
			SetUnitButtonInteractable ("TrollRockShield", true);
			SetUnitButtonInteractable ("TrollShamanLightning", true);
			SetUnitButtonInteractable (BruteName, true);
			SetSpellButtonInteractable ("SpellPyroblast", true);
			SetSpellButtonActive ("SpellPyroblast", true);

			ClearAllTutorial ();

			yield return new WaitForSeconds (1.5f);
			Pause.Instance.PauseCount++;
			OpenGuide ("TUTORIAL_BRUTE_FINISH", GuidePosition.BottomLeft, true, true);
			yield return WaitForGuideToClose ();
			Pause.Instance.PauseCount--;
			ClearAllTutorial ();
			SetRecycleButtonInteractable (true);
			SetPauseButtonActive (true);
			StartCoroutine (ShowDefendLaneWithUnitTips ());
			StartCoroutine (ShowDefendLaneWithSpellsTips ());
		}
	}
}
