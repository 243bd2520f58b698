/*
 * Describes one level of an achievement as protobuf-serialized data: a count, index, minimum
 * level, unlock name, progress conditions and loot references. Two localization keys are derived
 * lazily from Name, and ToString prints a compact summary of the identifying and loot fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class AchievementLevelRule : INamedRule, IIndexedRule, ILocalizedName, ILocalizedDesc
    {
        [ProtoMember(1)]
        public int Count;

        [ProtoMember(5)]
        public string Name { get; set; }

        [ProtoMember(6)]
        public int Index { get; set; }

        [ProtoMember(4)]
        public int MinLevel;
        
        private string nameLocalizationKey;
        
        public string NameLocalizationKey
        {
            get
            {
                // Cached after first read; Name "gold" gives "ACHIEVEMENT_GOLD_NAME", the same
                // pattern AchievementRule uses, so a level and an achievement sharing a name share
                // the key.
                if (string.IsNullOrEmpty(nameLocalizationKey))
                {
                    nameLocalizationKey = "ACHIEVEMENT_" + Name.ToUpperInvariant() + "_NAME";
                }
                return nameLocalizationKey;
            }
        }
        
        private string descLocalizationKey;
        
        public string DescLocalizationKey
        {
            get
            {
                // Same caching as the name key, ending in _DESC instead.
                if (string.IsNullOrEmpty(descLocalizationKey))
                {
                    descLocalizationKey = "ACHIEVEMENT_" + Name.ToUpperInvariant() + "_DESC";
                }
                return descLocalizationKey;
            }
        }
        
        [ProtoMember(15)]
        public string Unlock { get; set; }

        [ProtoMember(16)]
        public List<GameProgressConditionRule> Conditions { get; set; }
        
        [ProtoMember(22)]
        public string Loot { get; set; }

        [ProtoMember(23)]
        public int LootLevel { get; set; }

        [ProtoMember(24)]
        public string ShardLoot { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // Example: Name "gold", Index 2, Count 10, Loot "chest", LootLevel 3, ShardLoot
            // "shards", MinLevel 0 gives "{gold(2), Count=10 Loot=chest LootLevel=3
            // ShardLoot=shards}"; null strings append nothing, and MinLevel appears only when
            // positive.
            sb.Append("{").Append(Name).Append("(").Append(Index).Append("), Count=").Append(Count);
            sb.Append(" Loot=").Append(Loot).Append(" LootLevel=").Append(LootLevel)
                .Append(" ShardLoot=").Append(ShardLoot);
            if (MinLevel > 0) sb.Append(", MinLevel=").Append(MinLevel);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
