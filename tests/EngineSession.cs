using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A fresh engine loop whose PlayerPrefs live in a folder of their own, removed at the end. The
/// rules are left to be loaded again, so a later test gets the set it loads.
/// </summary>
public class EngineSession : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "brimedor-" + Guid.NewGuid().ToString("N"));

    public EngineSession()
    {
        EngineLoop.Reset();
        EngineLoop.PersistentDataPath = data;
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        typeof(Rules).GetProperty("State").SetValue(null, LoadedState.NotLoaded);
        if (Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
    }
}
