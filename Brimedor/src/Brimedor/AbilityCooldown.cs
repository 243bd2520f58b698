/*
 * Shows a cooldown overlay for the troll's active ability. Each frame it hides the overlay when
 * there is no troll, no active ability or no cooldown left, and otherwise fills the image by the
 * share of the cooldown already elapsed.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{
    public class AbilityCooldown : BehaviourExt
    {
        [SerializeField]
        private Image cooldownImage;

        [SerializeField]
        private GameObject cooldownContent;

        public Troll Troll { get; set; }

        [UsedImplicitly]
        void Update()
        {
            UpdateCooldown();
        }

        public void UpdateCooldown()
        {
            var ability = Troll != null ? Troll.AI.ActiveAbility : null;
            if (ability != null && ability.CurrentCooldown > float.Epsilon)
            {
                cooldownContent.SetActive(true);
                var totalCooldown = ability.Rule.Cooldown;
                var currentRatio  = Mathf.Clamp01(ability.CurrentCooldown / totalCooldown);
                // With a Rule.Cooldown of 10 and 4 left, the ratio is 0.4 and the fill is 0.6, so
                // the image fills up as the cooldown runs out.
                cooldownImage.fillAmount = 1 - currentRatio;
            }
            else
            {
                cooldownContent.SetActive(false);
            }
        }
    }
}
