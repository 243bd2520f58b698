/*
 * Spawns reward UFOs from a chest in a fan of rotations around the z axis and can then drop more
 * UFOs onto landing targets. Each fanned UFO gets a randomized speed and a fixed lifetime through
 * ChestRewardUFO, while the landing UFOs get a start point, end point and duration instead. Spawn
 * does both phases in one coroutine; SpawnUFOs releases only the fan, one UFO at a time.
 */
using System.Collections;
using UnityEngine;

public class ChestUFORewardSpawner : MonoBehaviour
{
    public GameObject UFOPrefab;

    public Transform spawnOrigin;

    public Transform parent;

    public float spreadAngle;

    public float Speed;

    public float randomSpeed;

    public int nrOfSpawns;

    public float spawnLifeTime;

    public Transform[] LandingTargets;

    public float LandingSequenceDelay;

    public float LandingSequenceDuration;

    public float StartPosOffset;

    /// <summary>
    /// Editor hook that starts the full sequence so it can be previewed without a chest being
    /// opened.
    /// </summary>
    [ExposeInEditor]
    public void Debug_SpawnTest()
    {
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        // Splits the spread evenly so the first and last UFO sit on its edges; for spreadAngle 90
        // and 4 spawns the step is 30 and the angles are -45, -15, 15 and 45.
        float prObjectAngle = spreadAngle / (nrOfSpawns - 1);
        for (int j = 0; j < nrOfSpawns; j++)
        {
            // Speed varies by up to half of randomSpeed either way, so Speed 10 with randomSpeed 4
            // gives a value between 8 and 12.
            Object.Instantiate(UFOPrefab, spawnOrigin.position, SetSpawnRotation((0f - spreadAngle) / 2f + prObjectAngle * j), parent).GetComponent<ChestRewardUFO>().SetValuesSpeed(Speed + UnityEngine.Random.Range((0f - randomSpeed) * 0.5f, randomSpeed * 0.5f), spawnLifeTime);
        }
        yield return new WaitForSeconds(LandingSequenceDelay);
        for (int i = 0; i < LandingTargets.Length; i++)
        {
            // Each landing UFO starts StartPosOffset above its target and is parented to that
            // target, so it follows the target if the target moves.
            Object.Instantiate(UFOPrefab, LandingTargets[i].position + Vector3.up * StartPosOffset, Quaternion.identity, LandingTargets[i]).GetComponent<ChestRewardUFO>().SetValuesTarget(LandingSequenceDuration, LandingTargets[i].position, LandingTargets[i].position + Vector3.up * StartPosOffset);
            // Staggers the landings by 0.06 seconds so they arrive one after another.
            yield return new WaitForSeconds(0.06f);
        }
    }

    /// <summary>
    /// Callers must run this with StartCoroutine; it waits betweenDelay after every UFO, the last
    /// one included.
    /// </summary>
    public IEnumerator SpawnUFOs(float betweenDelay)
    {
        float prObjectAngle = spreadAngle / (nrOfSpawns - 1);
        for (int i = 0; i < nrOfSpawns; i++)
        {
            Object.Instantiate(UFOPrefab, spawnOrigin.position, SetSpawnRotation((0f - spreadAngle) / 2f + prObjectAngle * i), parent).GetComponent<ChestRewardUFO>().SetValuesSpeed(Speed + UnityEngine.Random.Range((0f - randomSpeed) * 0.5f, randomSpeed * 0.5f), spawnLifeTime);
            yield return new WaitForSeconds(betweenDelay);
        }
    }

    public Quaternion SetSpawnRotation(float angle)
    {
        return Quaternion.Euler(0f, 0f, angle);
    }
}
