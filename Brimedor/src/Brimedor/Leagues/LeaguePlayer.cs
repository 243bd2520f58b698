/*
 * Fills one league table row from a League.LeaguePlayer: the name text, rank label and reward
 * widgets are set in the inspector and exposed through read-only properties, and UpdateLayout
 * writes the entry's name, Difficulty and gem reward into them.
 */
using TrollsModel.Rules;
using Brimedor;
using UnityEngine;

namespace Brimedor.Leagues
{
	public class LeaguePlayer : BehaviourExt
	{
		#region Fields
		[SerializeField]
		private UnityEngine.UI.Text playerName;
		[SerializeField]
		private IntLabel rank;
		[SerializeField]
		private CurrencyContent reward;
		#endregion

		#region Props
		public UnityEngine.UI.Text PlayerName
		{
			get
			{
				return playerName;
			}
		}

		public IntLabel Rank
		{
			get
			{
				return rank;
			}
		}

		public CurrencyContent Reward
		{
			get
			{
				return reward;
			}
		}
		#endregion

		/// <summary>
		/// The rank label shows the player's Difficulty, and the reward is always shown in gems.
		/// </summary>
		public void UpdateLayout(League.LeaguePlayer leaguePlayer)
		{
			var playerName = leaguePlayer.PlayerName;
			// The local player's own row gets " (me)" appended, so a name "X" shows as "X (me)".
			if (leaguePlayer.Me)
				playerName += " (me)";
			PlayerName.text = playerName;
			Rank.Value = leaguePlayer.Difficulty;
			Reward.UpdateLayout(new CurrencyValue(Currency.Gems, leaguePlayer.GemReward), false);
		}
	}
}
