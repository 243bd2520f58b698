/*
 * Named loot definition combining weighted rarity tables with fixed per-level contents, both
 * stored as protobuf lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class LootRule : INamedRule
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        
        [ProtoMember(4)]
        public List<LootRarityTableRule> Tables { get; set; }
        
        [ProtoMember(5)]
        public List<FixedLootLevelRule> FixedLevels { get; set; }
    }
}
