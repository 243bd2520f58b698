/*
 * Its action only runs the base action; validity and casting are inherited unchanged.
 */
using Common.Logging;
using UnityEngine;

public class SpawnAmbushAbility : Ability
{
    // ---------------------------------------------------------------------------------
    public SpawnAmbushAbility()
    {
    }

    protected override void DoAction()
    {
        base.DoAction();
    }
}
