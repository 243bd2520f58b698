/*
 * Starts work on a new background thread as soon as an object is constructed, in three forms: a
 * plain action, an action with one argument, and a function whose result is passed on. Each form
 * sets its done flag after the work returns and then calls the callback on that same worker
 * thread, not on the caller's thread. WaitForComplete lets a Unity coroutine poll the flag once
 * per yielded step.
 */
using System;
using System.Collections;
using System.Threading;

namespace PRIBEVAN
{
    public class ActionThread
    {
        private bool _isDone;
        private Thread _thread;

        public bool IsDone { get { return _isDone; } }
        public Thread RunnerThread { get { return _thread; } private set { _thread = value; } }

        public ActionThread(Action action, Action<bool> callback)
        {
            RunnerThread = new Thread(() =>
                {

                    if (action != null)
                    {
                        action.Invoke();
                    }

                    // The flag is set before the callback, so the callback always receives true,
                    // and a waiting coroutine may resume while the callback is still running.
                    _isDone = true;

                    if (callback != null)
                    {
                        callback.Invoke(_isDone);
                    }
                });

            RunnerThread.Start();
        }

        public IEnumerator WaitForComplete()
        {
            while (!_isDone)
            {
                yield return null;
            }
        }
    }

    public class ActionThread<T>
    {
        private bool _isDone;
        private Thread _thread;

        public bool IsDone { get { return _isDone; } }
        public Thread RunnerThread { get { return _thread; } private set { _thread = value; } }

        /// <summary>
        /// methodParam is captured by the lambda and handed to the method on the worker thread.
        /// </summary>
        public ActionThread(Action<T> anExpensiveMethod, T methodParam, Action<bool> callback)
        {
            RunnerThread = new Thread(() =>
            {
                if (anExpensiveMethod != null)
                {
                    anExpensiveMethod.Invoke(methodParam);
                }

                _isDone = true;

                if (callback != null)
                {
                    callback.Invoke(_isDone);
                }
            });

            RunnerThread.Start();
        }

        public IEnumerator WaitForComplete()
        {
            while (!_isDone)
            {
                yield return null;
            }
        }
    }

    public class ActionThread<Input, Output>
    {
        private bool _isDone;
        private Thread _thread;

        public bool IsDone { get { return _isDone; } }
        public Thread RunnerThread { get { return _thread; } private set { _thread = value; } }


        public ActionThread(Func<Input, Output> anExpensiveMethod, Input methodParam, Action<bool, Output> callback)
        {
            RunnerThread = new Thread(() =>
            {
                if (anExpensiveMethod != null)
                {
                    // The result goes only to the callback, together with the flag; it is not
                    // stored, so pollers see nothing but IsDone.
                    Output output = anExpensiveMethod.Invoke(methodParam);
                    _isDone = true;

                    if (callback != null)
                    {
                        callback.Invoke(_isDone, output);
                    }
                }
            });

            RunnerThread.Start();
        }

        public IEnumerator WaitForComplete()
        {
            while (!_isDone)
            {
                yield return null;
            }
        }
    }
}
