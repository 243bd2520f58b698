/*
 * Carries the placement data for one unit: its rule, its level, a grid position as a Vector2, a
 * horizontal offset, a starting health fraction and an army-display flag. Only Lane and Level can
 * change after construction.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
#pragma warning disable 649

public class UnitGridSetup
{
	public UnitGridSetup(UnitRule unitRule, int level, float x, float y, float xOffset, float healthPercent = 1.0f, bool showInArmy = false)
	{
		UnitRule = unitRule;
		Level = level;
		Grid = new Vector2(x, y);
		XOffset = xOffset;
		HealthPercent = healthPercent;
		ShowInArmy = showInArmy;
	}
	public int Lane { get; set; }
	public Vector2 Grid { get; private set; }
	public float XOffset { get; private set; }
	public int Level { get; set; }
	public UnitRule UnitRule { get; private set; }
	public float HealthPercent { get; private set; }
	public bool ShowInArmy { get; private set; }
}
