/*
 * A world-map area tied to a timed event. On enable it looks for the first currently available
 * TimedEvent whose category and holiday type match the inspector values, marks the area available
 * only when one is found, and fills the chapter name, event-type label and victory gems. Clicking
 * opens the daily event scene for this category, or shows a category-specific closed banner.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;
using TrollsModel;

public class WorldmapEventArea:WorldmapArea {
    [Header("Event Variables")]
    public TimedContentCategory Category;
    [Tooltip("This is only used if the category is holiday.")]
    public HolidayEventType holidayType;
    public Text EventTypeText;
    public GameObject[] VictoryGems;
    /// <summary>
    /// Null means no matching event is running; IsAvailable depends only on this.
    /// </summary>
    TimedEvent currentTimedEvent = null;

    private void OnEnable() {
        SetupTimedEvent();
        SetAvailable(IsAvailable());
        SetValues();
    }

    public override bool IsAvailable() {
        return currentTimedEvent != null;
    }
    
    private void SetupTimedEvent() {
        foreach (TimedEvent timedEvent in Singleton<TimedEvents>.Instance.AllAvailableNow) {
            if (timedEvent.Category == Category && timedEvent.HolidayEvent == holidayType) {
                currentTimedEvent = timedEvent;
                return;
            }
        }
        // Reset explicitly because OnEnable runs on every re-enable and a previously found event
        // may no longer be available.
        currentTimedEvent = null;
    }
    
    private void SetValues() {
        if (currentTimedEvent == null) {
            return;
        }

        // An unknown campaign leaves nameDisplay unchanged, while the event-type text and gems are
        // still updated.
        CampaignRule campaign = Rules.Campaigns.TryGetValue(currentTimedEvent.Campaign);
        if (campaign != null) {
            nameDisplay.text = Polyglot.Localization.Get(campaign.Chapters[currentTimedEvent.ChapterIndex].NameLocalizationKey);
        }
        switch (Category) {
            case TimedContentCategory.Daily:
                EventTypeText.text = Polyglot.Localization.Get("EVENT_DAILY_WORLDMAP");
                break;
            case TimedContentCategory.Weekend:
                EventTypeText.text = Polyglot.Localization.Get("EVENT_WEEKEND_WORLDMAP");
                break;
            case TimedContentCategory.Holiday:
                EventTypeText.text = Polyglot.Localization.Get("EVENT_HOLIDAY_WORLDMAP");
                break;
        }

        // The key is the category name plus "TimedContent", e.g. "DailyTimedContent" for Daily; no
        // timer leaves the gems as they were.
        ServerTimer tickets = ServerTimers.Get(Category + "TimedContent");
        if (tickets == null) {
            return;
        }
        // Gem i shows only when tickets exceed i: with 2 tickets and 3 gems, gems 0 and 1 are on
        // and gem 2 is off.
        for (int i = 0; i < VictoryGems.Length; i++) {
            VictoryGems[i].SetActive(tickets.Tickets > i);
        }
    }

    public void OnClick() {
        base.OnClick();
        if (IsAvailable()) {
            // The category reaches the panel through a static field, so it must be set before the
            // scene load.
            Brimedor.Village.UI.EventDailyPanel.Category = Category;
            Brimedor.SceneService.LoadDailyEvent();
        } else {
            switch (Category) {
                case TimedContentCategory.Daily:
                    Brimedor.SceneService.LoadBannerPopup(Polyglot.Localization.Get("EVENT_DAILY_CLOSED_POPUPBANNER"));
                    break;
                case TimedContentCategory.Weekend:
                    Brimedor.SceneService.LoadBannerPopup(Polyglot.Localization.Get("EVENT_WEEKEND_CLOSED_POPUPBANNER"));
                    break;
                case TimedContentCategory.Holiday:
                    Brimedor.SceneService.LoadBannerPopup(Polyglot.Localization.Get("EVENT_HOLIDAY_CLOSED_POPUPBANNER"));
                    break;
                default:
                    // Any category beyond the three handled throws instead of showing a banner.
                    throw new ArgumentOutOfRangeException();
            }

        }
    }

}
