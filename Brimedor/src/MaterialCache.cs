using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Хранит в себе материалы которые используются вне зависимости от ресурсов к текущей игре
/// </summary>
public static class MaterialCache
{
  public const string Dir = "Textures/";

  private static Shader shader;

  public static Shader Shader
  {
    get
    {
      if (shader == null)
      {
        shader = Resources.Load<Shader>("Shaders/Character");
      }
      return shader;
    }
  }

  private static Dictionary<string, Material> cache = new Dictionary<string, Material>();

  /// <summary>
  /// Очистка кеша
  /// </summary>
  public static void ClearAll()
  {
    // Every cached material's texture is unloaded and the material destroyed, so materials handed
    // out earlier must not be used after this.
    var it = cache.GetEnumerator();
    Material material = null;

    while (it.MoveNext())
    {
      material = it.Current.Value;
      Resources.UnloadAsset(material.mainTexture);
      PoolService.Destroy(material);
    }

    cache.Clear();
  }

  /// <summary>
  /// Загружает материал с указанным название и помещает его в кэш.
  /// Если он уже загружен то никаких действий не предпринимается
  /// </summary>
  /// <param name="texName"></param>
  public static Material GetMaterial(string texName, Object requester)
  {
    // пытаемся получить материал из кэша
    Material material;
    // Keys are full resource paths, so the same texture requested under two different paths yields
    // two materials.
    if (!cache.TryGetValue(texName, out material))
    {
      // если его там не было то загружаем текстуру
      Texture2D tex = Resources.Load<Texture2D>(texName);
      if (tex == null)
      {
        Log.WarnNullRef("Textures", tex + " with textName=" + texName, requester);
        // A missing texture is not cached, so every later request for it reloads it and logs
        // again.
        return null;
      }

      // и помещаем её в кэш
      material = new Material(Shader);
      material.mainTexture = tex;
      cache.Add(texName, material);
    }

    return material;
  }

  /// <summary>
  /// Формирует путь до папки юнита в Resources-е
  /// </summary>
  /// <param name="unitRule"></param>
  /// <returns></returns>
  public static string GetUnitMaterialPath(UnitRule unitRule)
  {
    return "Units/" + unitRule.Prefab + "/";
  }

  /// <summary>
  /// Получает материал указанного юнита по его названию спрайта.
  /// Материал при этом будет зарезервирован на все время пока он есть в словаре.
  /// Поэтому Trooper никогда не сможет выгрузить в память тесктуры платья и шлема.
  /// </summary>
  /// <param name="unitRule"></param>
  /// <param name="textureName">name of unit texture(trooper, shieldy...)</param>
  /// <returns></returns>
  public static Material GetMaterial(UnitRule unitRule, string textureName)
  {
    return GetMaterial(GetUnitMaterialPath(unitRule) + textureName, null);
  }
}
