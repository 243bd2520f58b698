/*
 * Tints an image from a gradient by a fill value read each LateUpdate, also in edit mode. The
 * value comes from the slider if one is assigned, otherwise from the fill image's fillAmount,
 * otherwise 0. The last value is cached so the colour is reassigned only when the value changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.UI
{
	[ExecuteInEditMode]
	public class ImageFillColor : BehaviourExt
	{
		[SerializeField]
		private Image imageToColor;

		[SerializeField]
		private Image fillImage;
		
		[SerializeField]
		private Slider slider;

		[SerializeField]
		private Gradient gradient;

		private float previousFillAmount = -1;

		public void Reset()
		{
			imageToColor = GetComponentInChildren<Image>();
			fillImage = GetComponentInChildren<Image>();
		}

		public void Start()
		{
			UpdateLayout();
		}

		void UpdateLayout()
		{
			float fillAmount = 0;
			if(fillImage){
				fillAmount = fillImage.fillAmount;
			}
			// The slider is read after the fill image, so it wins when both are set.
			if(slider != null){
				fillAmount = slider.value;
			}
			UpdateLayout(fillAmount);
		}

		public void UpdateLayout(float value)
		{
			// previousFillAmount starts at -1, so the first call always applies a colour. For
			// example, a value of 0.5 takes the gradient's midpoint colour.
			if (imageToColor != null && Math.Abs(previousFillAmount - value) > Mathf.Epsilon)
			{
                imageToColor.color = gradient.Evaluate(value);
				previousFillAmount = value;
			}
		}

		public void LateUpdate()
		{
            UpdateLayout();
		}
	}
}
