/*
 * Serializable descriptors for abilities: each concrete subclass holds tuning values for one kind
 * of ability and reports, through Logic, the class that runs that ability. Descriptors and logic
 * classes need not match one to one, since two descriptors can return the same logic type. The
 * file also holds one logic class, MeteorStormAbility, which derives from Ability rather than from
 * a descriptor.
 */
using System;

/*================================================================*/
[Serializable]
public abstract class AbilityDesc : Desc
{
	/// <summary>
	/// Returns a System.Type rather than an instance, so a caller creates or looks up the logic
	/// object itself; each subclass answers with a fixed type.
	/// </summary>
	public abstract Type Logic { get; }
}
/*================================================================*/

[Serializable]
public class ActiveCastAbilityDesc : AbilityDesc
{
	public override Type Logic { get { return typeof(ActiveCastAbility); } }
}

[Serializable]
public class AttackAbilityDesc : AbilityDesc
{
	public override Type Logic { get { return typeof(AttackAbility); } }
}

[Serializable]
public class BlowHornAbilityDesc : AbilityDesc
{
	public override Type Logic { get { return typeof(BlowHornAbility); } }
}

[Serializable]
public class BuffAbilityDesc : AbilityDesc
{
	/// <summary>
	/// Buff length as a float; the descriptor only stores it.
	/// </summary>
	public float BuffDuration;

	public override Type Logic { get { return typeof(BuffAbility); } }
}

[Serializable]
public class DigAbilityDesc : AbilityDesc
{
	public bool GrantInvulnerability;

	public override Type Logic { get { return typeof(DigAbility); } }
}

[Serializable]
public class EnrageAbilityDesc : AbilityDesc
{
	public float BuffDuration;

	public override Type Logic { get { return typeof(EnrageAbility); } }
}

[Serializable]
public class FreezeVikingsAbilityDesc : AbilityDesc
{
	public float IceDuration;
	/// <summary>
	/// Icing and freezing get separate durations, so the two effects can last for different times.
	/// </summary>
	public float FreezeDuration;

	public override Type Logic { get { return typeof(FreezeVikingsAbility); } }
}

public class GenericAbilityDesc : AbilityDesc
{
	public override Type Logic { get { return typeof(GenericAbility); } }
}

[Serializable]
public class HideAbilityDesc : AbilityDesc
{
    public int Armor;
    /// <summary>
    /// Armor is a whole number while the timeout is a float.
    /// </summary>
    public float HiddenTimeout;

    public override Type Logic { get { return typeof(HideAbility); } }
}

[Serializable]
public class HideBehindAbilityDesc : AbilityDesc
{
    /// <summary>
    /// Holds a reference to another unit's descriptor rather than a plain value.
    /// </summary>
    public UnitDesc Unit;

    public override Type Logic { get { return typeof(HideBehindAbility); } }
}

[Serializable]
public class IceWallAbilityDesc : AbilityDesc
{
	public int GridX;

	/// <summary>
	/// This descriptor maps to SpawnUnitAbility rather than a class of its own; GridX is the only
	/// value it adds.
	/// </summary>
	public override Type Logic { get { return typeof(SpawnUnitAbility); } }
}

[Serializable]
public class KaboomAbilityDesc : AbilityDesc
{
    public int EpicenterOffset;
	/// <summary>
	/// Damage comes in three tiers (epicentre, near and far), each stored as a whole number next to
	/// an integer offset.
	/// </summary>
	public int EpicentreDamage;
	public int NearDamage;
    public int FarDamage;

    public override Type Logic { get { return typeof(KaboomAbility); } }
}

[Serializable]
public class KnockbackAbilityDesc : AbilityDesc
{
	/// <summary>
	/// Shares AttackAbility with AttackAbilityDesc, so both descriptors run the same logic.
	/// </summary>
	public override Type Logic { get { return typeof(AttackAbility); } }
}

[Serializable]
public class LeapAbilityDesc : AbilityDesc
{
	public override Type Logic { get { return typeof(LeapAbility); } }
}

/// <summary>
/// A logic class, not a descriptor: its DoAction only defers to the base Ability.
/// </summary>
public class MeteorStormAbility : Ability
{
	protected override void DoAction()
	{
		base.DoAction();
	}
}

[Serializable]
public class MoveAheadAbilityDesc : AbilityDesc
{
	/// <summary>
	/// The initializer gives 1 whenever serialized data does not supply a value.
	/// </summary>
	public float DistanceToObstacle = 1f;

	public override Type Logic { get { return typeof(MoveAheadAbility); } }
}

[Serializable]
public class MoveKnockbackAbilityDesc : AbilityDesc
{
	public float Speed;

	public override Type Logic { get { return typeof(MoveKnockbackAbility); } }
}

[Serializable]
public class MoveTeleportationAbilityDesc : AbilityDesc
{
	public override Type Logic { get { return typeof(MoveTeleportationAbility); } }
}

[Serializable]
public class MoveToPointAbilityDesc : AbilityDesc
{
	public override Type Logic { get { return typeof(MoveToPointAbility); } }
}

[Serializable]
public class OdinFreezeAbilityDesc : AbilityDesc
{
	/// <summary>
	/// Ice and freeze each get their own radius and duration, so the two areas can differ in size
	/// and length.
	/// </summary>
	public float IceRadius;
	public float IceDuration;
	public float FreezeRadius;
	public float FreezeDuration;

	public override Type Logic { get { return typeof(OdinFreezeAbility); } }
}
