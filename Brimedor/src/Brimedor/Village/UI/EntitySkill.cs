/*
 * Fills a skill panel's title, description texts and icon from a LevelUpgradeRule and the current
 * level. It uses one localized template and formats it into up to three Text fields. The Text
 * fields are desc, valueDesc and upgradeBonusDesc, and each one shows a different part of the same
 * string. The parts a field should not show are wrapped in fully transparent rich-text color tags,
 * so they are invisible but still take up their normal space. Once a skill is unlocked and any of
 * its values shows a delta, the template is rewritten to show the current value together with a
 * bonus.
 */
using System;
using System.Text.RegularExpressions;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	public class EntitySkill : BaseEntitySkill
	{
		/// <summary>
		/// Lazily matches each brace placeholder on its own, such as {0} or {1:P0}, rather than one
		/// span from the first to the last brace.
		/// </summary>
		private const string Pattern = @"\{.*?\}";

		private const string NoAlphaColor = "<color=#00000000>";

		private const string EndColor = "</color>";

		[SerializeField]
		private Text valueDesc;

		[SerializeField]
		private Text upgradeBonusDesc;

		[SerializeField]
		private Animator animator;

		public override void UpdateLayout(LevelUpgradeRule upgrade, int level)
		{
			if(Polyglot.Localization.KeyExist(upgrade.NameLocalizationKey))
			{
				title.Key = upgrade.NameLocalizationKey;

				// The delta view needs a level strictly above UnlockLevel, while plain unlocked
				// text only needs level >= UnlockLevel.
				if(upgrade.Values.FindAny(value => value.ShowDelta) && level > upgrade.UnlockLevel)
				{
					UpdateUpgradeDesc(upgrade, level);
				}
				else if(desc != null)
				{
					UpdateDesc(upgrade, level);
				}
			}
			else
			{
				title.Key = upgrade.NameLocalizationKey;
				// Empty params, not null, so UpdateDesc writes the raw localized text.
				UpdateDesc("NOT_AVAILABLE");
			}

			var skillIcon = SkillIconRegistry.FindByName(upgrade.IconName);
			if (skillIcon != null)
			{
				image.sprite = skillIcon.Sprite;
				image.rectTransform.sizeDelta = skillIcon.Sprite.textureRect.size;
			}
		}

		private void UpdateDesc(LevelUpgradeRule upgrade, int level)
		{
			if (level >= upgrade.UnlockLevel)
			{
				UpdateDesc(upgrade.DescLocalizationKey, upgrade.LocalizationValues);
			}
			else
			{
				UpdateDesc("UNLOCKS_AT_LEVEL_X", upgrade.UnlockLevel);
			}
			
		}

		private void UpdateDesc(string key, params object[] localization)
		{
			var localizedText = Polyglot.Localization.Get(key);
			
			if(localization != null && localization.Length > 0)
			{
				if (desc != null)
				{
					// desc keeps the words but hides the formatted values, and " %" is collapsed
					// so a percent sign sits against its number.
					desc.text = string.Format(RemoveAll(localizedText), localization).Replace(" %", "%");
				}
				
				if (valueDesc != null)
				{
					// This is the reverse of desc, where only the listed placeholders stay
					// visible.
					var localizedTextWithHiddenParameters = ShowValues(localizedText, "{0}", "{1}", "{0:P0}", "{1:P0}");
					valueDesc.text = string.Format(localizedTextWithHiddenParameters, localization).Replace(" %", "%");
				}
			}
			else if(desc != null)
			{
				desc.text = localizedText;
			}
			
			if (upgradeBonusDesc != null)
			{
				upgradeBonusDesc.text = string.Empty;
			}
		}

		private void UpdateUpgradeDesc(LevelUpgradeRule upgrade, int level)
		{
			if (level >= upgrade.UnlockLevel)
			{
				var localizedText = Polyglot.Localization.Get(upgrade.DescLocalizationKey);
				// {1} must be rewritten before {0}, or the {1} inserted by the {0} rewrite would
				// be expanded again. For example, "Deals {0}" becomes "Deals {0} (+{1})".
				localizedText = localizedText.Replace("{1}", "{2} (+{3})").Replace("{0}", "{0} (+{1})");
				localizedText = localizedText.Replace("{1:P0}", "{2:P0} (+{3:P0})").Replace("{0:P0}", "{0:P0} (+{1:P0})");

				// Check if the upgrade bonus value are positive
				int upgradeValue = 1;
				if (upgrade.UpgradeLocalizationValues.Length > 3)
				{						
					// A failed parse sets upgradeValue to 0, so the plus sign is kept.
					int.TryParse(upgrade.UpgradeLocalizationValues[3].ToString(), out upgradeValue);
					if (upgradeValue < 0)
					{
						// A negative bonus already has its own minus sign, so the explicit plus is
						// dropped.
						localizedText = localizedText.Replace("(+{3})", "({3})");
					}
				}

				if (desc != null)
				{
					desc.text = string.Format(RemoveAll(localizedText), upgrade.UpgradeLocalizationValues).Replace(" %", "%");
				}

				if (valueDesc != null)
				{
					var localizedTextWithHiddenParameters = ShowValues(localizedText, "{0}", "{2}", "{0:P0}", "{2:P0}");
					valueDesc.text = string.Format(localizedTextWithHiddenParameters, upgrade.UpgradeLocalizationValues).Replace(" %", "%");
				}

				if (upgradeBonusDesc != null)
				{
					string plus = upgradeValue < 0 ? string.Empty : "+";
					var localizedTextWithHiddenParameters = ShowBonusValues(localizedText, string.Format("(+{0})", "{1}"), string.Format("({0}{1})", plus, "{3}"), "(+{1:P0})", "(+{3:P0})");
					upgradeBonusDesc.text = string.Format(localizedTextWithHiddenParameters, upgrade.UpgradeLocalizationValues).Replace(" %", "%");
				}
			}
			else
			{
				Log.Error("Gui", "Trying to show enabled skill when disabled (upgrade="+upgrade.Name+")", null);
			}
		}
		
		private string ShowBonusValues(string localizedText, params string[] show)
		{
			// Everything starts transparent, and each match closes the transparent tag before
			// itself and reopens it after.
			localizedText = NoAlphaColor + localizedText + EndColor;
			for(int i = 0; i < show.Length; i++)
			{
				var find = show[i];
				localizedText = localizedText.Replace(find, EndColor + find + NoAlphaColor);
			}
			return localizedText;
		}

		private string ShowValues(string localizedText, params string[] show)
		{
			localizedText = NoAlphaColor + localizedText + EndColor;
			for(int i = 0; i < show.Length; i++)
			{
				var find = show[i];
				localizedText = localizedText.Replace(find, EndColor + find + NoAlphaColor);
			}
			return localizedText;
		}

		private string RemoveAll(string localizedText)
		{
			// Matches come from the unchanged original string, while Replace edits the working
			// copy.
			for(var match = Regex.Match(localizedText, Pattern); match.Success; match = match.NextMatch())
			{
				localizedText = localizedText.Replace(match.Value, NoAlphaColor + match.Value + EndColor);
			}
			return localizedText;
		}

		public void UpdateLayoutAsLocked(int level)
		{
			// Only the title's parameter changes here, and the description is left as it was.
			title.SetParameter(level);
		}

		public void SetActive(bool b)
		{
			GameObject.SetActive(b);
		}
		
		public override void SetTrigger(string reveal)
		{
			animator.SetTrigger(reveal);
		}
	}
}
