/*
 * Fades the alpha of every child material that has a _Color property, as a pausable coroutine
 * started on each enable. After an optional Delay, alpha is interpolated over FadingLength. A
 * fade-in then snaps to 1 and disables itself. A fade-out either returns the object to the pool
 * under Prefab, or destroys the collected materials and Root (or this object).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeInOut : PausableCoroutineBehaviour {
	public bool FadeIn;
	public float Delay;
	public GameObject Root;
	[SerializeField]
	private bool pool;
	[NonSerialized]
	private GameObject prefab;
	public GameObject Prefab {
		get { return prefab; }
		set { prefab = value; }
	}

	private Color cachedColor;

	public float FadingLength = 0.1f;

	private List<Material> materials = new List<Material>();
	
	/// <summary>
	/// Materials are collected once here; renderers added later are not faded.
	/// </summary>
	public void Awake ()
	{	
		materials.Clear();
		Renderer[] rs = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < rs.Length; i++)
		{
			Renderer r = rs[i];
			if (!r)
			{
				Log.ErrorNullRef("VisualEffect", "renderers[" + i + "]", this);
				continue;
			}

			Material shared = r.sharedMaterial;
			if (!shared) continue;

			if (!shared.HasProperty("_Color"))
			{
				// Can't fade this material
				continue;
			}

			// Renderer.material gives a per-renderer instance, so fading does not touch the shared
			// material.
			Material material = r.material;
            if (!material)
            {
                Log.ErrorNullRef("VisualEffect", "material", r);
            }
            else
            {
                // A fade-in starts fully transparent so nothing shows during Delay.
                if (FadeIn)
                {
                    Color color = material.color;
                    color.a = 0;
                    material.color = color;
                }
                materials.Add(material);
            }
		}
	}

	/// <summary>
	/// Adding this component, or re-enabling it, starts the fade.
	/// </summary>
	public void OnEnable()
	{
		StartPausableCoroutine(DoFadeOut());
	}

	IEnumerator DoFadeOut()
	{
		float time = 0;
		while (time < Delay)
		{
			time += Time.deltaTime;
			yield return null;
		}
		
		time = 0;
		while (time < FadingLength)
		{
            for (int i = 0; i < materials.Count; i++)
            {
                Material material = materials[i];
                
                if (material != null)
                {
                    Color color = material.color;
                    if (FadeIn)
                    {
                        // With FadingLength 0.5 at time 0.25, alpha is 0.5 going in either
                        // direction.
                        color.a = Mathf.Lerp(0, 1, time / FadingLength);
                    }
                    else
                    {
                        color.a = Mathf.Lerp(1, 0, time / FadingLength);
                    }
                    material.color = color;
                }
            }
			time += Time.deltaTime;
			yield return null;
		}

		// The loop can end one frame short of the target, so a fade-in snaps every alpha to 1.
		if (FadeIn)
		{
			SetAllMaterialAlphas(1);
			enabled = false;
		}
		else if (pool && Prefab != null)
		{
			PutInPool();
		}
		else
		{
            for (int i = 0; i < materials.Count; i++)
            {
                Material material = materials[i];
                PoolService.Destroy(material);
            }
            PoolService.Destroy((Root ? Root : GameObject));
        }
	}

	private void SetAllMaterialAlphas(float alpha)
	{
		for (int i = 0; i < materials.Count; i++)
		{
			Material material = materials[i];
			Color color = material.color;
			color.a = alpha;
			material.color = color;
		}
	}

	public void PutInPool()
	{
		PoolService.Put(Prefab, GameObject);
		// Alphas are reset to 1 so a reused instance appears fully opaque.
		SetAllMaterialAlphas(1);
	}

	public void OnDestroy()
	{
		if (pool)
		{
		}
	}
}
