/*
 * Holds a settings object of type TData as protobuf data and uploads it as a base64 save game.
 * Load must run first; until then the loop only waits. Afterwards, while no Stage is playing,
 * changes flagged by SetDirty are uploaded once the upload cooldown and then the change delay have
 * run out.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

public abstract class DatabaseStoredSettings<T, TData> : Singleton<T> where T : class where TData : class, new()
{
	[UsedImplicitly]
	protected void Start()
	{
		this.StartCoroutine(this.Loop());
	}

	protected abstract void OnLoaded(bool success);

	/// <summary>
	/// With the defaults, a SetDirty just after an upload waits 2 seconds of cooldown, then 1
	/// second of change delay, so the next upload comes about 3 seconds later.
	/// </summary>
	private IEnumerator Loop()
	{
		while (!this.Loaded)
		{
			yield return null;
		}
		for (;;)
		{
			if (!PausableSingleton<Stage>.HasInstance() || !PausableSingleton<Stage>.Instance.IsPlaying)
			{
				this.uploadTimer = Mathf.Max(0f, this.uploadTimer - Time.deltaTime);
				if (this.uploadTimer <= 0f && this.dirty)
				{
					this.changeTimer = Mathf.Max(0f, this.changeTimer - Time.deltaTime);
					if (this.changeTimer <= 0f)
					{
						this.Upload();
						this.changeTimer = this.changeDelay;
						this.uploadTimer = this.maxUploadRate;
						this.dirty = false;
					}
				}
			}
			yield return null;
		}
	}

	public void SetDirty()
	{
		// Repeated calls while dirty leave the change timer running rather than restarting it.
		if (this.dirty)
		{
			return;
		}
		this.changeTimer = this.changeDelay;
		this.dirty = true;
	}

	public bool Loaded { get; private set; }

	public void Load(string base64String)
	{
		this.Data = Protobufs.ToData<TData>(base64String);
		this.Loaded = true;
		// An empty or null string still sets Data but reports failure.
		this.OnLoaded(!string.IsNullOrEmpty(base64String));
	}

	private void Upload()
	{
		if (this.Data == null)
		{
			Log.Error("Storage", "Saving '" + this.key + "' failed, object is lost.", base.GameObject);
			return;
		}
		string text = Protobufs.ToBase64String<TData>(this.Data);
		if (string.IsNullOrEmpty(text))
		{
			Log.Error("Storage", "Saving '" + this.key + "'... failed.", base.GameObject);
			return;
		}
		Singleton<LoginServer>.Instance.UploadSaveGame(text);
	}

	private bool dirty;

	[SerializeField]
	private string key;

	[SerializeField]
	private float changeDelay = 1f;

	[SerializeField]
	private float maxUploadRate = 2f;

	[NonSerialized]
	public TData Data;

	private float changeTimer;

	private float uploadTimer;
}
