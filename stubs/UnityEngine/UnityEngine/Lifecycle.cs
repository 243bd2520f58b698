// Part of the engine stand-in (no Unity counterpart): what Unity does when objects are activated,
// deactivated, enabled, disabled or destroyed: Awake, OnEnable, OnDisable and OnDestroy by name.
namespace UnityEngine
{
    internal static class Lifecycle
    {
        internal static bool IsLive(Component c)
        {
            return !c.destroyed && c.owner != null && c.owner.IsLive;
        }

        /// <summary>
        /// The object became active in a scene: wake its scripts, then its active children's.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.ComponentList.ToArray())
            {
                if (!go.IsLive)
                {
                    return;
                }
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && !script.destroyed)
                {
                    Wake(script);
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (go.IsLive && child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Awake the first time (after placeholders fill its empty engine fields), then OnEnable if
        /// the script is enabled.
        /// </summary>
        internal static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Placeholders.Fill(script);
                EngineLoop.Register(script);
                Messages.Call(script, "Awake");
            }
            if (script.enabled && !script.enabledState && IsLive(script))
            {
                script.enabledState = true;
                Messages.Call(script, "OnEnable");
            }
        }

        /// <summary>
        /// The object stopped being active: OnDisable on its enabled scripts and its children's, and
        /// their coroutines stop.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.ComponentList.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null)
                {
                    Disable(script);
                    EngineLoop.StopCoroutines(script, co => true);
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        private static void Disable(MonoBehaviour script)
        {
            if (script.enabledState)
            {
                script.enabledState = false;
                Messages.Call(script, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                return;
            }
            if (!script.enabled)
            {
                Disable(script);
            }
            else if (!script.enabledState && IsLive(script))
            {
                script.enabledState = true;
                Messages.Call(script, "OnEnable");
            }
        }

        /// <summary>
        /// Destroys now: a GameObject with its components and children (OnDisable, then OnDestroy on
        /// the scripts that woke), a component alone, or an asset.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                DestroyGameObject(go);
                go.transform.SetParentQuiet(null, false);
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (component != null)
            {
                DestroyComponent(component);
                if (component.owner != null)
                {
                    component.owner.ComponentList.Remove(component);
                }
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            foreach (Component c in go.ComponentList.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                DestroyGameObject(child.gameObject);
            }
            go.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour script = c as MonoBehaviour;
            if (script != null && !script.destroyed)
            {
                Disable(script);
                EngineLoop.StopCoroutines(script, co => true);
                if (script.awoken)
                {
                    Messages.Call(script, "OnDestroy");
                }
            }
            c.destroyed = true;
        }
    }
}
