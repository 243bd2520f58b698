/*
 * Pairs one loot content description with the weight it carries in a weighted list.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class LootWeightRule
    {
        [ProtoMember(1)] 
        public float Weight { get; set; }
        
        [ProtoMember(7)]
        public LootContentRule Content { get; set; }
    }
}
