/*
 * Plays an effect's particle systems and effect meshes and, once none is alive, returns the effect
 * to the pool or destroys it. Create starts playback and, when there is anything to watch, a
 * coroutine that checks every PollDelay second, in real or pausable time, until no particle system
 * or mesh is alive. FinishEffect runs its pool-or-destroy branch once per play, guarded by
 * isInPool, which Play clears. With endWhenDisabled set, disabling the object finishes the effect
 * early.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor;
using UnityEngine;

public class VisualEffect : BaseVisualEffect
{
    private const float PollDelay = 1f;
    [SerializeField]
    [Tooltip("Use real time since startup (true), or pausable time (false)")]
    private bool realTime;
    [SerializeField]
    [Tooltip("End coroutine when not active in hierarchy.")]
    private bool endWhenDisabled;
    /// <summary>
    /// Set when the effect finishes and cleared by Play; it prevents a second pooling or
    /// destruction.
    /// </summary>
    private bool isInPool;
    private bool isDestroying;

    public override void Create()
    {
        base.Create();

        Play();
        if ((particleSystems != null && particleSystems.Length > 0) ||
            (effectMeshes != null && effectMeshes.Length > 0))
        {
            StartCoroutine(WaitUntilAllEffectsDead());
        }
    }

    public void Play()
    {
        isInPool = false;
        // Null entries are skipped; passing true to Play includes child particle systems.
        for (var i = 0; i < particleSystems.Length; i++)
        {
            var particleSystem = particleSystems[i];
            if (particleSystem != null)
            {
                particleSystem.Play(true);
            }
        }
    }

    [UsedImplicitly]
    private void StopAnimation()
    {
        Stop();
    }

    public override void Stop()
    {
        // Halts the particles and their children and tells each mesh to fade out; the polling
        // coroutine then sees them die.
        base.Stop();
        for (var i = 0; i < particleSystems.Length; i++)
        {
            var particleSystem = particleSystems[i];
            if (particleSystem != null)
            {
                particleSystem.Stop(true);
            }
        }
        for (var i = 0; i < effectMeshes.Length; i++)
        {
            var mesh = effectMeshes[i];
            if (mesh != null)
            {
                mesh.Stop();
            }
        }
    }

    private IEnumerator WaitUntilAllEffectsDead()
    {
        // Waits one frame before the first check.
        yield return null;
        bool alive = true;
        while (alive)
        {
            if (realTime)
            {
                yield return new WaitForSecondsRealTime(PollDelay);
            }
            else
            {
                yield return new WaitForSecondsOrFunc(PollDelay);
            }

            // The non-short-circuit | runs both checks on every poll.
            alive = ParticleSystemsAlive() | MeshesAlive();
        }

        FinishEffect();
    }

    private void FinishEffect()
    {
        if (!isInPool)
        {
            isInPool = true;
            if (Pooled)
            {
                PoolEffect();
            }
            else
            {
                DestroyEffect();
            }
        }
    }

    private void PoolEffect()
    {
        // Without a prefab, the effect is logged and is neither pooled nor destroyed.
        if (prefab == null)
        {
            Log.ErrorNullRef("VisualEffect", "prefab in " + this, this);
            return;
        }
        PoolService.PutVisual(this);
    }

    private bool ShouldEnd()
    {
        return endWhenDisabled && !GameObject.activeInHierarchy;
    }

    public void DestroyEffect()
    {
        // Guards against calling Destroy twice on the same GameObject.
        if (!isDestroying)
        {
            isDestroying = true;
            Destroy(GameObject);
        }
    }

    public void OnDisable()
    {
        if (endWhenDisabled)
        {
            FinishEffect();
        }
    }

    private bool ParticleSystemsAlive()
    {
        for (var i = 0; i < particleSystems.Length; i++)
        {
            // Unity's implicit bool test skips missing or destroyed entries.
            if (particleSystems[i] && particleSystems[i].IsAlive())
            {
                return true;
            }
        }
        return false;
    }

    private bool MeshesAlive()
    {
        for (var i = 0; i < effectMeshes.Length; i++)
        {
            var effectMesh = effectMeshes[i];
            if (effectMesh && effectMesh.IsAlive)
            {
                return true;
            }
        }
        return false;
    }
}
