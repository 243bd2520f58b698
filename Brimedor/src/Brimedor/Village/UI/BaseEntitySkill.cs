/*
 * Base for village UI widgets that show a skill through a localized title, a description text and
 * an image. Subclasses fill these from an upgrade rule and a level in UpdateLayout.
 */
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI {
	public abstract class BaseEntitySkill : BehaviourExt {
		[SerializeField]
		protected LocalizedText title;
		[SerializeField]
		protected Text desc;
		[SerializeField]
		protected Brimedor.UI.MegaImage image;

        /// <summary>
        /// Does nothing here unless a subclass overrides it.
        /// </summary>
        public virtual void SetTrigger(string reveal)
        {
        }

        public abstract void UpdateLayout(LevelUpgradeRule upgrade, int level);
	}
}
