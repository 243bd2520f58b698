/*
 * Caches prefabs loaded from Resources under Prefabs/, keyed by name. A synchronous load and a
 * coroutine load share the cache, and ClearAll drops the references before asking Unity to unload
 * unused assets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Хранит в себе ассеты воиново и врагов которые загружаются вне зависимости от ресурсов к текущей игре
/// </summary>
public class PrefabCache : ServiceSingleton<PrefabCache>
{
  private const string Dir = "Prefabs/";

  private Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
  
  private List<string> loadingPrefabs = new List<string>();

  /// <summary>
  /// Очистка кеша
  /// </summary>
  public void ClearAll()
  {
    cache.Clear();
    Resources.UnloadUnusedAssets();
  }

  public GameObject GetPrefab(string prefabName)
  {
    GameObject prefab;
    if (!cache.TryGetValue(prefabName, out prefab))
    {
      // A prefab that is not found is cached as null, so later calls return null without loading
      // again.
      prefab = (GameObject)Resources.Load(Dir + prefabName);
      cache.Add(prefabName, prefab);
    }

    return prefab;
  }

  public IEnumerator LoadPrefabAsyncIntoCache(string prefabName)
  {
    // loadingPrefabs stops a second coroutine from starting the same load. The key is checked
    // again after the wait because GetPrefab may have filled it in the meantime.
    if (!cache.ContainsKey(prefabName) && !loadingPrefabs.Contains(prefabName))
    {
      loadingPrefabs.Add(prefabName);

      ResourceRequest request = Resources.LoadAsync(Dir + prefabName);

      yield return request;

      loadingPrefabs.Remove(prefabName);


      if (!cache.ContainsKey(prefabName))
      {
        cache.Add(prefabName, request.asset as GameObject);
      }
    }
  }
}
