using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

#region Brimedor's JSON namespace
namespace Newtonsoft.Json
{
    using Newtonsoft.Json.Linq;
    using Brimedor.CSV;
    using System.Linq;

    /// <summary>
    /// Json.NET helpers used to build, merge and patch rule JSON.
    /// </summary>
    public static class JsonDotNetEx
    {
        public static void Replace(this JToken jtoken, string propertyName, string rawValue)
        {
            JToken replacement = null;
            // Throws on an empty rawValue. A value starting with a letter, other than the true,
            // false and null literals, becomes a JSON string; anything else must be valid JSON.
            if (char.IsLetter(rawValue[0]) && rawValue != "true" && rawValue != "false" && rawValue != "null")
            {
                // raw string problem - don't serialize a string value to
                // json without quotations surrounding it. It will produce
                // invalid json.
                replacement = new JValue(rawValue);
            }
            else
            {
                // Confirm its valid json file, and avoid memory issues?
                replacement = JToken.Parse(new string(rawValue.ToCharArray()));
            }

            jtoken.Replace(replacement);
        }

        public static string Serialize(this JObject jobject, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(jobject, Formatting.Indented, settings);
        }

        public static JObject Parse(this JObject jobject, string source, bool hasSpecialCharacters = false)
        {
            if (string.IsNullOrEmpty(source))
            {
                Debug.LogError("Source was null");
                // Empty source clears the object in place and returns it.
                jobject.RemoveAll();
                return jobject;
            }

            if (!hasSpecialCharacters)
            {
                // Without special chars the same instance is filled, so callers holding it see the
                // new content.
                jobject.ReplaceAll(JObject.Parse(source));
                return jobject;
            }

            // special characters break the parse function, since they're characters that aren't
            // allowed in property names. Surrounding the names with " char can fix this, so this
            // does some effecient problem solving
            var substring = new StringBuilder(source);
            // Turns "<name>" into "\"$name\"". In this branch a new JObject is returned and the
            // passed instance is left unchanged.
            substring.Replace("<", "\"" + '$');
            substring.Replace(">", "\"");
            source = substring.ToString();

            jobject = JObject.Parse(source);
            return jobject;
        }

        public static List<KeyValuePair<string, JParam>> ToJParams(this JToken value, string parentJsonFile)
        {
            // Returns null when there is no "_parameters" object. A "_destination" value overrides
            // the file for every parameter.
            var dict = value.SelectToken("_parameters");
            var overrideJson = value.SelectToken("_destination");

            if (dict == null)
            {
                return null;
            }

            var result = new List<KeyValuePair<string, JParam>>();

            var parametersDict = dict.ToObject<Dictionary<string, string>>();
            var keys = new List<string>(parametersDict.Keys);
            var defaultJsonFile = parentJsonFile;
            foreach (var key in keys)
            {
                if(string.IsNullOrEmpty(parametersDict[key]))
                {
                    continue;
                }

                // Check for file: in route for JToken lookup
                string parentPath = string.Empty;
                string relativePath = string.Empty;

                var lastIndexOf = 0;
                parentJsonFile = defaultJsonFile;
                
                if (overrideJson != null)
                {
                    // With an override, a "file:" prefix in a route is not stripped, so it stays
                    // in the path.
                    parentJsonFile = overrideJson.Value<string>();
                }
                else
                {
                    var route = parametersDict[key];
                    lastIndexOf = route.IndexOf(":") + 1;
                    if (lastIndexOf > 1)
                    {
                        // Later keys in the loop that have no prefix of their own use the
                        // parent JSON file passed in.
                        parentJsonFile = parametersDict[key].Substring(0, (lastIndexOf - 1));
                    }
                }

                relativePath = parametersDict[key].Substring(lastIndexOf);
                
                if (!relativePath.Contains(","))
                {
                    parentPath = dict.Parent.Path();
                    AddJParamToCollection(result, key, relativePath, parentPath, parentJsonFile);
                    continue;
                }

                // Comma-separated routes give one JParam per path. Here parentPath stays empty, so
                // each path starts with ".".
                var mutliPathSplit = relativePath.Split(',');
                foreach (var split in mutliPathSplit)
                {
                    AddJParamToCollection(result, key, split, parentPath, parentJsonFile);
                }
            }

            return result;
        }

        static void AddJParamToCollection(List<KeyValuePair<string, JParam>> jParams, string parametersID, string relativePath, string parentPath, string parentJsonFile)
        {
            string absolutePath = string.Empty;

            // If path already contains parent path, using this won't extend the path, but use it as its the absolutePath
            // otherwise it will extend the parent path by the relative path
            if(relativePath.StartsWith(parentPath))
                absolutePath = relativePath;
            else
                absolutePath = parentPath + "." + relativePath;

            jParams.Add(new KeyValuePair<string, JParam>(parametersID, new JParam(parametersID, absolutePath, relativePath, parentPath, parentJsonFile)));
        }

        public static JToken Find(this JToken jToken, string propertyName)
        {
            return null;
        }

        public static string Path(this JToken jToken)
        {
            return string.Empty;
        }

        public static JObject SetPropertyContent(this JObject source, string name, object content)
        {
            var property = source.Property(name);

            if (property == null)
            {
                property = new JProperty(name, content);
                source.Add(property);
            }
            else
            {
                property.Value = JToken.FromObject(content);
            }

            return source;
        }

        /// <summary>
        /// Recursive merge. New properties are added, object values are merged, and any other value
        /// is overwritten by the incoming one.
        /// </summary>
        public static void MergeInto(this JContainer container, JToken token)
        {
            foreach (var prop in token.Children<JProperty>())
            {
                var p = prop;
                // SelectToken treats the name as a path, so a name containing '.' or '[' can match
                // a nested token.
                var existing = container.SelectToken(p.Name);
                if (existing == null)
                {
                    // doesn't contain, we can merge it directly is my understanding
                    container.Add(prop);
                    continue;
                }
                var obj = existing as JObject;
                if (obj == null)
                {
                    var property = (JProperty)existing.Parent;
                    property.Value = p.Value;
                    continue;
                }
                // needs to be recursive since it's not guaranteed that the p.Value is another JValue
                MergeInto(obj, p.Value);
            }
        }
               
        /// <summary>
        /// A non-object container is replaced by a clone of token. Otherwise neither input is
        /// modified.
        /// </summary>
        public static JToken GetMerged(this JToken container, JToken token)
        {
            if (container.Type != JTokenType.Object)
            {
                return token.DeepClone();
            }

            var jcontainer = (JContainer)container.DeepClone();

            MergeInto(jcontainer, token);

            return jcontainer;
        }
    }
}
#endregion
