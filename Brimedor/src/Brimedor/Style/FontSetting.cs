/*
 * A serialisable bundle of text appearance values (font, size, style, colour and material) that
 * Unity saves with the owning asset and that the style classes copy onto UI text.
 */
using System;
using UnityEngine;

namespace Brimedor.Style
{
    [Serializable]
    public class FontSetting
    {
        [SerializeField] private Font font;
        [SerializeField] private int size;
        [SerializeField] private FontStyle style;
        /// <summary>
        /// Opaque white by default, so a new setting does not tint the text.
        /// </summary>
        [SerializeField] private Color color = new Color (1f, 1f, 1f, 1f);
        [SerializeField] private Material material;

        public FontSetting () { }

        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public FontStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public Material Material
        {
            get { return material; }
            set { material = value; }
        }
    }
}
