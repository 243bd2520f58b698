/*
 * Drives a chest's animator through falling, opening and fading out, and on opening releases a fan
 * of reward UFOs from spawnOrigin. Remove detaches the chest's particle system before the chest is
 * destroyed so the effect can finish on its own.
 */
using System.Collections;
using UnityEngine;

public class ChestUI : MonoBehaviour
{
    public Animator _Animator;

    public GameObject UFOPrefab;

    public Transform spawnOrigin;

    public float spreadAngle;

    public float Speed;

    public float randomSpeed;

    public int nrOfSpawns;

    public float spawnLifeTime;

    public ParticleSystem p;

    public void Fall()
    {
        _Animator.SetBool("Fall", value: true);
    }

    public void Open()
    {
        _Animator.SetTrigger("Open");
        // The one-second delay before the fan starts gives the open animation time to play, and
        // the UFOs are then released 0.15 seconds apart.
        StartCoroutine(SpawnUFOs(1f, 0.15f));
    }

    public void Remove()
    {
        _Animator.SetTrigger("FadeOut");
        DetachParticleSys();
        // The two-second delay leaves time for the fade-out animation to play.
        Object.Destroy(base.gameObject, 2f);
    }

    public IEnumerator SpawnUFOs(float preDelay, float betweenDelay)
    {
        yield return new WaitForSeconds(preDelay);
        float prObjectAngle = spreadAngle / (nrOfSpawns - 1);
        for (int i = 0; i < nrOfSpawns; i++)
        {
            // Unlike the spawner, these UFOs are parented to spawnOrigin, so they move with the
            // chest.
            Object.Instantiate(UFOPrefab, spawnOrigin.position, SetSpawnRotation((0f - spreadAngle) / 2f + prObjectAngle * i), spawnOrigin).GetComponent<ChestRewardUFO>().SetValuesSpeed(Speed + UnityEngine.Random.Range((0f - randomSpeed) * 0.5f, randomSpeed * 0.5f), spawnLifeTime);
            yield return new WaitForSeconds(betweenDelay);
        }
    }

    public Quaternion SetSpawnRotation(float angle)
    {
        return Quaternion.Euler(0f, 0f, angle);
    }

    public void DetachParticleSys()
    {
        // Unparenting keeps the particles alive when the chest object is destroyed.
        p.transform.SetParent(null);
        p.Stop();
        // Stop halts emission, and waiting one main duration lets the remaining particles play out
        // before the object is removed.
        Object.Destroy(p.gameObject, p.main.duration);
    }
}
