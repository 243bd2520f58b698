// Stand-in for UnityEngine.Rect and UnityEngine.RectOffset: a 2D rectangle with real maths, and
// the padding of a layout.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        [SerializeField] private float m_XMin;
        [SerializeField] private float m_YMin;
        [SerializeField] private float m_Width;
        [SerializeField] private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y)
        {
        }

        public float x { get { return m_XMin; } set { m_XMin = value; } }
        public float y { get { return m_YMin; } set { m_YMin = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        /// <summary>
        /// Read-only in this stub, like min and max below, unlike Unity, where these also have
        /// setters.
        /// </summary>
        public Vector2 position { get { return new Vector2(m_XMin, m_YMin); } }

        public Vector2 size
        {
            get { return new Vector2(m_Width, m_Height); }
            set { m_Width = value.x; m_Height = value.y; }
        }

        public Vector2 center
        {
            get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); }
            set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; }
        }

        public Vector2 min { get { return new Vector2(xMin, yMin); } }

        public Vector2 max { get { return new Vector2(xMax, yMax); } }

        /// <summary>
        /// Moving an edge keeps the opposite edge in place.
        /// </summary>
        public float xMin
        {
            get { return m_XMin; }
            set { float oldXMax = xMax; m_XMin = value; m_Width = oldXMax - m_XMin; }
        }

        public float yMin
        {
            get { return m_YMin; }
            set { float oldYMax = yMax; m_YMin = value; m_Height = oldYMax - m_YMin; }
        }

        public float xMax
        {
            get { return m_Width + m_XMin; }
            set { m_Width = value - m_XMin; }
        }

        public float yMax
        {
            get { return m_Height + m_YMin; }
            set { m_Height = value - m_YMin; }
        }

        /// <summary>
        /// True when the point lies inside; the min edges are included, the max edges are not.
        /// Negative sizes count as well.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            // Negative sizes count here, unlike Unity's one-argument Contains, which handles them
            // only in the overload with allowInverse set to true; a flipped rect gives true here
            // and false there.
            return point.x >= Math.Min(xMin, xMax) && point.x < Math.Max(xMin, xMax)
                && point.y >= Math.Min(yMin, yMax) && point.y < Math.Max(yMin, yMax);
        }

        /// <summary>
        /// Both rects are normalized first in this stub, unlike Unity's one-argument Overlaps,
        /// which normalizes only when allowInverse is true.
        /// </summary>
        public bool Overlaps(Rect other)
        {
            Rect a = Normalized(this);
            Rect b = Normalized(other);
            return b.xMax > a.xMin && b.xMin < a.xMax && b.yMax > a.yMin && b.yMin < a.yMax;
        }

        private static Rect Normalized(Rect r)
        {
            return new Rect(Math.Min(r.xMin, r.xMax), Math.Min(r.yMin, r.yMax), Math.Abs(r.width), Math.Abs(r.height));
        }

        public override string ToString()
        {
            return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    [Serializable]
    public class RectOffset
    {
        [SerializeField] private int m_Left;
        [SerializeField] private int m_Right;
        [SerializeField] private int m_Top;
        [SerializeField] private int m_Bottom;

        public int left { get { return m_Left; } set { m_Left = value; } }
        public int right { get { return m_Right; } set { m_Right = value; } }
        public int top { get { return m_Top; } set { m_Top = value; } }
        public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }
        public int horizontal { get { return m_Left + m_Right; } }
        public int vertical { get { return m_Top + m_Bottom; } }
    }
}
