/*
 * One weighted shard-loot entry identifying an upgrade both by name and by numeric id, serialized
 * with protobuf.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class ShardLootWeightRule
    {
        [ProtoMember(1)] 
        public float Weight { get; set; }
        
        [ProtoMember(2)]
        public string UpgradeName { get; set; }
        
        [ProtoMember(3)]
        public int UpgradeId { get; set; }
    }
}
