/*
 * Draws a unit's health and shield bars. Assigning Unit picks the side color and resets the bars.
 * Each frame the bar is hidden unless health bars are enabled and the unit is either damaged but
 * alive or shielded. When health changes, the front bar jumps to the new value while the
 * background bar eases from its current fill along backgroundTween.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : BehaviourExt
{
	private Unit unit;
	[UsedImplicitly, SerializeField] private GameObject content;
	[UsedImplicitly, SerializeField] private Image healthBackground;
	[UsedImplicitly, SerializeField] private Image health;
	[UsedImplicitly, SerializeField] private Image shield;
	[UsedImplicitly, SerializeField] private Color friendlyColor;
	[UsedImplicitly, SerializeField] private Color enemyColor;
	[UsedImplicitly, SerializeField] private AnimationCurve backgroundTween;
	private float startTime;
	private float oldHealth = 1;
	private float startHealth = 1;

	public Unit Unit
	{
		private get
		{
			return unit;
		}
		set
		{
			unit = value;
			if (Unit == null)
			{
				return;
			}

			// Side 0 gets the friendly color; any other side gets the enemy color.
			health.color = (int)Unit.Side == 0 ? friendlyColor : enemyColor;
			oldHealth = 1;
			startHealth = 1;
			health.fillAmount = 1;
			healthBackground.fillAmount = 1;
			UpdateHealthbar();
		}
	}

	[UsedImplicitly]
	private void Update()
	{
		if (Unit == null)
		{
			return;
		}

		UpdateHealthbar();
	}

	private void UpdateHealthbar()
	{
		var shieldValue = Unit.Buffs.Shield;
		var hitPoints = Unit.HitPoints;
		var maxHitPoints = Unit.MaxHitPoints;

		var show = Singleton<LocalSettings>.Instance.Healthbars && ((hitPoints > 0 && hitPoints < maxHitPoints) || shieldValue > 0);
		content.SetActive(show);

		if (!show)
		{
			return;
		}

		// Shield widens the scale: with 80 of 100 HP and 25 shield, health fills 80/125 = 0.64 and
		// shield fills 105/125 = 0.84.
		var maxVisualHealth = (float)maxHitPoints + shieldValue;
		var healthPercentage = hitPoints / maxVisualHealth;
		var shieldPercentage = (hitPoints + shieldValue) / maxVisualHealth;

		shield.fillAmount = shieldPercentage;

		// A new health value restarts the tween from wherever the background bar currently is.
		if (Mathf.Abs(healthPercentage - oldHealth) > Mathf.Epsilon)
		{
			health.fillAmount = healthPercentage;
			oldHealth = healthPercentage;
			startHealth = healthBackground.fillAmount;
			startTime = Time.time;
		}
		healthBackground.fillAmount = Mathf.Lerp(startHealth, healthPercentage, backgroundTween.Evaluate(Time.time - startTime));
	}
}
