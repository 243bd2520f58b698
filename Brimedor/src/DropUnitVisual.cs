/*
 * DropAttachedUnit waits one frame and then ends.
 */
using UnityEngine;
using System.Collections;

public class DropUnitVisual : Visual
{
    public IEnumerator DropAttachedUnit()
    {
        yield return null;
    }
}
