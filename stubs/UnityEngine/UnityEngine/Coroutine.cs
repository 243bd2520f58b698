// Stand-in for UnityEngine.YieldInstruction, Coroutine and the yields the game uses
// (WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitWhile,
// CustomYieldInstruction). EngineLoop resumes a coroutine after the Updates of the frame in which
// its yield is over: null waits one frame, WaitForSeconds scaled time, WaitForSecondsRealtime
// unscaled time, a nested IEnumerator (custom yields included) runs inside it, a Coroutine or
// AsyncOperation is waited for, WaitForEndOfFrame resumes at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private double resumeTime;
        private int lastFrame = -1;

        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop() { finished = true; }

        /// <summary>
        /// True when the yield it waits on is over; WaitForEndOfFrame only at the end of the frame.
        /// It runs at most once per frame otherwise.
        /// </summary>
        internal bool IsDue(bool endOfFrame)
        {
            if (finished)
            {
                return false;
            }
            if (waitingFor is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || lastFrame == Time.frameCount)
            {
                return false;
            }
            if (waitingFor is WaitForSeconds)
            {
                return EngineLoop.ScaledTime >= resumeTime;
            }
            Coroutine other = waitingFor as Coroutine;
            if (other != null)
            {
                return other.finished;
            }
            AsyncOperation operation = waitingFor as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            return true;
        }

        /// <summary>
        /// Runs the routine to its next yield.
        /// </summary>
        internal void Advance()
        {
            lastFrame = Time.frameCount;
            waitingFor = null;
            while (!finished && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, owner);
                    finished = true;
                    return;
                }
                if (finished)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                Coroutine other = current as Coroutine;
                if (other != null && other.finished)
                {
                    continue;
                }
                WaitForSeconds seconds = current as WaitForSeconds;
                if (seconds != null)
                {
                    resumeTime = EngineLoop.ScaledTime + seconds.seconds;
                }
                waitingFor = current;
                return;
            }
            finished = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// A yield that holds its coroutine while keepWaiting is true, checked once a frame.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float waitUntil;

        public WaitForSecondsRealtime(float time)
        {
            waitUntil = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < waitUntil; } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting { get { return predicate(); } }
    }
}
