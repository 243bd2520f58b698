/*
 * Routes protobuf-net serialization for the game model. The library resolves a type to an integer
 * key through this TypeModel and calls Serialize or Deserialize with that key. Each method turns
 * the key back into a type by casting value and calling the Write or Read overload that matches
 * the cast. Both switches cover keys 0 through 247, and each key names the same type in both, so
 * what one case writes is read back by the case with the same number. For keys 146 and up,
 * Deserialize replaces a null value with default(T) before casting. Neither method touches any
 * field; both only route calls.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel;
using System.Collections.Generic;
using TrollsModel.Ads;
using TrollsModel.Push;
using TrollsModel.Rules;
using TrollsModel.ShopRules;
using TrollsModel.TutorialRules;
 
public sealed partial class TrollsSerializer : TypeModel
{
	/// <summary>
	/// Writes value to dest as the type that key selects. The caller must pass an object of that
	/// type, because each case casts before it calls Write. A mismatched object throws
	/// InvalidCastException at the cast, and nothing reaches dest. A key outside 0 to 247 matches
	/// no case, and there is no default branch. The method then returns having written nothing and
	/// without raising any error, so a wrong key passes silently rather than failing.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{ 	
		// The cast is what picks the overload. The compiler binds Write by the static type of its
		// first argument, so each case reaches the Write meant for its own type and no case does
		// any work beyond the cast and the call. To move a type to another key, change its case
		// here, its case in Deserialize and the key the model assigns to it all together.
		// Otherwise the same number would mean one type when writing and another when reading.
		switch (key)
		{
		// For keys 0 to 145, value is cast with no null check. Where the target is a class, a null
		// value casts to null, and that null is what the chosen Write overload receives. How a
		// null object ends up in dest therefore depends entirely on that overload and not on this
		// switch.
		case 0:
			Write((ExponentialGrowthParams) value, dest);
			break;
		case 1:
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
			// Keys 18 through 133 run in alphabetical order of type name, from
			// AbilityConditionRule to YearlyTimedContentRule, ignoring letter case:
			// AchievementRule at 23 comes before AIRule at 24. The order carries no meaning to the
			// code; only the pairing of each number with its type matters.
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
			Write((BuildingLevelRule) value, dest);
			break;
		case 42:
			Write((BuildingRule) value, dest);
			break;
		case 43:
			Write((CampaignChapterRule) value, dest);
			break;
		case 44:
			Write((CampaignRule) value, dest);
			break;
		case 45:
			Write((ConsumableItemRule) value, dest);
			break;
		case 46:
			// Keys 46 and 47 name two distinct types, CurrencyAmount and CurrencyAmounts, which
			// differ by one letter. Traced through: a CurrencyAmounts object sent with key 46
			// reaches the cast to CurrencyAmount and throws unless it is also a CurrencyAmount, so
			// nearby case labels and types have to be copied exactly.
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
			Write((FixedLootLevelRule) value, dest);
			break;
		case 55:
			Write((FxRule) value, dest);
			break;
		case 56:
			Write((GameProgressConditionRule) value, dest);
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
		case 73:
			Write((LootRule) value, dest);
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
			// From key 134 to 145 the alphabetical run ends. OfferRule, SocialData, StageData,
			// TutorialData, GuideRule and the others up to VillageEntityRule follow in no name
			// order; WorldmapFocusRule at 143 even precedes VerificationResponse at 144. A type's
			// key here cannot be inferred from its name and has to be read from the case label
			// itself.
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
			// Keys 146 to 247 cover the KeyValuePair pairs and types such as AdNetwork, Currency
			// and PushType. For the value types among them, such as every KeyValuePair, the cast
			// is an unboxing. value must be a boxed instance of exactly that pair type, and a null
			// value throws NullReferenceException at the cast instead of reaching Write.
			Write((AchievementData.AchievementState) value, dest);
			break;
		case 147:
			// A pair and its parts get separate keys. KeyValuePair<AdNetwork, int> is 147 while
			// AdNetwork alone is 148, and the same split holds for Currency, with the pair at 178
			// and the bare type at 160. PushType has two pairs, at 155 with int and at 156 with
			// bool, and the bare type at 161. Each closed generic pair is its own type, so the two
			// PushType pairs cannot share a key.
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
			// Two types are named ActionId, one in TrollsModel.Push at key 158 and one in
			// TrollsModel.TutorialRules at key 243. Both namespaces are imported at the top, so a
			// bare ActionId would be ambiguous and would not compile. The full name picks the
			// right one here, at 243, and in the matching Deserialize cases.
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
			// This pair holds a List<UnitBudgetLevelRule> as its value, while key 189 pairs the
			// same BudgetType with List<int>. The two are different closed types and so need
			// separate keys. UnitBudgetLevelRule itself also has its own key, 115.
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
			// Keys 192 to 224, plus 235 and 236, are string-keyed pairs whose values are types
			// that also have keys of their own below 146. For example, KeyValuePair<string,
			// BuffRule> is here at 192, against BuffRule at 40. Each KeyValuePair<string, T> is a
			// distinct type with its own case. Adding another string-keyed pair therefore means a
			// new key with a case in both switches, not a change to an existing case.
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
		// ExperienceEventType is the key of this pair, while the bare type has the last key, 247.
		// As with the other pairs, the pair and the bare type are routed to different Write
		// overloads.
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
		// The pair's value is written as System.DateTime because the System namespace itself is
		// not imported here, only System.Collections.Generic.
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
		// This is the highest key in use. Deserialize ends on the same key and type, and any key
		// above it matches no case in either method.
		case 247:
			Write((ExperienceEventType) value, dest);
			break;
		}
	}
	/// <summary>
	/// Reads one object for the type whose index is key, the mirror of Serialize. value is the
	/// instance to merge into, or null; for the enums and key/value pairs (keys 146 and up) a null
	/// value starts from the type's default.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		// Each case returns whatever Read produced rather than value itself. For the struct keys
		// this is what carries the result back. value is passed without ref, so Read gets a copy
		// and cannot change the caller's instance, and the returned struct is boxed on its way out
		// as object. The caller must therefore use the return value, not the object it passed in.
		switch (key)
		{
		// Cases 0 to 145 pass value through the cast unchanged, so for a class type a null value
		// reaches Read as null. Whether Read then builds a new object or fills in the one given is
		// up to that overload.
		case 0:
			return Read((ExponentialGrowthParams) value, source);
		case 1:
			return Read((AchievementData) value, source);
		case 2:
			return Read((ConfigurationData) value, source);
		case 3:
			return Read((AppRequestData) value, source);
		case 4:
			return Read((ArmyData) value, source);
		case 5:
			return Read((DebugSettingsData) value, source);
		case 6:
			return Read((GameProgressData) value, source);
		case 7:
			return Read((GooglePlayVerificationRequest) value, source);
		case 8:
			return Read((HighscoreData) value, source);
		case 9:
			return Read((HordeData) value, source);
		case 10:
			return Read((IOSVerificationRequest) value, source);
		case 11:
			return Read((LocalSettingsData) value, source);
		case 12:
			return Read((LoginSettingsData) value, source);
		case 13:
			return Read((PromoCodeResponse) value, source);
		case 14:
			return Read((PushActionRule) value, source);
		case 15:
			return Read((PushData) value, source);
		case 16:
			return Read((PushMessageRule) value, source);
		case 17:
			return Read((PushTime) value, source);
		case 18:
			return Read((AbilityConditionRule) value, source);
		case 19:
			return Read((AbilityParametersPlayAnimationRule) value, source);
		case 20:
			return Read((AbilityParametersSwapLaneRule) value, source);
		case 21:
			return Read((AbilityRule) value, source);
		case 22:
			return Read((AchievementLevelRule) value, source);
		case 23:
			return Read((AchievementRule) value, source);
		case 24:
			return Read((AIRule) value, source);
		case 25:
			return Read((ApplyAttackRule) value, source);
		case 26:
			return Read((ApplyBuffRule) value, source);
		case 27:
			return Read((ApplyEffectRule) value, source);
		case 28:
			return Read((ApplyHealRule) value, source);
		case 29:
			return Read((ApplyKnockbackRule) value, source);
		case 30:
			return Read((ApplySpawnRule) value, source);
		case 31:
			return Read((ArmyRule) value, source);
		case 32:
			return Read((AssetBundleRule) value, source);
		case 33:
			return Read((AttachedUnitRule) value, source);
		case 34:
			return Read((BattleRule) value, source);
		case 35:
			return Read((BudgetSelectionGroupRule) value, source);
		case 36:
			return Read((BuffConditionRule) value, source);
		case 37:
			return Read((BuffEffectRule) value, source);
		case 38:
			return Read((BuffFxRule) value, source);
		case 39:
			return Read((BuffFxVisualRule) value, source);
		case 40:
			return Read((BuffRule) value, source);
		case 41:
			return Read((BuildingLevelRule) value, source);
		case 42:
			return Read((BuildingRule) value, source);
		case 43:
			return Read((CampaignChapterRule) value, source);
		case 44:
			return Read((CampaignRule) value, source);
		case 45:
			return Read((ConsumableItemRule) value, source);
		// A mismatch in this numbering against Serialize would not fail at compile time. Traced:
		// if this case read CurrencyAmounts while Serialize wrote CurrencyAmount under 46, the
		// bytes of one type would be handed to the reader of the other.
		case 46:
			return Read((CurrencyAmount) value, source);
		case 47:
			return Read((CurrencyAmounts) value, source);
		case 48:
			return Read((DamageTypeResistance) value, source);
		case 49:
			return Read((DeathFxVisualRule) value, source);
		case 50:
			return Read((DifficultyRange) value, source);
		case 51:
			return Read((DurationRule) value, source);
		case 52:
			return Read((EnemyCountRule) value, source);
		case 53:
			return Read((EnemyUnitLevelRule) value, source);
		case 54:
			return Read((FixedLootLevelRule) value, source);
		case 55:
			return Read((FxRule) value, source);
		case 56:
			return Read((GameProgressConditionRule) value, source);
		case 57:
			return Read((GameRules) value, source);
		case 58:
			return Read((GoldConversionRule) value, source);
		case 59:
			return Read((Keypoint) value, source);
		case 60:
			return Read((LaneRule) value, source);
		case 61:
			return Read((LeagueSettingsRule) value, source);
		case 62:
			return Read((LeagueTierRule) value, source);
		case 63:
			return Read((LevelBackgroundRule) value, source);
		case 64:
			return Read((LevelCostEntryRule) value, source);
		case 65:
			return Read((LevelCostRule) value, source);
		case 66:
			return Read((LevelRule) value, source);
		case 67:
			return Read((LevelStatRule) value, source);
		case 68:
			return Read((LevelTemplateRule) value, source);
		case 69:
			return Read((LevelUpgradeRule) value, source);
		case 70:
			return Read((LootContentChestSelectRule) value, source);
		case 71:
			return Read((LootContentRule) value, source);
		case 72:
			return Read((LootRarityTableRule) value, source);
		case 73:
			return Read((LootRule) value, source);
		case 74:
			return Read((LootWeightRule) value, source);
		case 75:
			return Read((ModifyGlobalRule) value, source);
		case 76:
			return Read((NameWeightRule) value, source);
		case 77:
			return Read((NormalEnemyWeightRule) value, source);
		case 78:
			return Read((ObjectiveRule) value, source);
		case 79:
			return Read((OnAttackRule) value, source);
		case 80:
			return Read((PlayerUnitLevelRule) value, source);
		case 81:
			return Read((PowerCurveEnemyLevelRule) value, source);
		case 82:
			return Read((PowerCurveRule) value, source);
		case 83:
			return Read((PowerLevelBudgetRule) value, source);
		case 84:
			return Read((PriceLimit) value, source);
		case 85:
			return Read((ProceduralPowerCurveRule) value, source);
		case 86:
			return Read((ProjectileRule) value, source);
		case 87:
			return Read((ProvidedUpgradeRule) value, source);
		case 88:
			return Read((ResourceRule) value, source);
		case 89:
			return Read((RulesExportHack) value, source);
		case 90:
			return Read((SceneRule) value, source);
		case 91:
			return Read((SegmentedCurve) value, source);
		case 92:
			return Read((ServerAddExperienceItemRule) value, source);
		case 93:
			return Read((ServerRules) value, source);
		case 94:
			return Read((ServerStageRule) value, source);
		case 95:
			return Read((ServerTimerRule) value, source);
		case 96:
			return Read((SettingsGameContentRule) value, source);
		case 97:
			return Read((SettingsRule) value, source);
		case 98:
			return Read((SettingsTutorialRule) value, source);
		case 99:
			return Read((ShardLootRule) value, source);
		case 100:
			return Read((ShardLootWeightRule) value, source);
		case 101:
			return Read((SpawnVikingRule) value, source);
		case 102:
			return Read((SpellLevelRule) value, source);
		case 103:
			return Read((SpellRule) value, source);
		case 104:
			return Read((StarCalculationRule) value, source);
		case 105:
			return Read((SupplyCostRule) value, source);
		case 106:
			return Read((TargetingRule) value, source);
		case 107:
			return Read((TileMapRule) value, source);
		case 108:
			return Read((TileRule) value, source);
		case 109:
			return Read((TimeConversionRule) value, source);
		case 110:
			return Read((TimedContentRule) value, source);
		case 111:
			return Read((TriggerConditionRule) value, source);
		case 112:
			return Read((TriggerRule) value, source);
		case 113:
			return Read((UIRule) value, source);
		case 114:
			return Read((UnitAnimationRule) value, source);
		case 115:
			return Read((UnitBudgetLevelRule) value, source);
		case 116:
			return Read((UnitCharge) value, source);
		case 117:
			return Read((UnitDeathRule) value, source);
		case 118:
			return Read((UnitLevelRule) value, source);
		case 119:
			return Read((UnitRule) value, source);
		case 120:
			return Read((UnitSetupRule) value, source);
		case 121:
			return Read((UnitSoundRule) value, source);
		case 122:
			return Read((UnitTexture) value, source);
		case 123:
			return Read((UnlockRule) value, source);
		case 124:
			return Read((UpgradeLevelRule) value, source);
		case 125:
			return Read((UpgradeRule) value, source);
		case 126:
			return Read((UpgradeUnlockRule) value, source);
		case 127:
			return Read((UpgradeValue) value, source);
		case 128:
			return Read((WarchiefLevelRule) value, source);
		case 129:
			return Read((WarchiefRules) value, source);
		case 130:
			return Read((WeeklyTimedContentRule) value, source);
		case 131:
			return Read((WeightedLootLevelRule) value, source);
		case 132:
			return Read((WeightedNameRule) value, source);
		case 133:
			return Read((YearlyTimedContentRule) value, source);
		case 134:
			return Read((OfferRule) value, source);
		case 135:
			return Read((SocialData) value, source);
		case 136:
			return Read((StageData) value, source);
		case 137:
			return Read((TutorialData) value, source);
		case 138:
			return Read((GuideRule) value, source);
		case 139:
			return Read((TutorialActionRule) value, source);
		case 140:
			return Read((TutorialEventRule) value, source);
		case 141:
			return Read((TutorialFocusRule) value, source);
		case 142:
			return Read((TutorialRule) value, source);
		case 143:
			return Read((WorldmapFocusRule) value, source);
		case 144:
			return Read((VerificationResponse) value, source);
		case 145:
			// This is the last case that casts without a null check. A non-null value here must be
			// a VillageEntityRule, or the cast throws InvalidCastException before Read runs.
			return Read((VillageEntityRule) value, source);
		case 146:
			// The conditional is needed because unboxing null to a value type throws
			// NullReferenceException. When no value is given, Read starts from default(T) instead.
			// Traced with key 148: a null value gives Read default(AdNetwork), and a boxed
			// AdNetwork gives Read that value unboxed.
			return Read(value == null ? default(AchievementData.AchievementState) : (AchievementData.AchievementState) value, source);
		case 147:
			return Read(value == null ? default(KeyValuePair<AdNetwork, int>) : (KeyValuePair<AdNetwork, int>) value, source);
		case 148:
			return Read(value == null ? default(AdNetwork) : (AdNetwork) value, source);
		case 149:
			return Read(value == null ? default(AppRequestData.AppRequestType) : (AppRequestData.AppRequestType) value, source);
		case 150:
			// For a pair, default(T) has both halves at their defaults. A null value with key 150
			// gives Read a KeyValuePair<string, int> whose Key is null and whose Value is 0.
			return Read(value == null ? default(KeyValuePair<string, int>) : (KeyValuePair<string, int>) value, source);
		case 151:
			return Read(value == null ? default(KeyValuePair<LevelType, int>) : (KeyValuePair<LevelType, int>) value, source);
		case 152:
			return Read(value == null ? default(LocationType) : (LocationType) value, source);
		case 153:
			return Read(value == null ? default(KeyValuePair<string, string>) : (KeyValuePair<string, string>) value, source);
		case 154:
			return Read(value == null ? default(KeyValuePair<string, StageData>) : (KeyValuePair<string, StageData>) value, source);
		case 155:
			return Read(value == null ? default(KeyValuePair<PushType, int>) : (KeyValuePair<PushType, int>) value, source);
		case 156:
			return Read(value == null ? default(KeyValuePair<PushType, bool>) : (KeyValuePair<PushType, bool>) value, source);
		case 157:
			return Read(value == null ? default(KeyValuePair<DeploymentType, string>) : (KeyValuePair<DeploymentType, string>) value, source);
		case 158:
			// As in Serialize, the fully qualified name keeps this Push ActionId apart from the
			// TutorialRules one at key 243. This holds both for the default and for the unboxing.
			return Read(value == null ? default(TrollsModel.Push.ActionId) : (TrollsModel.Push.ActionId) value, source);
		case 159:
			return Read(value == null ? default(UpgradeType) : (UpgradeType) value, source);
		case 160:
			return Read(value == null ? default(Currency) : (Currency) value, source);
		case 161:
			return Read(value == null ? default(PushType) : (PushType) value, source);
		case 162:
			return Read(value == null ? default(PushSource) : (PushSource) value, source);
		case 163:
			return Read(value == null ? default(AbilityConditionType) : (AbilityConditionType) value, source);
		case 164:
			return Read(value == null ? default(AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) : (AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) value, source);
		case 165:
			return Read(value == null ? default(AchievementType) : (AchievementType) value, source);
		case 166:
			return Read(value == null ? default(LevelType) : (LevelType) value, source);
		case 167:
			return Read(value == null ? default(AttackType) : (AttackType) value, source);
		case 168:
			return Read(value == null ? default(Death) : (Death) value, source);
		case 169:
			return Read(value == null ? default(DamageType) : (DamageType) value, source);
		case 170:
			return Read(value == null ? default(ProjectileReaction) : (ProjectileReaction) value, source);
		case 171:
			return Read(value == null ? default(ColumnSpawnType) : (ColumnSpawnType) value, source);
		case 172:
			return Read(value == null ? default(RowSpawnType) : (RowSpawnType) value, source);
		case 173:
			return Read(value == null ? default(Facing) : (Facing) value, source);
		case 174:
			return Read(value == null ? default(AttachmentPoint) : (AttachmentPoint) value, source);
		case 175:
			return Read(value == null ? default(BuffConditionType) : (BuffConditionType) value, source);
		case 176:
			return Read(value == null ? default(BuffEffectType) : (BuffEffectType) value, source);
		case 177:
			return Read(value == null ? default(StatusEffectMask) : (StatusEffectMask) value, source);
		case 178:
			return Read(value == null ? default(KeyValuePair<Currency, int>) : (KeyValuePair<Currency, int>) value, source);
		case 179:
			return Read(value == null ? default(ConsumableItemType) : (ConsumableItemType) value, source);
		case 180:
			return Read(value == null ? default(RelativeTargetingType) : (RelativeTargetingType) value, source);
		case 181:
			return Read(value == null ? default(GameProgressConditionType) : (GameProgressConditionType) value, source);
		case 182:
			return Read(value == null ? default(LevelContentType) : (LevelContentType) value, source);
		case 183:
			return Read(value == null ? default(TemplateLayer) : (TemplateLayer) value, source);
		case 184:
			return Read(value == null ? default(GameMode) : (GameMode) value, source);
		case 185:
			// With value null, the pair passed to Read has Key default(BudgetType) and a null
			// List<UnitBudgetLevelRule> as its Value, so Read starts with no list at all.
			return Read(value == null ? default(KeyValuePair<BudgetType, List<UnitBudgetLevelRule>>) : (KeyValuePair<BudgetType, List<UnitBudgetLevelRule>>) value, source);
		case 186:
			return Read(value == null ? default(LootContentType) : (LootContentType) value, source);
		case 187:
			return Read(value == null ? default(ModifyGlobalType) : (ModifyGlobalType) value, source);
		case 188:
			return Read(value == null ? default(ObjectiveType) : (ObjectiveType) value, source);
		case 189:
			return Read(value == null ? default(KeyValuePair<BudgetType, List<int>>) : (KeyValuePair<BudgetType, List<int>>) value, source);
		case 190:
			return Read(value == null ? default(ProjectileType) : (ProjectileType) value, source);
		case 191:
			return Read(value == null ? default(UpgradeId) : (UpgradeId) value, source);
		case 192:
			// When value is null, the string-keyed pairs from here to 224 start with a null Key.
			// The Value half starts at default(T) of its rule type.
			return Read(value == null ? default(KeyValuePair<string, AchievementRule>) : (KeyValuePair<string, AchievementRule>) value, source);
		case 193:
			return Read(value == null ? default(KeyValuePair<string, BuffRule>) : (KeyValuePair<string, BuffRule>) value, source);
		case 194:
			return Read(value == null ? default(KeyValuePair<string, CampaignRule>) : (KeyValuePair<string, CampaignRule>) value, source);
		case 195:
			return Read(value == null ? default(KeyValuePair<string, BuildingRule>) : (KeyValuePair<string, BuildingRule>) value, source);
		case 196:
			return Read(value == null ? default(KeyValuePair<string, LaneRule>) : (KeyValuePair<string, LaneRule>) value, source);
		case 197:
			return Read(value == null ? default(KeyValuePair<string, LevelRule>) : (KeyValuePair<string, LevelRule>) value, source);
		case 198:
			return Read(value == null ? default(KeyValuePair<string, LevelTemplateRule>) : (KeyValuePair<string, LevelTemplateRule>) value, source);
		case 199:
			return Read(value == null ? default(KeyValuePair<string, ObjectiveRule>) : (KeyValuePair<string, ObjectiveRule>) value, source);
		case 200:
			return Read(value == null ? default(KeyValuePair<string, PowerCurveRule>) : (KeyValuePair<string, PowerCurveRule>) value, source);
		case 201:
			return Read(value == null ? default(KeyValuePair<string, ResourceRule>) : (KeyValuePair<string, ResourceRule>) value, source);
		case 202:
			return Read(value == null ? default(KeyValuePair<string, SpellRule>) : (KeyValuePair<string, SpellRule>) value, source);
		case 203:
			return Read(value == null ? default(KeyValuePair<string, TileMapRule>) : (KeyValuePair<string, TileMapRule>) value, source);
		case 204:
			return Read(value == null ? default(KeyValuePair<string, UnitRule>) : (KeyValuePair<string, UnitRule>) value, source);
		case 205:
			return Read(value == null ? default(KeyValuePair<string, UpgradeRule>) : (KeyValuePair<string, UpgradeRule>) value, source);
		case 206:
			return Read(value == null ? default(KeyValuePair<string, ArmyRule>) : (KeyValuePair<string, ArmyRule>) value, source);
		case 207:
			return Read(value == null ? default(KeyValuePair<string, VillageEntityRule>) : (KeyValuePair<string, VillageEntityRule>) value, source);
		case 208:
			return Read(value == null ? default(KeyValuePair<string, TutorialRule>) : (KeyValuePair<string, TutorialRule>) value, source);
		case 209:
			return Read(value == null ? default(KeyValuePair<string, OfferRule>) : (KeyValuePair<string, OfferRule>) value, source);
		case 210:
			return Read(value == null ? default(KeyValuePair<string, TimedContentRule>) : (KeyValuePair<string, TimedContentRule>) value, source);
		case 211:
			return Read(value == null ? default(KeyValuePair<string, LevelBackgroundRule>) : (KeyValuePair<string, LevelBackgroundRule>) value, source);
		case 212:
			return Read(value == null ? default(KeyValuePair<string, UIRule>) : (KeyValuePair<string, UIRule>) value, source);
		case 213:
			return Read(value == null ? default(KeyValuePair<string, PushMessageRule>) : (KeyValuePair<string, PushMessageRule>) value, source);
		case 214:
			return Read(value == null ? default(KeyValuePair<string, StarCalculationRule>) : (KeyValuePair<string, StarCalculationRule>) value, source);
		case 215:
			return Read(value == null ? default(KeyValuePair<string, ServerTimerRule>) : (KeyValuePair<string, ServerTimerRule>) value, source);
		case 216:
			return Read(value == null ? default(KeyValuePair<string, NormalEnemyWeightRule>) : (KeyValuePair<string, NormalEnemyWeightRule>) value, source);
		case 217:
			return Read(value == null ? default(KeyValuePair<string, UnlockRule>) : (KeyValuePair<string, UnlockRule>) value, source);
		case 218:
			return Read(value == null ? default(KeyValuePair<string, ConsumableItemRule>) : (KeyValuePair<string, ConsumableItemRule>) value, source);
		case 219:
			return Read(value == null ? default(KeyValuePair<string, LootRule>) : (KeyValuePair<string, LootRule>) value, source);
		case 220:
			return Read(value == null ? default(KeyValuePair<string, ShardLootRule>) : (KeyValuePair<string, ShardLootRule>) value, source);
		case 221:
			return Read(value == null ? default(KeyValuePair<string, ProceduralPowerCurveRule>) : (KeyValuePair<string, ProceduralPowerCurveRule>) value, source);
		case 222:
			return Read(value == null ? default(KeyValuePair<string, AssetBundleRule>) : (KeyValuePair<string, AssetBundleRule>) value, source);
		case 223:
			return Read(value == null ? default(KeyValuePair<string, LevelCostRule>) : (KeyValuePair<string, LevelCostRule>) value, source);
		case 224:
			return Read(value == null ? default(KeyValuePair<string, ServerStageRule>) : (KeyValuePair<string, ServerStageRule>) value, source);
		case 225:
			return Read(value == null ? default(ServerTimerType) : (ServerTimerType) value, source);
		case 226:
			// Key and type match Serialize 226. With value null, the pair starts with Key
			// default(ExperienceEventType) and Value 0.
			return Read(value == null ? default(KeyValuePair<ExperienceEventType, int>) : (KeyValuePair<ExperienceEventType, int>) value, source);
		case 227:
			return Read(value == null ? default(StarCalculationRule.StageResultType) : (StarCalculationRule.StageResultType) value, source);
		case 228:
			return Read(value == null ? default(TargetingType) : (TargetingType) value, source);
		case 229:
			return Read(value == null ? default(UnitSideTargeting) : (UnitSideTargeting) value, source);
		case 230:
			return Read(value == null ? default(TargetingFlag) : (TargetingFlag) value, source);
		case 231:
			return Read(value == null ? default(TargetingSelectionType) : (TargetingSelectionType) value, source);
		case 232:
			return Read(value == null ? default(HolidayEventType) : (HolidayEventType) value, source);
		case 233:
			return Read(value == null ? default(TimedContentCategory) : (TimedContentCategory) value, source);
		case 234:
			return Read(value == null ? default(UnitEffectTriggerType) : (UnitEffectTriggerType) value, source);
		case 235:
			return Read(value == null ? default(KeyValuePair<string, AbilityRule>) : (KeyValuePair<string, AbilityRule>) value, source);
		case 236:
			return Read(value == null ? default(KeyValuePair<string, AIRule>) : (KeyValuePair<string, AIRule>) value, source);
		case 237:
			return Read(value == null ? default(UnitSide) : (UnitSide) value, source);
		case 238:
			return Read(value == null ? default(UnitLayer) : (UnitLayer) value, source);
		case 239:
			return Read(value == null ? default(UnitClass) : (UnitClass) value, source);
		case 240:
			return Read(value == null ? default(UnlockRule.UnlockType) : (UnlockRule.UnlockType) value, source);
		case 241:
			// With value null, this pair starts with a null Key and a Value of default(DateTime),
			// which equals DateTime.MinValue.
			return Read(value == null ? default(KeyValuePair<string, System.DateTime>) : (KeyValuePair<string, System.DateTime>) value, source);
		case 242:
			return Read(value == null ? default(GuidePosition) : (GuidePosition) value, source);
		case 243:
			return Read(value == null ? default(TrollsModel.TutorialRules.ActionId) : (TrollsModel.TutorialRules.ActionId) value, source);
		case 244:
			return Read(value == null ? default(ShopType) : (ShopType) value, source);
		case 245:
			return Read(value == null ? default(DeploymentType) : (DeploymentType) value, source);
		case 246:
			return Read(value == null ? default(BudgetType) : (BudgetType) value, source);
		case 247:
			// Same default-or-unbox handling as the cases above. A boxed value of an unrelated
			// type throws InvalidCastException at the unboxing, before Read is called.
			return Read(value == null ? default(ExperienceEventType) : (ExperienceEventType) value, source);
		}
		// Reached only for a key that no case handles, such as a negative key or one above 247,
		// since every case returns. The caller then receives null instead of an exception, and
		// this method has read nothing from source.
		return null;
	}
}
