/*
 * Loot entry tied to one exact Level, exposed through ILevelFilter, giving a list of content
 * ranges and an optional chest selection.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class FixedLootLevelRule : ILevelFilter
    {
        [ProtoMember(1)]
        public int Level { get; set; }
        
        [ProtoMember(2)]
        public List<LootContentRule> ContentList { get; set; }
        
        [ProtoMember(3)]
        public LootContentChestSelectRule ChestSelection;
    }
}
