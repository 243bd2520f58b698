/*
 * Gives a forced-placement hint on the listed Forest levels for up to two vikings in turn. For
 * each viking whose row holds no troll, ShowUnitThenForce finds the first free cell at the left
 * edge of that row. It waits for the viking to advance to warningLane, points the player at the
 * slingshot troll, and pauses the game once the viking reaches forceLane until the unit is placed.
 * Between the two vikings, the coroutine waits for IsReady to report the unit again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class FreeUltimateTutorialStage : TutorialStage {
		[SerializeField]
		int warningLane;
		[SerializeField]
		int forceLane;
		[RuleName ("Levels"), SerializeField]
		List<string> levelNames = new List<string> () { "Forest1_4", "Forest1_5" };
		[RuleName ("Units"), SerializeField]
		string unitRule = "TrollSlingshotMulti";

		protected override bool ShouldPlayThisTutorial (LevelRule levelRule) {
			return levelNames.Contains (levelRule.Name);
		}

		protected override void SetupTutorial () {
		}

		protected override void DoStopTutorial () {
		}

		protected override void StartTutorial () {
			StartCoroutine (DoTutorial ());
		}

			IEnumerator DoTutorial () {
				Viking closestViking = null;
				// Polls each frame while the fight lasts, until the matcher finds a viking.
				while (Stage.Instance.Fight && closestViking == null) {
					closestViking = Stage.Instance.Registry.FindViking (Matchers.LeftmostVikingInGridMatcher);
					yield return null;
				}
				// The lane is the y part of the grid position, truncated to an int.
				int lane = (int)closestViking.Grid.y;
				if (!IsLaneDefended (lane)) {
					yield return StartCoroutine (ShowUnitThenForce (unitRule, closestViking));
				}

				while (!IsReady (unitRule)) {
					yield return null;
				}
				Viking nextClosestViking = null;
				// The second search uses LeftmostDamage selection and is given the first viking
				// and its lane.
				UnitSideMatcher matcher = new UnitSideMatcher (UnitSide.Enemy, TargetingSelectionType.LeftmostDamage, null, new List<Unit> { closestViking }, new List<int> { lane });
				while (Stage.Instance.Fight && nextClosestViking == null) {
					nextClosestViking = Stage.Instance.Registry.FindViking (matcher);
					yield return null;
				}
				lane = (int)nextClosestViking.Grid.y;
				if (!IsLaneDefended (lane)) {
					yield return StartCoroutine (ShowUnitThenForce (unitRule, nextClosestViking));
				}
			StartCoroutine (ShowDefendLaneWithUnitTips ());
			StartCoroutine (ShowDefendLaneWithSpellsTips ());
		}

		bool IsLaneDefended (int lane) {
			IEnumerable<Troll> trolls = Stage.Instance.Registry.FindTrolls (Matchers.AllTrollsInGridMatcher);
			// A lane counts as defended when any troll in the grid shares its row, so a troll at
			// (2, 1) defends lane 1.
			return trolls.Any (t => t.Grid.y == lane);
		}

		IEnumerator ShowUnitThenForce (string unitName, Viking viking) {
			Vector2 grid = new Vector2 (Stage.Instance.GridRect.xMin, viking.Grid.y);
			// Steps right past reserved cells: with xMin 0 and cells 0 and 1 taken, the hint
			// targets x = 2.
			while (Stage.Instance.Registry.IsReserved (grid)) {
				++grid.x;
			}
			// Also stops waiting if the viking is gone.
			while (viking != null && viking.Grid.x > warningLane) {
				yield return null;
			}

			LimitInteractionArea (grid);
			yield return StartCoroutine (DoEnsureMojoAvailable (UnitService.GetCost (unitName)));
			ShowTutorialAtUnit (unitName, false, false, TutorialFocusRule.Default, false, null);
			yield return new WaitForSeconds (0.5f);
			SetUnitButtonActive (unitName, true);
			yield return new WaitForSecondsOrFunc (1f, () => !IsReady (unitName));

			// Searched again because a cell may have been reserved during the waits above.
			while (Stage.Instance.Registry.IsReserved (grid)) {
				++grid.x;
			}

			LimitInteractionArea (grid);

			DragHandFromUnitSlotToGrid (unitName, grid);
			// Mojo is topped up each frame while the unit stays ready. Once the viking reaches
			// forceLane, the game is paused and the hint is shown again until the unit is no
			// longer ready.
			while (IsReady (unitName)) {
				yield return StartCoroutine (DoEnsureMojoAvailable (UnitService.GetCost (unitName)));
				yield return null;
				if (viking != null) {
					if (viking.Grid.x <= forceLane) {
						Pause.Instance.PauseCount++;
						ShowTutorialAtUnit (unitName, true, false, TutorialFocusRule.Default, false, null);
						while (IsReady (unitName)) {
							yield return null;
						}
						Pause.Instance.PauseCount--;
					}
				}
			}

			CloseGuide ();
			ClearAllTutorial ();
		}
	}
}
