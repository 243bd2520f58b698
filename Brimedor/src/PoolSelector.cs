using System.Collections;

using UnityEngine;

/// <summary>
/// Debug IMGUI column on the right 200 pixels of the screen with a button that sets PoolService's
/// LoadNext flag. Start waits each frame until the PoolService instance exists, and OnGUI draws
/// nothing before that, so PoolService.Instance is never read too early.
/// </summary>
public class PoolSelector : Singleton<PoolSelector>
{
    private bool isStarted;
    private Vector2 scroll;

    public IEnumerator Start()
    {
        while (!PoolService.HasInstance())
        {
            yield return null;
        }

        isStarted = true;
    }

    public void OnGUI()
    {
        if (isStarted)
        {
            GUILayout.BeginArea(new Rect(Screen.width - 200, 0, 200, Screen.height));
            scroll = GUILayout.BeginScrollView(scroll, false, true);
            GUILayout.BeginVertical();

            DrawPoolCount(PoolService.Instance.CurrentPreSpawned);

            GUILayout.EndVertical();
            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
    }

    private void DrawPoolCount(PoolCount gameScene)
    {
        // The button is labelled with the prefab of the current pre-spawn entry.
        if (GUILayout.Button("Load " + gameScene.Prefab.name, GUILayout.Height(50f)))
        {
            PoolService.Instance.LoadNext = true;
        }
    }
}
