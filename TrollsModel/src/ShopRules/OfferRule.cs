/*
 * A shop offer rule read through protobuf-net, with a name, icon, flavor text keys, product id and
 * sort order. Its localization keys are built from Name on first read and cached in private fields
 * that are never serialized.
 */
using TrollsModel.Rules;
using ProtoBuf;

namespace TrollsModel.ShopRules {
  [ProtoContract(SkipConstructor=true)]
  public class OfferRule : INamedRule, ISortOrder, IPostProcess, IIconName, 
      ILocalizedName, ILocalizedDesc, ILocalizedGuide {
    private string guideLocalizationKey;
    private string nameLocalizationkey;
    private string descLocalizationkey;

    [ProtoMember(1)]
    public string Name { get; set; }
    [ProtoMember(16)]
    public string IconName { get; set; }
    [ProtoMember(17)]
    public string LeftFlavorKey { get; set; }
    [ProtoMember(18)]
    public string RightFlavorKey { get; set; }
    [ProtoMember(19)]
    public string ProductId { get; set; }
    [ProtoMember(20)]
    public int SortOrder { get; set; }

    /// <summary>
    /// Builds "OFFER_" + upper-cased Name + "_GUIDE"; for example, Name "starter" gives
    /// OFFER_STARTER_GUIDE. Name must be non-null on first read, and a later Name change doesn't
    /// update the cached key.
    /// </summary>
    public string GuideLocalizationKey {
      get {
        if (string.IsNullOrEmpty(guideLocalizationKey)) {
          guideLocalizationKey = "OFFER_" + Name.ToUpperInvariant() + "_GUIDE";
        }
        return guideLocalizationKey;
      }
    }

    /// <summary>
    /// Uses the same pattern and caching as the guide key, ending in _NAME; the description key
    /// ends in _DESC.
    /// </summary>
    public string NameLocalizationKey {
      get {
        if (string.IsNullOrEmpty(nameLocalizationkey)) {
          nameLocalizationkey = "OFFER_" + Name.ToUpperInvariant() + "_NAME";
        }
        return nameLocalizationkey;
      }
    }

    public string DescLocalizationKey {
      get {
        if (string.IsNullOrEmpty(descLocalizationkey)) {
          descLocalizationkey = "OFFER_" + Name.ToUpperInvariant() + "_DESC";
        }
        return descLocalizationkey;
      }
    }

    public void PostProcess() {
      PostProcessUtil.PostProcess(this, "");
    }
  }
}
