/*
 * Player-side unit. While the stage is fighting, each update shows or hides ReadyEffect according
 * to whether the active ability is ready, kills the troll if its grid column falls left of the
 * field, and runs health regeneration. Regeneration begins only when health is below full, the
 * troll has not been hit within RegenerationDelay, and more than a second has passed since the
 * last heal. It then heals RegenerationHealthPerSecond at most once per second of stage time and
 * shows a buff. It stops, expiring the buff, on full health or a new hit. Example: hit at time 10
 * with a delay of 3, regeneration cannot start before 13.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class Troll: Unit {
  public Effect ReadyEffect;

  protected override float GetZ(float gridX, float gridY) {
    // The column plus a fixed offset separates trolls within the same row and layer.
    return ZSorter.GetZ(gridY, (int) UnitRule.Layer, (int) gridX + LayerHelper.TROLLS_Z_OFFSET);
  }

  public override UnitSide Side {
    get { return UnitSide.Player; }
  }

  private static readonly string HealthRegenBuffName = "HealthRegenVisual";
  private float lastRegenTime = 0;
  private bool isRegenerating = false;

  public string ActiveAbilityType {
    get { return Rule.Player != null ? Rule.Player.ActiveAbility : null; }
  }

  public TrollAI AI {
    get { return base.AI as TrollAI; }
  }

  public int MojoCost {
    get { return Rule != null ? Rule.MojoCost : 0; }
  }

  public bool Unsellable {
    get { return Rule != null && Rule.Player != null && Rule.Player.Unsellable; }
  }

  public override bool ReservesGrid{
    get {return true;}
  }

  protected override void PausableUpdate() {
    if (!PausableSingleton<Stage>.HasInstance() || !PausableSingleton<Stage>.Instance.Fight) {
      return;
    }
    base.PausableUpdate();
    if (AI.ActiveAbility != null) {
      if (AI.IsActiveAbilityReady) {
        if (ReadyEffect != null) {
          if (ReadyEffect.Prefab != null && !ReadyEffect.Playing) {
            ReadyEffect.Play();
          }
        }
      } else {
        if (ReadyEffect != null) {
          if (ReadyEffect.Playing) {
            ReadyEffect.Stop();
          }
        }
      }
    }

    if(Grid.x < PausableSingleton<Stage>.Instance.TotalField.xMin) {
      Debug.Log(Grid.x + " < " + PausableSingleton<Stage>.Instance.TotalField.xMin);
      Kill(Death.DirectHealthLoss,null);
    }
    if (RegenerationHealthPerSecond > 0){
      Regenerate();
    }
  }

  private void Regenerate(){
    bool fullMana = Mathf.Approximately(HealthPercent, 1);
    bool isUnderFire = PausableSingleton<Stage>.Instance.Time < LastHitTime + RegenerationDelay;
    bool hasNotRegeneratedInAWhile = PausableSingleton<Stage>.Instance.Time > lastRegenTime + 1;
    if (isRegenerating){
      if (fullMana || isUnderFire){
        isRegenerating = false;
        Buffs.ExpireBuff(HealthRegenBuffName);
      }
    }
    else{
      if (!fullMana && !isUnderFire && hasNotRegeneratedInAWhile){
        isRegenerating = true;
        // The long duration keeps the visual on until a stop condition calls ExpireBuff.
        Buffs.ApplyBuff(HealthRegenBuffName, 99999f, 0);
      }
    }
    if (isRegenerating && hasNotRegeneratedInAWhile){
      lastRegenTime = PausableSingleton<Stage>.Instance.Time;
      Heal(RegenerationHealthPerSecond);
    }
  }

  protected override void OnDie(DeathArgs args) {
    // Stage statistics record the loss before the base death handling runs.
    Singleton<StageStats>.Instance.TrollLost(UnitRule);
    base.OnDie(args);
  }
}
