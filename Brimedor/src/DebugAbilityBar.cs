/*
 * Shows an ability's name at its unit's status-bar point when the ability is cast, fading out
 * along the alpha curve, but only while the AbilityBars debug setting is on. Ability must be
 * assigned before the object is enabled, because OnEnable subscribes through it.
 */
using JetBrains.Annotations;
using Brimedor;
using UnityEngine;
using UnityEngine.UI;

public class DebugAbilityBar : BehaviourExt {

  private Ability ability;

  [SerializeField]
  private GameObject content;

  [SerializeField]
  private Text text;

  [SerializeField]
  private AnimationCurve alpha;

  private float startTime;

  public Ability Ability {
    private get {
      return ability;
    }
    set {
      ability = value;
    }
  }

  public void OnEnable()
  {
    var alpha      = text.color;
    alpha.a        = 0;
    text.color     = alpha;

    // Removing the handler before adding it keeps a re-enable from subscribing twice.
    Ability.OnCast -= AbilityOnCast;
    Ability.OnCast += AbilityOnCast;
  }

  public void OnDisable()
  {
    Ability.OnCast -= AbilityOnCast;
  }

  private void AbilityOnCast(Ability ability)
  {
    // Casts of other abilities are ignored, as are all casts while the setting is off.
    if (!Singleton<DebugSettings>.Instance.AbilityBars || ability != this.Ability) return;

    text.text       = ability.Rule.Name;
    startTime       = Time.time;
  }

  [UsedImplicitly]
  private void Update()
  {
    if (Ability == null)
    {
      content.SetActive(false);
      return;
    }

    var alpha      = text.color;
    // Sampled at the seconds since the last cast; before any cast, startTime is 0, so the time
    // since startup is used.
    alpha.a        = this.alpha.Evaluate( Time.time - startTime);
    text.color     = alpha;

    // The bar hides as soon as the curve reaches zero.
    var show     = Singleton<DebugSettings>.Instance.AbilityBars && alpha.a > 0;

    content.SetActive(show);
    if (!show) return;

    Transform.position = Ability.Unit.StatusbarPoint.position;
  }
}
