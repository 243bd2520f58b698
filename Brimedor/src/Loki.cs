/*
 * Runs a prank character during play. It counts down a cooldown, then picks a prank by weighted
 * chance: selfie, speedup, tease, unit switch or spell swap. The Trigger methods mostly just play
 * an animator state. Speedup, Switch and SpellSwap carry out the actual effect, and SelfieStart
 * and OnMouseDown handle interrupting a selfie. Initiate picks the sub-setting that supplies the
 * cooldown range, the weights and the category of units to switch in.
 */
using System;
using System.Collections.Generic;
using Brimedor;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class Loki : PausableBehaviour
{
	private Animator anim;
	private float remainingTime;
	private LokiSettings.LokiSubSetting subSettings;

	public LokiSettings settings;

	private SpeedUpButton _speedButton;
	/// <summary>
	/// Looks up the SpeedUpButton lazily and caches it, retrying the scene search on each access
	/// while none is found.
	/// </summary>
	private SpeedUpButton speedButton {
		get {
			if (_speedButton == null) {
				_speedButton = FindObjectOfType<SpeedUpButton>();
			}
			return _speedButton;
		}
	}

	private bool isSelfying;

	/// <summary>
	/// Enemy unit rules in the sub-setting's category, collected on the first switch and reused
	/// afterwards.
	/// </summary>
	private readonly List<UnitRule> allVikings = new List<UnitRule>();
	private UnitRule switchTarget;
	private Brimedor.EntitySlotPanel spellSlotPanel;

	private void Start()
	{
		anim = GetComponent<Animator>();
		spellSlotPanel = PausableSingleton<MainGuiConnect>.Instance.SpellSlotPanel;

		// The first wait is the upper cooldown bound; later waits are drawn between the two
		// bounds.
		remainingTime = subSettings.cooldown.y;
	}

	public void Initiate(int subSetting)
	{
		// Out-of-range indices are clamped: with three sub-settings, 7 selects index 2 and −1
		// selects index 0.
		subSettings = settings.settings[Mathf.Clamp(subSetting, 0, settings.settings.Length - 1)];
		spellSlotPanel = PausableSingleton<MainGuiConnect>.Instance.SpellSlotPanel;

		remainingTime = subSettings.cooldown.y;
	}

	protected override void PausableUpdate()
	{
		if (PausableSingleton<Stage>.Instance.GameState.State == GameState.GameStateType.Playing) {
			remainingTime -= Time.deltaTime;

			// Time only runs down while the stage is in the Playing state. Pressing L fires a
			// prank at once.
			if (remainingTime <= 0 || Input.GetKeyDown(KeyCode.L)) {
				TriggerLoki();
			}
		}
	}

	private void TriggerLoki()
	{
		// Each Trigger method rolls the cooldown again, so that later roll is the one kept.
		remainingTime = UnityEngine.Random.Range(subSettings.cooldown.x, subSettings.cooldown.y);

		// Put all enabled types of events in a weighted list.
		var pool = new List<Action>();
		// Each weight adds that many entries, so weights 2 and 1 give a two-in-three and
		// one-in-three chance; a weight of 0 leaves the prank out.
		for (int i = 0; i < subSettings.SelfieWeight; ++i) { pool.Add(TriggerSelfie); }
		for (int i = 0; i < subSettings.SpeedupWeight; ++i) { pool.Add(TriggerSpeedup); }
		for (int i = 0; i < subSettings.TeaseWeight; ++i) { pool.Add(TriggerTease); }
		for (int i = 0; i < subSettings.SwitchWeight; ++i) { pool.Add(TriggerSwitch); }
		if (spellSlotPanel.SlotButtons.Count > 1) {
			// There isn't much else to look at if there's only one type of spell.
			for (int i = 0; i < subSettings.SpellSwapWeight; ++i) { pool.Add(TriggerSpellSwap); }
		}
	
		// Execute one of them at random.
		pool[UnityEngine.Random.Range(0, pool.Count)]();
	}

	[ExposeInEditor]
	private void TriggerSelfie() {
		remainingTime = UnityEngine.Random.Range(subSettings.cooldown.x, subSettings.cooldown.y);
		anim.Play("LokiSelfie");
	}

	[ExposeInEditor]
	private void TriggerSpeedup()
	{
		remainingTime = UnityEngine.Random.Range(subSettings.cooldown.x, subSettings.cooldown.y);
		// The cooldown resets even when no speed button exists and no animation plays.
		if (speedButton != null) {
			anim.Play("LokiSpeedup");
		}
	}

	[ExposeInEditor]
	private void TriggerTease()
	{
		remainingTime = UnityEngine.Random.Range(subSettings.cooldown.x, subSettings.cooldown.y);
		anim.Play("LokiTease");
	}

	[ExposeInEditor]
	private void TriggerSwitch()
	{
		remainingTime = UnityEngine.Random.Range(subSettings.cooldown.x, subSettings.cooldown.y);
		StartSwitchProcess();
	}

	[ExposeInEditor]
	private void TriggerSpellSwap()
	{
		remainingTime = UnityEngine.Random.Range(subSettings.cooldown.x, subSettings.cooldown.y);
		anim.Play("LokiSpellSwap");
	}

	private void StartSwitchProcess()
	{

		if (allVikings.Count == 0)
		{
			foreach (UnitRule unitRule in Rules.Units.Values)
			{

				if (unitRule != null && unitRule.Categories != null)
				{
					if (unitRule.Side == UnitSide.Enemy && unitRule.Categories.Contains(subSettings.lokiCategory))
					{
						allVikings.Add(unitRule);
					}
				}
			}
		}

		// With no matching unit rule, the switch does nothing beyond resetting the cooldown.
		if (allVikings.Count == 0) return;

		switchTarget = allVikings[UnityEngine.Random.Range(0, allVikings.Count)];

		if (switchTarget != null)
		{
			anim.Play("LokiSwitch");
		}
	}

	public void OnMouseDown()
	{
		// A click only interrupts a selfie that SelfieStart has marked as running.
		if (isSelfying)
		{
			anim.SetTrigger("Interrupt");
			isSelfying = false;
		}
	}

	public void TriggerSound(string audioName) {
		Singleton<Sound>.Instance.Play(audioName);
	}

	public void Speedup()
	{
		PausableSingleton<Stage>.Instance.ToggleSpeedup();
		speedButton.UpdateSpeedLabel();
	}

	public void SelfieStart()
	{
		isSelfying = true;
	}

	public void Switch()
	{
		// Get a random viking that's on the battlefield.
		Viking[] vikings = FindObjectsOfType<Viking>();
		// Random.Range with ints excludes the upper bound, so the index stays within the array.
		int targetIndex = UnityEngine.Random.Range(0, vikings.Length);

		// Make sure that we aren't replacing Loki with Loki.
		while(allVikings.Count > 1 && vikings[targetIndex].UnitRule == switchTarget) {
			switchTarget = allVikings[UnityEngine.Random.Range(0, allVikings.Count)];
		}

		// We need the vikings position and level
		Vector2 position = vikings[targetIndex].Position;
		// Position, level, stars and health are read before RemoveUnit takes the viking off the
		// stage.
		int level = vikings[targetIndex].Level;
		int stars = vikings[targetIndex].Stars;
		var healthPercent = vikings[targetIndex].HealthPercent;

		// Also their ability rules.
		SwapLaneAbility swap = vikings[targetIndex].gameObject.GetComponent<SwapLaneAbility>();
		AbilityRule abilityRule = null;
		// A missing or destroyed component tests false here, which leaves abilityRule null.
		if (swap) {
			abilityRule = swap.Rule;
		}

		// Remove the viking we're going after.
		PausableSingleton<Stage>.Instance.RemoveUnit(vikings[targetIndex], false);

		// Effect VFX
		CreateVisualEffect(position, "LokiSwitch");

		// Add a new Loki with the stats from the old.
		Viking addedViking = PausableSingleton<Stage>.Instance.AddViking(switchTarget, position, level, stars);
		addedViking.HealthPercent = healthPercent;

		// Copy ability stuff
		if(swap != null && !swap.Disabled) {
			// The new unit casts the same lane swap ability with the old one's arguments, unless
			// that ability was disabled.
			Ability ability = addedViking.AI.InitAbility(AbilityLogicRegistry.Get(abilityRule.Logic), abilityRule);
			addedViking.AI.Cast(ability, swap.Args);
		}

		// all done
		switchTarget = null;
	}

	public void SpellSwap()
	{
		// Reverses the list in place and then reorders the transforms to match: [A, B, C] becomes
		// [C, B, A], with C at sibling index 0.
		spellSlotPanel.SlotButtons.Reverse();

		for(int i = 0; i < spellSlotPanel.SlotButtons.Count; ++i) {
			spellSlotPanel.SlotButtons[i].transform.SetSiblingIndex(i);
		}
	}

	BaseVisualEffect CreateVisualEffect(Vector2 position, string visual)
	{
		// Returns null when no effect prefab has that name; Switch ignores the result.
		GameObject prefab = EffectRegistry.FindByName(visual);
		if (prefab == null) {
			return null;
		}

		var vfx = PoolService.GetVisualEffect(prefab, null, (Vector3)position);
		return vfx;
	}
}
