/*
 * Fills one scoreboard row for a league player: background tint values, name, formatted score and
 * a localized rank label. Initialize stores the player and must run before UpdateLayout, which
 * re-reads only the name and score from it.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.UI;
using Brimedor.UI;
using Brimedor;

public class LeaguePlayerEntry : BehaviourExt
{
    public LocalizedText PlayerPositionText;
    public Text PlayerNameText;
    public Text PlayerScoreText;
    public MegaImage BackgroundImage;
    public Image RankUpIcon;
    public Image RankDownIcon;
    League.LeaguePlayer player;

    public void Initialize(League.LeaguePlayer leaguePlayer, int positionIndex, Scoreboard.MegaImageValues colorizingValues)
    {
        player = leaguePlayer;
        BackgroundImage.color = colorizingValues.TintColor;
        BackgroundImage.DeColor = colorizingValues.DeColorValue;
        BackgroundImage.Overbright = colorizingValues.OverbrightValue;

        // The local player's row shows the current login name instead of the name stored on the
        // league entry.
        PlayerNameText.text = player.Me ? LoginServer.PlayerName : player.PlayerName;
        // "n0" adds group separators and no decimals, so 12345 shows as 12,345 under an English
        // culture.
        PlayerScoreText.text = "" + player.Difficulty.ToString("n0");

        // Slot 0 is added once and overwritten afterwards, so a reused row keeps a single
        // parameter.
        if (PlayerPositionText.Parameters.Count == 0)
        {
            PlayerPositionText.AddParameter(positionIndex);
        }
        else
        {
            PlayerPositionText.Parameters[0] = positionIndex;
        }
        // Positions 1 to 3 get their own keys; every other value, including 0, uses the _4 key.
        if (positionIndex == 1)
        {
            PlayerPositionText.Key = "LEAGUE_PLAYERENTRY_RANKING_1";
        }
        else if (positionIndex == 2)
        {
            PlayerPositionText.Key = "LEAGUE_PLAYERENTRY_RANKING_2";
        }
        else if (positionIndex == 3)
        {
            PlayerPositionText.Key = "LEAGUE_PLAYERENTRY_RANKING_3";
        }
        else
        {
            PlayerPositionText.Key = "LEAGUE_PLAYERENTRY_RANKING_4";
        }
    }

    public void UpdateLayout()
    {
        PlayerNameText.text = player.Me ? LoginServer.PlayerName : player.PlayerName;
        PlayerScoreText.text = "" + player.Difficulty.ToString("n0");
    }
}
