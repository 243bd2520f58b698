/*
 * Json.NET settings presets shared by the serialization code, plus a contract resolver that drops
 * every property Json.NET cannot write to, so getter-only values are left out of the JSON. All
 * four presets reject JSON members that have no matching property, and they leave nulls and
 * default values out of what they write. They differ only in whether read-only properties are
 * dropped and whether enums are written as names.
 */
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;

public class IgnoreReadonlyPropertiesContractResolver : DefaultContractResolver
{
    // make very sure this is some kind of singleton or something <_<
    public static readonly IgnoreReadonlyPropertiesContractResolver Instance = new IgnoreReadonlyPropertiesContractResolver();
    /// <summary>
    /// The constructor is private, so the shared Instance is the only resolver. Json.NET caches the
    /// contracts it builds on each resolver instance, so reusing one instance means each type is
    /// reflected only once.
    /// </summary>
    private IgnoreReadonlyPropertiesContractResolver():base()
    {

    }

    protected override JsonProperty CreateProperty(global::System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
    {
        JsonProperty jsonProperty = base.CreateProperty(member, memberSerialization);
        // Writable is false for a property with no usable setter, such as a getter-only property.
        // Marking it Ignored keeps it out of the output.
        if (!jsonProperty.Writable)
        {
            jsonProperty.Ignored = true;
        }
        return jsonProperty;
    }
}

public static class JsonTools
{
    public static readonly JsonSerializerSettings DebugSerializerSettings;
    public static readonly JsonSerializerSettings NetworkSerializerSettings;
    public static readonly JsonSerializerSettings RulesExportSerializerSettings;
    public static readonly JsonSerializerSettings GameServerExportSerializerSettings;

    /// <summary>
    /// Runs once, before any preset is first read. DefaultValueHandling.Ignore leaves out fields
    /// holding their type default, such as 0, false or null.
    /// </summary>
    static JsonTools()
    {
        DebugSerializerSettings = new JsonSerializerSettings();
        DebugSerializerSettings.MissingMemberHandling = MissingMemberHandling.Error;
        DebugSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
        DebugSerializerSettings.DefaultValueHandling = DefaultValueHandling.Ignore;
        // Enums are written as their member names instead of their numeric values.
        DebugSerializerSettings.Converters.Add(new StringEnumConverter());
        DebugSerializerSettings.ContractResolver = IgnoreReadonlyPropertiesContractResolver.Instance;

        // No resolver and no converter here, so read-only properties are written and enums come
        // out as integers.
        NetworkSerializerSettings = new JsonSerializerSettings();
        NetworkSerializerSettings.MissingMemberHandling = MissingMemberHandling.Error;
        NetworkSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
        NetworkSerializerSettings.DefaultValueHandling = DefaultValueHandling.Ignore;

        // Same as the debug preset, except that enums stay numeric.
        RulesExportSerializerSettings = new JsonSerializerSettings();
        RulesExportSerializerSettings.MissingMemberHandling = MissingMemberHandling.Error;
        RulesExportSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
        RulesExportSerializerSettings.DefaultValueHandling = DefaultValueHandling.Ignore;
        RulesExportSerializerSettings.ContractResolver = IgnoreReadonlyPropertiesContractResolver.Instance;

        // Identical to the debug preset. It is kept as a separate object so the two can be changed
        // independently.
        GameServerExportSerializerSettings = new JsonSerializerSettings();
        GameServerExportSerializerSettings.MissingMemberHandling = MissingMemberHandling.Error;
        GameServerExportSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
        GameServerExportSerializerSettings.DefaultValueHandling = DefaultValueHandling.Ignore;
        GameServerExportSerializerSettings.ContractResolver = IgnoreReadonlyPropertiesContractResolver.Instance;
        GameServerExportSerializerSettings.Converters.Add(new StringEnumConverter());
    }
}
