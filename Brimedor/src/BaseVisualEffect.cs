/*
 * Base component for visual effects. It holds serialized effect meshes and particle systems, a
 * pooling flag and the prefab the effect came from, and leaves Create and Stop as empty hooks for
 * subclasses.
 */
using UnityEngine;

public class BaseVisualEffect : BehaviourExt
{
  [SerializeField]
  protected VisualEffectMesh[] effectMeshes;
  [SerializeField]
  protected ParticleSystem[] particleSystems;
  [SerializeField]
  private bool pooled = true;
  protected UnityEngine.Object prefab;

  public UnityEngine.Object Prefab
  {
    get => this.prefab;
    // A null value is refused with a warning, so the earlier prefab is kept.
    set
    {
      if (value == null)
        Log.WarnNullRef("VisualEffect", "Prefab", this);
      else
        this.prefab = value;
    }
  }

  public bool Pooled => this.pooled;

  public void ResetMeshes()
  {
    for (int index = 0; index < this.effectMeshes.Length; ++index)
      this.effectMeshes[index].Initialize();
  }

  public virtual void Create()
  {
  }

  public void SetZ(int sortingOffset)
  {
    foreach (ParticleSystemRenderer componentsInChild in this.GetComponentsInChildren<ParticleSystemRenderer>())
      componentsInChild.sortingOrder = sortingOffset;
  }

  public virtual void Stop()
  {
  }
}
