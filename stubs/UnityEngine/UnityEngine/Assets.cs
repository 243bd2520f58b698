// Stand-in for the engine's asset types: TextAsset (real text and bytes), and the art the game only
// passes around, blank here (Texture, Texture2D, RenderTexture, Sprite, Material, Shader, Font,
// Mesh, AnimationClip, RuntimeAnimatorController, AssetBundle). A Material keeps the values set on it.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public byte[] bytes { get { return data; } }

        /// <summary>
        /// The bytes as UTF-8, without a byte order mark.
        /// </summary>
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Nothing is decoded; the texture stays blank.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class RenderTexture : Texture
    {
    }

    public sealed class Sprite : Object
    {
        private Texture2D spriteTexture;

        public Texture2D texture
        {
            get { return spriteTexture ?? (spriteTexture = new Texture2D { name = name }); }
            internal set { spriteTexture = value; }
        }

        /// <summary>
        /// Always the whole texture here; in Unity it is the sprite's own rectangle inside its
        /// texture, which is smaller for a sprite cut from an atlas.
        /// </summary>
        public Rect textureRect { get { return new Rect(0f, 0f, texture.width, texture.height); } }
    }

    public sealed class Shader : Object
    {
    }

    public sealed class Font : Object
    {
    }

    public sealed class AnimationClip : Object
    {
        /// <summary>
        /// Settable here and 0 until set; in Unity, length is read-only and comes from the clip's
        /// keyframes.
        /// </summary>
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public sealed class AssetBundle : Object
    {
        /// <summary>
        /// No bundle is ever downloaded here, so none holds an asset.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            return null;
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int vertexCount { get { return vertices.Length; } }

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
            colors = new Color[0];
            colors32 = new Color32[0];
        }
    }

    /// <summary>
    /// Its blank shader has every property; values set are kept and read back.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            values = new Dictionary<string, object>(source.values);
        }

        // A blank material has a blank shader.
        internal Material() : this(new Shader { name = "Blank" })
        {
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return Get<Texture>("_MainTex", null); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex_ST_Offset", Vector2.zero); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return Get("_MainTex_ST_Scale", Vector2.one); }
            set { values["_MainTex_ST_Scale"] = value; }
        }

        /// <summary>
        /// True for any name here; in Unity it is false for a property that the material's shader
        /// lacks.
        /// </summary>
        public bool HasProperty(string name) { return true; }

        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInt(string name, int value) { values[name] = value; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public void SetTexture(string name, Texture value) { values[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { values[name + "_ST_Offset"] = value; }

        private T Get<T>(string name, T fallback)
        {
            object value;
            return values.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }
    }
}
