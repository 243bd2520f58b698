/*
 * Loads image bytes stored as a TextAsset in Resources and decodes them into a Texture2D. The
 * texture goes to this object's RawImage or, if there is none, its Renderer's material. Loading
 * runs as a coroutine, using LoadAsync when useAsync is set and the game is playing, and a
 * synchronous load otherwise. LoadState tracks progress, so Cache skips a load already under way
 * or finished. DestroyTexture detaches the texture and resets the state to Initialized so the
 * image can be loaded again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadJpegTexture : BehaviourExt
{
	/// <summary>
	/// The order matters, because Cache compares states with &gt;=.
	/// </summary>
	public enum LoadState
	{
		Start,
		Initialized,
		Loading,
		Loaded,
	}

	[SerializeField]
	private string resourcePath;

	public string ResourcePath
	{
		get { return resourcePath; }
		set { resourcePath = value; }
	}

	[SerializeField]
	private bool useAsync;

	RawImage image;

	bool initialized;
	Material material;
	Texture2D texture2D;
	private LoadState state;

	private void Init()
	{
		if (image == null)
		{
			image = GetComponent<RawImage>();
		}
		// Renderer.material returns an instance, so changing its texture affects only this
		// renderer.
		if (image == null && GetComponent<Renderer>())
		{
			material = GetComponent<Renderer>().material;
		}

		state = LoadState.Initialized;
	}

    public void Load(string path)
    {
        StartCoroutine(LoadTexture(false, path));
    }

	public void Cache()
	{
		// Cache skips while loading or already loaded. Load itself has no such check.
		if (state >= LoadState.Loading)
		{
			return;
		}
		Load(ResourcePath);
	}	

	IEnumerator LoadTexture(bool oneFrameDelay, string path)
	{
		if (state == LoadState.Start)
		{
			Init();
		}

		state = LoadState.Loading;

		if (oneFrameDelay)
		{
			yield return null;
		}

		// Stops without loading when the object has neither a RawImage nor a Renderer.
		if (image == null && material == null)
		{
			yield break;
		}
        
		if (!string.IsNullOrEmpty(path))
		{
			TextAsset textAsset = null;

            if(!useAsync || (Application.isEditor && !Application.isPlaying))
            {
                textAsset = Resources.Load(path, typeof (TextAsset)) as TextAsset;
            }
            else
            {
                ResourceRequest request = Resources.LoadAsync(path, typeof(TextAsset));
                while (!request.isDone)
                {
                    yield return null;
                }
                textAsset = request.asset as TextAsset;
            }
            
			// A missing asset still ends in Loaded, so IsLoading turns false with no texture
			// assigned.
			if (textAsset == null)
			{
				state = LoadState.Loaded;
				yield break;
			}

			if (texture2D == null)
			{
				// A 4×4 texture is created once and reused. LoadImage resizes it to the decoded
				// image.
				texture2D = new Texture2D(4, 4);
			}
			texture2D.LoadImage(textAsset.bytes);

			// The TextAsset is unloaded once its bytes are decoded, since only the texture is
			// kept.
			Resources.UnloadAsset(textAsset);

			if (image != null)
			{
				image.texture = texture2D;
			}
			else
			{
				material.mainTexture = texture2D;
			}
		}

		state = LoadState.Loaded;
	}

	public Texture2D Texture2D
	{
		get { return texture2D; }
	}

	public bool IsLoading
	{
		get { return !(state == LoadState.Loaded); }
	}

	public void DestroyTexture()
	{
		if (image != null && image.mainTexture != null)
		{
			image.texture = null;
		}
		if (material != null && material.mainTexture != null)
		{
			material.mainTexture = null;
		}

		texture2D = null;
		// Unloading unused assets lets the detached texture be freed.
		Resources.UnloadUnusedAssets();
		state = LoadState.Initialized;
	}
}
