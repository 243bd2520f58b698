using ProtoBuf;

namespace TrollsModel.Rules
{
    /// <summary>
    /// Effect of a buff. Which fields are read depends on Type.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class BuffEffectRule
    {
        [ProtoMember(1)] public BuffEffectType Type;

        /// <summary>
        /// For 'Damage' Buffs, the FlatBonus updates the base damage value
        /// </summary>
        [ProtoMember(2)] public int FlatBonus;

        /// <summary>
        /// For 'Damage' Buffs, the Bonus adjusts the calculated damage value
        /// </summary>
        [ProtoMember(3)] public float Bonus;
        /// <summary>
        /// Per-second amounts for DamageOverTime and HealOverTime.
        /// </summary>
        [ProtoMember(4)] public int DamagePerSecond;
        [ProtoMember(5)] public int HealPerSecond;
        /// <summary>
        /// Death animation to use when this effect kills. Regular (0) is the default.
        /// </summary>
        [ProtoMember(6)] public Death Death;
    }

    /// <summary>
    /// These values are implicit ordinals stored in rules. Adding a member anywhere except the end
    /// renumbers the members after it.
    /// </summary>
    public enum BuffEffectType
    {
        AttackSpeed,
        MoveSpeed,
        Damage,
        Status,
        DamageOverTime,
        HealOverTime,
        DamageImmune,
        Untargetable,
        Shield,
        Vulnerable,
        CooldownReduction,
        ShieldBreaker,
    }
}
