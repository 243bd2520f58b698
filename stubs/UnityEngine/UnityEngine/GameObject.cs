// Stand-in for UnityEngine.GameObject: a named object holding a Transform and components, active or
// not. Activating one in a scene wakes its scripts (Lifecycle); prefabs (assets) stay asleep.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> ComponentList = new List<Component>();
        private bool activeSelfFlag = true;
        private string tagValue = "Untagged";

        // A prefab or other asset: not in a scene, so its scripts get no lifecycle calls.
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        internal int sceneHandle;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.owner = this;
            ComponentList.Add(t);
            sceneHandle = UnityEngine.SceneManagement.SceneManager.ActiveHandle;
            EngineLoop.AddObject(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get { return (Transform)ComponentList[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer here, unlike Unity, which accepts only 0 to 31 and logs an
        /// error for other values.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return tagValue; }
            // Any string is stored as the tag in this stub, unlike Unity, which throws when the
            // tag is not defined in the project's tag list.
            set { tagValue = value; }
        }

        public bool CompareTag(string tag) { return tagValue == tag; }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelfFlag && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// In a loaded scene, not a prefab or other asset.
        /// </summary>
        internal bool IsInScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        internal bool IsLive { get { return IsInScene && activeInHierarchy; } }

        // Sets the flag alone (Instantiate builds copies asleep).
        internal void SetActiveSelf(bool value) { activeSelfFlag = value; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            bool wasLive = IsLive;
            activeSelfFlag = value;
            bool isLive = IsLive;
            if (!wasLive && isLive)
            {
                Lifecycle.Activate(this);
            }
            else if (wasLive && !isLive)
            {
                Lifecycle.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Adds the components the type requires first; a RectTransform replaces the Transform. The
        /// new script wakes at once if the object is live.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent of '" + componentType + "' to '" + name + "' failed: not a concrete component type.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform))
                {
                    Transform.MakeRect(this);
                }
                return transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.owner = this;
            ComponentList.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null && IsLive)
            {
                Lifecycle.Wake(script);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in ComponentList)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in ComponentList)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            Collect(this, found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        /// <summary>
        /// Depth first, this object first; inactive objects only when asked.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive, false);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive, false);
            return found.ToArray();
        }

        /// <summary>
        /// This object, then its ancestors; only active ones.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        private static void Collect<T>(GameObject go, List<T> found, bool includeInactive, bool selfOnly)
        {
            if (!selfOnly && !includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.ComponentList)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            if (selfOnly)
            {
                return;
            }
            foreach (Transform child in go.transform.Children)
            {
                Collect(child.gameObject, found, includeInactive, false);
            }
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        /// <summary>
        /// Calls the named method on every script of this object, with the value if it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// SendMessage on this object and every active descendant.
        /// </summary>
        public void BroadcastMessage(string methodName)
        {
            if (!Broadcast(this, methodName))
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        private static bool Broadcast(GameObject go, string methodName)
        {
            bool received = Messages.Send(go, methodName, null);
            foreach (Transform child in go.transform.Children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    received |= Broadcast(child.gameObject, methodName);
                }
            }
            return received;
        }

        /// <summary>
        /// The first active object of the loaded scenes with that name; a name with '/' is a path
        /// from a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            // A name starting with '/' finds nothing in this stub: the slash sits at index 0, so
            // neither the plain-name branch nor the path branch matches. Unity instead treats a
            // leading '/' as a path that must begin at a root object.
            int slash = name.IndexOf('/');
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (slash < 0 && go.name == name)
                {
                    return go;
                }
                if (slash > 0 && go.transform.parent == null && go.name == name.Substring(0, slash))
                {
                    Transform found = go.transform.Find(name.Substring(slash + 1));
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
            }
            return null;
        }
    }
}
