/*
 * Shows a compact league summary: tier, round number, countdown and attempt counts. OnEnable reads
 * league state once into leagueIsOpen and the widgets. Update then polls the "LeagueTicket" server
 * timer every frame, re-reads everything whenever it is at or below zero, and passes the remaining
 * seconds to whichever timer matches the cached open state.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

public class LeagueInfoDisplay : MonoBehaviour
{
    public LeagueTierDisplay TierDisplay;
    public TimerPanel CurrentTimer;
    public TimerPanel NextTimer;
    public LocalizedText RoundText;
    public AttemptPanel LeagueAttemptPanel;
    /// <summary>
    /// Set only in UpdateData. The timer choice and attempt counts follow this cached value, not a
    /// fresh read.
    /// </summary>
    bool leagueIsOpen;

    private void OnEnable()
    {
        UpdateData();
    }

    private void Update()
    {
        UpdateTimer();
    }
    
    private void UpdateData()
    {
        leagueIsOpen = Singleton<League>.Instance.LeagueIsOpen;
        // CurrentLeagueDay is zero-based, so it is shown plus one.
        RoundText.SetParameter(League.CurrentLeagueDay + 1);

        CurrentTimer.gameObject.SetActive(leagueIsOpen);
        NextTimer.gameObject.SetActive(!leagueIsOpen);

        TierDisplay.UpdateTierDisplay(League.Tier);

        UpdateAttemptPanel();
    }

    private void UpdateTimer()
    {
        var secondsUntilLeagueChange = ServerTimers.SecondsUntilCollectable("LeagueTicket");
        // No flag guards this, so while the timer stays at or below zero all data is re-read every
        // frame.
        if (secondsUntilLeagueChange <= 0)
        {
            UpdateData();
        }

        if (leagueIsOpen)
        {
            if (CurrentTimer == null)
                return;

            CurrentTimer.UpdateDisplay(secondsUntilLeagueChange);
        }
        else
        {
            if (NextTimer == null)
                return;

            NextTimer.UpdateDisplay(secondsUntilLeagueChange);
        }
    }

    private void UpdateAttemptPanel()
    {
        if (LeagueAttemptPanel == null)
            return;

        // A closed league shows 0 of each kind. An open league the player has not joined shows
        // both maxima as if unused. A joined league shows the current free tickets and the tickets
        // still for sale.
        if (leagueIsOpen)
        {
            if (League.InLeague)
            {
                LeagueAttemptPanel.Initialize(League.MaxFreeTickets,
                                              League.MaxTicketsAvailableForPurchase,
                                              League.CurrentFreeTickets,
                                              League.TicketsAvailableForPurchase);
            }
            else
            {
                LeagueAttemptPanel.Initialize(League.MaxFreeTickets,
                                              League.MaxTicketsAvailableForPurchase,
                                              League.MaxFreeTickets,
                                              League.MaxTicketsAvailableForPurchase);
            }
        }
        else
        {
            LeagueAttemptPanel.Initialize(League.MaxFreeTickets,
                              League.MaxTicketsAvailableForPurchase,
                              0,
                              0);
        }
    }
}
