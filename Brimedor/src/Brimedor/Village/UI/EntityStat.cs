/*
 * Fills one stat row from a LevelStatRule: its name, its icon and either a localized text value or
 * a number with an optional bonus. Health and damage stats are scaled by the current upgrade's
 * star multipliers and rounded up, and the bonus is the difference of scaled values. The other
 * members are small wrappers for fading through the CanvasGroup, toggling the object and firing
 * animator triggers.
 */
namespace Brimedor.Village.UI {
  using Polyglot;
  using TrollsModel;
  using TrollsModel.Rules;
  using UnityEngine;
  using UnityEngine.UI;

  public class EntityStat : BehaviourExt {
    [SerializeField] private LocalizedText nameText;
    [SerializeField] private LocalizedText textValue;
    [SerializeField] private GameObject textValueGo;
    [SerializeField] private Image image;
    [SerializeField] private FloatLabel value;
    [SerializeField] private GameObject valueGo;
    [SerializeField] private FloatLabel bonusValue;
    [SerializeField] private GameObject bonusValueGo;
    [SerializeField] private Animator animator;
    [SerializeField] private CanvasGroup canvasGroup;

    public CanvasGroup CanvasGroup {
      get {
        return canvasGroup;
      }
      set {
        canvasGroup = value;
      }
    }

    public float Alpha {
      get {
        return CanvasGroup.alpha;
      }
      set {
        CanvasGroup.alpha = value;
      }
    }

    /// <summary>
    /// With a next rule and next stat, the bonus is the next scaled value minus the current one.
    /// Example: Health 100 and 120 with multiplier 1.5 give 150 and 180, so the bonus is 30.
    /// Without them, the stat's own Delta is used when ShowDelta is set.
    /// </summary>
    public void UpdateLayout(ILevelUpgradeRule currentUpgradeRule, LevelStatRule stat, bool showBonusValue, ILevelUpgradeRule nextUpgradeRule, LevelStatRule nextStat) {
      var statName = stat.Name;
      nameText.Key = stat.NameLocalizationKey;
      var spr = StatSpriteRegistry.FindByName(stat.IconName);
      image.sprite = spr == null ? null : spr.Sprite;
      image.SetNativeSize();
      var hasTextValue = stat.HasTextValue();
      // Each object is toggled only when it is assigned, so prefabs without one of them still
      // work.
      if (textValueGo != null) {
        textValueGo.SetActive(hasTextValue);
      }
      if (valueGo != null) {
        valueGo.SetActive(!hasTextValue);
      }
      if (bonusValueGo != null) {
        bonusValueGo.SetActive(!hasTextValue);
      }
      // Text stats return here and leave the number and bonus labels untouched.
      if (hasTextValue) {
        textValue.Key = stat.TextValue;
        return;
      }

      var statValue = stat.Value;
      var isHealth = statName == "Health";
      var isDamage = statName == "Dps" || statName == "BonusDmg" || statName == "Damage" || statName == "DmgPerSec" || statName == "DmgPerHit";
      if (isHealth) {
        // currentUpgradeRule is read only for these multiplier lookups, so it must be non-null for
        // health and damage stats.
        statValue = Mathf.CeilToInt(statValue * Upgrades.Instance.StarHealthMultipler(currentUpgradeRule.Name));
      }
      if (isDamage) {
        statValue = Mathf.CeilToInt(statValue * Upgrades.Instance.StarDamageMultipler(currentUpgradeRule.Name));
      }
      // Resistances show as a percentage. Other stats use "{0:n0}", which shows no decimals and
      // adds group separators.
      if (stat.NameLocalizationKey == "STAT_PHYSICALRESIST" || stat.NameLocalizationKey == "STAT_MAGICALRESIST") {
        value.Format = "{0}%";
        value.PercentValue = statValue;
      } else {
        value.Format = "{0:n0}";
        value.Value = statValue;
      }

      if (bonusValue != null) {
        if (showBonusValue) {
          if (nextStat != null && nextUpgradeRule != null) {
            var nextStatValue = nextStat.Value;
            // Only positive next values are scaled, so a zero next value stays zero.
            if (isHealth && nextStatValue > 0) {
              nextStatValue = Mathf.CeilToInt(nextStatValue * Upgrades.Instance.StarHealthMultipler(currentUpgradeRule.Name));
            }
            if (isDamage && nextStatValue > 0) {
              nextStatValue = Mathf.CeilToInt(nextStatValue * Upgrades.Instance.StarDamageMultipler(currentUpgradeRule.Name));
            }
            bonusValue.Value = nextStatValue - statValue;
          } else {
            // showBonusValue is already true here, so only ShowDelta decides whether Delta or 0 is
            // used.
            var bonusStatValue = stat.ShowDelta && showBonusValue ? stat.Delta : 0;
            if (isHealth && bonusStatValue > 0) {
              bonusStatValue = Mathf.CeilToInt(bonusStatValue * Upgrades.Instance.StarHealthMultipler(currentUpgradeRule.Name));
            }
            if (isDamage && bonusStatValue > 0) {
              bonusStatValue = Mathf.CeilToInt(bonusStatValue * Upgrades.Instance.StarDamageMultipler(currentUpgradeRule.Name));
            }
            bonusValue.Value = bonusStatValue;
          }
        } else {
          // A hidden bonus is reset to 0 so no value from an earlier call remains.
          bonusValue.Value = 0;
        }
      }
    }

    public void SetActive(bool b) {
      GameObject.SetActive(b);
    }

    /// <summary>
    /// Does nothing when no animator is assigned.
    /// </summary>
    public void SetTrigger(string reveal) {
      if (animator != null)
        animator.SetTrigger(reveal);
    }
  }
}
