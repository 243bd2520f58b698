/*
 * Describes a campaign chapter as protobuf-serialized data: its index, owning campaign name, level
 * names, the upgrade and upgrade level needed to unlock it, a coming-soon flag and a prefab name.
 * The display key is derived lazily from Name, and PostProcess and ToString delegate to the shared
 * utilities.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class CampaignChapterRule : INamedRule, IIndexedRule, ILevelContainer, ILocalizedName, IPostProcess
    {        
        private string nameLocalizationKey;

        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(4)] 
        public List<string> LevelNames { get; set; }

        [ProtoMember(5)]
        public string CampaignName { get; set; }

        public string NameLocalizationKey
        {
            get
            {
                // Cached on first read; Name "forest" yields "CHAPTER_FOREST_NAME". Name must be
                // non-null at that point.
                if (string.IsNullOrEmpty(nameLocalizationKey))
                {
                    nameLocalizationKey = "CHAPTER_" + Name.ToUpperInvariant() + "_NAME";
                }
                return nameLocalizationKey;
            }
        }

        [ProtoMember(7)]
        public string RequiresUpgrade { get; set; }
        
        [ProtoMember(9)]
        public int RequiresUpgradeLevel { get; set; }

        [ProtoMember(10)]
        public bool ComingSoon { get; set; }

        [ProtoMember(11)]
        public string PrefabName { get; set; }

        public override string ToString()
        {
            return ToStringUtil.ToString(this);
        }

        public void PostProcess()
        {
            PostProcessUtil.PostProcess(this);
        }
    }
}
