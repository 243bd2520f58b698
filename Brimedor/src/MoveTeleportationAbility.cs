/*
 * Places the unit directly on a target cell with no travel. For a Troll, validation refuses a cell
 * already reserved in the stage registry, and the action reserves the cell for that troll; other
 * units skip both steps. The action puts the unit on Args.Grid, and the finish step moves it to
 * Args.Position when UsePosition is set, otherwise to the grid again.
 */
using Common.Logging;
using UnityEngine;
using Random = UnityEngine.Random;

public class MoveTeleportationAbility : Ability
{

    // ------------------------------------------------------------------------------------------------------
    public MoveTeleportationAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    public override bool IsValid(AbilityArgs args)
    {
        // Only trolls are checked against reservations, so any other unit type is valid for every
        // cell.
        if (Unit is Troll)
        {
            if (PausableSingleton<Stage>.Instance.Registry.IsReserved(args.Grid))
            {
                return false;
            }
        }

        return true;
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoCast()
    {
        base.DoCast();
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();

        if (Unit is Troll)
        {
            PausableSingleton<Stage>.Instance.Registry.Reserve(Args.Grid, (Troll) Unit);
        }

        // move the unit to the target grid
        Unit.Position = new Vector2(Args.Grid.x, Args.Grid.y);
    }

    protected override void DoFinish()
    {
        // The finish position can differ from the action's: grid (3,2) with UsePosition and
        // position (3.4,2.1) first places the unit at (3,2) and then at (3.4,2.1).
        var targetPos = Args.UsePosition ? Args.Position : Args.Grid;
        Unit.Position = targetPos;

        // move the unit to the target grid
        Unit.Position = targetPos;
        base.DoFinish();
    }
}
