// Stand-in for UnityEngine.Resources: loads assets from the Resources folder on disk (AssetStore
// says which file gives what). Async loads complete on the next frame.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return AssetStore.Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance) { return AssetStore.Load(path, systemTypeInstance); }
        public static T Load<T>(string path) where T : Object { return (T)AssetStore.Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Array.ConvertAll(AssetStore.LoadAll(path, typeof(T)), o => (T)o);
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest();
            EngineLoop.NextFrame(() =>
            {
                request.loaded = AssetStore.Load(path, type);
                request.Complete();
            });
            return request;
        }

        /// <summary>
        /// The next Load of its path reads the file again.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { AssetStore.Forget(assetToUnload); }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var operation = new AsyncOperation();
            EngineLoop.NextFrame(operation.Complete);
            return operation;
        }
    }
}
