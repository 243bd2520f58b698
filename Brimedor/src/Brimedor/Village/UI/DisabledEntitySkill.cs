/*
 * Fills a skill entry that is still locked at the given level, showing its name, an unlock-level
 * note and its icon.
 */
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI {
	public class DisabledEntitySkill : BaseEntitySkill {
		public override void UpdateLayout(LevelUpgradeRule upgrade, int level) {
			// At or above UnlockLevel, it logs an error and leaves the layout unchanged.
			if (level >= upgrade.UnlockLevel) {
				Log.Error("Gui", "Trying to show disabled skill when enabled (upgrade=" + upgrade.Name + ")");
				return;
			}

			bool keyExist = Polyglot.Localization.KeyExist(upgrade.NameLocalizationKey);
			// When the name key is missing from localization, the description shows the literal
			// text NOT_AVAILABLE instead of the unlock level.
			if (keyExist) {
				title.Key = upgrade.NameLocalizationKey;
				desc.text = Polyglot.Localization.GetFormat("UNLOCKS_AT_LEVEL_X", upgrade.UnlockLevel);
			} else {
				title.Key = upgrade.NameLocalizationKey;
				desc.text = "NOT_AVAILABLE";
			}

			NamedSprite find = SkillIconRegistry.FindByName(upgrade.IconName);
			if (find != null) {
				image.sprite = find.Sprite;
				image.DeColor = 0f;
				image.DeColor = 1f;
				//NOTE, careful, changing anchors to top left will automatically set sizeDelta to 100x100, adapt accordingly.
				image.rectTransform.sizeDelta = find.Sprite.textureRect.size;
			}
		}

		public void SetActive(bool b) {
			GameObject.SetActive(b);
		}
	}
}
