/*
 * Extends the special area for the league: on each enable it either shows the attempt panel with
 * free and purchasable ticket counts while a league is running and unfinished, or hides that panel
 * and shows a state label reading open, reward-ready or closed.
 */
using UnityEngine;
using TrollsModel.Rules;
/********
 * This is a special case for the league area.
 ********/
public class WorldmapLeagueArea : WorldmapSpecialArea {

    public AttemptPanel LeagueAttemptPanel;
    public GameObject StatePanel;
    public Polyglot.LocalizedText stateText;

    protected void OnEnable() {
        base.OnEnable();
        UpdateLayout();
    }

    public void UpdateLayout() {
        if (League.InLeague && !League.Finished) {
            LeagueAttemptPanel.gameObject.SetActive(true);
            StatePanel.SetActive(false);
            LeagueAttemptPanel.Initialize(League.MaxFreeTickets, League.MaxTicketsAvailableForPurchase, League.CurrentFreeTickets, League.TicketsAvailableForPurchase);
        } else {
            LeagueAttemptPanel.gameObject.SetActive(false);
            StatePanel.SetActive(true);
            if (!League.InLeague && Singleton<League>.Instance.LeagueIsOpen){
                stateText.Key = "LEAGUE_STATELABEL_OPEN";
            } else if (League.InLeague && League.Finished && !string.IsNullOrEmpty(Singleton<LoginServer>.Instance.Account.LeagueGroup.Id)) {
                stateText.Key = "LEAGUE_STATELABEL_GETREWARD";
            } else {
                stateText.Key = "LEAGUE_STATELABEL_CLOSED";
            }
        }
    }
}
