using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A fresh engine loop whose PlayerPrefs live in a folder of their own, removed at the end.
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
        if (Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
    }
}
