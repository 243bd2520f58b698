/*
 * Spawns a pooled copy of a particle prefab under this object, plays all its particle systems, and
 * returns the copy to the pool once every system has died out. Init fills systemRoot and systems.
 * Awake and OnEnable call Init whenever either field is missing, so an effect that was pooled is
 * spawned afresh on the next enable, while one still in place is just replayed. OnDisable only
 * stops the systems and keeps the copy. LateUpdate pools the copy through StopSystems(true), which
 * also clears both fields.
 */
using UnityEngine;

public class AutoPlayParticlesPrefab : MonoBehaviour
{
  [SerializeField]
  private GameObject prefab;
  private GameObject systemRoot;
  private ParticleSystem[] systems;

  public void Init()
  {
    Log.ErrorIf("Common", this.prefab == null, "No particle prefabs was initialised");
    // Without a pool service or a parent, both fields stay null, so the next Awake or OnEnable
    // tries again.
    if (this.prefab == null || !Singleton<PoolService>.HasInstance() || (this.transform == null || this.transform.parent == null))
      return;
    this.systemRoot = PoolService.Get(this.prefab, this.transform);
    this.systemRoot.transform.parent = this.transform;
    // Reads the particle systems from the pooled instance, so Play and IsAlive act on the spawned
    // systems.
    this.systems = this.systemRoot.GetComponentsInChildren<ParticleSystem>();
    this.PlaySystems();
    Log.ErrorIf("Common", this.systems == null || this.systems.Length == 0, "Particle system prefab did not contain a particle system");
  }

  public void Awake()
  {
    if (this.systemRoot != null && this.systems != null)
      return;
    this.Init();
  }

  public void OnEnable()
  {
    if (this.systemRoot == null || this.systems == null)
      this.Init();
    else
      this.PlaySystems();
  }

  public void OnDisable()
  {
    if (this.systems == null || this.systems.Length == 0)
      return;
    this.StopSystems();
  }

  public void PlaySystems()
  {
    for (int index = 0; index < this.systems.Length; ++index)
      this.systems[index].Play();
  }

  public void StopSystems(bool alsoPoolAndDisable = false)
  {
    if (this.systems == null || this.systemRoot == null)
      return;
    foreach (ParticleSystem system in this.systems)
      system.Stop();
    if (!alsoPoolAndDisable)
      return;
    PoolService.Put(this.prefab, this.systemRoot);
    this.systems = (ParticleSystem[]) null;
    this.systemRoot = null;
  }

  public void LateUpdate()
  {
    if (this.systems == null || this.systemRoot == null)
      return;
    bool killed = true;
    for (int index = 0; index < this.systems.Length; ++index)
    {
      if (this.systems[index].IsAlive())
        killed = false;
    }
    // Pooling happens once every system has finished, or when there are none. A single live
    // system keeps the effect alive.
    if (!killed)
      return;
    this.StopSystems(true);
  }
}
