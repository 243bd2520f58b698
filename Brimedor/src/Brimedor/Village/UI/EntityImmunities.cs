/*
 * Shows a unit's immunities text from a localization key built from the unit name, plus alpha and
 * animator trigger hooks.
 */
using System;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI {
	public class EntityImmunities : BehaviourExt {
		[SerializeField]        private LocalizedText immunitiesText;
		[SerializeField]        private Animator animator;
		[SerializeField]        private CanvasGroup canvasGroup;

		public CanvasGroup CanvasGroup {
			get { return canvasGroup; }
			set { canvasGroup = value; }
		}

		public float Alpha {
			get { return CanvasGroup.alpha; }
			set { CanvasGroup.alpha = value; }
		}

		public void UpdateLayout(UnitLevelRule unitLevelRule) {
			// For example, unit name archer gives the key UPGRADE_ARCHER_IMMUNITIES.
			string key = "UPGRADE_" + unitLevelRule.Name.ToUpper() + "_IMMUNITIES";
			immunitiesText.Key = key;
		}

		public void SetActive(bool b) {
			GameObject.SetActive(b);
		}

		/// <summary>
		/// Without an assigned Animator, the trigger is skipped without any log.
		/// </summary>
		public void SetTrigger(string reveal) {
			if (animator != null) {
				animator.SetTrigger(reveal);
			}
		}
	}
}
