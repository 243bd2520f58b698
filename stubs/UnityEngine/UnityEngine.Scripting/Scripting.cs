// Stand-in for the UnityEngine.Scripting namespace, which files import but use nothing from. A
// namespace only exists for other assemblies through a type in it, hence the empty one.
namespace UnityEngine.Scripting
{
    internal static class NamespaceMarker
    {
    }
}
