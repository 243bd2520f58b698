/*
 * Reaction to an attack event: names of buffs to remove and effects to apply, both protobuf lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class OnAttackRule
    {
        [ProtoMember(1)]
        public List<string> RemovesBuffs { get; set; }

        [ProtoMember(2)]
        public List<ApplyEffectRule> Effects { get; set; }
    }
}
