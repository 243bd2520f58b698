/*
 * Arranges the child RectTransforms evenly around an ellipse and updates them every LateUpdate, in
 * the editor as well as in play mode. The ring turns at m_speed degrees per second, and the mouse
 * scroll wheel adds to its start angle. The radius comes from this rect's size, limited by the
 * layout sizes of the first child. After the children are placed, their sibling order is rebuilt
 * by height so that lower children draw on top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CircleLayoutGroup : MonoBehaviour
{
    [SerializeField]
    protected RectOffset m_padding;

    [SerializeField]
    protected float m_startAngle;

    [SerializeField]
    protected float m_speed;

    private RectTransform m_rectTransform;

    private RectTransform[] m_rectChildren;

    private float setAngle;

    [SerializeField]
    protected float m_aspect = 1f;

    [SerializeField]
    protected bool m_ChildForceExpandWidth = true;

    [SerializeField]
    protected bool m_ChildForceExpandHeight = true;

    public RectOffset padding
    {
        get
        {
            return m_padding;
        }
        set
        {
            m_padding = value;
        }
    }

    public float aspectRatio
    {
        get
        {
            return m_aspect;
        }
        set
        {
            m_aspect = value;
        }
    }

    public float startAngle
    {
        get
        {
            return m_startAngle;
        }
        set
        {
            m_startAngle = value;
        }
    }

    public float animate
    {
        get
        {
            return m_speed;
        }
        set
        {
            m_speed = value;
        }
    }

    public bool childForceExpandWidth
    {
        get
        {
            return m_ChildForceExpandWidth;
        }
        set
        {
            m_ChildForceExpandWidth = value;
        }
    }

    public bool childForceExpandHeight
    {
        get
        {
            return m_ChildForceExpandHeight;
        }
        set
        {
            m_ChildForceExpandHeight = value;
        }
    }

    private RectTransform rectTransform
    {
        get
        {
            if (m_rectTransform == null)
            {
                m_rectTransform = base.transform as RectTransform;
            }
            return m_rectTransform;
        }
    }

    private RectTransform[] rectChildren
    {
        get
        {
            // The cached array is rebuilt only when it is null or the child count differs, so
            // children that are reordered while the count stays the same keep their old slots.
            if (m_rectChildren == null || m_rectChildren.Length != rectTransform.childCount)
            {
                m_rectChildren = new RectTransform[rectTransform.childCount];
                for (int i = 0; i < rectTransform.childCount; i++)
                {
                    m_rectChildren[i] = (rectTransform.GetChild(i) as RectTransform);
                }
            }
            return m_rectChildren;
        }
    }

    public void CalculateLayoutInputVertical()
    {
    }

    private void LateUpdate()
    {
        // Each unit of scroll axis turns the ring by 10 degrees, and the offset stays in
        // startAngle.
        startAngle += Input.GetAxis("Mouse ScrollWheel") * 10f;
        setAngle = startAngle + Time.time * m_speed;
        SetPositions();
    }

    private void SetPositions()
    {
        if (rectChildren.Length == 0)
        {
            return;
        }
        Vector2 size = rectTransform.rect.size;
        float width = size.x - padding.horizontal;
        float height = size.y - padding.vertical;
        // Six children give a step of 60 degrees.
        float angleStep = 360f / rectChildren.Length;
        // Only the first child's layout sizes are read, so every child is treated as if it had the
        // same limits.
        float minWidth = LayoutUtility.GetMinSize(rectChildren[0], 0);
        float minHeight = LayoutUtility.GetMinSize(rectChildren[0], 1);
        float preferredWidth = LayoutUtility.GetPreferredSize(rectChildren[0], 0);
        float preferredHeight = LayoutUtility.GetPreferredSize(rectChildren[0], 1);
        float flexibleWidth = LayoutUtility.GetFlexibleSize(rectChildren[0], 0);
        float flexibleHeight = LayoutUtility.GetFlexibleSize(rectChildren[0], 1);
        if (childForceExpandWidth)
        {
            flexibleHeight = Mathf.Max(flexibleHeight, 1f);
        }
        if (childForceExpandHeight)
        {
            flexibleWidth = Mathf.Max(flexibleWidth, 1f);
        }
        // A child that reports no preferred size falls back to five times its current rect size.
        if (preferredWidth == 0f)
        {
            preferredWidth = rectChildren[0].rect.size.x * 5f;
        }
        if (preferredHeight == 0f)
        {
            preferredHeight = rectChildren[0].rect.size.y * 5f;
        }
        // When the flexible value is positive, the upper bound becomes the full rect size;
        // otherwise the preferred size caps the usable width or height.
        float x = Mathf.Clamp(width, minWidth, (flexibleHeight > 0f) ? size.x : preferredWidth);
        float y = Mathf.Clamp(height, minHeight, (flexibleWidth > 0f) ? size.y : preferredHeight);
        for (int i = 0; i < rectChildren.Length; i++)
        {
            RectTransform rectTransform = rectChildren[i];
            float angle = angleStep * i + setAngle;
            // Using half the smaller extent keeps the circle inside the rect before the aspect
            // stretch is applied.
            float radius = Mathf.Min(x, y) * 0.5f;
            // Sin drives x and cos drives y, so angle 0 is at the top and angles increase
            // clockwise. An aspect below 1 widens x by 2 minus the aspect, so 0.5 gives 1.5. An
            // aspect above 1 stretches y by the aspect value.
            rectTransform.localPosition = new Vector3(Mathf.Sin(angle * ((float)System.Math.PI / 180f)) * ((aspectRatio < 1f) ? (2f - aspectRatio) : 1f), Mathf.Cos(angle * ((float)System.Math.PI / 180f)) * ((aspectRatio > 1f) ? aspectRatio : 1f), 0f) * radius;
            // Shifts the centre by half the padding difference on each axis.
            rectTransform.localPosition += new Vector3(padding.left - padding.right, padding.bottom - padding.top) * 0.5f;
        }
        Sort();
    }

    private void Sort()
    {
        // The list is sorted by ascending world y, and each child is then moved to the front of
        // the sibling list. The highest child ends up first and draws behind, while the lowest
        // child ends up last and draws on top.
        List<RectTransform> list = new List<RectTransform>(rectChildren);
        list.Sort(SortByY);
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            list[i].SetAsFirstSibling();
        }
    }

    private int SortByY(RectTransform a, RectTransform b)
    {
        // The difference is truncated to an int, so children less than one unit apart in y compare
        // as equal.
        return (int)(a.position.y - b.position.y);
    }
}
