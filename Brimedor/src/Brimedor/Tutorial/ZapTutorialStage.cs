/*
 * Tutorial for the level whose name equals levelName. At setup it hides or locks the other unit,
 * spell, recycle and pause buttons. At start it runs a recycle step and then a zap step, unlocks
 * the buttons and starts both reminder loops. Pause.Instance.PauseCount is raised around the
 * guided parts and lowered again after each one.
 */
using System;
using System.Collections;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial
{
	public class ZapTutorialStage : TutorialStage
	{
		[RuleName("Levels")]
		[SerializeField]private string levelName = "Tutorial1_4";	
		[RuleName("Units")]
		[SerializeField]private string unitRuleName = "TrollRockShield";
		[RuleName("Units")]
		[SerializeField]private string zapUnitRule = "TrollShamanLightning";

		/// <summary>
		/// Exact, case-sensitive comparison of the level rule's name.
		/// </summary>
		protected override bool ShouldPlayThisTutorial(LevelRule levelRule)
		{
			return levelRule.Name == levelName;
		}

		/// <summary>
		/// Runs at level setup, before start. The buttons locked here are unlocked again at the end
		/// of DoTutorial.
		/// </summary>
		protected override void SetupTutorial()
		{
			// lock the troll buttons..
			SetUnitButtonInteractable("TrollSlingshotMulti", false);
			SetUnitButtonInteractable("TrollRockShield", false);
			SetSpellButtonActive("SpellPyroblast", false);
			SetUnitButtonActive(zapUnitRule, false);
			SetRecycleButtonActive(false); // locked on start..
			SetPauseButtonActive(false);
		}
		
		#region Overrides of TutorialStage
		/// <summary>
		/// Restores the pause button that SetupTutorial hid.
		/// </summary>
		protected override void DoStopTutorial()
		{
			base.DoStopTutorial();
			
			SetPauseButtonActive(true);
		}
		#endregion

		protected override void StartTutorial()
		{
			StartCoroutine(DoTutorial());
		}

		private IEnumerator DoTutorial()
		{
			Stage.Instance.AllowFreeUltimate();
			BlockInteractionArea();
			yield return new WaitForSeconds(2f);
			// Paired with the decrement at the end of ShowRecycleTutorial.
			Pause.Instance.PauseCount++;
			yield return ShowRecycleTutorial();
			yield return ShowZapTutorial();
			
			SetUnitButtonInteractable("TrollSlingshotMulti", true);
			SetUnitButtonInteractable("TrollRockShield", true);
			SetSpellButtonActive("SpellPyroblast", true);
			
			StartCoroutine(ShowDefendLaneWithUnitTips());
			StartCoroutine(ShowDefendLaneWithSpellsTips());
		}

		/// ShowRecycleTutorial
		////////////////////////////////////////////////////////////////////
		private IEnumerator ShowRecycleTutorial()
		{
			// get the rock back...
			SetRecycleButtonActive(true);

			// Locates the player's unitRuleName troll; its cell is where the hand and marker
			// point.
			Troll trollRock = Stage.Instance.Registry.FindTroll(new UnitNameMatcher(UnitSide.Player, unitRuleName));
			
			OpenGuide("TUTORIAL_USE_RECYCLE_GUIDE", GuidePosition.BottomLeft, false);
			yield return new WaitForSeconds(0.2f);
			ShowTutorialAtRecycleButton(true, false, TutorialFocusRule.Quick, false, null);
			yield return new WaitForSeconds(1.0f);
			yield return WaitForFocusToComplete();
			yield return new WaitForSeconds(1.0f);
			if (Singleton<TutorialFocus>.HasInstance())
				Singleton<TutorialFocus>.Instance.FinishStart();
			
			BlockInteractionArea();
			DragHandFromRecycleButtonToGrid(trollRock.Grid);
			LimitInteractionArea(trollRock.Grid);
			
			// Polls until the reference compares equal to null, which is how this step detects
			// that the troll was recycled.
			while (trollRock != null)
			{
				yield return null;
			}
			ClearAllTutorial();
			
			Singleton<Guide>.Instance.UpdateGuide("TUTORIAL_USE_RECYCLE_GUIDE_FINISH");
			yield return WaitForGuideToClose();
			ClearAllTutorial();

			Pause.Instance.PauseCount--;
		}

		/// ShowZapTutorial
		////////////////////////////////////////////////////////////////////
		private IEnumerator ShowZapTutorial()
		{
			BlockInteractionArea();
			// in order to be sure that the vikings drew its path lines, and would not cover our tutorial.
			yield return new WaitForSeconds(1f); 
			var viking = Stage.Instance.Registry.FindViking(new UnitSideMatcher(UnitSide.Enemy,
				TargetingSelectionType.FURTHEST_NOT_FLYING));

			// Waits until the viking's x is within 0.1 of a whole number. For example, 3.95
			// (remainder 0.95) passes, while 3.5 keeps waiting.
			while (viking.Position.x % 1 > 0.1f && viking.Position.x % 1 < 0.9f)
				yield return null;
			
			PauseGameplay();

			// get mojo...
			if (ArmyService.FindCurrentArmyData.Units.Contains(zapUnitRule))
			{
				SetUnitButtonActive(zapUnitRule, true);
				Pause.Instance.PauseCount++;
				yield return StartCoroutine(ShowUnit("TUTORIAL_PLACE_ZAP", zapUnitRule, new Vector2(1, 1), TutorialFocusRule.Quick));
				yield return new WaitForSeconds(0.5f);
				yield return WaitForGuideToClose();
				Pause.Instance.PauseCount--;
			}
			
			// Recycling is disabled while the zap is being cast and re-enabled at the end of this
			// step.
			SetRecycleButtonInteractable(false);

			Troll zap = Stage.Instance.Registry.FindTroll(new UnitNameMatcher(UnitSide.Player, zapUnitRule));
			yield return StartCoroutine(ShowCastAbility("TUTORIAL_USE_ZAP_TARGETING", zap, viking.Grid));
			yield return new WaitForSeconds(0.5f);
			yield return WaitForGuideToClose();
			ClearAllTutorial();
			yield return new WaitForSeconds(1.5f);
			Pause.Instance.PauseCount++;
			// Uses the default stopTime true, so StartPause also runs before this guide opens.
			OpenGuide("TUTORIAL_ZAP_FINISH", GuidePosition.BottomLeft);
			yield return new WaitForSeconds(0.5f);
			yield return WaitForGuideToClose();


			SetRecycleButtonInteractable(true);
			Pause.Instance.PauseCount--;
		}
	}
}
