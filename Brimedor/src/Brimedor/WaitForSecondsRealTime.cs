/*
 * A coroutine wait measured in unscaled real time since startup; it ends after the given seconds,
 * or earlier once the optional predicate returns true.
 */
using System;
using UnityEngine;

namespace Brimedor
{
    public class WaitForSecondsRealTime : CustomYieldInstruction
    {
        private float endTime;
        private Func<bool> stopWhenTrue;

        public WaitForSecondsRealTime(float seconds, Func<bool> stopWhenTrue = null)
        {
            endTime = Time.realtimeSinceStartup + seconds;
            this.stopWhenTrue = stopWhenTrue;
        }

        public override bool keepWaiting
        {
            get
            {
                // The predicate is polled on each check.
                return Time.realtimeSinceStartup < endTime && (stopWhenTrue == null || !stopWhenTrue());
            }
        }
    }
}
