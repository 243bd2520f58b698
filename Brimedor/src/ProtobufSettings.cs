/*
 * Generic singleton base that keeps one TData object and reads it at startup from PlayerPrefs
 * under a key, and also from CloudService when isSavedInCloud is set, decoding it with Protobufs.
 * Initialize calls Load, which starts the DoLoad coroutine. When DoLoad finishes, State becomes
 * Loaded, the subclass OnLoaded hook runs, and then loaded listeners fire. Writes are deferred:
 * SetDirty only raises a flag, and Update saves the base64 string back to PlayerPrefs at most once
 * per frame, and only after loading has finished.
 */
using System;
using System.Collections;
using TrollsModel;
using UnityEngine;

public class ProtobufSettings<T, TData> : Singleton<T> where TData : class, new() where T : class
{
    /// <summary>
    /// When left empty in the inspector, the type name of T is used as the storage key.
    /// </summary>
    [SerializeField] private string key;

    [SerializeField] private bool isSavedInCloud;

    /// <summary>
    /// Set by SetDirty and cleared by IfDirtySave during Update.
    /// </summary>
    private bool dirty;

    private Action onSettingsLoaded;
    private Action onSettingsSaved;

    [NonSerialized] public TData Data;

    public void Awake()
    {
        if (string.IsNullOrEmpty(key))
        {
            key = typeof(T).ToString();
        }
        base.Awake();
    }

    public void ListenForSettingsLoaded(Action callback)
    {
        // Removing first keeps a callback from being registered twice; once loaded, the callback
        // runs immediately and is not kept.
        onSettingsLoaded -= callback;

        if (Loaded)
        {
            callback();
        }
        else
        {
            onSettingsLoaded += callback;
        }
    }
    
    public void FireSettingsLoaded()
    {
        if (onSettingsLoaded != null)
        {
            onSettingsLoaded();
        }
    }
    
    public void FireSettingsSaved()
    {
        if (onSettingsSaved != null)
        {
            onSettingsSaved();
        }
    }

    public void ListenForSettingsSaved(Action callback)
    {
        // Removing before adding keeps repeated calls from stacking registrations of the same
        // callback.
        onSettingsSaved -= callback;
        onSettingsSaved += callback;
    }

    public bool Loaded
    {
        // The Loading state counts as not loaded.
        get { return State == LoadedState.Loaded; }
    }

    public LoadedState State { get; private set; }

    // Subclass responsibility
    protected virtual void OnLoaded(bool success)
    {
    }

    protected override void Initialize()
    {
        if (isSavedInCloud)
        {
            // Unsubscribing before subscribing keeps repeated initialization from adding the
            // handler twice.
            CloudService.DataChanged -= OnDataServiceChanged;
            CloudService.DataChanged += OnDataServiceChanged;
        }

        Load();
    }

    private void OnDataServiceChanged()
    {
    }

    public void SetDirty()
    {
        if (dirty)
        {
            return;
        }

        dirty = true;
    }
    
    protected void Update()
    {
        IfDirtySave();
    }

    void IfDirtySave()
    {
        if (!dirty)
        {
            return;
        }

        // The flag is cleared before Save, and Save writes nothing until loading has finished, so
        // marks made earlier are dropped rather than retried.
        dirty = false;
        Save();
    }

    private void Load()
    {
        // Only the first call starts loading; later calls during or after loading are ignored.
        if (State != LoadedState.NotLoaded)
        {
            return;
        }

        State = LoadedState.Loading;
        StartCoroutine(DoLoad());
    }

    void Save()
    {
        if (Loaded)
        {
            DoSave();
        }
    }

    private IEnumerator DoLoad()
    {
        var success = true;
        var localString = LoadLocalString();
        string cloudString = null;
        var loadedFromCloud = false;

        if (isSavedInCloud)
        {
            CloudService.Instance.GetString(key, s =>
            {
                cloudString = s;
                loadedFromCloud = true;
            });

            // Waits frame by frame for the cloud callback before choosing a source.
            while (!loadedFromCloud)
            {
                yield return null; //Wait until loaded
            }
        }

        Data = new TData();
        // With both strings present, the cloud copy becomes Data.
        if (!string.IsNullOrEmpty(localString) && !string.IsNullOrEmpty(cloudString))
        {
            Data = Protobufs.ToData<TData>(cloudString);
            var local = Protobufs.ToData<TData>(localString);
        }
        else if (!string.IsNullOrEmpty(cloudString))
        {
            Data = Protobufs.ToData<TData>(cloudString);
        }
        else if (!string.IsNullOrEmpty(localString))
        {
            Data = Protobufs.ToData<TData>(localString);
        }
        else
        {
            // Neither source had a string, so Data stays a fresh TData and OnLoaded receives
            // false; a string that fails to decode still counts as success, because ToData returns
            // a fresh object instead of failing.
            success = false;
        }

        // State is set before OnLoaded, so the subclass hook already sees Loaded, and listeners
        // fire only after the hook has adjusted Data.
        State = LoadedState.Loaded;
        OnLoaded(success);
        FireSettingsLoaded();
    }

    private void DoSave()
    {
        if (Data != null)
        {
            var encodedString = Protobufs.ToBase64String(Data);
            // An empty result means serialization failed, and nothing is written.
            if (!string.IsNullOrEmpty(encodedString))
            {
                SaveString(encodedString);
                FireSettingsSaved();
            }
            else
            {
                Log.Error("Storage", "Saving '" + key + "'... failed.", GameObject);
            }
        }
        else
        {
            Log.Error("Storage", "Saving '" + key + "' failed, object is lost.", GameObject);
        }
    }

    string LoadLocalString()
    {
        return PlayerPrefs.GetString(key);
    }

    private void SaveString(string encodedString)
    {
        PlayerPrefs.SetString(key, encodedString);
        // PlayerPrefs.Save writes the preferences to disk immediately instead of waiting for the
        // application to quit.
        PlayerPrefs.Save();
    }
}
