// Part of the engine stand-in (no Unity counterpart): Object.Instantiate. A GameObject (or the object
// of a component) is copied with its children and components; the components' serialized fields are
// copied (all fields of the engine's own components), references into the copied hierarchy pointing
// at the copies, plain [Serializable] values copied deep. The copy is named "<name>(Clone)" and its
// scripts wake once it is in place. Other assets are copied member-wise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null)
            {
                return CloneAsset(original);
            }
            var map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject copy = CopyHierarchy(source, map);
            copy.isAsset = true;
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            if (parent != null)
            {
                copy.transform.SetParentQuiet(parent, worldSpace);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            copy.isAsset = false;
            if (copy.IsLive)
            {
                Lifecycle.Activate(copy);
            }
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.isAsset = true;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.SetActiveSelf(source.activeSelf);
            Transform from = source.transform;
            RectTransform fromRect = from as RectTransform;
            if (fromRect != null)
            {
                Transform.MakeRect(copy);
                var toRect = (RectTransform)copy.transform;
                toRect.anchorMin = fromRect.anchorMin;
                toRect.anchorMax = fromRect.anchorMax;
                toRect.sizeDelta = fromRect.sizeDelta;
                toRect.pivot = fromRect.pivot;
            }
            Transform to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.ComponentList)
            {
                if (c is Transform)
                {
                    continue;
                }
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.owner = copy;
                copy.ComponentList.Add(clone);
                if (c is Behaviour)
                {
                    ((Behaviour)clone).enabled = ((Behaviour)c).enabled;
                }
                map[c] = clone;
            }
            foreach (Transform child in from.Children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.isAsset = false;
                childCopy.transform.SetParentQuiet(to, false);
            }
            return copy;
        }

        // Engine components: every field below MonoBehaviour; the game's: the serialized ones.
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            Type type = from.GetType();
            if (type.Assembly != typeof(Object).Assembly)
            {
                CopySerialized(from, to, type, map, 0);
                return;
            }
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    Set(field, to, CloneValue(field.GetValue(from), map, 0));
                }
            }
        }

        private static void CopySerialized(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in Serialized.Fields(type))
            {
                Set(field, to, CloneValue(field.GetValue(from), map, depth));
            }
        }

        private static void Set(FieldInfo field, object target, object value)
        {
            if (value != Skip && !field.IsInitOnly)
            {
                field.SetValue(target, value);
            }
        }

        // What Unity's serialization would give the copy; Skip for what it doesn't serialize.
        private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field or element of a plain [Serializable] class type stays null here,
            // whereas Unity's serialization gives the copy a new default instance.
            if (value == null)
            {
                return null;
            }
            Object o = value as Object;
            if (!(o is null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (value is Delegate || depth > 10)
            {
                return Skip;
            }
            Array array = value as Array;
            if (array != null)
            {
                if (array.Rank != 1)
                {
                    return Skip;
                }
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element = CloneValue(array.GetValue(i), map, depth + 1);
                    copy.SetValue(element == Skip ? null : element, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element = CloneValue(item, map, depth + 1);
                    list.Add(element == Skip ? null : element);
                }
                return list;
            }
            // Any struct is copied here, marked or not; Unity serializes only [Serializable]
            // structs and its own, so other struct fields are left as the new instance has them.
            if (type.IsValueType)
            {
                return value;
            }
            if (!Serialized.IsMarked(type) || (type.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal))
            {
                return Skip;
            }
            object clone = type.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            CopySerialized(value, clone, type, map, depth + 1);
            return clone;
        }

        private static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is ScriptableObject)
            {
                copy = ScriptableObject.CreateInstance(original.GetType());
                CopySerialized(original, copy, original.GetType(), new Dictionary<Object, Object>(ReferenceComparer.Instance), 0);
            }
            else if (original is Material)
            {
                copy = new Material((Material)original);
            }
            else
            {
                // A Mesh copied this way shares its arrays with the original, whereas Unity's copy
                // holds its own data.
                copy = original.ShallowCopy();
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(Object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }
    }
}
