using System;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor {
	[Serializable]
	public class ButtonContent : ContentPanel {
		[SerializeField]        private Button button;
		[SerializeField]        private TutorialElement tutorialElement;

		public Button Button {
			get { return button; }
			set { button = value; }
		}

		/// <summary>
		/// Reads false when no Button is assigned. Writing logs an error instead of throwing.
		/// </summary>
		public bool Interactable {
			set {
				if (Button != null) {
					Button.interactable = value;
				} else {
					Log.ErrorNullRef("GUI", "Button");
				}
			}
			get { return Button != null && Button.interactable; }
		}

		public TutorialElement TutorialElement {
			get { return tutorialElement; }
			set { tutorialElement = value; }
		}

		/// <summary>
		/// Replaces the click handlers added from code. RemoveAllListeners leaves listeners set up
		/// in the Inspector in place.
		/// </summary>
		public void SetListener(UnityAction call) {
			if (Button == null) {
				return;
			}
			Button.onClick.RemoveAllListeners();
			Button.onClick.AddListener(call);
		}

		/// <summary>
		/// Adds to the existing click handlers. Calling this twice with the same action runs it
		/// twice per click.
		/// </summary>
		public void AddListener(UnityAction call) {
			if (Button == null) {
				return;
			}
			Button.onClick.AddListener(call);
		}

		/// <summary>
		/// Shows tutorial on the button.
		/// </summary>
		/// <param name="pointCamera">Screen support for the button</param>
		/// <param name="action">Rule containing flags for tutorial content</param>
		/// <param name="textKey">Localization key for the text to show (can be null if text is disable)</param>
		public void ShowTutorial(Camera pointCamera, TrollsModel.TutorialRules.TutorialActionRule action, string textKey) {
			// Unpacks the rule's flags. The text key is passed through whether or not the rule
			// asks for text.
			ShowTutorial(pointCamera, action.Force, action.Arrow, action.Focus, action.Tap, textKey);
		}

		/// <summary>
		/// Shows tutorial on the button.
		/// </summary>
		/// <param name="pointCamera">Screen support for the button</param>
		/// <param name="force">Determines if the tutorial should be forced on screen</param>
		/// <param name="arrow">Indicates if tutorial has arrow</param>
		/// <param name="focus">Indicates if the button should be highlighted</param>
		/// <param name="tap">Indicates if the tutorial has a pointer on the button</param>
		/// <param name="textKey">The key for the text to show on the tutorial</param>
		private void ShowTutorial(Camera pointCamera, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey) {
			// A missing element is only logged here; the call is still forwarded to the tutorial
			// controller.
			if (TutorialElement == null) {
				Log.ErrorNullRef("Tutorial", "SpeedupButton.TutorialElement");
			}
			Tutorial.TutorialController.ShowTutorial(TutorialElement, pointCamera, force, arrow, focus, tap, textKey);
		}
	}
}
