/*
 * Holds one Objective per rule and answers the level's win and lose questions from their states.
 * The owner calls CheckAll so each objective updates itself, then reads AnyObjectivesFailed and
 * AllObjectivesCompleted, and FailureReason gives the object to point at after a loss. CompleteAll
 * forces every objective to success, while ResetAll clears failures only, so objectives that
 * already succeeded keep that state.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;

public class GameObjectives
{
    private List<Objective> Objectives { get; set; }

    public GameObjectives(ICollection<ObjectiveRule> objectiveRules)
    {
        // Sized from the rule count, with objectives kept in the rules' enumeration order.
        Objectives = new List<Objective>(objectiveRules.Count);
        foreach (ObjectiveRule rule in objectiveRules)
        {
            Objectives.Add(new Objective(rule));
        }
    }

    public bool AnyObjectivesFailed
    {
        get
        {
            for (int i = 0; i < Objectives.Count; i++)
            {
                Objective objective = Objectives[i];
                if (objective != null && objective.State == ObjectiveState.Failure)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool AllObjectivesCompleted
    {
        get
        {
            for (int i = 0; i < Objectives.Count; i++)
            {
                Objective objective = Objectives[i];
                if (objective == null)
                {
                    continue;
                }
                // An empty list, or one holding only nulls, reaches the final true. A succeeded
                // Timed objective wins at once even if later objectives are unfinished, and any
                // other non-success state makes the answer false.
                switch (objective.State)
                {
                    case ObjectiveState.Success:
                        if (objective.AutomaticWin())
                        {
                            return true;
                        }
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }
    }

    public GameObject FailureReason
    {
        get
        {
            // First throws InvalidOperationException when no failed objective has a non-null
            // ReasonObject, so read this only after AnyObjectivesFailed is true.
            return Objectives.Where(objective => objective.State == ObjectiveState.Failure).Select(objective => objective.ReasonObject).First(gameObject => gameObject != null);
        }
    }

    public void CheckAll()
    {
        for (int i = 0; i < Objectives.Count; i++)
        {
            Objectives[i].Check();
        }
    }

    public void CompleteAll()
    {
        foreach (Objective objective in Objectives)
        {
            objective.Complete();
        }
    }

    public void ResetAll()
    {
        foreach (Objective objective in Objectives)
        {
            if (objective.State == ObjectiveState.Failure)
            {
                objective.State = ObjectiveState.None;
            }
        }
    }
}
