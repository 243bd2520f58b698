/*
 * Lays children out in a row, following Unity's horizontal layout sizing rules, and then shifts
 * each child vertically by a curve of its horizontal distance from the group's origin.
 * CalcAlongAxis reports min, preferred and flexible sizes to the layout system, and
 * SetChildrenAlongAxis sizes and positions the children. Unity runs the horizontal calculation and
 * placement before the vertical ones, so the vertical pass can read the x positions already set.
 * This ordering is what lets the curve offset depend on x.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.UI
{
	[ExecuteInEditMode]
	public class CurvedHorizontalLayoutGroup : LayoutGroup
	{
		/// <summary>
		/// Sampled with the normalized distance 0 to 1; the multiplier scales the result into
		/// layout units.
		/// </summary>
		[SerializeField]
		private AnimationCurve curve;
		[SerializeField]
		private float multiplier;

		[SerializeField]
		protected float m_Spacing = 0;

		[SerializeField]
		protected bool m_ChildForceExpandWidth = true;

		[SerializeField]
		protected bool m_ChildForceExpandHeight = true;

		public float spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }
		public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { SetProperty(ref m_ChildForceExpandWidth, value); } }
		public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { SetProperty(ref m_ChildForceExpandHeight, value); } }

        /// <summary>
        /// Along the layout axis the child sizes and spacings are summed, and across the other axis
        /// the largest child plus padding is kept. Example: three children with preferred width 50,
        /// spacing 10 and no padding give 60 × 3 = 180, and removing the trailing spacing leaves
        /// 170.
        /// </summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float combinedPadding = (axis == 0 ? padding.horizontal : padding.vertical);
	        float totalMin = combinedPadding;
	        float totalPreferred = combinedPadding;
            float totalFlexible = 0;

	        // Since every caller passes isVertical false, axis 1 (height) is the cross axis.
	        bool alongOtherAxis = (isVertical ^ (axis == 1));
            for (int i = 0; i < rectChildren.Count; i++)
	        {
                RectTransform child = rectChildren[i];
		        float min = LayoutUtility.GetMinSize(child, axis);
                float preferred = LayoutUtility.GetPreferredSize(child, axis);
                float flexible = LayoutUtility.GetFlexibleSize(child, axis);

		        // Force-expand gives every child a flexible weight of at least 1.
		        if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
			        flexible = Mathf.Max(flexible, 1);

		        if (alongOtherAxis)
		        {
			        totalMin = Mathf.Max(min + combinedPadding, totalMin);
                    totalPreferred = Mathf.Max(preferred+ combinedPadding, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
		        }
		        else
		        {
			        totalMin += min + spacing;
                    totalPreferred += preferred + spacing;

			        // Increment flexible size with element's flexible size.
                    totalFlexible += flexible;
		        }
	        }

            // A spacing is added after every child, so one is removed here. The count check keeps
            // an empty group at just its padding.
            if (!alongOtherAxis && rectChildren.Count > 0)
            {
                totalMin -= spacing;
                totalPreferred -= spacing;
            }
            // Keeps preferred from falling below min.
            totalPreferred = Mathf.Max(totalMin, totalPreferred);
            SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
        }

		protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = rectTransform.rect.size[axis];
            bool alongOtherAxis = (isVertical ^ (axis == 1));
            if (alongOtherAxis)
            {
                float innerSize = size - (axis == 0 ? padding.horizontal : padding.vertical);
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform child = rectChildren[i];
                    float min = LayoutUtility.GetMinSize(child, axis);
                    float preferred = LayoutUtility.GetPreferredSize(child, axis);
                    float flexible = LayoutUtility.GetFlexibleSize(child, axis);

                    if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
                        flexible = Mathf.Max(flexible, 1);

                    // On the cross axis, each child fills the inner size clamped between its min
                    // and either the full size (if flexible) or its preferred size.
                    float requiredSpace = Mathf.Clamp(innerSize, min, flexible > 0 ? size : preferred);
                    float startOffset = GetStartOffset(axis, requiredSpace);
                    // The curve offset is applied only in this cross-axis branch, which is the
                    // vertical pass. It reads the localPosition.x set by the earlier horizontal
                    // pass.
                    startOffset += CalculateVerticalOffset(child, 0);

                    SetChildAlongAxis(child, axis, startOffset, requiredSpace);
                }
            }
            else
            {
                float pos = (axis == 0 ? padding.left : padding.top);
                // When nothing is flexible and the preferred content fits, GetStartOffset places
                // the block by the group's alignment instead of at the padding edge.
                if (GetTotalFlexibleSize(axis) == 0 && GetTotalPreferredSize(axis) < size)
                    pos = GetStartOffset(axis, GetTotalPreferredSize(axis) - (axis == 0 ? padding.horizontal : padding.vertical));

                float minMaxLerp = 0;
                // The guard avoids dividing by zero. Example: total min 100, total preferred 200
                // and size 150 give 0.5, so each child sits halfway between its min and preferred
                // size.
                if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis))
                    minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));

                float scaleFactor = 0;
                // Leftover space is shared by flexible weight: size 300, preferred 200 and total
                // flexible 2 give 50 extra per unit of weight.
                if (size > GetTotalPreferredSize(axis) && GetTotalFlexibleSize(axis) > 0)
                    scaleFactor = ((size - GetTotalPreferredSize(axis)) / GetTotalFlexibleSize(axis));

                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform child = rectChildren[i];
                    float min = LayoutUtility.GetMinSize(child, axis);
                    float preferred = LayoutUtility.GetPreferredSize(child, axis);
                    float flexible = LayoutUtility.GetFlexibleSize(child, axis);

                    if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
                        flexible = Mathf.Max(flexible, 1);

                    float childSize = Mathf.Lerp(min, preferred, minMaxLerp);
                    childSize += flexible * scaleFactor;
                    SetChildAlongAxis(child, axis, pos, childSize);
                    pos += childSize + spacing;
                }
            }
        }

        private float CalculateVerticalOffset(RectTransform child, int axis)
        {
            // Example: width 400 and x = ±100 give 0.25, so the offset is curve(0.25) ×
            // −multiplier. Children at equal distances left and right get the same offset.
            var width = rectTransform.rect.width;
            var x = Mathf.Abs(child.localPosition.x);
            return curve.Evaluate(Mathf.Clamp01(x / width)) * (multiplier * -1);
        }

        public override void CalculateLayoutInputHorizontal()
        {
            // The base call collects rectChildren, which both this pass and the vertical pass use.
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, false); 
        }

        public override void CalculateLayoutInputVertical()
        {
            CalcAlongAxis(1, false);
        }

        public override void SetLayoutHorizontal()
        {
            SetChildrenAlongAxis(0, false);
        }

        public override void SetLayoutVertical()
        {
            SetChildrenAlongAxis(1, false);
        }
    }
}
