/*
 * Protobuf-serialized choice of a loot table, a shard table and the loot level to use with them.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class LootContentChestSelectRule
    {
        [ProtoMember(1)]
        public string LootTable;
        [ProtoMember(2)]
        public string ShardTable;
        [ProtoMember(3)]
        public int LootLevel;
    }
}
