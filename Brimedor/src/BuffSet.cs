/*
 * Tracks the timed buffs on one unit and turns their rules into status flags, stat modifiers,
 * damage shields and visual effects. ApplyBuff looks up a rule by name, then either adds a new
 * Buff or refreshes the existing one, and computes its shield. Expiry is deferred: ExpireBuff,
 * ExpireBuffs and HitShield only queue names in expiredBuffs, and the buffs are removed, their
 * visuals stopped and the status mask recomputed in the next Update or ExpireAllBuffs.
 * CurrentStatus is the OR of the active buffs' status masks, and changes to it are reported
 * through BuffStatusesAdded and BuffStatusesRemoved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;

public class BuffSet
{
	private const float MaxDamageMultiplier = 4f;

	public static readonly List<StatusEffectMask> AllStatusEffectTypes;

	private readonly Dictionary<string, List<BaseVisualEffect>> visualEffects = new Dictionary<string, List<BaseVisualEffect>>();

	private readonly List<Buff> buffs = new List<Buff>();

	private readonly List<string> expiredBuffs = new List<string>();

	private Unit Unit { get; set; }

	private StatusEffectMask CurrentStatus { get; set; }

	static BuffSet()
	{
		// Holds every StatusEffectMask value except None, so a caller can walk the individual
		// flags without meeting the empty mask.
		AllStatusEffectTypes = new List<StatusEffectMask>((StatusEffectMask[])Enum.GetValues(typeof(StatusEffectMask)));
		AllStatusEffectTypes.Remove(StatusEffectMask.None);
	}

	public BuffSet(Unit unit)
	{
		Unit = unit;
	}

	public bool HasStatusEffect(StatusEffectMask statusEffect)
	{
		// True if any bit of the argument is set, so a mask of several flags matches when just one
		// of them is active.
		return (CurrentStatus & statusEffect) > StatusEffectMask.None;
	}

	public void ApplyBuff(BuffEffectType buffType, float duration, int flatShieldBonus = 0)
	{
		ApplyBuff(buffType.ToString(), duration, flatShieldBonus);
	}

	/// <summary>
	/// A repeated application never shortens a buff: the duration is raised only if the new one is
	/// longer. The shield is recomputed either way, and a smaller result never lowers an existing
	/// shield.
	/// </summary>
	public void ApplyBuff(string buffName, float duration, int flatShieldBonus = 0)
	{
		BuffRule buffRule = Rules.Buffs.TryGetValue(buffName);
		if (buffRule == null)
		{
			// An unknown name is logged and ignored, so nothing is added and no shield is
			// computed.
			Log.Error("Buff", Unit + ": Buff '" + buffName + "' not found.");
			return;
		}
		Buff buff = FindBuff(buffName);
		if (buff == null)
		{
			buff = new Buff(Unit)
			{
				Rule = buffRule,
				TimeLeft = duration
			};
			AddBuff(buff);
		}
		else if (duration > buff.TimeLeft)
		{
			buff.TimeLeft = duration;
		}
		ApplyShield(buff, flatShieldBonus);
	}

	private Buff FindBuff(string buffName)
	{
		return buffs.FirstOrDefault((Buff buff) => buff.Name == buffName);
	}

	private void ApplyShield(Buff buff, int flatShieldBonus)
	{
		List<BuffEffectRule> effects = buff.Rule.Effects;
		if (effects == null || effects.Count == 0)
		{
			return;
		}
		IEnumerable<BuffEffectRule> enumerable = from rule in effects
			where rule.Type == BuffEffectType.Shield
			select rule;
		using (IEnumerator<BuffEffectRule> enumerator = enumerable.GetEnumerator())
		{
			BuffEffectRule current;
			while (enumerator.MoveNext())
			{
				current = enumerator.Current;
				if (current != null)
				{
					// Example: with 200 MaxHitPoints, a Bonus of 0.1, a FlatBonus of 5 and a
					// flatShieldBonus of 10, the shield is 20 + 15 = 35.
					int percentShield = Mathf.CeilToInt(Unit.MaxHitPoints * current.Bonus);
					int flatShield = current.FlatBonus + flatShieldBonus;
					int shield = flatShield + percentShield;
					// Each Shield effect is worked out on its own and the buff keeps the largest,
					// so several Shield effects do not add up.
					buff.Shield = Mathf.Max(buff.Shield, shield);
				}
			}
		}
	}

	private void AddBuff(Buff buff)
	{
		// Temporary immunity applies when an active buff carries BuffImmune and names this buff
		// in its RemovesBuffs. When the buff is rejected, ApplyShield still runs on the discarded
		// instance, so no shield reaches the unit.
		if (!Unit.IsImmuneToBuff(buff.Name) && !IsTemporarilyBuffImmune(buff))
		{
			DoAddBuff(buff);
		}
	}

	private void DoAddBuff(Buff buff)
	{
		BuffRule rule = buff.Rule;
		// Buffs named in RemovesBuffs are only queued here, so they stay active next to the new
		// buff until the queue is processed.
		if (rule.RemovesBuffs != null && rule.RemovesBuffs.Count > 0)
		{
			ExpireBuffs(rule.RemovesBuffs);
		}
		// Only the flags that were not already set are passed on, so BuffStatusesAdded reports
		// just the newly gained statuses.
		StatusEffectMask statusEffectMask = rule.Status & ~CurrentStatus;
		buffs.Add(buff);
		UpdateFx();
		PlayOnApplyFx(rule);
		if (statusEffectMask != 0)
		{
			AddStatusFlags(statusEffectMask);
		}
	}

	private void PlayOnApplyFx(BuffRule buffRule)
	{
		BuffFxRule fx = buffRule.Fx;
		if (fx == null || fx.Visuals == null)
		{
			return;
		}
		
		var visuals = fx.Visuals;
		for (int i = 0; i < visuals.Length; i++)
		{
			BaseVisualEffect baseVisualEffect = CreateVisualEffect(visuals[i]);
			if (baseVisualEffect == null)
			{
				// The first visual that cannot be created stops the loop, and the visuals listed
				// after it are not played.
				break;
			}
			// Looping visuals are stored under the rule name, so StopAllExpiredVisualEffects can
			// find them by the same name that gets queued for expiry.
			StoreVisualEffect(buffRule.Name, baseVisualEffect);
		}
	}

	private void StoreVisualEffect(string buffName, BaseVisualEffect visualEffect)
	{
		List<BaseVisualEffect> list = visualEffects.TryGetValue(buffName);
		if (list == null)
		{
			list = new List<BaseVisualEffect>();
			visualEffects[buffName] = list;
		}
		list.Add(visualEffect);
	}

	private void PlayOnExpiredEffect(Buff buff)
	{
		BuffRule rule = buff.Rule;
		if (rule == null)
		{
			return;
		}
		List<ApplyEffectRule> onExpired = rule.OnExpired;
		if (onExpired != null && onExpired.Count != 0)
		{
			// The effects listed in OnExpired are applied at removal time, using the Source and
			// Target of the buff's unit.
			PausableSingleton<GameEffects>.Instance.ApplyEffects(buff.Unit.Source, buff.Unit.Target, onExpired);
		}
	}

	private void PlayOnExpiredFx(BuffRule buffRule)
	{
		BuffFxRule fx = buffRule.Fx;
		if (fx == null)
		{
			return;
		}
		BuffFxVisualRule[] onExpired = fx.OnExpired;
		if (onExpired == null || onExpired.Length == 0)
		{
			return;
		}
		for (int i = 0; i < onExpired.Length; i++)
		{
			// Expiry visuals are not stored, so nothing here stops them later.
			CreateVisualEffect(onExpired[i]);
		}
	}

	private BaseVisualEffect CreateVisualEffect(BuffFxVisualRule buffFxVisualRule)
	{
		if (buffFxVisualRule.Visual == null)
		{
			return null;
		}
		GameObject gameObject = EffectRegistry.FindByName(buffFxVisualRule.Visual);
		if (gameObject == null)
		{
			return null;
		}
		Transform transform = Unit.GetAttachmentPoint(buffFxVisualRule.AttachmentPoint);
		if (transform == null)
		{
			// If the rule names no attachment point that the unit can resolve, the effect is
			// attached to the unit's own transform.
			transform = ((BehaviourExt)Unit).Transform;
		}
		// The effect is placed at the origin of the chosen transform, with a sorting order one
		// unit thickness above the unit's own offset.
		BaseVisualEffect visualEffect = PoolService.GetVisualEffect(gameObject,
			transform,
			default(Vector3),
			Unit.Settings.SortingOffset + (int)GameConstants.Instance.UnitThickness);
		return visualEffect;
	}

	private void StopAllExpiredVisualEffects()
	{
		for (int i = 0; i < expiredBuffs.Count; i++)
		{
			List<BaseVisualEffect> list = visualEffects.TryGetValue(expiredBuffs[i]);
			if (list == null)
			{
				continue;
			}
			for (int j = 0; j < list.Count; j++)
			{
				list[j].Stop();
			}
			visualEffects.Remove(expiredBuffs[i]);
		}
	}

	/// <summary>
	/// A null or empty list is ignored; otherwise every name is queued, duplicates included.
	/// </summary>
	public void ExpireBuffs(List<string> buffNames)
	{
		if (buffNames != null && buffNames.Count != 0)
		{
			expiredBuffs.AddRange(buffNames);
		}
	}

	/// <summary>
	/// Buffs are checked in list order, and the first one whose Fx sets any colour, decolor or
	/// overbright value decides the material; later buffs are ignored. If none does, the material
	/// is reset.
	/// </summary>
	private void UpdateFx()
	{
		for (int i = 0; i < buffs.Count; i++)
		{
			BuffFxRule fx = buffs[i].Rule.Fx;
			if (fx == null)
			{
				continue;
			}
			bool fxApplied = false;
			float[] color = fx.Color;
			// A colour is used only when it has exactly four components, read as red, green, blue
			// and alpha.
			if (color != null && color.Length == 4)
			{
				Unit.Settings.MaterialEffect.SetColor(new Color(color[0], color[1], color[2], color[3]));
				fxApplied = true;
			}
			float decolor = fx.Decolor;
			if (decolor > 0f)
			{
				Unit.Settings.MaterialEffect.SetDecolor(decolor);
				fxApplied = true;
			}
			float overbright = fx.Overbright;
			if (overbright > 0f)
			{
				Unit.Settings.MaterialEffect.SetOverbright(overbright);
				fxApplied = true;
			}
			if (fxApplied)
			{
				return;
			}
		}
		Unit.Settings.MaterialEffect.ResetValues();
	}

	/// <summary>
	/// Any handler attached to BuffStatusesAdded receives the newly added flags, not the full mask.
	/// </summary>
	private void AddStatusFlags(StatusEffectMask newStatusFlags)
	{
		StatusEffectMask currentStatus = CurrentStatus;
		CurrentStatus |= newStatusFlags;
		if (this.BuffStatusesAdded != null)
		{
			this.BuffStatusesAdded(newStatusFlags);
		}
	}

	private bool IsTemporarilyBuffImmune(Buff buff)
	{
		if (buff == null)
		{
			Log.ErrorNullRef("Buff", "buff");
			return false;
		}
		// This flag check means the list scan below runs only while some active buff grants
		// BuffImmune.
		if (!HasStatusEffect(StatusEffectMask.BuffImmune))
		{
			return false;
		}
		return buffs.Any((Buff currentBuff) => RuleGivesTemporaryImmunityToBuff(currentBuff.Rule, buff.Name));
	}

	private static bool RuleGivesTemporaryImmunityToBuff(BuffRule rule, string buffName)
	{
		return (rule.Status & StatusEffectMask.BuffImmune) > StatusEffectMask.None && rule.RemovesBuffs != null && rule.RemovesBuffs.Contains(buffName);
	}

	public void ExpireBuff(string buffName)
	{
		expiredBuffs.Add(buffName);
	}

	/// <summary>
	/// Only Vulnerable effects count, and negative FlatBonus or Bonus values are skipped, so the
	/// results never fall below 0 and 1.
	/// </summary>
	public void GetVulnerableModifiers(out int damageIncrease, out float damageMultiplier)
	{
		damageIncrease = 0;
		damageMultiplier = 1f;
		using (IEnumerator<BuffEffectRule> enumerator = Effects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				if (enumerator.Current == null || enumerator.Current.Type != BuffEffectType.Vulnerable)
				{
					continue;
				}
				BuffEffectRule current = enumerator.Current;
				if (current.FlatBonus >= 0)
				{
					damageIncrease += current.FlatBonus;
				}
				if (!(current.Bonus < 0f))
				{
					damageMultiplier += current.Bonus;
				}
			}
		}
		
		// The result is a multiplier between 1 and 4; for example, bonuses of 0.5 and 3 give 4.5,
		// which is clamped to 4.
		damageMultiplier = Mathf.Clamp(damageMultiplier, 1f, MaxDamageMultiplier);
	}

	/// <summary>
	/// Sums every matching effect across all active buffs, negative values included.
	/// </summary>
	public int GetFlatBonus(BuffEffectType buffType)
	{
		if (buffs.Count == 0)
		{
			return 0;
		}
		int result = 0;
		using (IEnumerator<BuffEffectRule> enumerator = Effects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				BuffEffectRule current = enumerator.Current;
				if (current != null && current.Type == buffType)
				{
					result += current.FlatBonus;
				}
			}
		}
		return result;
	}

	public float GetBonus(BuffEffectType buffType)
	{
		if (buffs.Count == 0)
		{
			return 0f;
		}
		float result = 0f;
		using (IEnumerator<BuffEffectRule> enumerator = Effects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				BuffEffectRule current = enumerator.Current;
				if (current != null && current.Type == buffType)
				{
					result += current.Bonus;
				}
			}
		}
		return result;
	}

	private IEnumerable<BuffEffectRule> BuffEffects(BuffEffectType buffType)
	{
		return Effects.Where((BuffEffectRule effect) => effect.Type == buffType);
	}

	private bool HasBuffEffect(BuffEffectType buffType)
	{
		return Effects.Any((BuffEffectRule effect) => effect.Type == buffType);
	}

	/// <summary>
	/// Flattens the effects of every active buff whose rule has an effect list. It is re-evaluated
	/// on each enumeration, so it always reflects the current buff list.
	/// </summary>
	private IEnumerable<BuffEffectRule> Effects => from buff in buffs.Where((Buff buff) => buff.Rule.Effects != null)
		from effect in buff.Rule.Effects
		select effect;

	private void GetModifiers(BuffEffectType buffType, out int flatBonus, out float bonus)
	{
		flatBonus = 0;
		bonus = 0f;
		if (buffs.Count == 0)
		{
			return;
		}
		using (IEnumerator<BuffEffectRule> enumerator = Effects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				BuffEffectRule current = enumerator.Current;
				if (current != null && current.Type == buffType)
				{
					flatBonus += current.FlatBonus;
					bonus += current.Bonus;
				}
			}
		}
	}

	/// <summary>
	/// Walks the list backwards, and the count check guards against the list having shrunk during
	/// the walk. Once the unit is dead, no further buffs are advanced, but the queued expiries are
	/// still processed below.
	/// </summary>
	public void Update(float deltaTime)
	{
		if (buffs.Count > 0)
		{
			for (int i = buffs.Count - 1; i >= 0; i--)
			{
				if (i >= buffs.Count)
				{
					continue;
				}
				Buff buff = buffs[i];
				if (buff == null)
				{
					continue;
				}
				if (Unit.Dead)
				{
					break;
				}
				if (!buff.Expired)
				{
					buff.Update(deltaTime);
					if (buff.Expired)
					{
						// A buff that runs out on this tick is queued by name and removed by the
						// RemoveExpiredBuffs call that follows.
						expiredBuffs.Add(buff.Name);
					}
				}
			}
		}
		RemoveExpiredBuffs();
	}

	private void RemoveExpiredBuffs()
	{
		if (expiredBuffs.Count <= 0)
		{
			return;
		}
		// Visuals are stopped by name before the buffs are removed, and their lists are
		// dropped from visualEffects.
		StopAllExpiredVisualEffects();
		int removedCount = 0;
		for (int i = 0; i < expiredBuffs.Count; i++)
		{
			string currentBuffName = expiredBuffs[i];
			if (string.IsNullOrEmpty(currentBuffName))
			{
				continue;
			}
			// Each queued name removes at most one buff. A name that is queued twice, or that
			// names a buff which is not active, is skipped.
			Buff buff = buffs.FirstOrDefault((Buff entry) => entry.Name == currentBuffName);
			if (buff == null)
			{
				continue;
			}
			PlayOnExpiredFx(buff.Rule);
			PlayOnExpiredEffect(buff);
			buffs.Remove(buff);
			removedCount++;
		}
		if (removedCount > 0)
		{
			UpdateCurrentStatusAfterExpire();
		}
		expiredBuffs.Clear();
		UpdateFx();
	}

	/// <summary>
	/// CurrentStatus &amp; (new ^ CurrentStatus) keeps the bits that were set before and are now
	/// gone. Example: if the mask was Stun|Shield and the remaining buffs give only Shield, the
	/// result is Stun.
	/// </summary>
	private void UpdateCurrentStatusAfterExpire()
	{
		StatusEffectMask newCurrent = ComputeStatusEffectMask;
		StatusEffectMask statusEffectMask = CurrentStatus & (newCurrent ^ CurrentStatus);
		// The mask is only replaced when some flag was lost, and the event reports only the lost
		// flags.
		if (statusEffectMask == StatusEffectMask.None)
		{
			return;
		}
		CurrentStatus = newCurrent;
		if (this.BuffStatusesRemoved != null)
		{
			this.BuffStatusesRemoved(statusEffectMask);
		}
	}

	private StatusEffectMask ComputeStatusEffectMask => buffs.Select((Buff buff) => buff.Rule.Status).Aggregate(StatusEffectMask.None, (StatusEffectMask current, StatusEffectMask status) => current | status);

	/// <summary>
	/// CanAttack and CanMove test the same flags, so a stunned or sleeping unit can do neither.
	/// </summary>
	public bool CanAttack => (CurrentStatus & (StatusEffectMask.Stun | StatusEffectMask.Sleep)) == StatusEffectMask.None;

	public bool CanMove => (CurrentStatus & (StatusEffectMask.Stun | StatusEffectMask.Sleep)) == StatusEffectMask.None;

	public bool IsDamageImmune => HasBuffEffect(BuffEffectType.DamageImmune);

	public event Action<StatusEffectMask> BuffStatusesAdded;

	public event Action<StatusEffectMask> BuffStatusesRemoved;

	/// <summary>
	/// Lists only the effect types with a non-zero flat bonus or a positive bonus, for example
	/// "Shield: {FlatBonus: 10}". The last ", " is cut before the closing brace.
	/// </summary>
	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		BuffEffectType[] buffTypes = (BuffEffectType[])Enum.GetValues(typeof(BuffEffectType));
		for (int i = 0; i < buffTypes.Length; i++)
		{
			GetModifiers(buffTypes[i], out var flatBonus, out var bonus);
			if (flatBonus != 0 || !(bonus <= 0f))
			{
				stringBuilder.Append(buffTypes[i]).Append(": {");
				if (flatBonus != 0)
				{
					stringBuilder.Append("FlatBonus: ").Append(flatBonus)
						.Append(", ");
				}
				if (bonus > 0f)
				{
					stringBuilder.Append("Bonus: ").Append(bonus)
						.Append(", ");
				}
				stringBuilder.Remove(stringBuilder.Length - 2, 2);
				stringBuilder.Append("}");
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Each buff appears as its name, then " +shield" if its shield is positive, then the time left
	/// to one decimal place in brackets. The trailing space is removed.
	/// </summary>
	public string DebugStatusString
	{
		get
		{
			if (buffs.Count == 0)
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder();
			foreach (Buff buff in buffs)
			{
				stringBuilder.Append(buff.Name);
				if (buff.Shield > 0)
				{
					stringBuilder.Append(" +").Append(buff.Shield);
				}
				stringBuilder.Append($"({buff.TimeLeft:F1}) ");
			}
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Length--;
			}
			return stringBuilder.ToString();
		}
	}

	/// <summary>
	/// Sums the positive shields of every buff in the list, which can include buffs queued for
	/// expiry.
	/// </summary>
	public int Shield
	{
		get
		{
			if (buffs.Count == 0)
			{
				return 0;
			}
			int shield = 0;
			for (int i = 0; i < buffs.Count; i++)
			{
				if (buffs[i].Shield > 0)
				{
					shield += buffs[i].Shield;
				}
			}
			return shield;
		}
	}

	/// <summary>
	/// Damage is taken from shields in ascending order of TimeLeft, so the shield closest to
	/// expiring is spent first. Example: shields of 10 and 30 and 25 damage leave 0 and 15, and 0
	/// damage gets through.
	/// </summary>
	public int HitShield(int damage)
	{
		if (!HasStatusEffect(StatusEffectMask.Shield))
		{
			return damage;
		}
		IEnumerable<Buff> enumerable = ShieldBuffsSorted((Buff l, Buff r) => Mathf.RoundToInt(Mathf.Sign(l.TimeLeft - r.TimeLeft)));
		using (IEnumerator<Buff> enumerator = enumerable.GetEnumerator())
		{
			Buff current;
			while (enumerator.MoveNext())
			{
				if (enumerator.Current == null)
				{
					continue;
				}
				current = enumerator.Current;
				if (current.Shield > damage)
				{
					current.Shield -= damage;
					return 0;
				}
				damage -= current.Shield;
				current.Shield = 0;
				// This only queues the expiry; the buff stays in the list until the next
				// RemoveExpiredBuffs, with its Shield set to zero so it absorbs nothing more.
				ExpireBuff(current.Name);
			}
		}
		return damage;
	}

	/// <summary>
	/// Works on a copy that holds only buffs with a positive shield, so sorting it does not change
	/// the order of the buffs list.
	/// </summary>
	private IEnumerable<Buff> ShieldBuffsSorted(Comparison<Buff> comparison)
	{
		List<Buff> list = buffs.Where((Buff buff) => buff.Shield > 0).ToList();
		list.Sort(comparison);
		return list;
	}

	public bool HasBuff(string buffName)
	{
		return buffs.Any((Buff buff) => buff.Name == buffName);
	}

	/// <summary>
	/// Empties only the buff list; the queue, stored visuals and CurrentStatus are left as they
	/// are.
	/// </summary>
	public void Clear()
	{
		buffs.Clear();
	}

	/// <summary>
	/// Queues every buff and then processes the queue at once, so expiry effects and visuals run
	/// without waiting for Update.
	/// </summary>
	public void ExpireAllBuffs()
	{
		for (int i = 0; i < buffs.Count; i++)
		{
			Buff buff = buffs[i];
			ExpireBuff(buff.Name);
		}
		RemoveExpiredBuffs();
	}
}
