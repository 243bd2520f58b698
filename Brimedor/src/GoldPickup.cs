/*
 * OnDone adds Amount to the game's apparent gold value.
 */
using UnityEngine;

public class GoldPickup : MonoBehaviour
{
    public void OnDone()
    {
        GameProgress.Instance.Gold.UpdateApparentValueDelta(Amount, false);
    }

    public int Amount { get; set; }
}
