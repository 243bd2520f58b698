/*
 * Defines an upgrade, its per-level costs and requirements, the upgrades a level grants, and a
 * reference to an upgrade at a given level. UpgradeRule.PostProcess resolves the numeric id from
 * Name and fills in default icon names. Its localization keys and action keys are built from Name
 * and Type on first read and then cached, so both must be set before that first read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ProvidedUpgradeRule
	{
		[ProtoMember(1)]
		public UpgradeId UpgradeId;
		[ProtoMember(2)]
		public int Id;
		[ProtoMember(3)]
		public int Level;
	}

	[ProtoContract(SkipConstructor = true)]
	public class UpgradeLevelRule : INamedRule, IIndexedRule
	{
		#region Properties

		[ProtoMember(8)]
		public string Name { get; set; }
		[ProtoMember(9)]
		public int Index { get; set; } // Level
		/// <summary>
		/// The wire layout follows protobuf field numbers, not declaration order, so Name and Index
		/// keep 8 and 9 while the costs use 1 to 7.
		/// </summary>
		[ProtoMember(1)]
		public int GoldCost;
		[ProtoMember(2)]
		public int GemCost;
		[ProtoMember(3)]
		public int UpgradeTime;
		[ProtoMember(4)]
		public bool FreeSpeedup;
		[ProtoMember(5)]
		public string RequiresUpgrade;
		[ProtoMember(6)]
		public int RequiresLevel;
		[ProtoMember(7)]
		public Dictionary<string, int> ProvidesUpgrades;

		[ProtoMember(11)]
		public List<ProvidedUpgradeRule> ProvidesAutoUpgrades;
		[ProtoMember(12)]
		public int WarchiefXP;
		[ProtoMember(13)]
		public int RequiresXP;
		[ProtoMember(14)]
		public int RequiresWarchiefLevel { get; set; }
		#endregion
	}

	[ProtoContract(SkipConstructor = true)]
	public class UpgradeRule : INamedRule, IPostProcess, ILocalizedName, ILocalizedDesc, IContainsLevels<UpgradeLevelRule>
	{
		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public List<UpgradeLevelRule> Levels { get; set; }
		[ProtoMember(3)]
		public int StartingLevel;
		[ProtoMember(4)]
		public UpgradeType Type;
		[ProtoMember(5)]
		public string UpgradedEntityName;
		[ProtoMember(7)]
		public bool AutoLevel { get; set; }
		[ProtoMember(10)]
		public UpgradeId UpgradeId;
		[ProtoMember(11)]
		public int Id;
		[ProtoMember(12)]
		public bool ComingSoon { get; set; }
		[ProtoMember(13)]
		public List<int> ShardsRequired { get; set; }

		/// <summary>
		/// Each cached key below is computed on first read and then kept, so changing Name or Type
		/// later leaves the old text; a null or empty cache is computed again.
		/// </summary>
		private string unlockKey;
		public string UnlockKey
		{
			get
			{
				if (string.IsNullOrEmpty(unlockKey))
				{
					unlockKey = "ACTION_UNLOCK_" + TypeName;
				}
				return unlockKey;
			}
		}

		public string UpgradeKey
		{
			get
			{
				if (string.IsNullOrEmpty(upgradeKey))
				{
					upgradeKey = "ACTION_UPGRADE_" + TypeName;
				}
				return upgradeKey;
			}
		}

		private string upgradeKey = null;
		public string UpgradeTitleKey
		{
			get
			{
				if (string.IsNullOrEmpty(this.upgradeTitleKey))
				{
					this.upgradeTitleKey = BaseKey + "_UPGRADE_TITLE";
				}
				return this.upgradeTitleKey;
			}
		}

		private string upgradeTitleKey = null;
		public string UnlockTitleKey
		{
			get
			{
				if (string.IsNullOrEmpty(this.unlockTitleKey))
				{
					this.unlockTitleKey = BaseKey + "_UNLOCK_TITLE";
				}
				return this.unlockTitleKey;
			}
		}

		private string unlockTitleKey = null;
		public string TypeName
		{
			get
			{
				if (string.IsNullOrEmpty(typeName))
				{
					// Upper-cases the enum member name of Type; UnlockKey and UpgradeKey are
					// ACTION_UNLOCK_ or ACTION_UPGRADE_ followed by this text.
					typeName = Enum.GetName(typeof(UpgradeType), Type).ToUpper();
				}

				return typeName;
			}
		}

		private string typeName;
		#endregion

		#region Localization keys

		public string NameLocalizationKey
		{
			get
			{
				if (string.IsNullOrEmpty(nameLocalizationKey))
				{
					nameLocalizationKey = BaseKey + "_NAME";
				}
				return nameLocalizationKey;
			}
		}
		private string BaseKey
		{
			get
			{
				// A null Name falls back to UNKNOWN, so the title, name and description keys can
				// still be built; e.g. Name Armor gives UPGRADE_ARMOR_NAME.
				return "UPGRADE_" + (Name != null ? Name.ToUpperInvariant() : "UNKNOWN");
			}
		}

		public string DescLocalizationKey
		{
			get
			{
				if (string.IsNullOrEmpty(descLocalizationKey))
				{
					descLocalizationKey = BaseKey + "_DESC";
				}
				return descLocalizationKey;
			}
		}

		private string nameLocalizationKey = null;
		private string descLocalizationKey = null;

		#endregion

		#region Helper methods
		public bool IsUpgradeType(UpgradeType type)
		{
			// True only when every bit of type is set in Type. With Type holding flags A and B,
			// asking for A or A|B is true, A|C is false, and zero is always true.
			return (Type & type) == type;
		}
		#endregion

		#region Interface IPostProcess

		public void PostProcess()
		{
			// Enum.Parse reads Name into UpgradeId case-sensitively, and text it cannot parse
			// throws ArgumentException, which stops post-processing. Id keeps that value as a
			// plain int.
			UpgradeId = (UpgradeId)Enum.Parse(typeof(UpgradeId), Name);
			Id = (int)UpgradeId;
			// Uses the overload without levels, so this call does not name or index the entries in
			// Levels.
			PostProcessUtil.PostProcess(this);
		}

		#endregion

		#region Overriden methods

		public override string ToString()
		{
			return ToStringUtil.ToString(this);
		}

		#endregion
	}
	/// <summary>
	/// Pairs an upgrade name with a level; ToString gives e.g. { Level=2 UpgradeName=Armor}.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class UpgradeUnlockRule : IUpgradeName, ILevel
	{
		[ProtoMember(1)]
		public string UpgradeName { get; set; }
		[ProtoMember(2)]
		public int Level { get; set; }


		#region Overriden methods

		public override string ToString()
		{
			return ToStringUtil.ToString(this);
		}

		#endregion
	}
}
