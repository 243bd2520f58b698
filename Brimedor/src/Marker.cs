/*
 * Colours every arrow white for a valid target and red otherwise, skipping missing renderers or
 * materials; enabling and disabling both reset the arrows to white.
 */
using UnityEngine;

public class Marker : MonoBehaviour
{
	public MeshRenderer[] arrows;

	public bool ValidTarget
	{
		set
		{
			for (int i = 0; i < this.arrows.Length; i++)
			{
				MeshRenderer meshRenderer = this.arrows[i];
				if (!meshRenderer || !meshRenderer.material)
				{
					continue;
				}
				meshRenderer.material.color = value ? Color.white : Color.red;
			}
		}
	}

	private void OnEnable()
	{
		this.ValidTarget = true;
	}

	private void OnDisable()
	{
		this.ValidTarget = true;
	}
}
