/*
 * Describes an achievement as protobuf-serialized data: its type, the list of AchievementLevelRule
 * entries, the upgrade, currency, spell, campaign, unit and chapter it refers to, plus sort order
 * and icon. Localization keys are derived lazily from Name with the ACHIEVEMENT_ prefix, and
 * PostProcess hands the achievement and its levels to PostProcessUtil.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class AchievementRule : INamedRule, IUpgradeName, ISortOrder, IPostProcess, ILocalizedName, ILocalizedDesc, IIconName, IContainsLevels<AchievementLevelRule>
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public List<AchievementLevelRule> Levels { get; set; }

        [ProtoMember(3)]
        public AchievementType Type;

        [ProtoMember(4)]
        public string UpgradeName { get; set; }

        [ProtoMember(5)]
        public UpgradeType UpgradeType { get; set; }

        [ProtoMember(6)] 
        public Currency Currency { get; set; }

        [ProtoMember(9)] 
        public string SpellName { get; set; }

        [ProtoMember(10)] 
        public int SortOrder { get; set; }

        private string nameLocalizationKey;

        public string NameLocalizationKey
        {
            get
            {
                // Cached on first read; Name "speed" gives "ACHIEVEMENT_SPEED_NAME", and the desc
                // key below ends in _DESC. Name must be non-null when either key is first read.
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
                if (string.IsNullOrEmpty(descLocalizationKey))
                {
                    descLocalizationKey = "ACHIEVEMENT_" + Name.ToUpperInvariant() + "_DESC";
                }
                return descLocalizationKey;
            }
        }

        [ProtoMember(13)] 
        public string IconName { get; set; }

        [ProtoMember(14)]
        public LevelType LevelType { get; set; }
        
        [ProtoMember(15)]
        public string CampaignName { get; set; }

        [ProtoMember(16)]
        public string UnitName { get; set; }

        [ProtoMember(18)]
        public int ChapterIndex { get; set; }
        
        public void PostProcess()
        {
            // Passes the object twice, as the rule and as the IContainsLevels owner of Levels,
            // together with the ACHIEVEMENT prefix that matches the key pattern above.
            PostProcessUtil.PostProcess<AchievementLevelRule>(this, this, "ACHIEVEMENT");
        }

        public override string ToString()
        {
            return ToStringUtil.ToString(this);
        }
    }
}
