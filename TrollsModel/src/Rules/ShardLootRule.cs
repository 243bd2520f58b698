/*
 * Named shard loot table holding a weighted list of upgrades, each a ShardLootWeightRule,
 * serialized with protobuf.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class ShardLootRule : INamedRule
    {
        [ProtoMember(1)]
        public string Name { get; set; }
    
        [ProtoMember(2)]
        public List<ShardLootWeightRule> Weights { get; set; }
    }
}
