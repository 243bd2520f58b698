/*
 * A protobuf rule for one village entity: a prefab placed at X, Y, optional upgrade and campaign
 * names, and upgrade and shop types. An upgrade name marks it as a building, and a campaign name
 * marks it as a campaign.
 */
using System;
using TrollsModel.Rules;
using ProtoBuf;


namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class VillageEntityRule : INamedRule, ILocalizedName, IUpgradeName, IPostProcess {
    private string nameLocalizationKey;

    [ProtoMember(1)]
    public string Name { get; set; }

    [ProtoMember(2)]
    public string Prefab;
    [ProtoMember(3)]
    public float X;
    [ProtoMember(4)]
    public float Y;
    [ProtoMember(5)]
    public string UpgradeName { get; set; }
    [ProtoMember(7)]
    public string CampaignName;
    [ProtoMember(9)]
    public bool Flipped;
    [ProtoMember(10)]
    public UpgradeType UpgradeType;
    [ProtoMember(11)]
    public string SelectionSound;
    [ProtoMember(12)]
    public string ConstructionSitePrefab;
    [ProtoMember(13)]
    public string ConstructionSiteSound;
    [ProtoMember(14)]
    public ShopType ShopType;
    [ProtoMember(15)]
    public bool ComingSoon;
    [ProtoMember(16)]
    public bool League;
    [ProtoMember(17)]
    public bool Challenge;

    public bool IsBuilding { get { return !string.IsNullOrEmpty(UpgradeName); } }
    public bool IsCampaign { get { return !string.IsNullOrEmpty(CampaignName); } }

    /// <summary>
    /// The cached key is "UPGRADE_" + upper-cased Name + "_NAME", so Name must be non-null on first
    /// read.
    /// </summary>
    public string NameLocalizationKey {
      get {
        if (string.IsNullOrEmpty(nameLocalizationKey)) {
          nameLocalizationKey = "UPGRADE_" + Name.ToUpperInvariant() + "_NAME";
        }
        return nameLocalizationKey;
      }
    }

    /// <summary>
    /// Treats UpgradeType as bit flags: the result is true when the two values share any bit, and
    /// always true when type is 0.
    /// </summary>
    public bool IsAnyUpgradeType(UpgradeType type) {
      return (UpgradeType & type) != 0 || type == 0;
    }

    /// <summary>
    /// This assignment runs after PostProcessUtil and replaces any SelectionSound read from data. A
    /// null Prefab yields "Buildings/".
    /// </summary>
    public void PostProcess() {
      PostProcessUtil.PostProcess(this, "");
      SelectionSound = "Buildings/" + Prefab;
    }

    public override string ToString() {
      return ToStringUtil.ToString(this);
    }
  }
}
