// Stand-in for UnityEngine.UI's graphics (Graphic, Text, Image, RawImage): they keep their state
// (colour, text, sprite, fill...), nothing is drawn. A graphic's default material is a shared blank
// one, as in the engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material defaultMaterial;

        [SerializeField] private Color m_Color = Color.white;
        private Material m_Material;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                return defaultMaterial ?? (defaultMaterial = new Material(new Shader { name = "UI/Default" }) { name = "Default UI Material" });
            }
            set { m_Material = value; }
        }

        /// <summary>
        /// Null in this stub, where Unity's Graphic gives a shared white texture.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>
        /// Tweens the rendered colour, which nothing shows here; color stays.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
        }

        public virtual void SetNativeSize()
        {
        }

        protected virtual void UpdateGeometry()
        {
        }

        protected virtual void UpdateMaterial()
        {
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Type type { get; set; }
        public bool preserveAspect { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// With no sprite this gives null, where Unity falls back to the material's main texture or
        /// a white texture.
        /// </summary>
        public override Texture mainTexture { get { return m_Sprite != null ? m_Sprite.texture : null; } }

        /// <summary>
        /// The size of the sprite.
        /// </summary>
        public override void SetNativeSize()
        {
            // Unity divides the sprite's rect by its pixels per unit and first sets anchorMax to
            // anchorMin; this stub copies textureRect.size as it is and leaves the anchors alone.
            if (m_Sprite != null)
            {
                rectTransform.sizeDelta = m_Sprite.textureRect.size;
            }
        }
    }

    public class RawImage : Graphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set { m_UVRect = value; }
        }

        public override Texture mainTexture { get { return m_Texture; } }
    }
}
