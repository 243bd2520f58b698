/*
 * Ends a won level. Do runs WinWithScore and then yields one frame. WinWithScore updates chapter
 * completion and sends the gameplay-ended and then level-ended Victory notifications. Unless
 * isDebug is set, it loads the victory panel with the game camera, the stars and the trolls lost.
 */
using System.Collections;
using UnityEngine;

namespace Brimedor
{
    public class LevelVictory : ServiceSingleton<LevelVictory>
    {
        public IEnumerator Do(int stars, int totalTrollsLost, bool isDebug = false)
        {
            WinWithScore(stars, totalTrollsLost, isDebug);
            yield return null;
        }

        public void WinWithScore(int stars, int totalTrollsLost, bool isDebug = false)
        {
            GameProgress.UpdateChapterCompletion();

            var level = Stage.Instance.LevelRule;

            Stage.NotifyLevelGameplayEnded(LevelEndType.Victory);

            Stage.NotifyLevelEnded(LevelEndType.Victory);

            if (!isDebug)
            {
                ShowVictoryPanel(stars, totalTrollsLost, Singleton<GameOverlay>.Instance.GameCamera);
            }
        }

        private void ShowVictoryPanel(int stars, int totalTrollsLost, Camera camera)
        {
            SceneService.LoadVictoryPanel(camera, stars, totalTrollsLost);
        }
    }
}
