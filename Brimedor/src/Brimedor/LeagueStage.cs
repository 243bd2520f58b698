/*
 * Binds one league stage record to its UI panel. It writes the stage's power level and difficulty
 * into two labels, builds a league LevelRule, generates a level from the stage's seed, and fills
 * the layout with slots for that level's spawns. The slots list is shared by DestroyVikings and
 * UpdateVikings, so each update first clears the slots made by the previous one.
 */
using System;
using System.Collections.Generic;
using TrollsModel.Rules;
using Brimedor.Army;
using Brimedor.Leagues;
using UnityEngine;

namespace Brimedor
{
	[Serializable]
	public class LeagueStage
	{
		#region Fields
		[SerializeField]
		private UnitPositionLayout layout;
		[SerializeField]
		private ButtonContent button;
		[SerializeField]
		private IntLabel powerLevel;
		[SerializeField]
		private IntLabel points;

		private List<SelectionUnitSlot> slots = new List<SelectionUnitSlot>(5);
		#endregion

		#region Interface
		public void SetListener(UnityEngine.Events.UnityAction action)
		{
			button.SetListener(action);
		}

		public void DestroyVikings()
		{
			layout.DestroySlots(slots);
		}

		public GeneratedLevel UpdateVikings(Brimedor.Db.DbLeagueStage dbStage)
		{
			powerLevel.Value = dbStage.PowerLevel;
			// The points label is filled from the stage's Difficulty, the same value the level
			// rule receives below.
			points.Value = dbStage.Difficulty;

			// The previous stage's slots go before new ones are made, so repeated updates do not
			// stack units in the layout.
			layout.DestroySlots(slots);

			var level = new LevelRule
			{
				Name = "LeagueStage",
				EnemyLevel = dbStage.PowerLevel,
				Difficulty = dbStage.Difficulty,
				Templates = new List<string> { "Forest", "League", "ForestLeague" },
				Type = LevelType.League,
			};

			// The generated level is laid out here and also returned, so the caller can use the
			// same spawns.
			var generatedLevel = Templates.Instance.GenerateLevel(level, dbStage.Seed);
			layout.CreateVikingSlots(generatedLevel.Spawns, slots);
			return generatedLevel;
		}
		#endregion
	}
}
