/*
 * Tracks one level goal defined by an ObjectiveRule. Check updates State from the current Stage.
 * Timed rules succeed once real time reaches the rule's duration. Default rules succeed when all
 * vikings have spawned and each has a tile, and fail when a viking passes the left edge of the
 * field. Other rule types leave State unchanged.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class Objective
{
    public ObjectiveState State;
    public GameObject ReasonObject { get; private set; }
    public ObjectiveRule Rule { get; set; }
    public string DescriptionLoc { get { return Polyglot.Localization.Get("Objective." + Rule.Name); } }

    public Objective(ObjectiveRule rule)
    {
        Rule = rule;
        State = ObjectiveState.None;
    }

    public void Check()
    {
        switch (Rule.Type)
        {
            case ObjectiveType.Default:
                CheckDefault();
                break;
            case ObjectiveType.Timed:
                CheckTimed();
                break;
        }
    }

    public bool AutomaticWin()
    {
        return Rule.Type == ObjectiveType.Timed;
    }

    private void CheckTimed()
    {
        Stage stage = Stage.Instance;
        // For example, a Duration of 60 completes on the first check where RealTime is 60 or more.
        if (stage.RealTime >= Rule.Duration)
        {
            Complete();
        }
    }

    private void CheckDefault()
    {
        Stage stage = Stage.Instance;
        List<Viking> vikings = stage.Registry.FindVikings();
        if (stage.GameState.AllVikingsSpawned)
        {
            bool allVikingsDismounted = true;
            foreach (Viking viking in vikings)
            {
                if (viking != null && viking.UnitRule.Tile == null)
                {
                    allVikingsDismounted = false;
                    break;
                }
            }
            if (allVikingsDismounted)
            {
                State = ObjectiveState.Success;
                return;
            }
        }
        // This leaves half a unit of slack: with a field xMin of 0, a viking fails the objective
        // only at x below -0.5.
        float xMin = Stage.Instance.GameField.xMin - 0.5f;
        foreach (Viking viking in vikings)
        {
            if (viking == null)
            {
                continue;
            }
            float x = viking.transform.position.x;
            if (x >= xMin)
            {
                continue;
            }
            // The first viking found past the edge is kept so the loss can point at it.
            ReasonObject = viking.GameObject;
            State = ObjectiveState.Failure;
            break;
        }
    }

    public void Complete()
    {
        State = ObjectiveState.Success;
    }
}
