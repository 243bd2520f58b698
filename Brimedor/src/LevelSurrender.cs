using Brimedor;
using Brimedor.StateMachine;
using System.Collections;
using UnityEngine;

/// <summary>
/// Service that handles when player intentionally surrenders within the very same level.
/// </summary>
public class LevelSurrender : ServiceSingleton<LevelSurrender>
{
    [SerializeField]
    private FSMState playFSM;
    [SerializeField]
    private float delay = 1f;

    public IEnumerator Do(bool isDebug = false)
    {
        var level = Stage.Instance.LevelRule;

        // Same order as defeat: gameplay ended, optional delay, level ended, then a direct return
        // to the origin scene with no result panel.
        Stage.NotifyLevelGameplayEnded(LevelEndType.Surrender);

        if (!isDebug)
        {
            yield return WaitForSeconds(delay);
        }

        Stage.NotifyLevelEnded(LevelEndType.Surrender);

        StartCoroutine(Stage.Instance.ReturnToOriginScene());
    }
}
