/*
 * Push notification kinds with fixed numbers from None at 0 to General at 13. CollectUpgrade at 2
 * remains defined but is marked Obsolete.
 */
using System;

namespace TrollsModel.Push
{
    public enum PushType
    {
        None = 0,
        TimedReminder = 1,
        [Obsolete]
        CollectUpgrade = 2,
        HarvestGold = 3,
        HarvestSupply = 4,
        HarvestGems = 5,
        CollectLeague = 6,
        ServerTimer = 7,
        FullBronzeMine = 8,
        FullSilverMine = 9,
        FullGoldMine = 10,
        MojoCallback = 11,
        Promotion = 12,
        General = 13,
    }
}
