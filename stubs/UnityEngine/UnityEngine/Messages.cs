// Part of the engine stand-in (no Unity counterpart): finds and calls the methods the engine calls
// by name (Awake, Update, SendMessage targets...), of any visibility, the most derived declaration
// first, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>
        /// The method with that name and parameter count, searched from the script's own class up to
        /// MonoBehaviour; null if none.
        /// </summary>
        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[key] = found;
            return found;
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Calls a parameterless message; an exception is logged, as the engine does, and the loop
        /// goes on. Start returning IEnumerator runs as a coroutine.
        /// </summary>
        internal static void Call(MonoBehaviour script, string name)
        {
            MethodInfo method = Find(script.GetType(), name, 0);
            if (method == null)
            {
                return;
            }
            try
            {
                IEnumerator routine = Invoke(script, method, null) as IEnumerator;
                if (routine != null && name == "Start")
                {
                    script.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e, script);
            }
        }

        /// <summary>
        /// SendMessage: the named method on every script of the object, given the value if it takes a
        /// parameter. True if any script had it.
        /// </summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.ComponentList.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script == null || script.destroyed)
                {
                    continue;
                }
                MethodInfo method = Find(script.GetType(), name, 1) ?? Find(script.GetType(), name, 0);
                if (method == null)
                {
                    continue;
                }
                received = true;
                try
                {
                    Invoke(script, method, method.GetParameters().Length == 1 ? new[] { value } : null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e, script);
                }
            }
            return received;
        }
    }
}
