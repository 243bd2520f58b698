/*
 * Achievement kinds with no explicit numbers, so each value is its position: Special is 0 and None
 * is last. Inserting or reordering members renumbers every member after it.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	public enum AchievementType
	{
		Special,
		UpgradeLevel,
		UpgradeTypeLevelCount,
		UpgradeCount,
		MaxUpgradeLevel,
		CurrencyGained,
		CurrencyGathered,
		CurrencyPurchased,
		LevelTypeWinCount,
		UnitTypePlaceCount,
		PlayerLevel,
		SpellTypeCastCount,
		CampaignChapterProgress,
		VikingKillCount,
		WarchiefLevel,
		CampaignStars,
		CurrencyGatheredSouls,
		CurrencyGatheredCrowns,
		Sell,
		None
	}
}
