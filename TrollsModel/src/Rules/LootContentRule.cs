/*
 * One kind of loot content with an amount range from MinAmount to MaxAmount and a Step value,
 * serialized with protobuf.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class LootContentRule
    {
        [ProtoMember(1)]
        public LootContentType Type { get; set; }
        
        [ProtoMember(2)]
        public int MinAmount { get; set; }
        
        [ProtoMember(3)]
        public int MaxAmount { get; set; }
        
        [ProtoMember(4)]
        public int Step { get; set; }
    }
}
