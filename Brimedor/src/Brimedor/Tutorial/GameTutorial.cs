/*
 * Gives tutorial scripts one place to drive the in-game HUD. Each public method looks up a troll,
 * spell or ultimate slot button by entity name in the matching serialized panel, or takes the
 * sell, pause or mojo element directly. It then hands that element's TutorialElement and the
 * tutorial camera to TutorialController to show tips, pointers and hand gestures, or it changes
 * the element's visibility, interactability or free flag. A slot name with no match logs a
 * null-reference error and the call does nothing. Readiness is read from GameState's static
 * recharge timers.
 */
using Brimedor.Tutorial;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Serialization;

namespace Brimedor.Tutorial {
	using TrollsModel.TutorialRules;

	public class GameTutorial : Singleton<GameTutorial> {
		/// <summary>
		/// Lets a camera reference serialized under the field name "camera" load into this field;
		/// it is passed to every TutorialController call in this class, and twice for hand drags,
		/// taps and the prefab move.
		/// </summary>
		[FormerlySerializedAs("camera")]
		[SerializeField]
		private Camera tutorialCamera;

		[SerializeField]
		private EntitySlotPanel trollSlotPanel;

		[SerializeField]
		private EntitySlotPanel spellSlotPanel;

		[SerializeField]
		private EntitySlotPanel ultimateSlotPanel;

		[SerializeField]
		private SellButton sellButton;

		[SerializeField]
		private PauseButton pauseButton;

		[SerializeField]
		private SpeedUpButton speedButton;

		[SerializeField]
		private MojoLabel mojo;

		/// <summary>
		/// Shows text only, with no HUD element to point at.
		/// </summary>
		public void ShowTips(string textKey) {
			TutorialController.ShowTips(textKey);
		}

		/// <summary>
		/// Finds the spell slot by entity name and passes the flags and focus rule to
		/// TutorialController unchanged; the unit and ultimate variants differ only in which panel
		/// they search.
		/// </summary>
		public void ShowTutorialAtSpell(
			string entityName, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey) {
			var spellSlotButton = spellSlotPanel.FindSlotButton(entityName);
			if (spellSlotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton (" + entityName + ")");
				return;
			}

			TutorialController.ShowTutorial(spellSlotButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public void ShowTutorialAtUnit(
			string entityName, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey) {
			var trollSlotButton = trollSlotPanel.FindSlotButton(entityName);
			if (trollSlotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton (" + entityName + ")");
				return;
			}
			TutorialController.ShowTutorial(trollSlotButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public void ShowTutorialAtUltimate(
			string entityName, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey) {
			var ultimateSlotButton = ultimateSlotPanel.FindSlotButton(entityName);
			if (ultimateSlotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". This means that it could not find a slot button with the RuleName " + entityName + " in it, so ShowTutorialAtUltimate does not work as it doesn't know which ultimate slot to drag from");
				return;
			}
			TutorialController.ShowTutorial(ultimateSlotButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		/// <summary>
		/// Sets the Free flag only on the ultimate slot matching entityName, and other ultimates
		/// are untouched.
		/// </summary>
		public void SetUltimateFree(string entityName, bool free) {
			var ultimateSlotButton = ultimateSlotPanel.FindSlotButton(entityName);
			if (ultimateSlotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". This means that it could not find a slot button with the RuleName " + entityName + " in it, so ShowTutorialAtUltimate does not work as it doesn't know which ultimate slot to drag from");
				return;
			}
			ultimateSlotButton.Free = free;
		}

		public void SetMojoActive(bool active) {
			mojo.SetActive(active);
		}

		/// <summary>
		/// No lookup is needed here, so unlike the slot variants nothing is logged; the sell button
		/// reference must be assigned.
		/// </summary>
		public void ShowTutorialAtRecycleButton(
			bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey) {
			TutorialController.ShowTutorial(sellButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public void ShowTutorialAtPause(bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey) {
			TutorialController.ShowTutorial(pauseButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public void ShowTutorialAtMojo(bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey) {
            TutorialController.ShowTutorial(mojo.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
        }

		// Is a troll or a spell ready to be used
		public bool IsReady(string entityName) {
			// Needs a timer for entityName, created by GameState.StartPlay or SetRechargeTime,
			// because FindRechargeTime returns null for an unknown name. Ready means the time left
			// has reached 0, the value UpdateRechargeTimes clamps to: 0.3 s left is not ready, 0
			// is.
			var recharge = GameState.FindRechargeTime(entityName);
			return recharge.RechargeTimeLeft <= 0;
		}


		/// <summary>
		/// Animates a hand dragging from the troll slot to a grid position; force defaults to true
		/// and focus to false, unlike the Show methods where every flag is required.
		/// </summary>
		public void DragHandFromTrollSlotToGrid(string entityName, Vector2 grid, bool force = true, bool focus = false) {
			var trollSlotButton = trollSlotPanel.FindSlotButton(entityName);
			if (trollSlotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". This means that it could not find a slot button with the RuleName " + entityName + " in it, so DragHandFromTrollSlotToGrid does not work as it doesn't know which troll slot to drag from");
				return;
			}
			TutorialController.ShowHandDrag(trollSlotButton.TutorialElement, grid, tutorialCamera, tutorialCamera, force, focus);
		}

		public void DragHandFromSpellSlotToGrid(string entityName, Vector2 grid, bool force = true, bool focus = false) {
			var spellSlotButton = spellSlotPanel.FindSlotButton(entityName);
			if (spellSlotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". This means that it could not find a slot button with the RuleName " + entityName + " in it, so DragHandFromSpellSlotToGrid does not work as it doesn't know which spell slot to drag from");
				return;
			}
			TutorialController.ShowHandDrag(spellSlotButton.TutorialElement, grid, tutorialCamera, tutorialCamera, force, focus);
		}

		public void DragHandFromRecycleButtonToGrid(Vector2 grid, bool force = true, bool focus = false) {
			TutorialController.ShowHandDrag(sellButton.TutorialElement, grid, tutorialCamera, tutorialCamera, force, focus);
		}

		/// <summary>
		/// Drags between two grid positions without any HUD element; forcedObject, when given, is
		/// passed along to TutorialController.
		/// </summary>
		public void DragHandFromGridToGrid(Vector2 gridA, Vector2 gridB, GameObject forcedObject = null) {
			TutorialController.ShowHandDrag(gridA, gridB, tutorialCamera, tutorialCamera, forcedObject);
		}

		public void PointHandAtGrid(Vector2 grid, GameObject forcedObject = null) {
			TutorialController.ShowHandTap(grid, tutorialCamera, tutorialCamera, forcedObject);
		}

		/// <summary>
		/// The Set*ButtonActive and Set*ButtonInteractable wrappers each pick a panel and delegate
		/// to the shared static helpers below, which do the lookup and the logging.
		/// </summary>
		public void SetUnitButtonActive(string entityName, bool active) {
			SetSlotButtonActive(trollSlotPanel, entityName, active);
		}

        public void SetUnitButtonInteractable(string entityName, bool active)
        {
            SetSlotButtonInteractable(trollSlotPanel, entityName, active);
        }

        public void SetSpellButtonInteractable(string entityName, bool active)
        {
            SetSlotButtonInteractable(spellSlotPanel, entityName, active);
        }

		public void SetUltimateButtonActive(string entityName, bool active) {
			SetSlotButtonActive(ultimateSlotPanel, entityName, active);
		}

		public void SetSpellButtonActive(string entityName, bool active) {
			SetSlotButtonActive(spellSlotPanel, entityName, active);
		}

		public void TriggerSpellButtonFocus(string entityName) {
			SetAnimTriggerFocus(spellSlotPanel, entityName);
		}

		/// <summary>
		/// Plays the slot's focus animation once per call; a missing slot logs an error instead.
		/// </summary>
		private static void SetAnimTriggerFocus(EntitySlotPanel panel, string entityName) {
			var slotButton = panel.FindSlotButton(entityName);
			if (slotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". This means that it could not find a slot button with the RuleName " + entityName + " in it, so SetSlotButtonActive does not work as it doesn't know which slot to set active to ");
				return;
			}
			slotButton.AnimateFocus();
		}

		/// <summary>
		/// Toggles the slot through its SetActive method, while the interactable helper below only
		/// flips the button's interactable field and leaves the button visible.
		/// </summary>
		private static void SetSlotButtonActive(EntitySlotPanel panel, string entityName, bool active) {
			var slotButton = panel.FindSlotButton(entityName);
			if (slotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". This means that it could not find a slot button with the RuleName " + entityName + " in it, so SetSlotButtonActive does not work as it doesn't know which slot to set active to " + active);
				return;
			}
			slotButton.SetActive(active);
		}

		private static void SetSlotButtonInteractable(EntitySlotPanel panel, string entityName, bool active) {
			var slotButton = panel.FindSlotButton(entityName);
			if (slotButton == null) {
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". This means that it could not find a slot button with the RuleName " + entityName + " in it, so SetSlotButtonActive does not work as it doesn't know which slot to set active to " + active);
				return;
			}
			slotButton.interactable = active;
		}


		/// <summary>
		/// Unlike the slot helpers, this only sets the sell button's TutorialOverride flag; its
		/// GameObject is not toggled here.
		/// </summary>
		public void SetRecycleButtonActive(bool active) {
			sellButton.TutorialOverride = active;
		}

        /// <summary>
        /// Passing true both enables interaction and reactivates the sell button's GameObject,
        /// because the same value drives both.
        /// </summary>
        public void SetRecycleButtonInteractable(bool interactable)
        {
            sellButton.Interactable = interactable;
            sellButton.gameObject.SetActive(interactable); // Make sure the recycler doesn't even show if it's not interactable
        }

		public void SetPauseButtonActive(bool active) {
			pauseButton.SetActive(active);
		}

		public void SetSpeedButtonActive(bool active) {
			pauseButton.SetActive(active);
		}

		/// <summary>
		/// Shows the prefab moving from a grid position to the mojo label's TutorialEffectPosition,
		/// with the tutorial camera at both ends.
		/// </summary>
		public void MovePrefabFromGridToMojo(GameObject prefab, Vector2 position) {
			TutorialController.ShowPrefabMove(prefab, position, tutorialCamera, mojo.TutorialEffectPosition, tutorialCamera);
		}

		/// <summary>
		/// Returns the GameObject rather than the component, which matches the forcedObject
		/// parameter type of the hand gesture methods.
		/// </summary>
		public GameObject GetSpeedButton() {
			return speedButton.gameObject;
		}
	}
}
