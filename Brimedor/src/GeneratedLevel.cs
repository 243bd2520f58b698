/*
 * Holds one generated level. The constructor fixes the rule, background, spawns, milestones,
 * units, objectives, lane, army and level type. Mojo, timing, size, mode, music and scoring values
 * are filled in afterwards through the public setters. ToString produces a readable dump of the
 * mode, the spawn list with milestone dividers, and the objectives.
 */
using TrollsModel.Rules;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GeneratedLevel
{
	public GeneratedLevel(LevelRule levelRule, LevelBackgroundRule background, List<SpawnTime> spawns, List<float> milestones,
            List<UnitGridSetup> units, List<ObjectiveRule> objectives, LaneRule lane, ArmyRule army, LevelType levelType)
	{
		LevelRule = levelRule;
		// Name is copied from the rule once, so assigning LevelRule later does not change it.
		Name = levelRule.Name;
		Background = background;
		Milestones = milestones;
		Spawns = spawns;
		Objectives = objectives;
		Lane = lane;
		Army = army;
		Units = units;
		Type = levelType;
	}

	public LevelRule LevelRule { get; set; }

	public string Name { get; set; }

	public LevelBackgroundRule Background { get; set; }

	public LaneRule Lane { get; private set; }

	public List<UnitGridSetup> Units { get; private set; }

	public List<SpawnTime> Spawns { get; private set; }

	public List<float> Milestones { get; private set; }

	public List<ObjectiveRule> Objectives { get; private set; }

	public bool MojoDisabled { get; set; }

	public int MojoAtStart { get; set; }

	public float MojoPerSecond { get; set; }

	public float VikingMojoMultiplier { get; set; }

	public float TotalDuration { get; set; }

	public int EnemyLevel { get; set; }

	public int Width { get; set; }

	public int Height { get; set; }

	public ArmyRule Army { get; private set; }

	public string Ground { get; set; }

	public string AmbienceSound { get; set; }

	public GameMode GameMode { get; set; }

	public StarCalculationRule StarCalculation { get; set; }

	public StageResult ResultCalculations { get; set; }

	public string[] MusicPlaylist { get; set; }

	public LevelType Type { get; private set; }

	/// <summary>
	/// Parsed from the background's hex color on every read, so Background must be non-null.
	/// </summary>
	public Color CrossColor { get { return Background.Color.FromHex(); } }

    public int Difficulty { get; set; }

    public override string ToString()
	{
		var sb = new StringBuilder();

		int index = 0;

		sb.AppendFormat("Mode: {0}\n", GameMode);

		sb.AppendLine("Spawns: {");
		foreach (var spawn in Spawns)
		{
			// A single index walks the milestones alongside the spawns. The divider for a
			// milestone prints before the first spawn whose time reaches it, so milestone 10.0
			// prints before a spawn at 12.0. At most one divider prints per spawn.
			if (index < Milestones.Count && Milestones[index] <= spawn.Time)
			{
				sb.AppendFormat("  {0:F1} ----------------------\n", Milestones[index]);
				index++;
			}
			// F1 prints times with one decimal, so 7 appears as 7.0.
			sb.AppendFormat("  {0:F1} ", spawn.Time);
			sb.Append(spawn.EnemyRule.Name);
			sb.Append(" (").Append(spawn.Level).Append(")");
			sb.Append(" in lane ");
			sb.Append(spawn.Lane);
			sb.AppendLine();
		}
		sb.AppendLine("}");

		sb.AppendLine("Objectives: {");
		for (int i = 0; i < Objectives.Count; i++)
		{
			sb.Append("  ").AppendLine(Objectives[i].ToString());
		}
		sb.AppendLine("}");

		return sb.ToString();
	}
}
