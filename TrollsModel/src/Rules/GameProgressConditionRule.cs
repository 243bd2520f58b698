/*
 * Describes one game-progress check as protobuf data. Type selects the kind of check, and only the
 * fields that kind needs are filled, such as an upgrade name with a level, a stage, a currency
 * with an amount or factor, or a push type. ToString renders the condition as a short readable
 * expression and reads only the fields that belong to the chosen Type. The condition lists in
 * PushMessageRule and LeagueSettingsRule are made of these.
 */
using ProtoBuf;
using TrollsModel.Push;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class GameProgressConditionRule
	{
		/// <summary>
		/// This is the one field every condition uses, and it decides which of the other members
		/// are meaningful.
		/// </summary>
		[ProtoMember(1)]
		public GameProgressConditionType Type { get; set; }
		
		/// <summary>
		/// Tag numbers identify members in serialized data, so changing one breaks reading data
		/// that was written before.
		/// </summary>
		[ProtoMember(2)]
		public string Upgrade { get; set; }
		
		[ProtoMember(3)]
		public int UpgradeLevel { get; set; }

		[ProtoMember(4)]
		public string Stage { get; set; }

		[ProtoMember(5)]
		public string Movie { get; set; }
		
		[ProtoMember(6)]
		public string Achievement { get; set; }

		[ProtoMember(7)]
		public int AchievementLevel { get; set; }

		[ProtoMember(9)]
		public string Campaign { get; set; }

		[ProtoMember(10)]
		public int Amount { get; set; }

		[ProtoMember(11)]
		public Currency Currency { get; set; }

		[ProtoMember(12)]
		public LocationType Location { get; set; }

		[ProtoMember(14)]
		public UpgradeType UpgradeType { get; set; }

		/// <summary>
		/// The mine and storage fill cases print this value. String concatenation formats it with
		/// the current culture, so 0.5 may show as 0,5.
		/// </summary>
		[ProtoMember(15)]
		public float Factor { get; set; }
		
		[ProtoMember(16)]
		public PushType PushType { get; set; }
		
		[ProtoMember(17)]
		public int WarchiefLevel { get; set; }
		
		[ProtoMember(18)]
		public string Unit { get; set; }

		[ProtoMember(19)]
		public int Index { get; set; }

		/// <summary>
		/// Each case concatenates its own fields. A null string field becomes empty text, so a
		/// HasUpgrade condition with no Upgrade prints ".Level &gt;= 3". Enum fields print their
		/// member names.
		/// </summary>
		public override string ToString()
		{
			switch(Type)
			{
				// Example: Upgrade "Forge" with UpgradeLevel 3 gives "Forge.Level >= 3".
				// NotHasUpgrade prints "<" for the same pair.
				case GameProgressConditionType.HasUpgrade:
					return Upgrade + ".Level >= " + UpgradeLevel;
				case GameProgressConditionType.NotHasUpgrade:
					return Upgrade + ".Level < " + UpgradeLevel;
				case GameProgressConditionType.HasPlayedStage:
					return Stage + ".Played";
				case GameProgressConditionType.NotHasPlayedStage:
					return Stage + ".NotPlayed";
				case GameProgressConditionType.HasPlayedMovie:
					return Movie + ".Played";
				case GameProgressConditionType.NotHasPlayedMovie:
					return Movie + ".NotPlayed";
				case GameProgressConditionType.IsUpgrading:
					return Upgrade + ".Upgrading";
				case GameProgressConditionType.NotIsUpgrading:
					return Upgrade + ".NotUpgrading";
				case GameProgressConditionType.IsUpgradeCollectable:
					return Upgrade + ".Collectable";
				case GameProgressConditionType.AnyAchievementCollectable:
					return "AnyAchievementCollectable";
				// Achievement and level combine, so level 2 prints as "Name(2).Collectable".
				case GameProgressConditionType.AchievementCollectable:
					return Achievement + "(" + AchievementLevel + ").Collectable";
				case GameProgressConditionType.AchievementCollected:
					return Achievement + "(" + AchievementLevel + ").Collected";
				case GameProgressConditionType.IsMineFillMoreThan:
					return "IsMineFull " + Currency + " (" + Factor + ")";
				case GameProgressConditionType.AnyUpgradeAvailable:
					return "AnyUpgradeAvailable(" + UpgradeType + ")";
				case GameProgressConditionType.AnyUpgradeCollectable:
					return "AnyUpgradeCollectable(" + UpgradeType + ")";
				case GameProgressConditionType.IsUpgradeSelected:
					return Upgrade + ".Selected";
				case GameProgressConditionType.NotIsUpgradeSelected:
					return Upgrade + ".NotSelected";
				case GameProgressConditionType.IsCampaignSelected:
					return Campaign + ".Selected";
				case GameProgressConditionType.NotIsCampaignSelected:
					return Campaign + ".NotSelected";
				case GameProgressConditionType.IsStageSelected:
					return Stage + ".Selected";
				case GameProgressConditionType.NotIsStageSelected:
					return Stage + ".NotSelected";
				case GameProgressConditionType.NotIsUpgradeCollectable:
					return Upgrade + ".NotCollectable";
				// Currency prints as its enum member name, so a HasCurrency check for 100 of
				// member X prints "HasX(100)".
				case GameProgressConditionType.HasCurrency:
					return "Has" + Currency + "(" + Amount + ")";
				case GameProgressConditionType.NotHasCurrency:
					return "NotHas" + Currency + "(" + Amount + ")";
				case GameProgressConditionType.ViewedLocation:
					return Location + ".Viewed";
				case GameProgressConditionType.NotViewedLocation:
					return Location + ".NotViewed";
				case GameProgressConditionType.HasAccountName:
					return "HasAccountName";
				case GameProgressConditionType.NotHasAccountName:
					return "NotHasAccountName";
				case GameProgressConditionType.HasPlayedLeague:
					return "HasPlayedLeague";
				case GameProgressConditionType.NotHasPlayedLeague:
					return "NotHasPlayedLeague";
				case GameProgressConditionType.HasAvailableWorkers:
					return "HasAvailableWorkers: " + UpgradeType + " > " + Amount;
				case GameProgressConditionType.NotHasAvailableWorkers:
					return "NotHasAvailableWorkers: " + UpgradeType + " > " + Amount;
				case GameProgressConditionType.IsStorageFillLessThan:
					return "IsStorageFillLessThan(" + Currency + ", " + Factor + ")";
				case GameProgressConditionType.IsStorageFillMoreThan:
					return "IsStorageFillMoreThan(" + Currency + ", " + Factor + ")";
				case GameProgressConditionType.AnyUpgradeStarted:
					return "AnyUpgradeStarted(" + UpgradeType + ")";
				// The push cases print the enum name of PushType. The asked-count cases add
				// Amount, e.g. "HasAskedForPushCountLessThan(X, 3)".
				case GameProgressConditionType.IsPushEnabled:
					return "IsPushEnabled(" + PushType + ")";
				case GameProgressConditionType.NotIsPushEnabled:
					return "NotIsPushEnabled(" + PushType + ")";
				case GameProgressConditionType.HasAskedForPushCountLessThan:
					return "HasAskedForPushCountLessThan(" + PushType + ", " + Amount + ")";
				case GameProgressConditionType.HasAskedForPushCountMoreThan:
					return "HasAskedForPushCountMoreThan(" + PushType + ", " + Amount + ")";
				case GameProgressConditionType.HasLocalPushData:
					return "HasLocalPushData";
				case GameProgressConditionType.NotHasLocalPushData:
					return "NotHasLocalPushData";
				case GameProgressConditionType.HasLocalPushDataUpgrade:
					return "HasLocalPushDataUpgrade";
				case GameProgressConditionType.NotHasLocalPushDataUpgrade:
					return "NotHasLocalPushDataUpgrade";
				// These cases print only the condition name, with no Amount or other field.
				case GameProgressConditionType.HasAskedForReviewLessThan:
					return "HasAskedForReviewLessThan";
				case GameProgressConditionType.HasAskedForReviewMoreThan:
					return "HasAskedForReviewMoreThan";
				case GameProgressConditionType.HasRecruitedUnitsLessThan:
					return "HasRecruitedUnitsLessThan";
				case GameProgressConditionType.HasRecruitedUnitsMoreThan:
					return "HasRecruitedUnitsMoreThan";
				case GameProgressConditionType.HasSelectableTrollSlots:
					return "HasSelectableTrollSlots";
				case GameProgressConditionType.NotHasSelectableTrollSlots:
					return "NotHasSelectableTrollSlots";
				// Unit and Amount form the kill comparison: Amount 50 prints the unit name
				// followed by ".Killed >= 50".
				case GameProgressConditionType.HasKilledVikings:
					return Unit + ".Killed >= " + Amount;
				case GameProgressConditionType.HasNotKilledVikings:
					return Unit + ".Killed < " + Amount;
				case GameProgressConditionType.HasWarchiefLevel:
					return "WarchiefLevel >= " + WarchiefLevel;
				case GameProgressConditionType.HasNotWarchiefLevel:
					return "WarchiefLevel < " + WarchiefLevel;
				// The campaign and chapter cases print the compared value, taken from Campaign or
				// Index.
				case GameProgressConditionType.IsCampaignName:
					return "CurrentCampaign " + Campaign;
				case GameProgressConditionType.IsChapterIndex:
					return "CurrentChapterIndex " + Index;
			}

			// This is reached for any Type value that has no case above.
			return "INVALID";
		}
	}
}
