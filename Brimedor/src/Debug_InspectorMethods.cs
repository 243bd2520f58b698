/*
 * Exposes debug actions on a Unity component that either print game state to the console or
 * trigger game services: the UI stack, scene loading, league, chests, server timers, offers,
 * achievements, campaign stars and timed events. Every public method carries ExposeInEditor with
 * allowInEditor set to false, and the public fields set in the inspector supply the names and
 * indices that several actions use. The offer actions share one piece of state: GetOffers fills
 * offerList through a callback, and the two purchase methods and ValidateOfferPurchaseConditions
 * then act on its first entry, so GetOffers has to run and its callback has to fire before they do
 * anything.
 */
using Brimedor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Db;
using Polyglot;
using TrollsModel;
using UnityEngine;
using TrollsModel.Rules;

public class Debug_InspectorMethods : MonoBehaviour
{
    /// <summary>
    /// Name of the server timer that CheckServerTimerByName inspects and CollectServerTimerByName
    /// collects.
    /// </summary>
    public string serverTimerName = "LeagueTicket";
    /// <summary>
    /// Location passed to Offers.Instance.Find by GetOffers to choose which offers are fetched.
    /// </summary>
    public LocationType offerLocationType = LocationType.IOSASummoningChamberBundle;
    /// <summary>
    /// LoadChapter uses this as a list position into the Forest chapters, while CheckStarsInChapter
    /// matches it against each chapter's Index property, so the same number can pick different
    /// chapters in the two actions.
    /// </summary>
    public int chapterIndex = 0;
    /// <summary>
    /// Key looked up in Rules.Upgrades by CalcXpPotions.
    /// </summary>
    public string upgradeRuleName = "TrollSlingshotMulti";
    
    /// <summary>
    /// Stays null until the GetOffers callback assigns it, and each later callback replaces it, so
    /// the offer actions always use the most recent result.
    /// </summary>
    private List<Offer> offerList;

    private void Start()
    {

    }

    [ExposeInEditor(allowInEditor = false)]
    public void LogUIStack()
    {
        print("UIStack = \n" + UIStack.Stack.PrintStack());
    }

    [ExposeInEditor(allowInEditor = false)]
    public void UIStackPop()
    {
        UIStack.Stack.Pop();
    }

    [ExposeInEditor(allowInEditor = false)]
    public void UIStackPopToRoot()
    {
        UIStack.Stack.PopToRoot();
    }

    [ExposeInEditor(allowInEditor = false)]
    public void LogLootRules()
    {
        // Prints the entry count first, then every key and then every value in two separate
        // passes, so keys and rules are not printed side by side.
        print("Nr of lootRules = " + Rules.Loot.Values.Count);

        foreach (string key in Rules.Loot.Keys)
        {
            print("RuleKey = " + key);
        }

        foreach (TrollsModel.Rules.LootRule value in Rules.Loot.Values)
        {
            print("RuleRuleValue = " + value + ", ruleName = " + value.Name);
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void LogShardLootRules()
    {
        print("Nr of lootRules = " + Rules.Loot.Values.Count);

        foreach (string key in Rules.ShardLoot.Keys)
        {
            print("RuleKey = " + key);
        }

        foreach (TrollsModel.Rules.ShardLootRule value in Rules.ShardLoot.Values)
        {
            print("RuleRuleValue = " + value + ", ruleName = " + value.Name);
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void LoadVillage()
    {
        // The fade and the village load are handed to PopToRoot as a callback rather than started
        // directly, and the load is nested inside the fade call.
        UIStack.Stack.PopToRoot(() => SceneService.LoadSceneFadeToBlack(() => SceneService.LoadVillage()));
    }

    [ExposeInEditor(allowInEditor = false)]
    public void LoadWorldMap()
    {
        UIStack.Stack.PopToRoot(() => SceneService.LoadSceneFadeToBlack(() => SceneService.LoadWorldmap()));
    }

    [ExposeInEditor(allowInEditor = false)]
    public void LoadLeagueReward()
    {
        SceneService.LoadLeagueReward(VillageOverlay.Instance.VillageCamera);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void LoadChapter()
    {
        string campaignName = "Forest";
        CampaignRule campaignRule = Rules.Campaigns.TryGetValue(campaignName);
        // Only the upper end is clamped: with 3 chapters and chapterIndex 5, the index becomes 2,
        // the last chapter, while values from 0 to 2 are used as they are.
        CampaignChapterRule chapterRule = campaignRule.Chapters[chapterIndex < campaignRule.Chapters.Count ? chapterIndex : campaignRule.Chapters.Count - 1];
        UIStack.Stack.PopToRoot(() => SceneService.LoadSceneFadeToBlack(() => SceneService.LoadChapter(chapterRule)));
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckLeagueData()
    {
        print("PlayerTier = " + League.Tier);
        print("LeagueDay = " + League.CurrentLeagueDay);
        // TimeSpan.Hours is only the hours part of the difference, so 1 day and 3 hours left
        // prints 3.
        print("LeagueRoundTime = " + (League.LeagueTicketTimer.UpdateAt - DateTime.UtcNow).Hours);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void UpdateChests()
    {
        // Rebuilds the chest state from the loot queue stored on the logged-in account.
        Chests.UpdateFromDb(LoginServer.Instance.Account.LootQueue);
        print("Chests updated!!!");
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckChests()
    {
        print("Chests.LootQueueCount: " + Chests.LootQueueCount);
        print("Chests.CurrentSource: " + Chests.CurrentSource);
        print("Chests.ChestsAvailable: " + Chests.ChestsAvailable);
        print("Chests.ChestsRemaining: " + Chests.ChestsRemaining);
        print("Chests.ChestCount: " + Chests.ChestCount);
        print("Chests.BaseRarity: " + Chests.BaseRarity);
        print("Chests.FixedChestCount: " + Chests.FixedChests.Count);

        // Lists each fixed chest with its Source after the count printed above.
        foreach (var fixedChest in Chests.FixedChests)
        {
            print("Chests: " + fixedChest + ", " + fixedChest.Source);
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void IsLeagueOpen()
    {
        // Evaluates the league unlock conditions from the settings rules against the player's
        // progress and prints the resulting value.
        var isLeagueOpen = GameProgressConditions.Check(Rules.Settings.League.LeagueUnlockConditions);
        print("isLeagueOpen = " + isLeagueOpen);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void RefreshLeague()
    {
        League.Instance.Refresh();
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CollectLeague()
    {
        League.Instance.CollectLeagueRewards();
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckServerTimerByName()
    {
        // A null result ends the method after one message, so none of the timer fields below are
        // read.
        var serverTimer = ServerTimers.Get(serverTimerName);
        if (serverTimer == null)
        {
            print("Servertimer is null");
            return;
        }

        print("serverTimer.Name = " + serverTimer.Name);
        print("serverTimer.Rule = " + serverTimer.Rule);
        print("serverTimer.MaxTickets = " + serverTimer.MaxTickets);
        print("serverTimer.Tickets = " + serverTimer.Tickets);
        print("serverTimer.TicketsPurchased = " + serverTimer.TicketsPurchased);
        print("Clock.UtcNow = " + Clock.UtcNow);
        print("serverTimer.UpdateAt = " + serverTimer.UpdateAt);
        // TimeSpan.Seconds is only the seconds part, from 0 to 59, so 2 minutes 5 seconds prints
        // 5. The line after it prints ServerTimers' own count for the same timer so the two can be
        // compared.
        print("(serverTimer.UpdateAt - Clock.UtcNow).Seconds) = " + (serverTimer.UpdateAt -  Clock.UtcNow).Seconds);
        print("ServerTimers.Instance.SecondsUntilCollectable(" + serverTimerName + ") = " + ServerTimers.SecondsUntilCollectable(serverTimerName));
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CollectServerTimerByName()
    {
        print("Collect servertimer by name: " + serverTimerName);
        ServerTimers.Instance.Collect(serverTimerName);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void LoadLoadingScene()
    {
        SceneService.LoadLoadingPopup("Waiting for something!", null, null, null, null, null, 2f, 10f);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void JoinLeague()
    {
        // Join is called first, and the LeagueJoined handler is subscribed and the loading popup
        // shown afterwards. Each call adds one more subscription.
        League.Instance.Join();
        League.LeagueJoined += OnLeagueJoined;
        SceneService.LoadLoadingPopup("Logging into League", null, null, null, null, null, 2f, 10f);
    }

    /// <summary>
    /// Called by League.LeagueJoined and reports success on the loading popup opened by JoinLeague.
    /// </summary>
    private void OnLeagueJoined()
    {
        LoadingPopupPanel.Instance.Success();
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckLeagueTier()
    {
        print("League.Tier = " + League.Tier);
        // Prints the tier stored on the account's league group under the same label as the line
        // above, so the League value and the stored value can be compared.
        print("League.Tier = " + LoginServer.Instance.Account.LeagueGroup.Tier);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckRulesUIs()
    {
        print("UIs = " + Rules.UIs);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void AddBlocker()
    {
        // AddBlocker and RemoveBlocker are separate calls that are meant to be paired, while
        // ClearBlockers removes every blocker at once.
        InputBlocker.Instance.AddBlocker();
        print("Added blocker");
    }

    [ExposeInEditor(allowInEditor = false)]
    public void RemoveBlocker()
    {
        InputBlocker.Instance.RemoveBlocker();
        print("Removed blocker");
    }

    [ExposeInEditor(allowInEditor = false)]
    public void ClearBlockers()
    {
        InputBlocker.Instance.ClearAllBlockers();
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckBarracks()
    {
        List<Upgrade> upgradableUnits;

        // Fills the list through an out parameter, and IsNullOrEmpty below treats a null list and
        // an empty list the same way.
        UnitService.Instance.GetLevelUpWithXpPotionUnits(out upgradableUnits);

        if (upgradableUnits.IsNullOrEmpty())
        {
            print("No units can level up with XP potions");
        }
        else
        {
            print(""+upgradableUnits.Count + " can be leveled up with potions");

            foreach (var upgradeableUnit in upgradableUnits)
            {
                print("" + upgradeableUnit.UpgradeName + " can be leveled up with potions");
            }
        }

        List<Upgrade> unlockableUnits;

        UnitService.Instance.GetUnlockWithShardsUnits(out unlockableUnits);

        if (unlockableUnits.IsNullOrEmpty())
        {
            print("No units can unlock with shards");
            // This return only skips the shard output, because the XP potion results above have
            // already been printed.
            return;
        }

        print("" + unlockableUnits.Count + " can be unclocked with shards");

        foreach (var unlockableUnit in unlockableUnits)
        {
            print("" + unlockableUnit.UpgradeName + " can be unlocked with shards");
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckSpells()
    {
        List<Upgrade> unlockableOrUpgradableSpells;

        // Fills the list through an out parameter with spells that can be unlocked or upgraded,
        // which the messages below report as buyable with gold.
        SpellService.Instance.GetUnlockableOrUpgradableSpells(out unlockableOrUpgradableSpells);

        if (unlockableOrUpgradableSpells.IsNullOrEmpty())
        {
            print("No spells can be bought with gold");
            return;
        }

        print("" + unlockableOrUpgradableSpells.Count + " can be bought with gold");

        foreach (var unlockableOrUpgradableSpell in unlockableOrUpgradableSpells)
        {
            print("" + unlockableOrUpgradableSpell.UpgradeName + " can be bought with gold");
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void GetOffers()
    {
        // The result arrives through the SaveAndPrintOfferList callback instead of a return value,
        // so offerList is set only when Find invokes it.
        Offers.Instance.Find(offerLocationType, SaveAndPrintOfferList);
    }

    /// <summary>
    /// Keeps the list for the purchase and validation actions and prints the name, price and ad
    /// flag of each offer.
    /// </summary>
    void SaveAndPrintOfferList(List<Offer> offerList)
    {
        this.offerList = offerList;
        foreach (var offer in offerList)
        {
            print("offer = " + offer.Name + ", price = " + offer.Price + ", PurchaseableByWatchingAd = " + offer.PurchaseableByWatchingAd);
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void PurchaseOfferByWatchingAd()
    {
       // Also covers the case where GetOffers was never run and offerList is still null.
       if (offerList.IsNullOrEmpty())
       {
           print("OfferList is null or empty. returning!");
           return;
       }

       // Acts only on the first offer, and the lambda prints SUCCESS only when the purchase call
       // invokes it.
       Offers.PurchaseByWatchingAd("Debug", offerList[0], () => print("SUCCESS!"));
    }

    [ExposeInEditor(allowInEditor = false)]
    public void PurchaseOfferWithCurrency()
    {
        if (offerList.IsNullOrEmpty())
        {
            print("OfferList is null or empty. returning!");
            return;
        }

        Offers.Purchase(offerList[0], () => print("SUCCESS!"));
    }

   [ExposeInEditor(allowInEditor = false)]
    public void ValidateOfferPurchaseConditions()
    {
        if (offerList.IsNullOrEmpty())
        {
            print("OfferList is null or empty. returning!");
            return;
        }

        // Checks the same first offer that the purchase actions use.
        Offer offer = offerList[0];

        var canWatchAd = CanWatchAdForOffer(offer);

        // Four cases follow from ad eligibility and a positive price. With price 50 and an ad
        // available, the message offers both ways. With price 0 and an ad available, only the ad
        // is offered. With price 50 and no ad, only the price is shown. With price 0 and no ad,
        // the offer is reported as free.
        if (canWatchAd && offer.Price.Value > 0) print("Purchase for " + offer.Price.Value + " " + offer.Price.Type + " or watch an ad!");
        else if (canWatchAd && offer.Price.Value <= 0) print("Purchase by watching an ad!");
        else if (!canWatchAd && offer.Price.Value > 0) print("Purchase for " + offer.Price.Value + " " + offer.Price.Type);
        else print("This offer is free");
    }

    /// <summary>
    /// Returns true only if the offer allows ads, the RewardedAd server timer exists, that timer
    /// has more than zero tickets, and a video ad is available. The checks stop at the first one
    /// that fails.
    /// </summary>
    bool CanWatchAdForOffer(Offer offer)
    {
        if (!offer.PurchaseableByWatchingAd)
        {
            return false;
        }

        var serverTimer = ServerTimers.Get("RewardedAd");

        if (serverTimer == null)
        {
            return false;
        }

        print("RewardedAd.Tickets = " + serverTimer.Tickets);

        if (serverTimer.Tickets <= 0)
        {
            return false;
        }

        // IsVideoAdAvailable is called once for this print and again for the return value, so the
        // two results can differ.
        print("AdService.Instance.IsVideoAdAvailable() = " + AdService.Instance.IsVideoAdAvailable());

        return AdService.Instance.IsVideoAdAvailable();
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckCurrentAchievements()
    {
        List<Achievements.Achievement> achievements = Achievements.CurrentAchievements;
        print("Number of current achievements: " + achievements.Count);
        for (int i = 0; i < achievements.Count; i++)
        {
            // CurrentLevel is shown one-based, so CurrentLevel 0 of 3 levels prints 1/3.
            print("Achievement index " + i + ": Type= '" + achievements[i].Name + "', Level= " + (achievements[i].CurrentLevel + 1) + "/" + achievements[i].LevelCount + ", Collectable= " + achievements[i].Collectable
                + ", Completed= " + achievements[i].Completed);        
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CollectFirstAchievment()
    {
        List<Achievements.Achievement> currentAchievements = Achievements.CurrentAchievements;
        // Unlike CheckCurrentAchievements, this checks for null before reading Count.
        if (currentAchievements == null || currentAchievements.Count == 0)
        {
            print("Achievements is null or empty. Returning");
            return;
        }


        var achievement = currentAchievements[0];

        // Only the first achievement is checked, so a collectable achievement later in the list is
        // not collected by this action.
        if (!achievement.Collectable)
        {
            print("The current achievement is not collectable");
            return;
        }

        Achievements.Instance.Collect(achievement, () => print("Collected achievement '" + achievement.Name + "'"));

    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckAchievementChapterProgress()
    {
        // Builds a rule in memory for campaign Zap, chapter index 1, to test the helper. The
        // helper does not read the level rule's Count and MinLevel.
        AchievementRule rule = new AchievementRule()
        {
            CampaignName = "Zap",
            ChapterIndex = 1
        };

        AchievementLevelRule levelRule = new AchievementLevelRule()
        {
            Count = 1,
            MinLevel = 1
        };

        int completedStages = GetNrOfCompletedStagesInChapter(rule, levelRule);

        print(string.Empty + completedStages + " completedLevels in campaign '" + rule.CampaignName + "' at chapterIndex " + rule.ChapterIndex);
    }

    /// <summary>
    /// Returns 0 when the campaign name is empty and -1 when the campaign or chapter is missing.
    /// Otherwise it returns the number of consecutive completed levels from the start of the
    /// chapter.
    /// </summary>
    private static int GetNrOfCompletedStagesInChapter(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        int chapterIndex = achievementRule.ChapterIndex;
        string campaignName = achievementRule.CampaignName;
        if (string.IsNullOrEmpty(campaignName))
        {
            return 0;
        }

        CampaignRule campaignRule = Rules.Campaigns.TryGetValue(campaignName);
        if (campaignRule == null)
        {
            return -1;
        }

        // Find chapter
        CampaignChapterRule chapterRule = campaignRule.Chapters.Find((chapter) => chapter.Index == chapterIndex);
        if (chapterRule == null)
        {
            return -1;
        }

        // For each level in chapter, check if player has completed the stage

        int completedStages = 0;

        for (int i = 0; i < chapterRule.LevelNames.Count; i++)
        {
            if (Levels.IsCompleted(chapterRule.LevelNames[i]))
            {
                completedStages++;
            }
            else
            {
                // Counting stops at the first uncompleted level: if levels 1 and 2 are done, 3 is
                // not and 4 is done, the result is 2.
                break;
            }
        }

        return completedStages;
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckStarsInChapter()
    {
        // Prints and returns at the first chapter whose Index equals chapterIndex. The message
        // after the loop is printed only if no chapter matches.
        CampaignRule campaignRule = Rules.Campaigns.TryGetValue("Forest");
        int stars = 0;

        foreach (var chapterRule in campaignRule.Chapters)
        {
            if (chapterRule.Index == chapterIndex)
            {
                stars = Levels.Stars(chapterRule);
                print("Player has gained " + stars + " stars in '" + campaignRule.Name + "' chapterIndex " + chapterIndex);
                return;
            }
        }

        print("Could not find chapter in '" + campaignRule.Name + "' with index " + chapterIndex);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckStarsInCampaign()
    {
        CampaignRule campaignRule = Rules.Campaigns.TryGetValue("Forest"); 
        // Gets the star total for the whole Forest campaign instead of a single chapter.
        int stars = Levels.Stars(campaignRule);

        print("Player has gained " + stars + " stars in '" + campaignRule.Name);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckWarchiefLevel()
    {
        // Reads the warchief record from the logged-in account and prints a message when it is
        // null instead of reading its level.
        DbWarchief warchief = LoginServer.Instance.Account.Warchief;
        if (warchief == null)
        {
            print("LoginServer.Instance.Account.Warchief is NULL");
            return;
        }

        print("WarchiefLevel = " + warchief.Level);
        print("WarchiefExp = " + warchief.Experience);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckFixedChests()
    {
        print("FixedChestAmount = " + Chests.FixedChests.Count);

        for (int i = 0; i < Chests.FixedChests.Count; i++)
        {
            print("====Chest at index [" + i + "]====");
            print("Source = " + Chests.FixedChests[i].Source);
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CalcXpPotions()
    {
        TrollsModel.Rules.UpgradeRule upgradeRule;

        Rules.Upgrades.TryGetValue(upgradeRuleName, out upgradeRule);

        if (upgradeRule == null)
        {
            print("upgradeRule by name " + upgradeRuleName + " could not be found. Returning!");
            return;
        }
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckActiveEvents()
    {
        // Only events that are available now are listed, unlike CheckActiveEventForDate, which
        // filters every event by a date.
        var timedEvents = TimedEvents.Instance.AllAvailableNow;

        string activeEvents = string.Empty;

        foreach (var timedEvent in timedEvents)
        {
            CampaignRule campaignRule = Rules.Campaigns.TryGetValue(timedEvent.Campaign);

            if (campaignRule != null)
            {
                // Here ChapterIndex is a list position into Chapters, not a match on the chapter's
                // Index property as in the chapter checks above.
                string nameLocalized = Localization.Get(campaignRule.Chapters[timedEvent.ChapterIndex].NameLocalizationKey);
                activeEvents += nameLocalized + "(" + timedEvent.Name + "), ";
            }
            else
            {
                // An event whose campaign is not found in Rules.Campaigns is listed by its name
                // alone, without a localized chapter name.
                activeEvents += "(" + timedEvent.Name + "), ";
            }
        }

        // Each entry ends with ", ", so the printed list has a trailing separator and is just the
        // label when no event is active.
        print("Current Events are: " + activeEvents);
    }

    [ExposeInEditor(allowInEditor = false)]
    public void CheckActiveEventForDate(int day, int month, int year)
    {
        var timedEvents = TimedEvents.Instance.AllEvents;

        string activeEvents = string.Empty;

        foreach (var timedEvent in timedEvents)
        {
            // The date is built at midnight from the three arguments. The DateTime constructor
            // throws ArgumentOutOfRangeException for an impossible date such as day 31 in month 2.
            if (timedEvent.AvailableAt(new DateTime(year, month, day)))
            {
                CampaignRule campaignRule = Rules.Campaigns.TryGetValue(timedEvent.Campaign);

                if (campaignRule != null)
                {
                    string nameLocalized = Localization.Get(campaignRule.Chapters[timedEvent.ChapterIndex].NameLocalizationKey);
                    activeEvents += nameLocalized + "(" + timedEvent.Name + "), ";
                }
                else
                {
                    activeEvents += "(" + timedEvent.Name + "), ";
                }
            }
        }

        // Prints the same label as CheckActiveEvents, although this list holds the events for the
        // date given.
        print("Current Events are: " + activeEvents);
    }
}
