// Stand-in for UnityEngine.ScriptableObject: a data asset. Resources loads the game's ones from JSON
// files (AssetStore).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }
}
