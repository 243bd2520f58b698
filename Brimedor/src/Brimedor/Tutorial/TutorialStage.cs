/*
 * Base behaviour for per-level tutorial scripts. In Awake it hooks the Stage level events. At
 * setup and at start it asks the subclass through ShouldPlayThisTutorial whether the level
 * matches, then calls SetupTutorial or StartTutorial, and when gameplay ends it runs StopTutorial.
 * The protected coroutines each script one guided step: open a guide, show a focus or hand on a
 * button or grid cell, wait for a game condition, then close the guide and clear overlays. Most
 * helpers forward to the GameTutorial, TutorialPanel, TutorialController and Tutorials singletons.
 * Two reminder loops show tips while the player has been idle and reset their timers on each cast
 * or placement.
 */
using System;
using System.Collections;
using System.Linq;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial
{
	/// <summary>
	/// Handlers are attached in Awake, so a stage object must already be awake when a level's setup
	/// event fires or it will miss that level.
	/// </summary>
	public abstract class TutorialStage : PausableCoroutineBehaviour
	{
		[SerializeField]private ReminderSettings useTrollsReminder;
		[SerializeField]private ReminderSettings useSpellsReminder;
		/// <summary>
		/// Passed as the duration to each ShowTips call made by the two reminder loops below.
		/// </summary>
		[SerializeField]private float tipsDuration = 5f;// timed reminders
		
		/// <summary>
		/// Set true only when StartTutorial runs for a matching level. It gates StopTutorial, so a
		/// level this tutorial never started does not clear the shared tutorial panel or run
		/// DoStopTutorial.
		/// </summary>
		protected bool Running { get; set; }
	
		/// <summary>
		/// Subscribes to the Stage events; OnDestroy removes the handlers again.
		/// </summary>
		public void Awake()
		{
			Stage.LevelSetupEvent += OnLevelSetupEvent;
			Stage.LevelStartedEvent += OnLevelStartedEvent;
			Stage.LevelGameplayEndedEvent += OnLevelGameplayEndedEvent;
		}

		public void OnDestroy()
		{
			Stage.LevelSetupEvent -= OnLevelSetupEvent;
			Stage.LevelStartedEvent -= OnLevelStartedEvent;
			Stage.LevelGameplayEndedEvent -= OnLevelGameplayEndedEvent;
			// These two handlers are added by the reminder loops. Removing a delegate that was
			// never added does nothing for a C# event, so these lines are harmless when no loop
			// ran.
			Stage.SpellCast -= OnSpellCast;
			Stage.UnitPlaced -= OnUnitPlaced;
		}

		/// <summary>
		/// Every end type stops the tutorial; both arguments are ignored.
		/// </summary>
		private void OnLevelGameplayEndedEvent(LevelRule rule, LevelEndType type)
		{
			StopTutorial();
		}

		/// <summary>
		/// Consulted twice per level, once at setup and once at start, and each call site acts only
		/// when it returns true.
		/// </summary>
		protected abstract bool ShouldPlayThisTutorial(LevelRule levelRule);

		protected abstract void StartTutorial();

		/// <summary>
		/// Subclass hook that runs first in StopTutorial, before the shared panel and overlay
		/// cleanup, and only when Running is true.
		/// </summary>
		protected virtual void DoStopTutorial()
		{
		}
		
		protected virtual void SetupTutorial()
		{
		}
		
		private void OnLevelSetupEvent(LevelRule levelRule)
		{
			if (!ShouldPlayThisTutorial(levelRule))
				return;

			SetupTutorial();
		}
		
		private void OnLevelStartedEvent(LevelRule levelRule)
		{
			if (!ShouldPlayThisTutorial(levelRule))
				return;

			// Set before StartTutorial so that a gameplay end arriving at any point after this
			// runs the full cleanup.
			Running = true;
			StartTutorial();
		}
		
		/// <summary>
		/// The order is the subclass hook, then the panel clear, then the overlays.
		/// StopAllCoroutines then halts every coroutine started on this behaviour, including the
		/// guided steps and both reminder loops. Finally Running is reset, so a second end event is
		/// a no-op.
		/// </summary>
		private void StopTutorial()
		{
			if (!Running)
				return;

			DoStopTutorial();
			
			if (Singleton<TutorialPanel>.HasInstance())
				Singleton<TutorialPanel>.Instance.Clear();
			
			ClearAllTutorial();
			StopAllCoroutines();
			Running = false;
		}

		/// <summary>
		/// Tops up mojo only by the shortfall. For example, with 30 held and 50 needed it adds 20,
		/// then waits frame by frame until the MojoLabel counter reaches its target, so the display
		/// has caught up before the caller continues. With enough mojo it ends at once without
		/// yielding.
		/// </summary>
		protected IEnumerator DoEnsureMojoAvailable(int mojo)
		{
			var currentMojo = Stage.Instance.Mojo;

			if (currentMojo.Value < mojo)
			{
				var diff = mojo - currentMojo.Value;
				Stage.Instance.AddMojo(diff);
				while (!SingletonMonoBehaviour<MojoLabel>.Instance.IsCounterAtTargetValue)
				{
					yield return null;
				}
			}
		}

		/// <summary>
		/// Makes the ultimate free, focuses its button, waits 0.2s, then enables the button. After
		/// the focus animation it opens the guide at the given position. The guide is opened with
		/// stopTime false, so gameplay keeps running while the player is prompted.
		/// </summary>
		protected IEnumerator ShowUltimateTutorial(string ultimateName, string guide = "TUTORIAL_USE_ULTIMATE_GUIDE", GuidePosition position = default(GuidePosition))
		{
			SetUltimateFree(ultimateName, true);
			ShowTutorialAtUltimate(ultimateName, true, false, TutorialFocusRule.Default, true, null);
			yield return new WaitForSeconds(0.2f);
			SetUltimateButtonActive(ultimateName, true);
			yield return WaitForFocusToComplete();

			OpenGuide(guide, position, false, false);
			
			// Exits once the button is no longer ready, which this step takes as the player having
			// used the ultimate.
			while (IsReady(ultimateName))
			{
				yield return null;
			}

			// Ends the focus started above; the check skips this when no TutorialFocus exists.
			if (Singleton<TutorialFocus>.HasInstance())
				Singleton<TutorialFocus>.Instance.FinishStart();
			
			// The ultimate is made free only for the length of this step.
			SetUltimateFree(ultimateName, false);
			CloseGuide();
			ClearAllTutorial();
		}

		/// <summary>
		/// The timing is: guide centred, 0.2s, focus on the spell, 0.5s, button enabled, wait for
		/// the focus, then a further 1s. Only after that does the drag hand appear toward the grid
		/// cell. The step ends when the spell button stops being ready.
		/// </summary>
		protected IEnumerator ShowSpellTutorial(string guide, string spellName, Vector2 grid)
		{
			OpenGuide(guide, GuidePosition.Center, false, false);
			yield return new WaitForSeconds(0.2f);
			ShowTutorialAtSpell(spellName, true, false, TutorialFocusRule.Default, false, null);
			yield return new WaitForSeconds(0.5f);
			SetSpellButtonActive(spellName, true);
			yield return WaitForFocusToComplete();

			yield return new WaitForSeconds(1.0f);

			if (Singleton<TutorialFocus>.HasInstance())
				Singleton<TutorialFocus>.Instance.FinishStart();

			DragHandFromSpellSlotToGrid(spellName, grid);
			yield return new WaitForSeconds(0.4f);
			
			while (IsReady(spellName))
			{
				yield return null;
			}

			CloseGuide();

			ClearAllTutorial();
		}

		protected IEnumerator ShowUnit(string guide, string unitName, Vector2 grid, TutorialFocusRule focusRule)
		{
			// Shifts the target one column right while the cell is reserved. For example, if (1,1)
			// is taken and (2,1) is free, the marker and hand go to (2,1).
			while (Stage.Instance.Registry.IsReserved(grid))
				grid.x++;
			
			LimitInteractionArea(grid);

			if (!string.IsNullOrEmpty(guide))
			{
				OpenGuide(guide, GuidePosition.BottomLeft, false, false);
			}

			// Grants enough mojo for the unit before its button is highlighted, so the player can
			// afford the placement being asked for.
			yield return StartCoroutine(DoEnsureMojoAvailable(UnitService.GetCost(unitName)));
			
			ShowTutorialAtUnit(unitName, true, false, focusRule, false, null);
			yield return new WaitForSeconds(0.5f);
			SetUnitButtonActive(unitName, true);
			
			// With a null focusRule there is no focus to wait on or finish, so both this wait and
			// the FinishStart below are skipped.
			if (focusRule != null)
				yield return WaitForFocusToComplete();
			
			// added wait here so the user would have a chance to inspect the thing before pushing the guide away...
			yield return new WaitForSecondsOrFunc(1f, ()=> !IsReady(unitName)); 

			if (focusRule != null && Singleton<TutorialFocus>.HasInstance())
				Singleton<TutorialFocus>.Instance.FinishStart();
			
			// Checked again because a cell may have become reserved during the waits above.
			while (Stage.Instance.Registry.IsReserved(grid))
				grid.x++;

			LimitInteractionArea(grid);
			DragHandFromUnitSlotToGrid(unitName, grid);

			// Ends when the unit button stops being ready, which this step takes as the unit
			// having been placed. Mojo is topped up on every pass.
			while (IsReady(unitName))
			{
				// in case the user places the unit before the mojo recharge, and the unit has something like loadingSpeed>0
				yield return StartCoroutine(DoEnsureMojoAvailable(UnitService.GetCost(unitName)));
				yield return null;
			}
			
			CloseGuide();
			ClearAllTutorial();
		}

		/// <summary>
		/// Draws the hand from the unit's own cell to the target cell and waits until that unit's
		/// AI reports CastAbility.
		/// </summary>
		protected IEnumerator ShowUnitAbility(string guide, Troll unit, Vector2 grid)
		{
			// this is mostly for when the unit has a loadingSpeed>0, and has to wait for reload (In that case, we need to wait for the guide to close the first time..)
			if (!string.IsNullOrEmpty(guide))
			{
				OpenGuide(guide, GuidePosition.BottomLeft, false, false);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			LimitInteractionArea(grid);
			DragHandFromGridToGrid(unit.Grid, grid);

			while (!unit.AI.CastAbility)
			{
				yield return null;
			}

			CloseGuide();
			ClearAllTutorial();
		}

		/// ShowCastAbility
		////////////////////////////////////////////////////////////////////
		protected IEnumerator ShowCastAbility(string guide, Troll unit, Vector2 target, Action callback = null)
		{
			if (!string.IsNullOrEmpty(guide))
				OpenGuide(guide, GuidePosition.BottomLeft, false, false);
			
			DragHandFromGridToGrid(unit.Grid, target);
			
			BlockInteractionArea();
			PauseGameplay();
			
			LimitInteractionArea(target);
			
			var fired = false;
			// The lambda captures the local fired flag, and the wait loop below polls it each
			// frame.
			MainGuiConnect.TrollActiveAbilityFired += (troll, world) =>
			{
				fired = true;
			};
			
			// after the hand is showing..
			if (callback != null)
				callback();
			
			while (!fired)
				yield return null;
			
			ClearAllTutorial();
			CloseGuide();
			ResumeGameplay();
		}

		/// ShowSelectAbilityUnit
		////////////////////////////////////////////////////////////////////
		protected IEnumerator ShowSelectAbilityUnit(string guide, Troll unit)
		{
			if (!string.IsNullOrEmpty(guide))
			{
				OpenGuide(guide, GuidePosition.BottomLeft, false, false);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			LimitInteractionArea(unit.Grid);
			PointHandAtGrid(unit.Grid);
			
			while (!unit.AI.IsActiveAbilityReady)
				yield return null;
			
			CloseGuide();
			ClearAllTutorial();
		}

		/// ShowSelectAbilityTarget
		////////////////////////////////////////////////////////////////////
		protected IEnumerator ShowSelectAbilityTarget(string guide, Troll casterUnit, Vector2 target)
		{
			if (!string.IsNullOrEmpty(guide))
			{
				OpenGuide(guide, GuidePosition.BottomLeft, false, false);
			}
			yield return new WaitForSeconds(0.5f);

			LimitInteractionArea(target);
			PointHandAtGrid(target);
			
			while (!casterUnit.AI.CastAbility)
				yield return null;
			
			CloseGuide();
			ClearAllTutorial();
		}

		////////////////////////////////////////////////////////////////////
		// WAIT STUFF
		////////////////////////////////////////////////////////////////////
		protected static string FindAffordableTroll(params string[] except)
		{
			int mojo = Stage.Instance.Mojo.Value;
			foreach (var upgradeRule in Singleton<UnitService>.Instance.SelectableUpgradeRules)
			{
				if (upgradeRule == null)
					continue;

				if (except != null && except.Length > 0 && except.Contains(upgradeRule.UpgradedEntityName))
					continue;
				
				var cost = UnitService.GetCost(upgradeRule);
				if (cost <= mojo)
					return upgradeRule.UpgradedEntityName;
			}

			return null;
		}

		/// <summary>
		/// These wrappers start the wait on this behaviour, so StopTutorial's StopAllCoroutines
		/// also ends it. Each returns a Coroutine that the caller can yield on.
		/// </summary>
		public Coroutine WaitForTipsToClose()
		{
			return StartCoroutine(DoWaitForTipsToClose());
		}
		
		/// WaitForPrefabMoveToFinish
		////////////////////////////////////////////////////////////////////
		protected Coroutine WaitForPrefabMoveToFinish()
		{
			return StartCoroutine(DoWaitForPrefabMoveToFinish());
		}

		/// WaitUntilUnitIsDead
		////////////////////////////////////////////////////////////////////
		protected Coroutine WaitUntilUnitIsDead(Unit unit)
		{
			return StartCoroutine(DoWaitUntilUnitIsDead(unit));
		}

		protected Coroutine WaitForFocusToComplete()
		{
			return StartCoroutine(DoWaitForFocusToComplete());
		}
		
		/// WaitForGuideToClose
		////////////////////////////////////////////////////////////////////
		protected Coroutine WaitForGuideToClose()
		{
			return StartCoroutine(DoWaitForGuideToClose());
		}

		////////////////////////////////////////////////////////////////////
		// DO WAIT STUFF
		////////////////////////////////////////////////////////////////////
		private IEnumerator DoWaitForTipsToClose()
		{
			while (Singleton<TutorialTips>.Instance.IsOpen)
				yield return null;
		}

		private IEnumerator DoWaitForPrefabMoveToFinish()
		{
			while (Singleton<TutorialPrefabMove>.Instance.IsActive)
				yield return null;
		}

		/// DoWaitUntilUnitIsDead
		////////////////////////////////////////////////////////////////////
		private static IEnumerator DoWaitUntilUnitIsDead(Unit viking)
		{
			// in case user clicks restart before the wait finishes and the viking is destroyed..
			while (viking != null && viking.HealthPercent > 0)
				yield return null;
		}

		/// <summary>
		/// With no TutorialFocus instance the coroutine finishes on its first step without waiting.
		/// </summary>
		private static IEnumerator DoWaitForFocusToComplete()
		{
			if (Singleton<TutorialFocus>.HasInstance())
				while (Singleton<TutorialFocus>.Instance.IsFocusing)
					yield return null;
		}

		/// DoWaitForGuideToClose
		////////////////////////////////////////////////////////////////////
		private static IEnumerator DoWaitForGuideToClose()
		{
			// must wait a little because the guide may not be opened yet...
			while (!Singleton<Guide>.Instance.IsOpen)
				yield return null;
			
			while (Singleton<Guide>.Instance.IsOpen)
				yield return null;
		}

		////////////////////////////////////////////////////////////////////
		// STATE STUFF
		////////////////////////////////////////////////////////////////////
		protected void ClearAllTutorial()
		{
			Singleton<TutorialPanel>.Instance.HideInteractionArea();
			
			TutorialController.EndForcing();
			
			HideHandDrag();
			HideHandTap();
			HideArrow();
			HideFocus();
		}

		protected void LimitInteractionArea(Vector2 grid)
		{
			Singleton<TutorialPanel>.Instance.ShowGridMarker(grid);
		}

		/// FindUndefendedLane
		////////////////////////////////////////////////////////////////////
		/// finds a lane that has no trolls there...
		/// (ignores flying stuff)
		protected static int FindUndefendedLane(int vikingX)
		{
			var allVikings = Stage.Instance.Registry.FindVikings(Matchers.AllVikingsInGridMatcher);
			var allTrolls = Stage.Instance.Registry.FindTrolls(Matchers.AllTrollsInGridMatcher);

			foreach (var viking in allVikings.Where(viking=>viking.Grid.x <= vikingX &&
			                                                allTrolls.All(troll => (troll.Grid.y != viking.Grid.y))))
			{
				Vector2 grid = viking.Grid;
				return Mathf.FloorToInt(grid.y);
			}
			
			return -1;
		}
		
		////////////////////////////////////////////////////////////////////
		// ACTION STUFF
		////////////////////////////////////////////////////////////////////
		protected static void ResumeGameplay()
		{
			Stage.Instance.ResumeGameplay();
		}
		
		protected static void PauseGameplay()
		{
			Stage.Instance.PauseGameplay();
		}

		protected static void KillAllVikings()
		{
			Stage.KillAllVikings();
		}

		protected void BlockInteractionArea()
		{
			Singleton<TutorialPanel>.Instance.BlockInteractionArea();
		}
		
		////////////////////////////////////////////////////////////////////
		// TUTORIAL STUFF
		////////////////////////////////////////////////////////////////////
		protected static void MovePrefabFromPositionToMojo(GameObject prefab, Vector2 position)
		{
			Singleton<GameTutorial>.Instance.MovePrefabFromGridToMojo(prefab, position);
		}

		protected static void DragHandFromUnitSlotToGrid(string entityName, Vector2 grid)
		{
			Singleton<GameTutorial>.Instance.DragHandFromTrollSlotToGrid(entityName, grid);
		}
		
		protected static void DragHandFromSpellSlotToGrid(string entityName, Vector2 grid)
		{
			Singleton<GameTutorial>.Instance.DragHandFromSpellSlotToGrid(entityName, grid);
		}

		/// DragHandFromRecycleButtonToGrid
		////////////////////////////////////////////////////////////////////
		protected static void DragHandFromRecycleButtonToGrid(Vector2 grid)
		{
			Singleton<GameTutorial>.Instance.DragHandFromRecycleButtonToGrid(grid);
		}
		
		/// DragHandFromGridToGrid
		////////////////////////////////////////////////////////////////////
		protected static void DragHandFromGridToGrid(Vector2 gridA, Vector2 gridB, GameObject forcedObject = null)
		{
			Singleton<GameTutorial>.Instance.DragHandFromGridToGrid(gridA, gridB, forcedObject);
		}

		/// PointHandAtGrid
		////////////////////////////////////////////////////////////////////
		protected static void PointHandAtGrid(Vector2 grid, GameObject forcedObject=null)
		{
			Singleton<GameTutorial>.Instance.PointHandAtGrid(grid, forcedObject);
		}

		protected static void ShowTutorialAtUltimate(string entityName, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
		{
			Singleton<GameTutorial>.Instance.ShowTutorialAtUltimate(entityName, force, false, focus, true, textKey);
		}

		protected static void SetUltimateFree(string entityName, bool free)
		{
			Singleton<GameTutorial>.Instance.SetUltimateFree(entityName, free);
		}
		
		
		protected static void ShowTutorialAtSpell(string entityName, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
		{
			Singleton<GameTutorial>.Instance.ShowTutorialAtSpell(entityName, force, arrow, focus, tap, textKey);
		}

		protected static void ShowTutorialAtUnit(string entityName, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
		{
			Singleton<GameTutorial>.Instance.ShowTutorialAtUnit(entityName, force, arrow, focus, tap, textKey);
		}
		
		protected static void ShowTutorialAtRecycleButton(bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
		{
			Singleton<GameTutorial>.Instance.ShowTutorialAtRecycleButton(force, arrow, focus, tap, textKey);
		}

		protected static void ShowTutorialAtMojo(bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
		{
			Singleton<GameTutorial>.Instance.ShowTutorialAtMojo(force, arrow, focus, tap, textKey);
		}
		
		////////////////////////////////////////////////////////////////////
		// GUIDE STUFF
		////////////////////////////////////////////////////////////////////
		protected static void OpenGuide(string textKey, GuidePosition position = default(GuidePosition), bool closeOnClick = true, bool stopTime = true)
		{
			if (stopTime)
				Pause.Instance.StartPause(true);
			
			Tutorials.Instance.OpenGuide(new GuideRule(textKey, stopTime, closeOnClick) {Position = position});
		}

		////////////////////////////////////////////////////////////////////
		// CLOSE STUFF
		////////////////////////////////////////////////////////////////////
		protected static void CloseTips()
		{
			TutorialController.CloseTips();
		}

		protected static void CloseGuide()
		{
			Tutorials.Instance.CloseGuide();
		}

		////////////////////////////////////////////////////////////////////
		// HIDE STUFF
		////////////////////////////////////////////////////////////////////
		protected static void HideHandDrag()
		{
			TutorialController.HideHandDrag();
		}
		
		protected static void HideHandTap()
		{
			TutorialController.HideHandTap();
		}
		
		protected static void HideArrow()
		{
			TutorialController.HideArrow();
		}
		
		protected static void HideFocus()
		{
			TutorialController.HideFocus();
		}
		
		////////////////////////////////////////////////////////////////////
		// ROOT STUFF
		////////////////////////////////////////////////////////////////////
		/// IsReady
		/// checks if the button is ready, without calling OnClick
		protected static bool IsReady(string entityName)
		{
			return Singleton<GameTutorial>.Instance.IsReady(entityName);
		}

		////////////////////////////////////////////////////////////////////
		// SET STUFF
		////////////////////////////////////////////////////////////////////
		protected static void SetMojoActive(bool active)
		{
			Singleton<GameTutorial>.Instance.SetMojoActive(active);
		}

		protected static void SetPauseButtonActive(bool active)
		{
			Singleton<GameTutorial>.Instance.SetPauseButtonActive(active);
		}
		
		protected static void SetRecycleButtonActive(bool active)
		{
			Singleton<GameTutorial>.Instance.SetRecycleButtonActive(active);
		}
		
		protected static void SetRecycleButtonInteractable(bool interactable)
		{
			Singleton<GameTutorial>.Instance.SetRecycleButtonInteractable(interactable);
		}
		
		protected static void SetSpeedButtonActive(bool active)
		{
			Singleton<GameTutorial>.Instance.SetSpeedButtonActive(active);
		}

		protected static void SetUnitButtonActive(string entityName, bool active)
		{
			Singleton<GameTutorial>.Instance.SetUnitButtonActive(entityName, active);
		}
		
		protected static void SetUnitButtonInteractable(string entityName, bool interactable)
		{
			Singleton<GameTutorial>.Instance.SetUnitButtonInteractable(entityName, interactable);
		}
		
		protected static void SetSpellButtonInteractable(string entityName, bool interactable)
		{
			Singleton<GameTutorial>.Instance.SetSpellButtonInteractable(entityName, interactable);
		}
		protected static void SetUltimateButtonActive(string entityName, bool active)
		{
			Singleton<GameTutorial>.Instance.SetUltimateButtonActive(entityName, active);
		}
		
		protected static void SetSpellButtonActive(string entityName, bool active)
		{
			Singleton<GameTutorial>.Instance.SetSpellButtonActive(entityName, active);
		}

		protected static void TriggerSpellButtonFocus(string entityName)
		{
			Singleton<GameTutorial>.Instance.TriggerSpellButtonFocus(entityName);
		}
		
		/// <summary>
		/// Runs while Stage.Instance.Fight is true, adding each frame's time to the reminder timer.
		/// When the reminder may play and some army spell is castable, it focuses the
		/// SpellPyroblast button, whichever spell is castable. It then shows the tips for
		/// tipsDuration and waits until they close.
		/// </summary>
		protected IEnumerator ShowDefendLaneWithSpellsTips()
		{
			useSpellsReminder.Initialize();
			
			Stage.SpellCast += OnSpellCast;
			
			while (Stage.Instance.Fight)
			{
				useSpellsReminder.Timer += deltaTime;
				
				if (useSpellsReminder.CanPlay() && CanPlaceAnySpells())
				{
					Singleton<GameTutorial>.Instance.TriggerSpellButtonFocus("SpellPyroblast");
					yield return useSpellsReminder.ShowTips(tipsDuration, "TUTORIAL_USE_SPELLS");
					CloseTips();
					yield return WaitForTipsToClose();
				}
				
				yield return null;
			}
			
			// Not reached if StopAllCoroutines ends the loop early, which leaves the handler
			// subscribed until OnDestroy.
			Stage.SpellCast -= OnSpellCast;
		}

		/// OnSpellCast
		////////////////////////////////////////////////////////////////////
		private void OnSpellCast(UpgradeRule obj)
		{
			// Zeroing the timer restarts the idle count, so a reminder comes only after a stretch
			// without casting.
			useSpellsReminder.Timer = 0;
		}

		/// CanPlaceAnySpells
		////////////////////////////////////////////////////////////////////
		private bool CanPlaceAnySpells()
		{
			var army = Army.ArmyService.FindCurrentArmyData;
			var spells = army.Spells;
			for (var i = 0; i < spells.Count; i++)
			{
				var spellName = spells[i];
				var upgrade = Singleton<SpellService>.Instance.UpgradeRule(spellName);
				
				var isAffordable = Stage.Instance.CanAfford(upgrade);
				var progress = GameState.GetRechargeProgress(upgrade);
					
				if (isAffordable && progress.Done)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Same loop as the spell reminder, but it uses useTrollsReminder, is reset by unit
		/// placement, and shows the units tip without focusing a button.
		/// </summary>
		protected IEnumerator ShowDefendLaneWithUnitTips()
		{
			useTrollsReminder.Initialize();
			
			Stage.UnitPlaced += OnUnitPlaced;
			
			while (Stage.Instance.Fight)
			{
				useTrollsReminder.Timer += deltaTime;
				
				if (useTrollsReminder.CanPlay() && CanPlaceAnyUnits())
				{
					yield return useTrollsReminder.ShowTips(tipsDuration, "TUTORIAL_USE_UNITS");
					CloseTips();
					yield return WaitForTipsToClose();
				}
				
				yield return null;
			}
			
			// Same as above: skipped if the coroutine is stopped, so the handler stays subscribed
			// until OnDestroy.
			Stage.UnitPlaced -= OnUnitPlaced;
		}

		/// CanPlaceAnyUnits
		////////////////////////////////////////////////////////////////////
		private bool CanPlaceAnyUnits()
		{
			var army = Army.ArmyService.FindCurrentArmyData;
			var units = army.Units;
			for (var i = 0; i < units.Count; i++)
			{
				var unitName = units[i];
				var upgrade = Singleton<UnitService>.Instance.UpgradeRule(unitName);
				
				var isAffordable = Stage.Instance.CanAfford(upgrade);
				var progress = GameState.GetRechargeProgress(upgrade);
				
				if (isAffordable && progress.Done)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Resets the idle timer of the unit reminder on each placement.
		/// </summary>
		private void OnUnitPlaced(string obj)
		{
			useTrollsReminder.Timer = 0;
		}
	}
}
