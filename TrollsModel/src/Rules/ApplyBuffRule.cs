/*
 * Protobuf-serialized instruction to add, or with Remove set to take away, a named buff on
 * targets, with chance, duration, amount, delay, flat shield bonus and an optional buff condition.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class ApplyBuffRule : IChanceRule, ITargetingRule, ITimedRule, ITypedRule
    {
        [ProtoMember(1)]
        public bool Enabled;

        [ProtoMember(2)]
        public TargetingRule Targeting { get; set; }

        [ProtoMember(3)]
        public string Buff { get; set; }

        [ProtoMember(4)]
        public float Chance { get; set; }

        [ProtoMember(5)]
        public float Duration { get; set; }

        [ProtoMember(6)]
        public bool Remove { get; set; }

        [ProtoMember(7)]
        public int Amount { get; set; }

        [ProtoMember(8)]
        public float Delay { get; set; }

        [ProtoMember(10)]
        public int FlatShieldBonus { get; set; }

        [ProtoMember(11)]
        public BuffConditionRule BuffCondition { get; set; }

        /// <summary>
        /// Constant tag for ITypedRule; ToString below returns just the buff name, which is what
        /// ApplyEffectRule's summary prints for each buff.
        /// </summary>
        public RuleType Type { get { return RuleType.ApplyBuff; } }

        public override string ToString()
        {
            return Buff;
        }
    }
}
