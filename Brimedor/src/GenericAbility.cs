/*
 * An ability whose action only writes a debug log entry, with the component as context.
 */
using UnityEngine;

public class GenericAbility : Ability
{
    protected override void DoAction()
    {
        Debug.Log("DoAction()", this);
    }
}
