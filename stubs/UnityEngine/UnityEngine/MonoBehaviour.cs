// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. EngineLoop calls their
// Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy by name (Lifecycle) and runs
// their coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state: Awake has run, OnEnable has run without a matching OnDisable, Start has
        // run (or is due).
        internal bool awoken;
        internal bool enabledState;
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Calls the named parameterless method (any visibility), which returns the IEnumerator to
        /// run.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, 0);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name + ".");
                return null;
            }
            return StartCoroutine(Messages.Invoke(this, method, null) as IEnumerator);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started: the routine is null.");
                return null;
            }
            if (!Lifecycle.IsLive(this))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineLoop.AddCoroutine(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }

        /// <summary>
        /// Calls the named method after time seconds (scaled).
        /// </summary>
        public void Invoke(string methodName, float time) { EngineLoop.ScheduleInvoke(this, methodName, time); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
    }
}
