/*
 * Places the object at the ability's target position, with z taken from the front layer of its
 * grid row.
 */
using UnityEngine;

public class FallingSpearAnimation : PausableCoroutineBehaviour
{ 
    public void SetAbility(Ability ability)
    {
        TransformHelper.SetXY(Transform, ability.Args.Position);
        TransformHelper.SetZ(Transform, ZSorter.GetFrontLayerZ(ability.Args.Grid.y));
    }
}
