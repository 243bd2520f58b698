/*
 * Holds the data of a single game. StartPlay and StopPlay move it through a Setup, Playing, Done
 * lifecycle. PopSpawn and PopMilestone advance their cursors once the caller-set Time reaches each
 * entry's time, and each Update rechecks the objectives. Recharge timers for units, spells and
 * ultimates live in a static list shared by every instance: StartPlay rebuilds it from the upgrade
 * rules, UpdateRechargeTimes ticks it down, and the other static methods look up, set, reduce or
 * clear entries by entity name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.SceneManagement;
using Time = UnityEngine.Time;

/// <summary>
/// Keeps track of the state of the game. Also contains general game data (i.e data that lasts one game)
/// </summary>
public class GameState {
	#region Constants

	/// <summary>
	/// SpeedUp moves Time to this many seconds before the next spawn.
	/// </summary>
	private const float MaxSpawnDelayWhenLevelIsEmpty = 2f;

	#endregion

	public GameState(GeneratedLevel generatedLevel) {
		nextSpawnIndex = 0;
		nextMilestoneIndex = 0;
		state = GameStateType.Setup;
		GeneratedLevel = generatedLevel;
		Objectives = new GameObjectives(generatedLevel.Objectives);
	}

	private GameStateType state;

	private int nextSpawnIndex;

	private int nextMilestoneIndex;

	/// <summary>
	/// Being static, the list outlives any one GameState; StartPlay rebuilds it and Clear empties
	/// it.
	/// </summary>
	private static readonly List<RechargeTimer> RechargeTimes = new List<RechargeTimer>();

	// Contains all info about the level that we should play
	public GeneratedLevel GeneratedLevel { get; private set; }

	// Contains the current objectives info
	public GameObjectives Objectives { get; private set; }

	// Current relative time since game start.
	public float Time { get; set; }

	/// <summary>
	/// Rebuilds the timers on every call, even when the state is no longer Setup, which restarts
	/// every recharge.
	/// </summary>
	public void StartPlay() {
		InitializeRechargeTimes();
		if (State == GameStateType.Setup) {
			state = GameStateType.Playing;
		}
	}

	public void StopPlay() {
		if (State == GameStateType.Playing) {
			state = GameStateType.Done;
		}
	}

	/// <summary>
	/// False outside Playing, whatever the index.
	/// </summary>
	public bool AllVikingsSpawned {
		get { return State == GameStateType.Playing && nextSpawnIndex >= GeneratedLevel.Spawns.Count; }
	}

	public void SpeedUp() {
		var outcomingSpawn = NextSpawn;
		if (outcomingSpawn == null) {
			return;
		}
		// Example: with the next spawn at 30 s and Time at 10, Time becomes 28. With Time at 29
		// nothing changes, so time never moves backwards.
		var newTime = outcomingSpawn.Time - MaxSpawnDelayWhenLevelIsEmpty;
		if (Time >= newTime) {
			return;
		}

		Time = newTime;
	}

	public SpawnTime NextSpawn {
		get { return AllVikingsSpawned ? null : GeneratedLevel.Spawns.ElementAt(nextSpawnIndex); }
	}

	public GameStateType State {
		get { return state; }
	}

	/// <summary>
	/// Hands out at most one spawn per call. With spawns at 5 s and 6 s and Time at 7, successive
	/// calls return the 5 s spawn, then the 6 s one, then null.
	/// </summary>
	public SpawnTime PopSpawn() {
		var spawnTimes = GeneratedLevel.Spawns;
		// No level is loaded.
		if (spawnTimes == null) {
			return null;
		}

		// Level is done.
		if (nextSpawnIndex >= spawnTimes.Count) {
			return null;
		}

		var nextSpawn = spawnTimes[nextSpawnIndex];
		// Invalid level is loaded.
		if (nextSpawn == null) {
			return null;
		}

		// Too early.
		if (Time < nextSpawn.Time) {
			return null;
		}

		// Pop it!
		nextSpawnIndex++;
		return nextSpawn;
	}
	
	/// <summary>
	/// Uses the same cursor pattern as PopSpawn, over milestone times, and reports only whether one
	/// was passed.
	/// </summary>
	public bool PopMilestone() {
		var milestones = GeneratedLevel.Milestones;
		if (nextMilestoneIndex >= milestones.Count) {
			return false;
		}
		float nextMilestone = milestones.ElementAt(nextMilestoneIndex);
		
		if (Time < nextMilestone) {
			return false;
		}
		nextMilestoneIndex++;
		
		return true;
	}

	public void Update() {
		Objectives.CheckAll();
	}

	public static RechargeTimer FindRechargeTime(UpgradeRule rule) {
		for (var i = 0; i < RechargeTimes.Count; i++) {
			var rechargeTimer = RechargeTimes[i];
			if (rechargeTimer.EntityName == rule.UpgradedEntityName) {
				return rechargeTimer;
			}
		}
		return null;
	}

	public static RechargeTimer FindRechargeTime(string entityName) {
		for (var i = 0; i < RechargeTimes.Count; i++) {
			var rechargeTimer = RechargeTimes[i];
			if (rechargeTimer.EntityName == entityName) {
				return rechargeTimer;
			}
		}
		return null;
	}

	public static Progress GetRechargeProgress(UpgradeRule rule) {
		if (rule == null) {
			return Progress.Empty;
		}
		var rechargeTimer = FindRechargeTime(rule);
		if (rechargeTimer == null) {
			return Progress.Full;
		}
		var timeLeft = rechargeTimer.RechargeTimeLeft;
		var rechargeTime = GetRechargeTime(rule);
		// Example: a recharge time of 10 with 4 s left gives Percent 0.6. A recharge time of 0
		// makes the division infinite, which clamps to 1, so Percent becomes 0.
		if (timeLeft > 0) {
			return new Progress {
				Done = false,
				Percent = 1 - Mathf.Clamp01(timeLeft / rechargeTime),
				TimeLeft = timeLeft
			};
		}
		return Progress.Full;
	}

	private static int GetRechargeTime(UpgradeRule rule) {
		// Matches exact values only, so a rule combining flags falls to default and gets 0;
		// ultimates read their time from SpellService, as spells do.
		switch (rule.Type) {
			case UpgradeType.Unit:
				return UnitService.GetRechargeTime(rule.UpgradedEntityName);
			case UpgradeType.Spell:
				return SpellService.GetRechargeTime(rule.UpgradedEntityName);
			case UpgradeType.Ultimate:
				return SpellService.GetRechargeTime(rule.UpgradedEntityName);
			default:
				return 0;
		}
	}

	private static void InitializeRechargeTimes() {
		RechargeTimes.Clear();
		var upgrades = Rules.Upgrades;
		// Keeps rules whose type flags share any bit with Spell, Ultimate or Unit.
		foreach (var upgradeRule in upgrades.Values.Where(rule => (rule.Type & (UpgradeType.Spell | UpgradeType.Ultimate | UpgradeType.Unit)) > 0)) {
			RechargeTimes.Add(new RechargeTimer(upgradeRule));
		}
	}

	/// <summary>
	/// Updates the first timer with the rule's entity name, or appends a new timer when none
	/// exists.
	/// </summary>
	public static void SetRechargeTime(UpgradeRule rule, float time) {
		var rechargeTime = FindRechargeTime(rule);
		if (rechargeTime != null) {
			rechargeTime.RechargeTimeLeft = time;
		}
		else {
			RechargeTimes.Add(new RechargeTimer(rule, time));
		}
	}

	public static void ClearRechargeTimes(UpgradeType upgradeType) {
		var upgrades = Rules.Upgrades;
		// Zeroes, or creates at zero, the timer of each rule that shares a bit with upgradeType,
		// which makes those entities ready.
		foreach (var upgradeRule in upgrades.Values.Where(rule => (rule.Type & upgradeType) > 0 )) {
			SetRechargeTime(upgradeRule, 0);
		}

	}

	public static void ReduceRechargeTime(string entityName, float factor) {
		var rechargeTimer = FindRechargeTime(entityName);
		// The step is factor times the unit recharge time. Example: 20 s and factor 0.25 take 8 s
		// left down to 3, and the result never drops below 0. Names without a timer are ignored.
		var rechargeTime = UnitService.GetRechargeTime(entityName);
		if (rechargeTimer != null) {
			rechargeTimer.RechargeTimeLeft = Mathf.Max(0f, rechargeTimer.RechargeTimeLeft - rechargeTime * factor);
		}

	}

	public static void UpdateRechargeTimes() {
		var plannedDefenseMode = Stage.Instance.plannedDefenseMode;
		// Covers every timer per call. Planned defense mode zeroes them all; otherwise each loses
		// deltaTime scaled by GameplayTimeScale, so 0.02 s at scale 2 removes 0.04 s.
		for (var i = RechargeTimes.Count; i > 0; i--) {
			RechargeTimer rechargeTime = RechargeTimes[i - 1];
			
			if (plannedDefenseMode) {
				rechargeTime.RechargeTimeLeft = 0f;
			} else {
				var delta = UnityEngine.Time.deltaTime * Stage.Instance.GameplayTimeScale;
				rechargeTime.RechargeTimeLeft = Mathf.Max(rechargeTime.RechargeTimeLeft - delta, 0f);	
			}
		}
	}

	public static void Clear() {
		RechargeTimes.Clear();
	}

	public static void StartRechargeTimer(UpgradeRule rule) {
		var rechargeTime = GetRechargeTime(rule);
		SetRechargeTime(rule, rechargeTime);
	}

	public class RechargeTimer {
		public readonly string EntityName;
		public float RechargeTimeLeft;

		public RechargeTimer(UpgradeRule rule) {
			EntityName = rule.UpgradedEntityName;
			// A type matching none of these cases, such as combined flags, leaves RechargeTimeLeft
			// at 0, so the entity starts ready.
			switch (rule.Type) {
				case UpgradeType.Unit:
					RechargeTimeLeft = UnitService.GetInitialRechargeTime(rule.UpgradedEntityName);
					break;

				case UpgradeType.Spell:
					RechargeTimeLeft = SpellService.GetInitialRechargeTime(rule.UpgradedEntityName);
					break;

				case UpgradeType.Ultimate:
					RechargeTimeLeft = SpellService.GetInitialRechargeTime(rule.UpgradedEntityName);
					break;
			}
		}

		/// <summary>
		/// SetRechargeTime uses this constructor to create a timer with an explicit time left.
		/// </summary>
		public RechargeTimer(UpgradeRule rule, float rechargeTimeLeft) {
			EntityName = rule.UpgradedEntityName;
			RechargeTimeLeft = rechargeTimeLeft;
		}
	}

	public enum GameStateType {
		Setup,
		Playing,
		Done
	}
}
