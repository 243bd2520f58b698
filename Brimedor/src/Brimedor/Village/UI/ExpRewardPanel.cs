/*
 * Animates the experience reward shown after a stage. The warchief and total unit XP labels count
 * up from zero over a two-second countdown, and each unit entry's level and slider move from its
 * pre-reward XP to its current XP. Initialize or Reset primes the countdown, SetStartValues draws
 * the pre-reward state, and UpdateCounters is called repeatedly to advance and redraw.
 * JumpToTargetValues skips straight to the final values. A shared dictionary remembers the last
 * level drawn per key, so a rise between calls fires the "LevelUp" animator trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Army;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	public class ExpRewardPanel : MonoBehaviour
	{
		/// <summary>
		/// Shows the warchief's XP gain, counted up from 0 toward Warchief.LastExperienceIncrease
		/// as the countdown runs.
		/// </summary>
		public Text warchiefXP;
		/// <summary>
		/// Shows the total unit XP gain, counted up from 0 toward
		/// ProfileDataSource.UnitExperienceIncrease.
		/// </summary>
		public Text unitXP;
		public WarchiefAvatar warchief;

		[Audio]
		public string UnitLevelUpSound = "Village/GainGem";

		/// <summary>
		/// Entries past the unit slot count, or with no upgrade rule, are hidden by SetStartValues,
		/// and the animation steps skip inactive entries.
		/// </summary>
		public VictoryUnitEntry[] units;

		[SerializeField]
		private HorizontalLayoutGroup unitList;

		/// <summary>
		/// Counts down from timeDuration. UpdateCounters decrements it only while it is at or above
		/// zero, so it stops just below zero, and IsComplete reports true from zero down.
		/// </summary>
		private float timer = 0;
		private const float timeDuration = 2.0f;

		private bool paused = false;

		const string expAddSound = "Village/GainGem";

		/// <summary>
		/// The warchief count drawn on the previous call. Initialize sets it to -1 so the first
		/// drawn value, even 0, differs and plays the gain sound.
		/// </summary>
		private int lastXPValue;

		/// <summary>
		/// Last level drawn, keyed by "Warchief" or by a unit rule's NameLocalizationKey. A key is
		/// only compared once it exists, so the first drawn frame just records levels and never
		/// fires LevelUp.
		/// </summary>
		private Dictionary<string, int> lastLevelDisplayed;

		public void Initialize()
		{
			timer = timeDuration;
			warchiefXP.text = "0";
			unitXP.text = "0";
			lastLevelDisplayed = new Dictionary<string, int>();
			warchiefXP.gameObject.SetActive(true);
			unitXP.gameObject.SetActive(true);
			lastXPValue = -1;
		}

		/// <summary>
		/// Unlike Initialize, this neither reactivates the labels nor resets lastXPValue.
		/// </summary>
		public void Reset()
		{
			timer = timeDuration;
			warchiefXP.text = "0";
			unitXP.text = "0";
			lastLevelDisplayed = new Dictionary<string, int>();
		}

		public bool IsComplete()
		{
			return timer <= 0;
		}

		public void DeactivateCounters()
		{

		}

		public void SetStartValues()
		{
			DbStageReward reward = LoginServer.StageReward;
			// The slider starts at the pre-reward XP: with 1500 total and a 300 increase it shows
			// 1200.
			warchief.SetSliderValueOverride(Warchief.WarchiefExperience - Warchief.LastExperienceIncrease);

			int slotCount = ArmyService.GetMaxSlotCount(UpgradeType.Unit);
			for (int i = 0; i < units.Length; i++)
			{
				if (i < slotCount)
				{
					var unitUpgradeRule = ArmyService.FindUpgradeRule(UpgradeType.Unit, i);
					if (unitUpgradeRule != null)
					{
						units[i].gameObject.SetActive(true);

						units[i].UpgradeRule = unitUpgradeRule;
						units[i].UpdateExistingData();

						// The reward is matched by unit id below; the index comparison here only
						// decides whether that lookup runs at all.
						if (reward.XPReward != null && reward.XPReward.UnitXPReward != null && reward.XPReward.UnitXPReward.Count > 0 && i < reward.XPReward.UnitXPReward.Count)
						{
							DbUnitXPReward unitXP = reward.XPReward.UnitXPReward.Find((x) => x.UnitId == unitUpgradeRule.Id);

							if (unitXP != null)
							{
								int totalCurrentXP = unitXP.UnitXP_Now;
								Upgrade currentUpgrade = Upgrades.Instance.Upgrade(unitUpgradeRule.UpgradedEntityName);
								// Pre-reward XP is the current total minus the last gain, e.g. 800
								// − 150 = 650, and the start level is derived from it.
								int lastXP = totalCurrentXP - currentUpgrade.LastExperienceGainAmount;
								int lastLevel = units[i].GetLevelFromXp(lastXP);

								units[i].SetLevelOverride(lastLevel);
								units[i].SetXP(lastXP, lastLevel);
								units[i].SetSliderValueOverride(lastXP, lastLevel);
							}
						}

					}
					else
					{
						units[i].gameObject.SetActive(false);
					}
				}
				else
				{
					units[i].gameObject.SetActive(false);
				}
			}

			// Forces the layout group to recompute at once, so the entries that were just shown or
			// hidden are positioned this frame.
			unitList.CalculateLayoutInputHorizontal();
			unitList.SetLayoutHorizontal();
		}

		public void UpdateCounters()
		{
			// While paused the countdown does not advance; the Unpause coroutine clears the flag.
			if (paused)
			{
				return;
			}

			// Guards against UpdateCounters running before Initialize or Reset has created the
			// dictionary.
			if (lastLevelDisplayed == null)
			{
				lastLevelDisplayed = new Dictionary<string, int>();
			}

			AnimateWarchief();

			AnimateUnits();

			// Drawing happens before the decrement, so the drawing steps see the timer's value
			// from the previous call. Once the timer is below zero it stops moving, and later
			// calls keep redrawing the final values.
			if (timer >= 0)
			{
				timer -= Time.deltaTime;
			}
		}

		/// <summary>
		/// Returns the fraction of the countdown elapsed, clamped to 0..1. For example, timer 1.5
		/// gives 0.5 s elapsed, so 0.25; any negative timer counts as 0 and gives 1.
		/// </summary>
		private float timeLerp()
		{

			float time = (timeDuration - Mathf.Max(0,timer));
			if(time <= 0) return 0;
			if(time >= timeDuration) return 1;

			return time / timeDuration;
		}

		private void AnimateWarchief()
		{
			if (timer > -1)
			{
				DbStageReward reward = LoginServer.StageReward;
				int totalUnitXPIncrease = ProfileDataSource.UnitExperienceIncrease;
				float percent = timeLerp();
				int warchiefXPValue = (int)Mathf.Lerp(0, Warchief.LastExperienceIncrease, percent);
				warchiefXP.text = warchiefXPValue.ToString();
				unitXP.text = ((int)Mathf.Lerp(0, totalUnitXPIncrease, percent)).ToString();
				// The gain sound plays on every call where the rounded count changed.
				if (lastXPValue != warchiefXPValue)
				{
					Singleton<Brimedor.Sound>.Instance.Play(expAddSound);
				}

				lastXPValue = warchiefXPValue;
				int totalWarchiefXP = Warchief.WarchiefExperience;
				int lastWarchiefXP = totalWarchiefXP - Warchief.LastExperienceIncrease;
				// Adds the counted portion to the pre-reward XP: with 1500 total, a 300 increase
				// and halfway through, this is 1200 + 150 = 1350.
				int addedWarchiefXP = lastWarchiefXP + warchiefXPValue;
				warchief.SetSliderValueOverride(addedWarchiefXP);
				int warchiefLevel = WarchiefAvatar.GetLevelFromXp(addedWarchiefXP);
				if (lastLevelDisplayed.ContainsKey("Warchief") && lastLevelDisplayed["Warchief"] < warchiefLevel)
				{
					warchief.GetComponent<Animator>().SetTrigger("LevelUp");
				}
				lastLevelDisplayed["Warchief"] = warchiefLevel;
			}
		}

		private void AnimateUnits()
		{
			DbStageReward reward = LoginServer.StageReward;
			if (timer > -1)
			{
				unitXP.text = ((int)Mathf.Lerp(0, ProfileDataSource.UnitExperienceIncrease, timeLerp())).ToString();

				foreach(var unit in units) {
					if(unit.gameObject.activeSelf && unit.UpgradeRule != null && reward.XPReward != null && reward.XPReward.UnitXPReward != null) {
						DbUnitXPReward currentUnitXPReward = reward.XPReward.UnitXPReward.Find((x) => x.UnitId == unit.UpgradeRule.Id);
						if(currentUnitXPReward != null) {
							Upgrade currentUpgrade = Upgrades.Instance.Upgrade(unit.UpgradeRule.UpgradedEntityName);
							// Moves from pre-reward to current XP: with now 800, a gain of 150 and
							// progress 0.4, this is 650 + 60 = 710.
							int unitUpgradeXP = (int)Mathf.Lerp(currentUnitXPReward.UnitXP_Now - currentUpgrade.LastExperienceGainAmount, currentUnitXPReward.UnitXP_Now, timeLerp());
							int unitUpgradedLevel = unit.GetLevelFromXp(unitUpgradeXP);
							unit.SetLevelOverride(unitUpgradedLevel);
							unit.SetXP(unitUpgradeXP, unitUpgradedLevel);
							unit.SetSliderValueOverride(unitUpgradeXP, unitUpgradedLevel);
							// Units whose rules share a NameLocalizationKey share one entry in
							// lastLevelDisplayed.
							if (lastLevelDisplayed.ContainsKey(unit.UpgradeRule.NameLocalizationKey) && lastLevelDisplayed[unit.UpgradeRule.NameLocalizationKey] < unitUpgradedLevel)
							{
								// This is where we call a level up animation
								unit.GetComponent<Animator>().SetTrigger("LevelUp");
								Singleton<Brimedor.Sound>.Instance.Play(UnitLevelUpSound);
							}
							lastLevelDisplayed[unit.UpgradeRule.NameLocalizationKey] = unitUpgradedLevel;
						}
					}
				}
			}
		}

		/// <summary>
		/// Setting the timer to 0 makes IsComplete true, and a later UpdateCounters redraws at full
		/// progress.
		/// </summary>
		public void JumpToTargetValues()
		{
			DbStageReward reward = LoginServer.StageReward;
			timer = 0;
			warchiefXP.text = Warchief.LastExperienceIncrease.ToString();
			unitXP.text = ProfileDataSource.UnitExperienceIncrease.ToString();

			int totalWarchiefXP = Warchief.WarchiefExperience;
			int lastWarchiefLevel = WarchiefAvatar.GetLevelFromXp(totalWarchiefXP - Warchief.LastExperienceIncrease);
			// Compares the pre-reward level with the warchief's current level, without consulting
			// lastLevelDisplayed.
			if (lastWarchiefLevel != Warchief.WarchiefLevel)
			{
				warchief.GetComponent<Animator>().SetTrigger("LevelUp");
			}
			warchief.SetSliderValueOverride(Warchief.WarchiefExperience);

			foreach (var unit in units) {
				if (unit.gameObject.activeSelf && unit.UpgradeRule != null && reward.XPReward != null && reward.XPReward.UnitXPReward != null)
				{
					DbUnitXPReward currentUnitXPReward = reward.XPReward.UnitXPReward.Find((x) => x.UnitId == unit.UpgradeRule.Id);
					if (currentUnitXPReward != null)
					{
						unit.SetLevelOverride(currentUnitXPReward.UnitLevel_Now);
						unit.SetSliderValueOverride(currentUnitXPReward.UnitXP_Now, currentUnitXPReward.UnitLevel_Now);
						// Unlike AnimateUnits, this subtracts the panel-wide unit XP increase
						// rather than the unit's own last gain. LevelUp fires only if that level
						// exceeds the last level drawn, and the dictionary is not updated here.
						int unitUpgradedLevel = unit.GetLevelFromXp(currentUnitXPReward.UnitXP_Now - ProfileDataSource.UnitExperienceIncrease);
						if (lastLevelDisplayed.ContainsKey(unit.UpgradeRule.NameLocalizationKey) && lastLevelDisplayed[unit.UpgradeRule.NameLocalizationKey] < unitUpgradedLevel)
						{
							// This is where we call a level up animation
							unit.GetComponent<Animator>().SetTrigger("LevelUp");
							Singleton<Brimedor.Sound>.Instance.Play(UnitLevelUpSound);
						}
					}
				}
			}
		}

		/// <summary>
		/// Must be run with StartCoroutine; paused stays true for half a second after the start.
		/// </summary>
		public IEnumerator Unpause()
		{
			yield return new WaitForSeconds(.5f);
			paused = false;
		}

		public bool IsPaused()
		{
			return paused;
		}
	}
}
