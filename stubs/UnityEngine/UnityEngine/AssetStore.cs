// Part of the engine stand-in (no Unity counterpart): the Resources folder on disk
// (EngineLoop.ResourcesPath). A Resources path names a file without its extension, matched without
// regard to case; the extension gives the asset:
//   .bytes .txt .csv .json .xml .html .htm .yaml .fnt   TextAsset (the file's bytes)
//   .asset                                              ScriptableObject read from JSON (JsonAssets)
//   .png .jpg .jpeg .tga .psd .gif .bmp .exr             Texture2D, or Sprite when one is asked for (blank)
//   .prefab                                             a blank prefab GameObject
//   .mat .shader .ttf .otf .anim .controller            blank Material, Shader, Font, AnimationClip, RuntimeAnimatorController
// Each file gives one object, kept until UnloadAsset or EngineLoop.Reset. Assets added with
// EngineLoop.AddResource come first. Asked for by type, art and prefabs that have no file are blank
// placeholders (unless EngineLoop.Placeholders is off).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    internal static class AssetStore
    {
        private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        private static readonly string[] TextExtensions = { ".bytes", ".txt", ".csv", ".json", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp", ".exr" };

        private static readonly Dictionary<string, Type> ArtExtensions = new Dictionary<string, Type>
        {
            { ".prefab", typeof(GameObject) },
            { ".mat", typeof(Material) },
            { ".shader", typeof(Shader) },
            { ".ttf", typeof(Font) },
            { ".otf", typeof(Font) },
            { ".anim", typeof(AnimationClip) },
            { ".controller", typeof(RuntimeAnimatorController) },
        };

        internal static void Clear()
        {
            registered.Clear();
            loaded.Clear();
        }

        internal static void Register(string path, Object asset) { registered[Key(path)] = asset; }

        internal static void Forget(Object asset)
        {
            foreach (string key in loaded.Where(e => ReferenceEquals(e.Value, asset)).Select(e => e.Key).ToList())
            {
                loaded.Remove(key);
            }
        }

        private static string Key(string path) { return path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

        internal static Object Load(string path, Type type)
        {
            type = type ?? typeof(Object);
            Object asset;
            if (registered.TryGetValue(Key(path), out asset) && (asset = OfType(asset, type)) != null)
            {
                return asset;
            }
            foreach (string file in FilesAt(path))
            {
                asset = OfType(FromFile(file, type), type);
                if (asset != null)
                {
                    return asset;
                }
            }
            if (EngineLoop.Placeholders && IsArt(type))
            {
                string key = "blank:" + Key(path) + "|" + type.FullName;
                if (!loaded.TryGetValue(key, out asset))
                {
                    asset = Blank(type, Path.GetFileName(path));
                    loaded[key] = asset;
                }
                return asset;
            }
            return null;
        }

        /// <summary>
        /// Every asset of the type in the folder at path and its subfolders, or in the file at path.
        /// </summary>
        internal static Object[] LoadAll(string path, Type type)
        {
            string key = Key(path);
            var found = new List<Object>();
            foreach (var entry in registered.OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                if (entry.Key == key || key.Length == 0 || entry.Key.StartsWith(key + "/", StringComparison.Ordinal))
                {
                    Object asset = OfType(entry.Value, type);
                    if (asset != null)
                    {
                        found.Add(asset);
                    }
                }
            }
            string folder = Resolve(EngineLoop.ResourcesPath, key);
            IEnumerable<string> files = folder != null
                ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                : FilesAt(path);
            foreach (string file in files)
            {
                Object asset = OfType(FromFile(file, type), type);
                if (asset != null)
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// A blank asset of the type, named: a prefab for GameObject, a new ScriptableObject, a blank
        /// Sprite, Material...; null for types that can't be made blank.
        /// </summary>
        internal static Object Blank(Type type, string name)
        {
            Object asset;
            if (type == typeof(GameObject))
            {
                asset = EngineLoop.CreatePrefab(name);
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                asset = ScriptableObject.CreateInstance(type);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type)
                && type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            else
            {
                return null;
            }
            asset.name = name;
            return asset;
        }

        private static bool IsArt(Type type)
        {
            return type != typeof(Object) && typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type)
                && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset);
        }

        // The asset itself if it is of the type, or the component of that type on a prefab.
        private static Object OfType(Object asset, Type type)
        {
            if (asset == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            GameObject prefab = asset as GameObject;
            return prefab != null && typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
        }

        private static Object FromFile(string file, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (TextExtensions.Contains(extension))
            {
                return Cached(file, () => new TextAsset(File.ReadAllBytes(file)) { name = name });
            }
            if (extension == ".asset")
            {
                Object asset;
                if (!loaded.TryGetValue(file, out asset))
                {
                    asset = JsonAssets.Read(file, type, a => loaded[file] = a);
                }
                return asset;
            }
            if (ImageExtensions.Contains(extension))
            {
                var texture = (Texture2D)Cached(file, () => new Texture2D { name = name });
                return type == typeof(Sprite) ? Cached(file + "|sprite", () => new Sprite { name = name, texture = texture }) : texture;
            }
            Type art;
            if (ArtExtensions.TryGetValue(extension, out art))
            {
                return Cached(file, () => Blank(art, name));
            }
            return null;
        }

        private static Object Cached(string key, Func<Object> make)
        {
            Object asset;
            if (!loaded.TryGetValue(key, out asset))
            {
                asset = make();
                loaded[key] = asset;
            }
            return asset;
        }

        // The files whose name without extension is the path's last part, in its folder.
        private static IEnumerable<string> FilesAt(string path)
        {
            string key = Key(path);
            int slash = key.LastIndexOf('/');
            string folder = Resolve(EngineLoop.ResourcesPath, slash < 0 ? string.Empty : key.Substring(0, slash));
            if (folder == null)
            {
                return Enumerable.Empty<string>();
            }
            string last = key.Substring(slash + 1);
            return Directory.GetFiles(folder)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal);
        }

        // The folder at the relative path under root, matching each part without regard to case.
        private static string Resolve(string root, string relative)
        {
            if (!Directory.Exists(root))
            {
                return null;
            }
            string current = root;
            foreach (string part in relative.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Directory.GetDirectories(current)
                    .FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }
    }
}
