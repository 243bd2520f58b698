/*
 * Scheduling action ids with fixed numbers. Values 1 and 4 stay defined but are marked Obsolete,
 * and the other values keep their own numbers around them.
 */
using System;

namespace TrollsModel.Push
{
    public enum ActionId
    {
        ScheduleOnTime = 0,
        [Obsolete("Upgrades are no longer timed")]
        ScheduleStartedUpgrades = 1,
        ScheduleFullMines = 2,
        ScheduleLeagueFinished = 3,
        [Obsolete("Use ScheduleServerTimer")]
        ScheduleLeagueTicket = 4,
        ScheduleServerTimer = 5,
    }
}
