/*
 * Bundles what one effect does when applied: lists of buffs, attacks, heals, spawns, knockbacks
 * and global modifiers, plus duration, targeting, chance, visuals, an AI name, death and
 * projectile-reaction overrides and a drop flag. ToString builds a one-line summary from the
 * non-empty lists and any death override through the AppendCollection helper.
 */
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class ApplyEffectRule : ITargetingRule, IChanceRule
    {
        [ProtoMember(1)]
        public bool Enabled;

        [ProtoMember(2)]
        public List<ApplyBuffRule> Buffs;

        [ProtoMember(3)]
        public List<ApplyAttackRule> Attacks;

        [ProtoMember(4)]
        public List<ApplyHealRule> Heals;

        [ProtoMember(5)]
        public List<ApplySpawnRule> Spawns;

        [ProtoMember(6)]
        public List<ApplyKnockbackRule> Knockbacks;

        [ProtoMember(7)] 
        public List<ModifyGlobalRule> Globals;

        [ProtoMember(8)]
        public DurationRule Duration;

        [ProtoMember(9)]
        public TargetingRule Targeting { get; set; }

        [ProtoMember(10)]
        public List<FxRule> Fx { get; set; }

        [ProtoMember(11)]
        public string AI { get; set; }
        
        [ProtoMember(12)]
        public float Chance { get; set; }

        [ProtoMember(14)]
        public Death OverrideDeath { get; set; }

        [ProtoMember(15)] 
        public ProjectileReaction SetProjectileReaction { get; set; }

        [ProtoMember(16)]
        public string DebugMessage { get; set; }
        
        [ProtoMember(17)]
        public bool DropUnit { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.Append("{");
            AppendCollection(sb, "Attacks", Attacks);
            AppendCollection(sb, "Buffs", Buffs);
            AppendCollection(sb, "Heals", Heals);
            AppendCollection(sb, "Knockbacks", Knockbacks);
            AppendCollection(sb, "Spawns", Spawns);
            AppendCollection(sb, "Globals", Globals);

            // Death.None counts as no override and is left out of the summary.
            if (OverrideDeath != Death.None)
            {
                sb.Append("Death=").Append(OverrideDeath);
            }
            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// Writes nothing for null or empty lists. Otherwise each element's ToString plus ", " is
        /// appended and the final two characters are cut, so buffs named Slow and Burn give
        /// "Buffs=[Slow, Burn] "; the trim is reached only with at least one element, so it never
        /// eats into the title.
        /// </summary>
        private static void AppendCollection<T>(StringBuilder sb, string title, ICollection<T> list) where T : class
        {
            if (list != null && list.Count > 0)
            {
                sb.Append(title).Append("=[");
                foreach (var obj in list)
                {
                    sb.Append(obj).Append(", ");
                }
                sb.Length = sb.Length - 2;
                sb.Append("] ");
            }
        }
    }
}
