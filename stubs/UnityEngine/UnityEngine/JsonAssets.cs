// Part of the engine stand-in (no Unity counterpart): reads a ScriptableObject asset (a .asset file
// in the Resources folder) from JSON. The file is one object:
//   "$type"  the class, by full or simple name; needed when the asset is loaded by a base class or
//            untyped, or shares a folder with assets of other types (write it always)
//   "name"   the asset's name; the file name by default
//   other keys: the fields Unity would serialize (public, or [SerializeField]; private ones of base
//            classes too), by field name. Vectors and colours are objects of their fields
//            ({"x":1,"y":2}), enums a name or number.
// A field holding an engine object (another asset, a Sprite...) is written as its Resources path,
// a string ("FSM/Village/Idle"), loaded with the field's type; or as an inline object of the same
// form as a file, for an asset nobody else refers to; or null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class JsonAssets
    {
        private static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new ReferenceConverter() },
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        });

        /// <summary>
        /// Creates the asset, hands it to register before its fields are read (so references back
        /// to it resolve), then fills it. Null, with an error logged, if the type can't be told.
        /// </summary>
        internal static Object Read(string file, Type requested, Action<Object> register)
        {
            JObject json;
            try
            {
                json = JObject.Parse(File.ReadAllText(file));
            }
            catch (JsonException e)
            {
                Debug.LogError("Asset '" + file + "' is not valid JSON: " + e.Message);
                return null;
            }
            ScriptableObject asset = Create(json, requested, Path.GetFileNameWithoutExtension(file), file);
            if (asset == null)
            {
                return null;
            }
            register(asset);
            Fill(asset, json);
            return asset;
        }

        private static ScriptableObject Create(JObject json, Type requested, string defaultName, string source)
        {
            string typeName = (string)json["$type"];
            Type type = typeName != null ? FindType(typeName) : requested;
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogError("Asset '" + source + "': no ScriptableObject class for '" + (typeName ?? (requested != null ? requested.Name : "?")) + "'.");
                return null;
            }
            ScriptableObject asset = ScriptableObject.CreateInstance(type);
            asset.name = (string)json["name"] ?? defaultName;
            return asset;
        }

        private static void Fill(ScriptableObject asset, JObject json)
        {
            json.Remove("$type");
            json.Remove("name");
            using (JsonReader reader = json.CreateReader())
            {
                serializer.Populate(reader, asset);
            }
        }

        private static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name, false);
                if (type != null)
                {
                    return type;
                }
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                Type type = types.FirstOrDefault(t => t.Name == name && typeof(ScriptableObject).IsAssignableFrom(t));
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        // Unity's rule for the engine's and the game's classes: serialized fields, by name.
        private sealed class FieldResolver : DefaultContractResolver
        {
            private static bool UnityRules(Type type)
            {
                return !(type.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal)
                    && (typeof(Object).IsAssignableFrom(type) || Serialized.IsMarked(type) || Serialized.IsEngineType(type));
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return UnityRules(objectType) ? Serialized.Fields(objectType).Cast<MemberInfo>().ToList() : base.GetSerializableMembers(objectType);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member is FieldInfo && UnityRules(member.DeclaringType))
                {
                    property.Readable = true;
                    property.Writable = true;
                }
                return property;
            }
        }

        // An engine object: a Resources path, an inline asset, or null.
        private sealed class ReferenceConverter : JsonConverter
        {
            public override bool CanWrite { get { return false; } }

            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                if (token.Type == JTokenType.String)
                {
                    string path = (string)token;
                    Object asset = AssetStore.Load(path, objectType);
                    if (asset == null)
                    {
                        Debug.LogWarning("Asset reference '" + path + "' (" + objectType.Name + ") found nothing in Resources.");
                    }
                    return asset;
                }
                JObject inline = token as JObject;
                if (inline == null)
                {
                    return null;
                }
                ScriptableObject asset2 = Create(inline, objectType, objectType.Name, "inline " + objectType.Name);
                if (asset2 != null)
                {
                    Fill(asset2, inline);
                }
                return asset2;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
