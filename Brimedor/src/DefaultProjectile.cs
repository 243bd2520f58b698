using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// <see cref="Projectile"/>, созданный из prefab'а. Хранит свои основыне компонентную и данные, 
/// чтобы можно было вести полную обработку взаимодействий с юнитами на арене: <br/>
/// - рассчет урона; <br/>
/// - передача параметров наложения эффектов; <br/>
/// - управление перемещением; <br/>
/// </summary>
public class DefaultProjectile : Projectile
{

  #region unity serializable data
  // Transform, определяющий траекторию полета
  public Transform Model;

  /// <summary>
  /// Точка начала (без модификаций)
  /// </summary>
  public Vector2 From;

  // наибольшая высота (при наброске)
  public float MaxHeight;

  // время перемещения (при наброске)
  public float MoveTime;
 
  public Facing MoveFacing;

  public float Angle;
  
  public float Offset;

  /// <summary>
  /// Прэфаб точки попадания
  /// </summary>
  public GameObject ImpactPrefab;

  #endregion
  #region fields and props

  public Action Destroyed;

  public Chain Chain;

  public Vector2 To { get; private set; }

  public Unit Attacker { get; private set; }

  private ProjectileRule Rule { get; set; }

  private new ProjectileDesc Desc
  {
    get { return base.Desc as ProjectileDesc; }
  }

  private float RowShift { get; set; }

  // тень. ориентируется на начальное положение шара. 
  [SerializeField]
  private EntityShadow shadow;

  public EntityShadow Shadow
  {
    get { return shadow; }
    set { shadow = value; }
  }

  /// <summary>
  /// X-координата наблюдателя. Используется для определения окончания пути.
  /// </summary>
  private float attackerX;

  /// <summary>
  ///  Локальная позиция модели. Используется для определения траектории с параболой. 
  /// Можно было бы брать локальную позицию модели напрямую из <see cref="Model"/>, 
  /// по причина - пулинга объектов (не всегда mode == 0).
  /// </summary>
  private Vector3 localPosition;

  /// <summary>
  /// Максимальное время перемещения (на парабалическом пути)
  /// </summary>
  private float time;

  /// <summary>
  /// Количество оставшихся зарядов снаряда
  /// </summary>
  private int chargesLeft;

  /// <summary>
  /// Начальная (наблюдателя) высота по Y.
  /// </summary>
  private float initY;

  /// <summary>
  /// Свидетельтсвует, что снаряд долетел до "конца своего пути", выполнил все задачи и теперь его нужно скрыть
  /// </summary>
  private bool endAchieved;

  /// <summary>
  /// Говорит о том, что снаряд начал падать
  /// </summary>
  private bool falling;

  private const float FallingDist = 2f;

  private float speed;

  /// <summary>
  /// Начальная позиция снаряда
  /// </summary>
  private Vector2 initPosition;

  /// <summary>
  /// Начальная позиция модели
  /// </summary>
  private Vector3 initModelPosition;

  /// <summary>
  /// UnitSide игнорируемого (только на отражении) юнита
  /// </summary>
  private UnitSide ignoreUnitReflect;

  private static int gSortOrder;

  private int sortOrder;

  private IUnitMatcher unitMatcher;

  /// <summary>
  /// Юниты, с которыми ужежит произошло столкновение
  /// </summary>
  private readonly List<Unit> unitsHit = new List<Unit>();

  #endregion

  #region PublicMethods

  public void Awake()
  {
    // Each instance takes the next value of a static counter, so projectiles created later sort in
    // front of earlier ones at the same grid row.
    sortOrder = gSortOrder++;

    if (Model != null)
    {
      // Captured once, before pooling moves the model; Initialize restores this offset on every
      // reuse.
      initModelPosition = Model.localPosition;
    }
  }

  #region Entity impl

  public override void Initialize(IEffectSource caster, IEffectTarget effectTarget, ApplySpawnRule spawn, int rowShift)
  {
    Side = caster.Side;
    EnemySide = caster.EnemySide;

    Rule = spawn.Projectile;
    speed = Rule.Speed;

    if (caster.Unit != null)
    {
      Attacker = caster.Unit;
      DamageBonus = caster.Unit.DamageBonus;
      CriticalChance = caster.Unit.CriticalChance;
    }
    else
    {
      Attacker = null;
      DamageBonus = 0;
      CriticalChance = 0;
    }

    MoveFacing = spawn.Facing;
    To = effectTarget.Position;

    RowShift = rowShift;

    #region reset from pool

    // Pooled instances keep their state between uses, so every per-flight field is reset here
    // before the new flight is set up.
    unitsHit.Clear();

    attackerX = 0;
    localPosition = Vector3.zero;
    time = 0;
    chargesLeft = Rule.Charges;
    initY = 0;
    endAchieved = false;
    falling = false;

    initPosition = Vector2.zero;
    ignoreUnitReflect = UnitSide.None;
    
    if (Model)
    {
      Model.localPosition = initModelPosition;
    }

    #endregion

    // Starts from the attacker's projectile point on X but keeps the spawn Y, so the row comes
    // from the spawn and the launch point from the attacker.
    if (Attacker && Attacker.ProjectilePoint)
    {
      // find relative begin position
      initPosition = Transform.position;
      Position = new Vector2(Attacker.ProjectilePoint.position.x,
        initPosition.y);
    }

    if (Attacker)
    {
      // The range check measures from half a unit in front of the attacker; with no attacker it
      // measures from X = 0.
      attackerX = Attacker.Facing == Facing.Right ? 
        Attacker.Position.x + 0.5f : 
        Attacker.Position.x - 0.5f;
    }

    initY = Position.y;

    From = Transform.position;

    // The source and the matcher need the final Side and Position, so they are built after those
    // are set.
    source = new ProjectileEffectSource(this, Side, DamageBonus, CriticalChance, MoveFacing, caster.StarDamageMultiplier);
    CreateUnitMatcher();

    #region mode specific initializations

    switch (Rule.Type)
    {
        case ProjectileType.Seeking:
        {
          // Flight time is distance over the starting speed, e.g. a distance of 6 at speed 3 gives
          // 2 seconds; acceleration is not included.
          MoveTime = (To - From).magnitude / speed;
          if (Model)
          {
            localPosition = Model.localPosition;
          }
        }
        break;
        case ProjectileType.Falling:
        {
          if (Model)
          {
            localPosition = Model.localPosition;
            // The fall drops the model from its height above the shadow down to the shadow, over
            // FallingDist at the starting speed.
            MaxHeight = Model.localPosition.y - Shadow.LocalPosition.y;
          }

          MoveTime = FallingDist / speed;
        }
        break;
    }

    #endregion
    
    if (Chain)
    {
      Chain.UpdateStartPoint();
    }
  }

  private void CreateUnitMatcher()
  {
    // The height is reduced by 0.5 before it goes to the matcher; the matcher is rebuilt whenever
    // Side changes, because EnemySide is passed in here.
    unitMatcher = Matchers.CreateAreaMatcher(Source, Position, Rule.Targeting.Width,
      Rule.Targeting.Height - 0.5f, EnemySide, Rule.Targeting.Selection, null, null);
  }

  protected override float GetZ(float gridX, float gridY)
  {
    return ZSorter.GetZ(gridY, 1, sortOrder);
  }

  protected override void PausableUpdate()
  {
    // Speed grows by Acceleration per second and is capped only when MaxSpeed is positive.
    speed += Rule.Acceleration * deltaTime;
    if (Rule.MaxSpeed > 0)
    {
      speed = Math.Min(speed, Rule.MaxSpeed);
    }

    // On the way back the projectile skips hit checks and is killed once it passes its start X in
    // the reverse direction.
    if (endAchieved && Rule.Return)
    {
      Position += Vector2Helper.Rotate(MoveFacing == Facing.Left ? Vector2.right : -Vector2.right, Angle) * speed * deltaTime;
    
      if ((MoveFacing == Facing.Right && Position.x < From.x) || (MoveFacing == Facing.Left && Position.x > From.x))
        Kill();
      
      return;
    } 

    Facing = MoveFacing;
    
    if(Mathf.Abs(Offset) > Mathf.Epsilon)
    {
      // Moves Y toward initY - Offset by a frame-rate dependent fraction, so it eases in rather
      // than arriving at a fixed time.
      float moveY = Mathf.Lerp(Position.y, initY - Offset, deltaTime*2);
      Position = new Vector2(Position.x, moveY);
    }

    switch (Rule.Type)
    {
      case ProjectileType.Seeking:
        MoveSeeking();
        break;
      default:
        MoveNormal();
        break;
    }

    // если сдвиг по рядам достаточно большой, не искать возможные цели
    if (Math.Abs(RowShift) > 0.25f)
      return;

    // The matcher area follows the projectile, and the query reruns every frame; unitsHit stops
    // the same unit from being hit twice.
    unitMatcher.MoveTo(Position);
    
    var enemies = PausableSingleton<Stage>.Instance.Registry.FindUnits(unitMatcher).ToList();
    var unitGotHit = enemies.Count > 0;
    if (unitGotHit)
      HitEnemies(enemies);

    if (Math.Abs(Position.x - attackerX) > Rule.Range)
    {
      OnEndAchieved();
    }

    if (Rule.Type == ProjectileType.Falling)
    {
      // The fall starts FallingDist before the range limit, e.g. with Range 8 the fall begins once
      // it has travelled more than 6 from From.
      if (Math.Abs(Position.x - From.x) > Rule.Range - FallingDist)
      {
        falling = true;
      }
    }
  }

  #endregion

  #endregion

  #region PrivateFunctions

  /// <summary>
  /// Обычная прямолинейная траектория
  /// </summary>
  private void MoveNormal()
  {
    Position += Vector2Helper.Rotate(MoveFacing == Facing.Left
      ? -Vector2.right
      : Vector2.right, Angle) * speed * deltaTime;


    if (RowShift > 0)
    {
      // The row shift closes at twice the forward speed and is clamped so it never overshoots to
      // the opposite sign.
      float offset = speed * deltaTime * 2;
      if (RowShift < offset)
        offset = RowShift;
      Position += new Vector2(0, offset);
      RowShift -= offset;
    }

    if (RowShift < 0)
    {
      float offset = speed * deltaTime * (-2);
      if (RowShift > offset)
        offset = RowShift;
      Position += new Vector2(0, offset);
      RowShift -= offset;
    }

    if (falling)
    {
      // t is not clamped at 1, so the drop keeps growing quadratically if the projectile is still
      // alive after MoveTime.
      float t = time / MoveTime;
      float y = -MaxHeight * t * t;

      if (Model)
      {
        Model.localPosition = localPosition + Vector3.up * y;
      }

      time += deltaTime;
    }
  }

  /// <summary>
  /// Отслеживающая траектория
  /// </summary>
  private void MoveSeeking()
  {
    // Moves along the fixed direction from From to To; a target that moves later is not followed.
    Position += (To - From).normalized*speed * deltaTime;
  }

  private void HitEnemies(List<Unit> enemies)
  {
    bool needReflect = false;

    // чем дальше, тем выше приоритет
    enemies.Sort(SortUnitFacing);

    // зардов меньше чем имеется целей => обрезать список целей
    if (enemies.Count > chargesLeft)
    {
      // The list is cut to the remaining charges before dodgers are removed, so an Ignore unit still
      // uses up a slot in this frame.
      enemies.RemoveRange(chargesLeft, enemies.Count - chargesLeft);
    }

    // уклонение
    enemies.RemoveAll(e => e.ProjectileReaction == ProjectileReaction.Ignore);

    // обработка взаимодействий
    for (int i = 0; i < enemies.Count; i++)
    {
      // снаряд уже нанес демедж по этому юниту.
      if (unitsHit.Contains(enemies[i])) continue;

      var unit = enemies[i];
      // A reflecting unit spends no charge and takes no effects. The projectile ignores further
      // reflections from that side until it reflects off the other side.
      if (Rule.CanReflect && unit.ProjectileReaction == ProjectileReaction.Reflect && ignoreUnitReflect != unit.Side)
      {
        needReflect = true;
        ignoreUnitReflect = unit.Side;
      }
      else
      {
        PausableSingleton<GameEffects>.Instance.ApplyEffects(Source, unit.Target, Rule.Effects);
        chargesLeft--;
      }

      // Reflected units are recorded as well, so they cannot be hit later in the same flight.
      unitsHit.Add(enemies[i]);
    }

    if (needReflect)
    {
      Reflect();
    }

    if (chargesLeft <= 0)
    {
      OnEndAchieved();
    }
  }

  /// <summary>
  /// Отражение снаряда
  /// </summary>
  private void Reflect()
  {
    Facing = (Facing == Facing.Left) ? Facing.Right : Facing.Left;
    MoveFacing = (MoveFacing == Facing.Left) ? Facing.Right : Facing.Left;
    Side = (Side == UnitSide.Player) ? UnitSide.Enemy : UnitSide.Player;
    // EnemySide is computed from the Side that was just flipped, so the two always stay opposite.
    EnemySide = (Side == UnitSide.Enemy) ? UnitSide.Player : UnitSide.Enemy;
    CreateUnitMatcher();
  }

  private int SortUnitFacing(Unit a, Unit b)
  {
    // Sorts by X in the direction of travel, so units farther along the path come first.
    int factor = MoveFacing == Facing.Right ? -1 : 1;
    return factor * a.Position.x.CompareTo(b.Position.x);
  }

  private void OnEndAchieved()
  {
    endAchieved = true;

    // When Return is set, the projectile stays alive and the flight back begins on the next
    // update.
    if (!Rule.Return)
      Kill();
  }

  private void Kill()
  {
    PausableSingleton<Stage>.Instance.DestroyProjectile(this);
    if (Destroyed != null)
    {
      Destroyed();
    }
  }

  private void ImpactBoulder()
  {
    AutoPoolParticleSystem particle = PoolService.Get<AutoPoolParticleSystem>(Brimedor.GameConstants.Instance.BoulderImpactPrefab, null);
    particle.Prefab = Brimedor.GameConstants.Instance.BoulderImpactPrefab;
    particle.transform.position = Transform.position + initModelPosition; 
  }

  public void OnDestroy()
  {
  }

  #endregion
}
