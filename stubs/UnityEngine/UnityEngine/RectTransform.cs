// Stand-in for UnityEngine.RectTransform: the Transform of UI objects. The anchored position is the
// local position's x and y; the rect's size is the parent's size between the anchors plus
// sizeDelta, placed about the pivot.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Rect rect
        {
            get
            {
                RectTransform parentRect = parent as RectTransform;
                Vector2 parentSize = parentRect != null ? parentRect.rect.size : Vector2.zero;
                Vector2 stretch = anchorMax - anchorMin;
                Vector2 size = new Vector2(parentSize.x * stretch.x, parentSize.y * stretch.y) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
    }
}
