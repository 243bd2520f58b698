/*
 * Named building definition holding its ordered per-level rules, loaded through protobuf-net.
 * PostProcess passes the building to PostProcessUtil as its own level container, and the name
 * localization key is derived lazily from Name.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class BuildingRule : INamedRule, IOfferIconName, ISortOrder, IPostProcess, ILocalizedName, IContainsLevels<BuildingLevelRule>, ISelectable {

		/// <summary>
		/// Always reports the same icon name; assignments are discarded.
		/// </summary>
		public string OfferIconName {
			get {
				return "OfferIcon_building";
			}
			set {}
		}

		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public List<BuildingLevelRule> Levels { get; set; }

		[ProtoMember(4)]
		public int SortOrder { get; set; }

		[ProtoMember(5)]
		public bool Selectable { get; set; }

		[ProtoMember(6)]
		public bool StartFull { get; set; }


		public void PostProcess() {
            PostProcessUtil.PostProcess<BuildingLevelRule>(this, this);
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}

		public string NameLocalizationKey {
			get {
				// Built on first read and cached: Name Farm yields BUILDING_FARM_NAME; a null Name
				// throws here.
				if (string.IsNullOrEmpty(nameLocalizationKey)) {
					nameLocalizationKey = "BUILDING_" + Name.ToUpperInvariant() + "_NAME";
				}
				return nameLocalizationKey;
			}
		}

		private string nameLocalizationKey;
	}
}
