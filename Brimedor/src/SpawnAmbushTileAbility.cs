/*
 * Its action only runs the base action, and validity and casting are inherited from the base
 * unchanged.
 */
using Common.Logging;
using UnityEngine;

public class SpawnAmbushTileAbility : Ability
{
    // ---------------------------------------------------------------------------------
    public SpawnAmbushTileAbility()
    {
    }

    protected override void DoAction()
    {
        base.DoAction();
    }
}
