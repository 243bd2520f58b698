using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel;
using System.Collections.Generic;
using TrollsModel.Ads;
using TrollsModel.Cache;
using TrollsModel.Push;
using TrollsModel.Rules;
using TrollsModel.ShopRules;
using TrollsModel.TutorialRules;
 
public sealed partial class TrollsSerializer : TypeModel
{
	/// <summary>
	/// Writes one object for the type whose index is key. The key must be the index under which
	/// this model lists the value's type. The cast in each case has to match that type, so the key
	/// and the value always travel as a pair.
	/// </summary>
	protected internal override void Serialize(int key, object value, ProtoWriter dest)
	{ 	
		// A key with no case falls through the switch silently: nothing is written to dest and no
		// exception is raised. A caller that passes a wrong index gets an empty field rather than
		// an error.
		switch (key)
		{
		// Each number is fixed to one type. The index that produced the key must use the same
		// numbering, so renumbering, reordering or inserting a case here without matching it
		// elsewhere sends values to another type's writer. A new type takes the next unused number
		// after 247.
		case 0:
			// The cast gives the value its compile-time type, and that type picks which Write
			// overload runs. If value is of a different type, the cast throws InvalidCastException
			// before anything is written.
			Write((ExponentialGrowthParams) value, dest);
			break;
		case 1:
			// For a reference type like this one, a null value passes the cast unchanged and
			// reaches Write as null.
			Write((AchievementData) value, dest);
			break;
		case 2:
			Write((ConfigurationData) value, dest);
			break;
		case 3:
			Write((AppRequestData) value, dest);
			break;
		case 4:
			Write((ArmyData) value, dest);
			break;
		case 5:
			Write((DebugSettingsData) value, dest);
			break;
		case 6:
			Write((GameProgressData) value, dest);
			break;
		case 7:
			Write((GooglePlayVerificationRequest) value, dest);
			break;
		case 8:
			Write((HighscoreData) value, dest);
			break;
		case 9:
			Write((HordeData) value, dest);
			break;
		case 10:
			Write((IOSVerificationRequest) value, dest);
			break;
		case 11:
			Write((LocalSettingsData) value, dest);
			break;
		case 12:
			Write((LoginSettingsData) value, dest);
			break;
		case 13:
			Write((PromoCodeResponse) value, dest);
			break;
		case 14:
			Write((PushActionRule) value, dest);
			break;
		case 15:
			Write((PushData) value, dest);
			break;
		case 16:
			Write((PushMessageRule) value, dest);
			break;
		case 17:
			Write((PushTime) value, dest);
			break;
		case 18:
			Write((AbilityConditionRule) value, dest);
			break;
		case 19:
			Write((AbilityParametersPlayAnimationRule) value, dest);
			break;
		case 20:
			Write((AbilityParametersSwapLaneRule) value, dest);
			break;
		case 21:
			Write((AbilityRule) value, dest);
			break;
		case 22:
			Write((AchievementLevelRule) value, dest);
			break;
		case 23:
			Write((AchievementRule) value, dest);
			break;
		case 24:
			Write((AIRule) value, dest);
			break;
		case 25:
			Write((ApplyAttackRule) value, dest);
			break;
		case 26:
			Write((ApplyBuffRule) value, dest);
			break;
		case 27:
			Write((ApplyEffectRule) value, dest);
			break;
		case 28:
			Write((ApplyHealRule) value, dest);
			break;
		case 29:
			Write((ApplyKnockbackRule) value, dest);
			break;
		case 30:
			Write((ApplySpawnRule) value, dest);
			break;
		case 31:
			Write((ArmyRule) value, dest);
			break;
		case 32:
			Write((AssetBundleRule) value, dest);
			break;
		case 33:
			Write((AttachedUnitRule) value, dest);
			break;
		case 34:
			Write((BattleRule) value, dest);
			break;
		case 35:
			Write((BudgetSelectionGroupRule) value, dest);
			break;
		case 36:
			Write((BuffConditionRule) value, dest);
			break;
		case 37:
			Write((BuffEffectRule) value, dest);
			break;
		case 38:
			Write((BuffFxRule) value, dest);
			break;
		case 39:
			Write((BuffFxVisualRule) value, dest);
			break;
		case 40:
			Write((BuffRule) value, dest);
			break;
		case 41:
			// Nested types are named through their enclosing class, for example
			// AchievementData.AchievementState, and each takes its own index apart from the outer
			// class.
			Write((BuildingLevelRule) value, dest);
			// KeyValuePair and enum cases unbox a struct. A null value here throws
			// NullReferenceException, and a boxed value of another struct type throws
			// InvalidCastException. One exception applies: a boxed enum can be unboxed as its
			// underlying integer type and the reverse.
			break;
		// Enums get their own indexes, so an enum can be written as a value in its own right, not
		// only as a field of a class.
		case 42:
			Write((BuildingRule) value, dest);
			// Each KeyValuePair type with different type arguments is a distinct type and needs
			// its own index. For example, KeyValuePair<string, int> at 150 and
			// KeyValuePair<LevelType, int> at 151 cannot share a case.
			break;
		case 43:
			Write((CampaignChapterRule) value, dest);
			break;
		case 44:
			Write((CampaignRule) value, dest);
			break;
		case 45:
			// ActionId exists in both TrollsModel.Push and TrollsModel.TutorialRules, and both
			// namespaces are imported. The bare name would not compile, so the full name is needed
			// here.
			Write((ConsumableItemRule) value, dest);
			break;
		case 46:
			Write((CurrencyAmount) value, dest);
			break;
		case 47:
			Write((CurrencyAmounts) value, dest);
			break;
		case 48:
			Write((DamageTypeResistance) value, dest);
			break;
		case 49:
			Write((DeathFxVisualRule) value, dest);
			break;
		case 50:
			Write((DifficultyRange) value, dest);
			break;
		case 51:
			Write((DurationRule) value, dest);
			break;
		case 52:
			Write((EnemyCountRule) value, dest);
			break;
		case 53:
			Write((EnemyUnitLevelRule) value, dest);
			break;
		case 54:
			// The value of this pair is a whole list. Its elements of type UnitBudgetLevelRule are
			// written by that type's own writer, index 115.
			Write((FixedLootLevelRule) value, dest);
			break;
		case 55:
			Write((FxRule) value, dest);
			// Same key type as 185 but with List<int> values. These are separate types, so the two
			// cases cannot be merged.
			break;
		case 56:
			Write((GameProgressConditionRule) value, dest);
			// This run of string-keyed pairs, from 192 to 224 and again at 235 and 236, covers the
			// entries of maps keyed by string. Each entry is written as its own pair.
			break;
		case 57:
			Write((GameRules) value, dest);
			break;
		case 58:
			Write((GoldConversionRule) value, dest);
			break;
		case 59:
			Write((Keypoint) value, dest);
			break;
		case 60:
			Write((LaneRule) value, dest);
			break;
		case 61:
			Write((LeagueSettingsRule) value, dest);
			break;
		case 62:
			Write((LeagueTierRule) value, dest);
			break;
		case 63:
			Write((LevelBackgroundRule) value, dest);
			break;
		case 64:
			Write((LevelCostEntryRule) value, dest);
			break;
		case 65:
			Write((LevelCostRule) value, dest);
			break;
		case 66:
			Write((LevelRule) value, dest);
			break;
		case 67:
			Write((LevelStatRule) value, dest);
			break;
		case 68:
			Write((LevelTemplateRule) value, dest);
			break;
		case 69:
			Write((LevelUpgradeRule) value, dest);
			break;
		case 70:
			Write((LootContentChestSelectRule) value, dest);
			break;
		case 71:
			Write((LootContentRule) value, dest);
			break;
		case 72:
			Write((LootRarityTableRule) value, dest);
			break;
		// System is not imported in this file, so DateTime is written with its namespace.
		case 73:
			Write((LootRule) value, dest);
			// This is the tutorial ActionId, a different type from the push ActionId at 158.
			// Swapping the two full names would unbox the value as the wrong enum.
			break;
		case 74:
			Write((LootWeightRule) value, dest);
			break;
		case 75:
			Write((ModifyGlobalRule) value, dest);
			break;
		case 76:
			Write((NameWeightRule) value, dest);
			break;
		case 77:
			Write((NormalEnemyWeightRule) value, dest);
			break;
		case 78:
			Write((ObjectiveRule) value, dest);
			break;
		case 79:
			Write((OnAttackRule) value, dest);
			break;
		case 80:
			Write((PlayerUnitLevelRule) value, dest);
			break;
		case 81:
			Write((PowerCurveEnemyLevelRule) value, dest);
			break;
		case 82:
			Write((PowerCurveRule) value, dest);
			break;
		case 83:
			Write((PowerLevelBudgetRule) value, dest);
			break;
		case 84:
			Write((PriceLimit) value, dest);
			break;
		case 85:
			Write((ProceduralPowerCurveRule) value, dest);
			break;
		case 86:
			Write((ProjectileRule) value, dest);
			break;
		case 87:
			Write((ProvidedUpgradeRule) value, dest);
			break;
		case 88:
			Write((ResourceRule) value, dest);
			break;
		case 89:
			Write((RulesExportHack) value, dest);
			break;
		case 90:
			Write((SceneRule) value, dest);
			break;
		case 91:
			Write((SegmentedCurve) value, dest);
			break;
		case 92:
			Write((ServerAddExperienceItemRule) value, dest);
			break;
		case 93:
			Write((ServerRules) value, dest);
			break;
		case 94:
			Write((ServerStageRule) value, dest);
			break;
		case 95:
			Write((ServerTimerRule) value, dest);
			break;
		case 96:
			Write((SettingsGameContentRule) value, dest);
			break;
		case 97:
			Write((SettingsRule) value, dest);
			break;
		case 98:
			Write((SettingsTutorialRule) value, dest);
			break;
		case 99:
			Write((ShardLootRule) value, dest);
			break;
		case 100:
			Write((ShardLootWeightRule) value, dest);
			break;
		case 101:
			Write((SpawnVikingRule) value, dest);
			break;
		case 102:
			Write((SpellLevelRule) value, dest);
			break;
		case 103:
			Write((SpellRule) value, dest);
			break;
		case 104:
			Write((StarCalculationRule) value, dest);
			break;
		case 105:
			Write((SupplyCostRule) value, dest);
			break;
		case 106:
			Write((TargetingRule) value, dest);
			break;
		case 107:
			Write((TileMapRule) value, dest);
			break;
		case 108:
			Write((TileRule) value, dest);
			break;
		case 109:
			Write((TimeConversionRule) value, dest);
			break;
		case 110:
			Write((TimedContentRule) value, dest);
			break;
		case 111:
			Write((TriggerConditionRule) value, dest);
			break;
		case 112:
			Write((TriggerRule) value, dest);
			break;
		case 113:
			Write((UIRule) value, dest);
			break;
		case 114:
			Write((UnitAnimationRule) value, dest);
			break;
		case 115:
			Write((UnitBudgetLevelRule) value, dest);
			break;
		case 116:
			Write((UnitCharge) value, dest);
			break;
		case 117:
			Write((UnitDeathRule) value, dest);
			break;
		case 118:
			Write((UnitLevelRule) value, dest);
			break;
		case 119:
			Write((UnitRule) value, dest);
			break;
		case 120:
			Write((UnitSetupRule) value, dest);
			break;
		case 121:
			Write((UnitSoundRule) value, dest);
			break;
		case 122:
			Write((UnitTexture) value, dest);
			break;
		case 123:
			Write((UnlockRule) value, dest);
			break;
		case 124:
			Write((UpgradeLevelRule) value, dest);
			break;
		case 125:
			Write((UpgradeRule) value, dest);
			break;
		case 126:
			Write((UpgradeUnlockRule) value, dest);
			break;
		case 127:
			Write((UpgradeValue) value, dest);
			break;
		case 128:
			Write((WarchiefLevelRule) value, dest);
			break;
		case 129:
			Write((WarchiefRules) value, dest);
			break;
		case 130:
			Write((WeeklyTimedContentRule) value, dest);
			break;
		case 131:
			Write((WeightedLootLevelRule) value, dest);
			break;
		case 132:
			Write((WeightedNameRule) value, dest);
			break;
		case 133:
			Write((YearlyTimedContentRule) value, dest);
			break;
		case 134:
			Write((OfferRule) value, dest);
			break;
		case 135:
			Write((SocialData) value, dest);
			break;
		case 136:
			Write((StageData) value, dest);
			break;
		case 137:
			Write((TutorialData) value, dest);
			break;
		case 138:
			Write((GuideRule) value, dest);
			break;
		case 139:
			Write((TutorialActionRule) value, dest);
			break;
		case 140:
			Write((TutorialEventRule) value, dest);
			break;
		case 141:
			Write((TutorialFocusRule) value, dest);
			break;
		case 142:
			Write((TutorialRule) value, dest);
			break;
		case 143:
			Write((WorldmapFocusRule) value, dest);
			break;
		case 144:
			Write((VerificationResponse) value, dest);
			break;
		case 145:
			Write((VillageEntityRule) value, dest);
			break;
		case 146:
			Write((AchievementData.AchievementState) value, dest);
			break;
		case 147:
			Write((KeyValuePair<AdNetwork, int>) value, dest);
			break;
		case 148:
			Write((AdNetwork) value, dest);
			break;
		case 149:
			Write((AppRequestData.AppRequestType) value, dest);
			break;
		case 150:
			Write((KeyValuePair<string, int>) value, dest);
			break;
		case 151:
			Write((KeyValuePair<LevelType, int>) value, dest);
			break;
		case 152:
			Write((LocationType) value, dest);
			break;
		case 153:
			Write((KeyValuePair<string, string>) value, dest);
			break;
		case 154:
			Write((KeyValuePair<string, StageData>) value, dest);
			break;
		case 155:
			Write((KeyValuePair<PushType, int>) value, dest);
			break;
		case 156:
			Write((KeyValuePair<PushType, bool>) value, dest);
			break;
		case 157:
			Write((KeyValuePair<DeploymentType, string>) value, dest);
			break;
		case 158:
			Write((TrollsModel.Push.ActionId) value, dest);
			break;
		case 159:
			Write((UpgradeType) value, dest);
			break;
		case 160:
			Write((Currency) value, dest);
			break;
		case 161:
			Write((PushType) value, dest);
			break;
		case 162:
			Write((PushSource) value, dest);
			break;
		case 163:
			Write((AbilityConditionType) value, dest);
			break;
		case 164:
			Write((AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) value, dest);
			break;
		case 165:
			Write((AchievementType) value, dest);
			break;
		case 166:
			Write((LevelType) value, dest);
			break;
		case 167:
			Write((AttackType) value, dest);
			break;
		case 168:
			Write((Death) value, dest);
			break;
		case 169:
			Write((DamageType) value, dest);
			break;
		case 170:
			Write((ProjectileReaction) value, dest);
			break;
		case 171:
			Write((ColumnSpawnType) value, dest);
			break;
		case 172:
			Write((RowSpawnType) value, dest);
			break;
		case 173:
			Write((Facing) value, dest);
			break;
		case 174:
			Write((AttachmentPoint) value, dest);
			break;
		case 175:
			Write((BuffConditionType) value, dest);
			break;
		case 176:
			Write((BuffEffectType) value, dest);
			break;
		case 177:
			Write((StatusEffectMask) value, dest);
			break;
		case 178:
			Write((KeyValuePair<Currency, int>) value, dest);
			break;
		case 179:
			Write((ConsumableItemType) value, dest);
			break;
		case 180:
			Write((RelativeTargetingType) value, dest);
			break;
		case 181:
			Write((GameProgressConditionType) value, dest);
			break;
		case 182:
			Write((LevelContentType) value, dest);
			break;
		case 183:
			Write((TemplateLayer) value, dest);
			break;
		case 184:
			Write((GameMode) value, dest);
			break;
		case 185:
			Write((KeyValuePair<BudgetType, List<UnitBudgetLevelRule>>) value, dest);
			break;
		case 186:
			Write((LootContentType) value, dest);
			break;
		case 187:
			Write((ModifyGlobalType) value, dest);
			break;
		case 188:
			Write((ObjectiveType) value, dest);
			break;
		case 189:
			Write((KeyValuePair<BudgetType, List<int>>) value, dest);
			break;
		case 190:
			Write((ProjectileType) value, dest);
			break;
		case 191:
			Write((UpgradeId) value, dest);
			break;
		case 192:
			Write((KeyValuePair<string, AchievementRule>) value, dest);
			break;
		case 193:
			Write((KeyValuePair<string, BuffRule>) value, dest);
			break;
		case 194:
			Write((KeyValuePair<string, CampaignRule>) value, dest);
			break;
		case 195:
			Write((KeyValuePair<string, BuildingRule>) value, dest);
			break;
		case 196:
			Write((KeyValuePair<string, LaneRule>) value, dest);
			break;
		case 197:
			Write((KeyValuePair<string, LevelRule>) value, dest);
			break;
		case 198:
			Write((KeyValuePair<string, LevelTemplateRule>) value, dest);
			break;
		case 199:
			Write((KeyValuePair<string, ObjectiveRule>) value, dest);
			break;
		case 200:
			Write((KeyValuePair<string, PowerCurveRule>) value, dest);
			break;
		case 201:
			Write((KeyValuePair<string, ResourceRule>) value, dest);
			break;
		case 202:
			Write((KeyValuePair<string, SpellRule>) value, dest);
			break;
		case 203:
			Write((KeyValuePair<string, TileMapRule>) value, dest);
			break;
		case 204:
			Write((KeyValuePair<string, UnitRule>) value, dest);
			break;
		case 205:
			Write((KeyValuePair<string, UpgradeRule>) value, dest);
			break;
		case 206:
			Write((KeyValuePair<string, ArmyRule>) value, dest);
			break;
		case 207:
			Write((KeyValuePair<string, VillageEntityRule>) value, dest);
			break;
		case 208:
			Write((KeyValuePair<string, TutorialRule>) value, dest);
			break;
		case 209:
			Write((KeyValuePair<string, OfferRule>) value, dest);
			break;
		case 210:
			Write((KeyValuePair<string, TimedContentRule>) value, dest);
			break;
		case 211:
			Write((KeyValuePair<string, LevelBackgroundRule>) value, dest);
			break;
		case 212:
			Write((KeyValuePair<string, UIRule>) value, dest);
			break;
		case 213:
			Write((KeyValuePair<string, PushMessageRule>) value, dest);
			break;
		case 214:
			Write((KeyValuePair<string, StarCalculationRule>) value, dest);
			break;
		case 215:
			Write((KeyValuePair<string, ServerTimerRule>) value, dest);
			break;
		case 216:
			Write((KeyValuePair<string, NormalEnemyWeightRule>) value, dest);
			break;
		case 217:
			Write((KeyValuePair<string, UnlockRule>) value, dest);
			break;
		case 218:
			Write((KeyValuePair<string, ConsumableItemRule>) value, dest);
			break;
		case 219:
			Write((KeyValuePair<string, LootRule>) value, dest);
			break;
		case 220:
			Write((KeyValuePair<string, ShardLootRule>) value, dest);
			break;
		case 221:
			Write((KeyValuePair<string, ProceduralPowerCurveRule>) value, dest);
			break;
		case 222:
			Write((KeyValuePair<string, AssetBundleRule>) value, dest);
			break;
		case 223:
			Write((KeyValuePair<string, LevelCostRule>) value, dest);
			break;
		case 224:
			Write((KeyValuePair<string, ServerStageRule>) value, dest);
			break;
		case 225:
			Write((ServerTimerType) value, dest);
			break;
		case 226:
			Write((KeyValuePair<ExperienceEventType, int>) value, dest);
			break;
		case 227:
			Write((StarCalculationRule.StageResultType) value, dest);
			break;
		case 228:
			Write((TargetingType) value, dest);
			break;
		case 229:
			Write((UnitSideTargeting) value, dest);
			break;
		case 230:
			Write((TargetingFlag) value, dest);
			break;
		case 231:
			Write((TargetingSelectionType) value, dest);
			break;
		case 232:
			Write((HolidayEventType) value, dest);
			break;
		case 233:
			Write((TimedContentCategory) value, dest);
			break;
		case 234:
			Write((UnitEffectTriggerType) value, dest);
			break;
		case 235:
			Write((KeyValuePair<string, AbilityRule>) value, dest);
			break;
		case 236:
			Write((KeyValuePair<string, AIRule>) value, dest);
			break;
		case 237:
			Write((UnitSide) value, dest);
			break;
		case 238:
			Write((UnitLayer) value, dest);
			break;
		case 239:
			Write((UnitClass) value, dest);
			break;
		case 240:
			Write((UnlockRule.UnlockType) value, dest);
			break;
		case 241:
			Write((KeyValuePair<string, System.DateTime>) value, dest);
			break;
		case 242:
			Write((GuidePosition) value, dest);
			break;
		case 243:
			Write((TrollsModel.TutorialRules.ActionId) value, dest);
			break;
		case 244:
			Write((ShopType) value, dest);
			break;
		case 245:
			Write((DeploymentType) value, dest);
			break;
		case 246:
			Write((BudgetType) value, dest);
			break;
		case 247:
			Write((ExperienceEventType) value, dest);
			break;
		}
	}
}
