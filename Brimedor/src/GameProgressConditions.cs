/*
 * Evaluates tutorial and game-progress conditions against live game state. Callers pass a list to
 * Check, which requires every rule to pass. Each rule is dispatched by its Type to a query on
 * army, levels, upgrades, currencies, achievements, push settings, league state or selected UI
 * elements, and the negated types invert the same query. A rule's fields, such as Amount, Stage,
 * Upgrade, Currency or Factor, matter only to the types that read them. Private helpers hold the
 * multi-step checks for mines, storage, push data, timed content and selections, and a null or
 * unhandled rule is logged and counts as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor.Army;
using Brimedor.Campaign;
using Brimedor.Db;
using Brimedor.Village;
using TrollsModel;
using TrollsModel.Push;
using TrollsModel.Rules;
using UnityEngine;

public static class GameProgressConditions {

    /** Check all conditions */
    public static bool Check(List<GameProgressConditionRule> conditions)
    {
        // A null list means there are no conditions and passes. An empty list also passes, because
        // All over no elements is true.
        if (conditions == null) {
            return true;
        }
        // All stops at the first failing rule, so later rules are not evaluated. A null entry
        // fails through the single-rule overload.
        return conditions.All(conditionRule => Check(conditionRule));
    }
    
    /** Check one condition */
    public static bool Check([CanBeNull] GameProgressConditionRule condition)
    {
        // A null rule fails rather than passes, so a list holding a null entry can never pass.
        if (condition == null) {
            Log.WarnNullRef("Tutorial", "condition");
            return false;
        }
        // Each case returns directly. A Type without a case here falls out of the switch to the
        // error log below.
        switch (condition.Type) {
            case GameProgressConditionType.HasSelectableTrollSlots:
                return !ArmyService.AllSlotsUsed;

            case GameProgressConditionType.NotHasSelectableTrollSlots:
                return ArmyService.AllSlotsUsed;

            // Amount is an inclusive minimum, and only Unit-type entries are counted: with Amount
            // 5, an army of exactly 5 units passes.
            case GameProgressConditionType.HasRecruitedUnitsMoreThan:
                // Note: If more content is added, update this to use condition.ArmyType
                return ArmyService.GetCurrentArmySize(UpgradeType.Unit) >= condition.Amount;

            case GameProgressConditionType.HasPlayedStage:
                return Levels.IsCompleted(condition.Stage);

            case GameProgressConditionType.NotHasPlayedStage:
                return !Levels.IsCompleted(condition.Stage);

            case GameProgressConditionType.HasUpgrade:
                // The level must be at least UpgradeLevel. NotHasUpgrade is its exact complement,
                // so exactly one of the pair holds for any level.
                return Upgrades.Instance.UpgradeLevel(condition.Upgrade) >= condition.UpgradeLevel;
            case GameProgressConditionType.NotHasUpgrade:
                return Upgrades.Instance.UpgradeLevel(condition.Upgrade) < condition.UpgradeLevel;

            case GameProgressConditionType.UpgradeMaxed:
                return false;
            case GameProgressConditionType.UpgradeNotMaxed:
                return true;

            case GameProgressConditionType.CampaignMaxed:
                return false;
            case GameProgressConditionType.CampaignNotMaxed:
                return true;

            case GameProgressConditionType.HasPlayedMovie:
                // Movies are tracked as viewed locations, keyed by condition.Movie under
                // LocationType.Movies.
                return Singleton<GameProgress>.Instance.IsLocationViewed(LocationType.Movies, condition.Movie);
            case GameProgressConditionType.NotHasPlayedMovie:
                return !Singleton<GameProgress>.Instance.IsLocationViewed(LocationType.Movies, condition.Movie);

            case GameProgressConditionType.AchievementCollectable:
                return Achievements.IsCollectable(condition.Achievement, condition.AchievementLevel);
            case GameProgressConditionType.AchievementCollected:
                return Achievements.IsCollected(condition.Achievement, condition.AchievementLevel);

            case GameProgressConditionType.AnyAchievementCollectable:
                return Achievements.AnyAchievementsCollectable;

            // Mine stuff
            case GameProgressConditionType.IsMineFillMoreThan:
                return IsMineFillMoreThan(condition.Upgrade, condition.Currency, condition.Factor);
            case GameProgressConditionType.IsStorageFillLessThan:
                return IsStorageFillLessThan(condition.Currency, condition.Factor);
            case GameProgressConditionType.IsStorageFillMoreThan:
                return IsStorageFillMoreThan(condition.Currency, condition.Factor);

            // Upgrades
            case GameProgressConditionType.AnyUpgradeAvailable:
                return Upgrades.Instance.AnyAvailableUpgrades;
            case GameProgressConditionType.UpgradesAvailableNoRules:
                return false;
            case GameProgressConditionType.ConditionsAchieved:
                return false;

            // Selections
            case GameProgressConditionType.IsUpgradeSelected:
                return IsUpgradeSelected(condition.Upgrade);
            case GameProgressConditionType.NotIsUpgradeSelected:
                return !IsUpgradeSelected(condition.Upgrade);

            case GameProgressConditionType.IsCampaignSelected:
                return IsCampaignSelected(condition.Campaign);
            case GameProgressConditionType.NotIsCampaignSelected:
                return !IsCampaignSelected(condition.Campaign);

            case GameProgressConditionType.IsStageSelected:
                return IsStageSelected(condition.Stage);
            case GameProgressConditionType.NotIsStageSelected:
                return !IsStageSelected(condition.Stage);

            // Messages
            case GameProgressConditionType.HasCurrency:
                return Currencies.Has(condition.Currency, condition.Amount);
            case GameProgressConditionType.NotHasCurrency:
                return !Currencies.Has(condition.Currency, condition.Amount);

            case GameProgressConditionType.ViewedLocation:
                // Uses condition.Campaign as the key within condition.Location. This is the same
                // call HasPlayedMovie makes with a fixed location type.
                return Singleton<GameProgress>.Instance.IsLocationViewed(condition.Location, condition.Campaign);
            case GameProgressConditionType.NotViewedLocation:
                return !Singleton<GameProgress>.Instance.IsLocationViewed(condition.Location, condition.Campaign);

            // User stuff
            case GameProgressConditionType.HasAccountName:
                return LoginServer.HasPlayerName;
            case GameProgressConditionType.NotHasAccountName:
                return !LoginServer.HasPlayerName;

            case GameProgressConditionType.UserHasBossKiller:
                return GameProgress.HasWonLevelType(LevelType.Boss);
            case GameProgressConditionType.UserNotBossKiller:
                return !GameProgress.HasWonLevelType(LevelType.Boss);
            // Used to track a flow for rating. code with no meaning. if lost you can ignore or remove it.
            case GameProgressConditionType.LocalTrackBurnedFlow:
                return true;
            // Used to track a flow for rating. code with no meaning. if lost you can ignore or remove it.
            case GameProgressConditionType.LocalTrackBurnedFlow2:
                return false;

            // Local Settings
            case GameProgressConditionType.IsPushEnabled:
                return Singleton<LocalSettings>.Instance.IsPushEnabled(condition.PushType);
            case GameProgressConditionType.NotIsPushEnabled:
                return !Singleton<LocalSettings>.Instance.IsPushEnabled(condition.PushType);
            case GameProgressConditionType.HasAskedForPushCountLessThan:
                // Both push-ask bounds include equality: with Amount 2 and a count of 2, LessThan
                // and MoreThan are both true.
                return GameProgress.PushAskCount(condition.PushType) <= condition.Amount;
            case GameProgressConditionType.HasAskedForPushCountMoreThan:
                return GameProgress.PushAskCount(condition.PushType) >= condition.Amount;

            // Local notifications
            case GameProgressConditionType.HasLocalPushData:
                return LocalPushService.HasLocalPushData;
            case GameProgressConditionType.NotHasLocalPushData:
                return !LocalPushService.HasLocalPushData;

            case GameProgressConditionType.HasLocalPushDataUpgrade:
                return HasLocalPushDataUpgrade(condition.PushType, condition.UpgradeType);
            case GameProgressConditionType.NotHasLocalPushDataUpgrade:
                return !HasLocalPushDataUpgrade(condition.PushType, condition.UpgradeType);

            // Reviews
            case GameProgressConditionType.HasAskedForReviewLessThan:
                // Same inclusive pattern as the push-ask counts, applied to the review-ask count.
                return GameProgress.AskedForReviewCount <= condition.Amount;
            case GameProgressConditionType.HasAskedForReviewMoreThan:
                return GameProgress.AskedForReviewCount >= condition.Amount;


            case GameProgressConditionType.UpgradeTypeMinLevelCount: {
                // Note: If upgrade type needs to be added to condition.UpgradeType, this needs to be updated.
                const UpgradeType upgradeType = UpgradeType.Building;
                // The second argument is fixed at 1, and the condition holds while the returned
                // count is strictly below Amount: a count of 3 with Amount 4 passes, a count of 4
                // does not.
                var minLevelCount = Upgrades.Instance.UpgradeTypeMinLevelCount(upgradeType, 1);
                return minLevelCount < condition.Amount;
            }

            case GameProgressConditionType.HasKilledVikings: {
                // A unit that has never been killed reads as 0, so HasNotKilledVikings with Amount 1
                // is true until the first kill.
                int killCount = Singleton<GameProgress>.Instance.Data.VikingKillCounts.TryGetValue(condition.Unit);
                return killCount >= condition.Amount;
            }
            case GameProgressConditionType.HasNotKilledVikings: {
                    // Exact complement of HasKilledVikings for the same Unit and Amount.
                    int killCount = Singleton<GameProgress>.Instance.Data.VikingKillCounts.TryGetValue(condition.Unit);
                    return killCount < condition.Amount;
                }

            case GameProgressConditionType.HasWarchiefLevel:
                // Inclusive minimum, so a warchief exactly at WarchiefLevel passes.
                // HasNotWarchiefLevel is its complement.
                return Warchief.WarchiefLevel >= condition.WarchiefLevel;

            case GameProgressConditionType.HasNotWarchiefLevel:
                return Warchief.WarchiefLevel < condition.WarchiefLevel;

            case GameProgressConditionType.IsCampaignName:
                // HasInstance is checked first, so a missing chapter panel makes the condition
                // false without touching Instance.
                return ChapterPanel.HasInstance() &&
                       ChapterPanel.Instance.GetChapterRule().CampaignName == condition.Campaign;

            case GameProgressConditionType.IsChapterIndex:
                return ChapterPanel.HasInstance() &&
                       ChapterPanel.Instance.GetChapterRule().Index == condition.Index;

            case GameProgressConditionType.HasJoinedLeague:
                // Membership is read from the logged-in account's LeagueGroup, not from any group
                // cached by League.
                return Singleton<LoginServer>.Instance.Account.LeagueGroup != null;

            case GameProgressConditionType.NotHasJoinedLeague:
                return Singleton<LoginServer>.Instance.Account.LeagueGroup == null;

            case GameProgressConditionType.IsLeagueOpen:
                // LeagueIsOpen is derived from the current league day, so it stays false until a
                // global league state has been stored.
                return Singleton<League>.Instance.LeagueIsOpen;

            case GameProgressConditionType.NotIsLeagueOpen:
                return !Singleton<League>.Instance.LeagueIsOpen;

            case GameProgressConditionType.HasPlayedLeague:
                return GameProgress.HasWonLevelType(LevelType.League);
            
            case GameProgressConditionType.NotHasPlayedLeague:
                return !GameProgress.HasWonLevelType(LevelType.League);

            case GameProgressConditionType.OlympicContentOpen:
                // Each timed-content type maps to a single category and ignores sub-categories.
                // The condition holds while any event available now has that category.
                return IsTimedContentOpen(TimedContentCategory.ComingEvent);

            case GameProgressConditionType.HalloweenContentOpen:
                return IsTimedContentOpen(TimedContentCategory.Event);
        }
        // Reached only for types without a case above.
        Log.Error("Tutorial", condition.Type.ToString());
        return false;
    }

    /// <summary>
    /// Scans the events available now and stops at the first match, and an empty list gives false.
    /// With checkSubCategory set, an event must also match subCategory; otherwise its holiday type
    /// is ignored.
    /// </summary>
    static bool IsTimedContentOpen(TimedContentCategory category, bool checkSubCategory = false, HolidayEventType subCategory = HolidayEventType.None) {
        bool result = false;

        var list = Singleton<TimedEvents>.Instance.AllAvailableNow.CreateList();
        foreach (var item in list) {
            if (item.Category != category) {
                continue; // keep looping
            }
            if (checkSubCategory && item.HolidayEvent != subCategory) {
                continue; // keep looping
            }

            result = true;
            break; // done!
        }

        return result;
    }

    /// <summary>
    /// Checks stored local push data in stages. The data must exist, and its type must match unless
    /// the requested type is 0. When an upgrade type is given, the stored upgrade must exist and
    /// have that type. For example, type 0 with a null upgradeType is true whenever any push data
    /// is stored.
    /// </summary>
    static bool HasLocalPushDataUpgrade(PushType type, UpgradeType? upgradeType)
    {
        if (!LocalPushService.HasLocalPushData) {
            return false;
        }
        if (type != 0 && LocalPushService.LocalPushDataType != type) {
            return false;
        }
        if (upgradeType.HasValue) {
            var localUpgrade = LocalPushService.LocalPushDataUpgrade;
            return localUpgrade != null && localUpgrade.Type == upgradeType.Value;
        }
        return true;
    }

    /// <summary>
    /// With an upgrade name, only that upgrade's mine is checked. Without one, the condition holds
    /// if the mine of any current upgrade is full for the currency and factor.
    /// </summary>
    static bool IsMineFillMoreThan(string upgradeName, Currency currency, float factor)
    {
        if (!string.IsNullOrEmpty(upgradeName)) {
            var upgrade = Upgrades.Instance.Upgrade(upgradeName);
            return Harvest.Instance.IsMineFull(upgrade, currency, factor);
        }
        if (currency != Currency.None) {
            return Upgrades.CurrentUpgrades.Any(up => Harvest.Instance.IsMineFull(up, currency, factor));
        }
        return Upgrades.CurrentUpgrades.Any(up => Harvest.Instance.IsMineFull(up, currency, factor));
    }

    /// <summary>
    /// Compares the held amount with a threshold of capacity times factor, with factor clamped to
    /// 0..1 and the product rounded to an integer. With capacity 1000 and factor 0.75 the threshold
    /// is 750, so amounts up to 750 pass. A factor of 1.5 clamps to 1 and uses the full 1000.
    /// </summary>
    static bool IsStorageFillLessThan(Currency currency, float factor)
    {
        var capacity = Harvest.Instance.Storage(currency);
        var amount = Currencies.Get(currency);
        return amount <= Mathf.RoundToInt(capacity * Mathf.Clamp01(factor));
    }

    /// <summary>
    /// Mirror of the check above with the bound on the other side. An amount exactly at the
    /// threshold, such as 750 for capacity 1000 and factor 0.75, satisfies both checks.
    /// </summary>
    static bool IsStorageFillMoreThan(Currency currency, float factor)
    {
        var capacity = Harvest.Instance.Storage(currency);
        var amount = Currencies.Get(currency);
        return amount >= Mathf.RoundToInt(capacity * Mathf.Clamp01(factor));
    }

    /// <summary>
    /// The stage must name a known level rule; only then is the selected campaign chapter asked
    /// whether it lists that level. No selected chapter gives false.
    /// </summary>
    static bool IsStageSelected(string stage)
    {
        LevelRule levelRule = Rules.Levels.TryGetValue(stage);
        if (levelRule != null) {
            CampaignChapterRule chapter = Singleton<CampaignController>.Instance.CampaignChapter;
            return chapter != null && chapter.LevelNames.Contains(stage);
        }
        return false;
    }

    /// <summary>
    /// True only when the village panel has a campaign entity selected whose campaign name matches.
    /// </summary>
    static bool IsCampaignSelected(string campaignName)
    {
        VillageEntity entity = VillageEntityPanel.SelectedEntity;
        return entity != null && entity.IsCampaign && entity.CampaignName == campaignName;
    }

    /// <summary>
    /// An empty name is logged and fails, while an unknown name fails without a log.
    /// </summary>
    static bool IsUpgradeSelected(string upgradeName)
    {
        if (string.IsNullOrEmpty(upgradeName)) {
            Log.WarnNullRef("Upgrade", "Condition.Upgrade");
            return false;
        }
        UpgradeRule upgradeRule = Upgrades.UpgradeRule(upgradeName);
        if (upgradeRule == null) {
            return false;
        }
        // Building upgrades are selected through the village entity panel. Every other type is
        // selected through the upgrade panel.
        if (upgradeRule.Type != UpgradeType.Building) {
            return EntityUpgradePanel.SelectedUpgrade == upgradeRule;
        } else {
            VillageEntity entity = VillageEntityPanel.SelectedEntity;
            return entity != null && entity.UpgradeRule == upgradeRule;
        }
    }

}
