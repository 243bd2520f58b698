/*
 * Loads a texture from Resources when enabled and releases it when disabled or destroyed,
 * assigning it to a RawImage or the Renderer's material. On screens where either side exceeds
 * maxLowresScreenSize, it first tries the path plus highresPathExtension, then falls back to the
 * base path. A static count per resourcePath, shared by all instances, records how many enabled
 * components use each path. The texture is unloaded only when that count reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadTextureWhileEnabled : MonoBehaviour
{
	private static Dictionary<string, int> resourcesLoaded = new Dictionary<string, int>();

	public string highresPathExtension = "_x2";
	public int maxLowresScreenSize = 1024;
	public string resourcePath;
	[SerializeField]
	private Rect uvRectangle = new Rect(0f, 0f, 1f, 1f);

	private bool forceLowres;
	private RawImage image;
	bool initialized;
	private Material material;
	private bool loaded;

	private void Init()
	{
		if (image == null)
		{
			image = GetComponent<RawImage>();
		}
		if (image == null)
		{
			var r = GetComponent<Renderer>();
			if (r != null)
			{
				material = r.material;
			}
		}

		initialized = true;
	}

	public void OnEnable()
	{
		if (!initialized)
		{
			Init();
		}
		
		if (image == null && material == null)
		{
            Log.WarnNullRef("Resources", "material", this);
			return;
		}

		var path = resourcePath;

		// Example: on a 1920×1080 screen with the default limit of 1024, it tries resourcePath +
		// "_x2" first.
		var useHighress = !forceLowres && (Screen.height > maxLowresScreenSize || Screen.width > maxLowresScreenSize)
							 && !string.IsNullOrEmpty(highresPathExtension);

			Texture texture = null;
		if (useHighress)
		{
			path = resourcePath + highresPathExtension;
			texture = Resources.Load(path) as Texture;
        }

		if (texture == null)
		{
			path = resourcePath;
			texture = Resources.Load(path) as Texture;
		}

		// Counted under the base resourcePath even when the high-res file was loaded, so both
		// variants share one count.
		if (resourcesLoaded.ContainsKey(resourcePath))
		{
			resourcesLoaded[resourcePath]++;
		}
		else
		{
			resourcesLoaded.Add(resourcePath, 1);
		}
		// Set even when no texture was found, so the matching disable still decrements the count.
		loaded = true;

		if (texture != null)
		{
			if (image != null)
			{
				image.texture = texture;
				image.uvRect = uvRectangle;
			}
			else
			{
				material.mainTexture = texture;
			}
		}
		else
		{
			Log.Error("Resources", "Texture not found in resources on " + path + ".", gameObject);
		}
	}

	public void OnDisable()
	{
		UnloadTexture();
	}

	public void OnDestroy()
	{
		UnloadTexture();
		if (material != null)
		{
			// The material here is the instance made by Renderer.material, so it is destroyed
			// along with this component.
			PoolService.Destroy(material);
			material = null;
		}
	}

	private void UnloadTexture()
	{
		// OnDestroy follows OnDisable. This guard makes the second call a no-op, so the count
		// drops only once per enable.
		if (!loaded)
		{
			return;
		}
		loaded = false;

		if (resourcesLoaded.ContainsKey(resourcePath))
		{
			resourcesLoaded[resourcePath]--;

			if (resourcesLoaded[resourcePath] <= 0)
			{
				if (image != null)
				{
					var tex = image.mainTexture;
					if (tex != null)
					{
						Resources.UnloadAsset(tex);
					}
					image.texture = null;
				}
				else if (material != null && material.mainTexture != null)
				{
					Resources.UnloadAsset(material.mainTexture);
					material.mainTexture = null;
				}
			}
		}
	}
}
