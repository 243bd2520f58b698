/*
 * Campaign definition read through protobuf-net whose chapters' level names are flattened into one
 * list during PostProcess. Chapter navigation treats a chapter's Index as one-based, so Index n
 * sits at Chapters[n - 1]. Name and description keys are built from Name on first use, and
 * SortOrder doubles as the analytics id.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class CampaignRule : INamedRule, ISortOrder, IPostProcess, ILevelContainer, ILocalizedName, ILocalizedDesc, IAnalytics {
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public int SortOrder { get; set; }

		[ProtoMember(3)]
		public List<string> LevelNames { get; set; }

		[ProtoMember(5)]
		public List<CampaignChapterRule> Chapters { get; set; }

		public string NameLocalizationKey {
			get {
				if (string.IsNullOrEmpty(nameLocalizationKey)) {
					nameLocalizationKey = "CAMPAIGN_" + Name.ToUpperInvariant() + "_NAME";
				}
				return nameLocalizationKey;
			}
		}

		public void PostProcess() {
			PostProcessUtil.PostProcess(this);

			// Stages are rebuilt only when both lists were loaded; a campaign with no LevelNames
			// list keeps it null.
			if (Chapters != null && LevelNames != null) {
				PostProcessStages();
			}
		}

		public string DescLocalizationKey {
			get {
				if (string.IsNullOrEmpty(descLocalizationKey)) {
					descLocalizationKey = "CAMPAIGN_" + this.Name.ToUpperInvariant() + "_DESC";
				}
				return descLocalizationKey;
			}
		}

		[ProtoMember(9)]
		public LevelType Type { get; set; }

		private void PostProcessStages() {
			if (LevelNames == null) {
				LevelNames = new List<string>();
			}
			// Clearing first means repeated calls rebuild the list instead of appending
			// duplicates; levels follow chapter order, and null chapters or chapters without names
			// add nothing.
			LevelNames.Clear();

			if (Chapters == null) return;
			for (int i = 0; i < Chapters.Count; i++) {
				CampaignChapterRule iChest = Chapters[i];
				if (iChest == null) continue;

				if (iChest.LevelNames != null) {
					foreach (var levelName in iChest.LevelNames) {
						LevelNames.Add(levelName);
					}
				}
			}
		}

		public bool HasNextChapter(CampaignChapterRule chapter) {
			if (Chapters == null) return false;
			var currentIndex = chapter.Index;
			// With three chapters, Index 3 gives 3 < 3, false, so the last chapter has no next
			// one.
			return currentIndex < Chapters.Count;
		}

		public bool HasPreviousChapter(CampaignChapterRule chapter) {
			if (Chapters == null) return false;
			// The previous chapter sits at Index - 2: Index 2 maps to Chapters[0], while Index 1
			// gives -1 and reports none.
			var currentIndex = chapter.Index - 2;
			return currentIndex >= 0;
		}

		public CampaignChapterRule NextChapter(CampaignChapterRule chapter) {
			if (!HasNextChapter(chapter)) return null;
			var currentIndex = chapter.Index;
			return Chapters[currentIndex];
		}

		public CampaignChapterRule PreviousChapter(CampaignChapterRule chapter) {
			if (!HasPreviousChapter(chapter)) return null;
			var currentIndex = chapter.Index - 2;
			return Chapters[currentIndex];
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}

		private string nameLocalizationKey;

		private string descLocalizationKey;

		#region IAnalytics implementation

		public int AnalyticsId {
			get {
				return SortOrder;
			}
		}

		#endregion
	}
}
