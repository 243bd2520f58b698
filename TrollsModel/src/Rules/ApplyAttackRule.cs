/*
 * Protobuf-serialized description of one attack on targets: damage, attack and damage types,
 * delay, death kind, shield and instant-kill flags, trigger flags, effects to run on hit and on
 * damage, visuals and categories.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
   [ProtoContract(SkipConstructor = true)]
   public class ApplyAttackRule : ITargetingRule, ITimedRule, ITypedRule
   {
      [ProtoMember(1)]
      public bool Enabled;

      [ProtoMember(2)]
      public TargetingRule Targeting { get; set; }

      [ProtoMember(3)]
      public int Damage { get; set; }

      [ProtoMember(5)]
      public AttackType AttackType { get; set; }

      [ProtoMember(6)]
      public bool TriggerInjured { get; set; }

      [ProtoMember(7)]
      public bool TriggerMeleeReflect { get; set; }

      [ProtoMember(9)]
      public float Delay { get; set; }

      [ProtoMember(11)]
      public OnAttackRule OnHit { get; set; }
      
      [ProtoMember(12)]
      public OnAttackRule OnDamage { get; set; }

      [ProtoMember(13)] 
      public List<FxRule> Fx { get; set; }

      [ProtoMember(14)] 
      public List<string> Categories { get; set; }

      [ProtoMember(15)] 
      public bool InstaKill { get; set; }

      [ProtoMember(16)]
      public Death Death { get; set; }

      [ProtoMember(17)]
      public bool IgnoreShield { get; set; }
        
      [ProtoMember(18)]
      public DamageType DamageType { get; set; }

      /// <summary>
      /// Short label of damage and attack type, e.g. Damage 25 prints as 25_ followed by the
      /// AttackType name.
      /// </summary>
      public override string ToString()
      {
          return Damage + "_" + AttackType;
      }

      /// <summary>
      /// Fixed tag identifying this rule kind through ITypedRule.
      /// </summary>
      public RuleType Type { get { return RuleType.ApplyAttack; } }
   }
}
