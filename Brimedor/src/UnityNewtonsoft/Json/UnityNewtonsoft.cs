// Stands in for the Json.NET build the project shipped as UnityNewtonsoft.Json. The real
// Newtonsoft.Json package does the work: Brimedor.csproj brings its names in by global usings and
// aliases. This file holds only the two names used fully qualified and the imported namespaces.

#region Brimedor's JSON namespace
namespace UnityNewtonsoft.Json
{
    /// <summary>
    /// For [UnityNewtonsoft.Json.JsonIgnore] (StageResult). Json.NET honours only its own
    /// attribute, so this one marks the property and nothing more.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
    public sealed class JsonIgnoreAttribute : System.Attribute
    {
    }

    /// <summary>
    /// For UnityNewtonsoft.Json.MissingMemberHandling.Ignore (DataSerializationManager).
    /// </summary>
    public static class MissingMemberHandling
    {
        public const Newtonsoft.Json.MissingMemberHandling Ignore = Newtonsoft.Json.MissingMemberHandling.Ignore;
    }
}

namespace UnityNewtonsoft.Json.Linq
{
}

namespace UnityNewtonsoft.Json.Serialization
{
}

namespace UnityNewtonsoft.Json.Converters
{
}
#endregion
