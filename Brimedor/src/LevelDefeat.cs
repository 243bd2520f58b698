/*
 * Ends a lost level. It signals that gameplay ended with Defeat, waits delay seconds unless
 * isDebug is set, signals that the level ended, and then loads the defeat panel with the game
 * camera.
 */
using Brimedor;
using System.Collections;
using UnityEngine;

public class LevelDefeat : ServiceSingleton<LevelDefeat>
{
    [SerializeField]
    private float delay = 1f;

    public IEnumerator Do(bool isDebug = false)
    {
        var level = Stage.Instance.LevelRule;

        Stage.NotifyLevelGameplayEnded(LevelEndType.Defeat);

        if (!isDebug)
        {
            yield return WaitForSeconds(delay);
        }

        Stage.NotifyLevelEnded(LevelEndType.Defeat);

        ShowDefeatPanel();
    }

    private void ShowDefeatPanel()
    {
        SceneService.LoadDefeatPanel(Singleton<GameOverlay>.Instance.GameCamera);
    }
}
