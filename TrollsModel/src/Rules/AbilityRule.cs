/*
 * Describes one ability as protobuf-serialized data: timings, ranges, bonuses, effect lists for
 * cast, main effect and finish, targeting, conditions and per-kind parameter blocks. The Name
 * setter fills VisualName while that is still empty, and NameLocalizationKey derives a cached
 * lookup key from Name. PostProcess and ToString hand the whole object to PostProcessUtil and
 * ToStringUtil.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class AbilityRule : ITargetingRule, INamedRule, ILevel, IPostProcess, ILocalizedName
    {
        private string name;
        private string nameLocalizationKey;
        
        [ProtoMember(1)]
        public string Name
        {
            get { return name; }
            // Copies a non-empty name into VisualName only while VisualName is null or empty, so a
            // VisualName assigned afterwards, such as from serialized data, replaces it; setting
            // Name again never overwrites an existing VisualName.
            set
            {
                name = value;

                if (!string.IsNullOrEmpty(value) && string.IsNullOrEmpty(VisualName))
                {
                    VisualName = value;
                }
            }
        }

        public string NameLocalizationKey
        {
            // Built on first read and cached, e.g. Name "fireball" gives "ABILITY_FIREBALL_NAME";
            // Name must be non-null then, and later Name changes do not alter the cached key.
            get
            {
                if (string.IsNullOrEmpty(nameLocalizationKey))
                {
                    nameLocalizationKey = "ABILITY_" + Name.ToUpperInvariant() + "_NAME";
                }
                return nameLocalizationKey;
            }
        }

        /// <summary>
        /// ProtoMember numbers are the wire identifiers, so renumbering one makes previously
        /// serialized data load into the wrong field.
        /// </summary>
        [ProtoMember(3)] 
        public float ChargeUp;

        [ProtoMember(4)] 
        public float Duration;

        [ProtoMember(5)] 
        public float Cooldown;

        [ProtoMember(6)] 
        public float CastTime;

        /// <summary>
        /// This initializer and the constructor's Chance = 1 run only for instances made with new;
        /// SkipConstructor makes protobuf-net skip both, so deserialized objects get these values
        /// only from the data.
        /// </summary>
        [ProtoMember(7)] 
        public int MultiAction = 1;

        [ProtoMember(8)] 
        public float FinishTime;

        [ProtoMember(10)] 
        public float MeleeFrontRange;

        [ProtoMember(11)] 
        public float MeleeBackRange;

        [ProtoMember(12)] 
        public float AttackSpeedBonus;

        [ProtoMember(13)] 
        public float MoveSpeedBonus;

        [ProtoMember(14)] 
        public float DamageBonus;

        [ProtoMember(15)] 
        public List<ApplyEffectRule> Effects;

        [ProtoMember(16)] 
        public List<ApplyEffectRule> OnFinished;

        [ProtoMember(17)] 
        public float InitCooldown;

        [ProtoMember(18)] 
        public bool Continuous;

        [ProtoMember(19)] 
        public float ContinuousTickDuration;
        

        [ProtoMember(20)] 
        public TargetingRule Targeting { get; set; }

        [ProtoMember(21)] 
        public float Chance { get; set; }

        [ProtoMember(23)]
        public List<ApplyEffectRule> OnCast;
        
        [ProtoMember(25)]
        public string Logic;

        [ProtoMember(26)]
        public string VisualName;

        [ProtoMember(27)]
        public AbilityConditionRule Condition;

        [ProtoMember(28)]
        public AbilityParametersSwapLaneRule SwapLaneParameters;
        
        [ProtoMember(29)]
        public AbilityParametersPlayAnimationRule PlayAnimationParameters;

        [ProtoMember(30)]
        public AbilityConditionRule While;

        [ProtoMember(31)]
        public int ContinuousTickCount;

        [ProtoMember(32)]
        public int Level { get; set; }

        [ProtoMember(34)]
        public float RandomInitCooldown;

        [ProtoMember(35)]
        public float RandomCooldown;
        
        [ProtoMember(36)]
        public float GlobalCooldown;

        public AbilityRule()
        {
            Chance = 1.0f;
        }

        public void PostProcess()
        {
            PostProcessUtil.PostProcess(this);
        }

        public override string ToString()
        {
            return ToStringUtil.ToString(this);
        }
    }
}
