// Part of the engine stand-in (no Unity counterpart): scenes and prefabs are not written, so before
// a script's Awake, each serialized field of an engine type that is still empty gets what a scene
// with blank art would hold: a child object carrying that component (GameObject, Transform, UI and
// other engine components), a blank asset (Sprite, Material...), a new UnityEvent, an empty array or
// List of engine objects. Fields of the game's own types stay null. EngineLoop.Placeholders turns
// this off.
using System;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        private const int MaxDepth = 3;
        private static int depth;

        internal static void Fill(MonoBehaviour script)
        {
            if (!EngineLoop.Placeholders || depth >= MaxDepth)
            {
                return;
            }
            depth++;
            try
            {
                foreach (FieldInfo field in Serialized.Fields(script.GetType()))
                {
                    Type type = field.FieldType;
                    Type element = Serialized.ElementType(type);
                    if (!Serialized.IsEngineType(element ?? type) || !IsEmpty(field.GetValue(script)))
                    {
                        continue;
                    }
                    object blank = element != null ? EmptyCollection(type, element) : Make(type, script, field.Name);
                    if (blank != null)
                    {
                        field.SetValue(script, blank);
                    }
                }
            }
            finally
            {
                depth--;
            }
        }

        private static bool IsEmpty(object value)
        {
            Object o = value as Object;
            return o is null ? value == null : o == null;
        }

        private static object EmptyCollection(Type type, Type element)
        {
            return type.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type);
        }

        private static object Make(Type type, MonoBehaviour owner, string name)
        {
            if (type.IsValueType || type.IsAbstract || type.IsInterface || type.IsGenericTypeDefinition)
            {
                return null;
            }
            if (type == typeof(GameObject))
            {
                return Child(owner, name, false).gameObject;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return Child(owner, name, type == typeof(RectTransform));
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
                {
                    return null;
                }
                return Child(owner, name, false).gameObject.AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type) && type != typeof(Object))
            {
                return AssetStore.Blank(type, name);
            }
            if (!typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        private static Transform Child(MonoBehaviour owner, string name, bool rect)
        {
            var go = new GameObject(name);
            if (rect || owner.transform is RectTransform)
            {
                Transform.MakeRect(go);
            }
            go.transform.SetParent(owner.transform, false);
            return go.transform;
        }
    }
}
