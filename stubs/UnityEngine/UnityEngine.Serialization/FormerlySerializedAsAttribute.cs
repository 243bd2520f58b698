// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute: an old field name for the
// inspector's data; nothing to do here.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
