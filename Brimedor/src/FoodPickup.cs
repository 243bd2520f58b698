/*
 * OnDone adds Amount to the stage mojo's apparent value.
 */
using UnityEngine;

public class FoodPickup : MonoBehaviour
{
    public void OnDone()
    {
        Stage.Instance.Mojo.UpdateApparentValueDelta(Amount, false);
    }

    public int Amount { get; set; }
}
