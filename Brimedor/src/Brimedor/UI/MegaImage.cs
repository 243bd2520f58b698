using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.UI
{
	/// <summary>
	/// An Image whose material takes a decolour and an overbright amount, like the units' shader
	/// (see RenderUtils). The image gets a material of its own the first time a value is applied.
	/// </summary>
	public class MegaImage : Image
	{
		[SerializeField]
		private float deColor;

		[SerializeField]
		private float overbright;

		private Material ownMaterial;

		/// <summary>
		/// 0 keeps the colours, 1 shows the image in grey.
		/// </summary>
		public float DeColor
		{
			get { return deColor; }
			set
			{
				deColor = value;
				Update();
			}
		}

		/// <summary>
		/// Brightness added over the colours; 0 adds none.
		/// </summary>
		public float Overbright
		{
			get { return overbright; }
			set
			{
				overbright = value;
				Update();
			}
		}

		/// <summary>
		/// Writes both values into the image's material. Runs every frame and after each change.
		/// </summary>
		public void Update()
		{
			if (ownMaterial == null || material != ownMaterial)
			{
				ownMaterial = new Material(material);
				material = ownMaterial;
			}
			ownMaterial.SetFloat(RenderUtils.DeColorProp, deColor);
			ownMaterial.SetFloat(RenderUtils.OverbrightProp, overbright);
		}
	}
}
