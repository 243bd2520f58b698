// Part of the engine stand-in (no Unity counterpart): which fields Unity would serialize (public or
// [SerializeField], not [NonSerialized], static or readonly), used by Instantiate, the placeholders
// and the JSON assets.
using System;
using System.Collections.Generic;
using System.Reflection;

// Unity's serialization reads the [Serializable] and [NonSerialized] flags, obsolete for .NET's own.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class Serialized
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (cache.TryGetValue(type, out fields))
            {
                return fields;
            }
            var found = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        found.Add(f);
                    }
                }
            }
            fields = found.ToArray();
            cache[type] = fields;
            return fields;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        /// <summary>
        /// Marked [Serializable].
        /// </summary>
        internal static bool IsMarked(Type type) { return (type.Attributes & TypeAttributes.Serializable) != 0; }

        /// <summary>
        /// The element type of an array or List, else null.
        /// </summary>
        internal static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>
        /// A type from the stand-in assembly, or a UnityEvent.
        /// </summary>
        internal static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(type);
        }
    }
}
