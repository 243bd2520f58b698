/*
 * Yield instruction that keeps waiting until the given seconds of Time.time pass or stopWhenTrue
 * returns true, whichever comes first; a null predicate gives a plain timed wait.
 */
using UnityEngine;
using System;

namespace Brimedor
{
	public class WaitForSecondsOrFunc : CustomYieldInstruction
	{
		float endTime;
		Func<bool> stopWhenTrue;
		public WaitForSecondsOrFunc(float seconds, Func<bool> stopWhenTrue = null)
		{
			endTime = Time.time + seconds;
			this.stopWhenTrue = stopWhenTrue;
		}
		public override bool keepWaiting
		{
			get
			{
				return Time.time < endTime && (stopWhenTrue == null || !stopWhenTrue());
			}
		}
	}
}
