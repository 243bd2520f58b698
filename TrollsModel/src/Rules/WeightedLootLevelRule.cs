/*
 * Weighted loot entries that apply to a single Level, exposed through ILevelFilter for level-based
 * lookup.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class WeightedLootLevelRule : ILevelFilter
    {
        [ProtoMember(1)]
        public int Level { get; set; }
        
        [ProtoMember(2)]
        public List<LootWeightRule> Weights { get; set; }
    }
}
