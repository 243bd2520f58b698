using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Debug IMGUI column, placed just left of the pool selector's, with one toggle per service
/// registered through AddService.
/// </summary>
public class ServiceSelector : Singleton<ServiceSelector>
{
    private readonly List<IService> services = new List<IService>();
    private Vector2 scroll;

    public void OnGUI()
    {
        GUILayout.BeginArea(new Rect(Screen.width - 400, 0, 200, Screen.height));
        scroll = GUILayout.BeginScrollView(scroll, false, true);
        GUILayout.BeginVertical();

        for (int i = 0; i < services.Count; i++)
        {
            DrawService(services[i]);
        }

        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    private void DrawService(IService gameScene)
    {
        // The toggle's result is written back every GUI pass, so clicking it flips the service's
        // IsReady directly.
        gameScene.IsReady = GUILayout.Toggle(gameScene.IsReady, gameScene.Name, GUILayout.Height(50f));
    }

    public void AddService(IService serviceSingleton)
    {
        // Services are kept in registration order, and duplicates are not filtered out.
        services.Add(serviceSingleton);
    }
}
