/*
 * Loot table for one rarity: its weight, a graphic id and per-level weighted entries, exposed to
 * shared level code through IContainsLevels.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class LootRarityTableRule : IContainsLevels<WeightedLootLevelRule>
    {
        [ProtoMember(1)]
        public int Rarity { get; set; }
        
        [ProtoMember(2)]
        public float Weight { get; set; }
        
        [ProtoMember(3)]
        public List<WeightedLootLevelRule> Levels { get; set; }
        
        [ProtoMember(4)]
        public int GraphicId { get; set; }
    }
}
