/*
 * Base for objects placed on the arena. Position is kept as the center of a Rect (default size 1
 * by 0.5) and copied into the Transform's XY. It is also mapped to a grid cell and turned into a Z
 * depth for draw order through the subclass's GetZ. Located separates the first placement from
 * later moves, and Facing mirrors the object by flipping the X scale.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public abstract class Entity : PausableBehaviour
{
  public EntityDesc Desc;

  protected IEffectSource source = NoEffectSource.Default;

  protected IEffectTarget target = NoEffectTarget.Default;

  /// <summary>
  /// Taken from the static counter when the object is constructed, so the first instance gets 1 and
  /// each later one the next number.
  /// </summary>
  public readonly int Id = ++idCounter;

  /// <summary>
  /// Х - широта в которой юнит стоит по 2 оси в данный момент, У - широта отображается по 3ей (для сортировки)
  /// </summary>
  private Vector2 gridPosition;

  public IEffectSource Source
  {
    get { return source; }
  }

  public IEffectTarget Target
  {
    get { return target; }
  }

  private bool ChangableZ = true;

  /// <summary>
  /// Позиция юнита
  /// </summary>
  private Rect bounds = new Rect(Vector2.zero, new Vector2(1f, .5f));

  public Vector2 Position
  {
    get { return bounds.center; }
    set { SetPosition(value); }
  }

  public Rect Bounds
  {
    get { return bounds; }
    protected set { bounds = value; }
  }

  public Vector2 Size
  {
    get { return bounds.size; }
    protected set { bounds.size = value; }
  }



  private Facing facing;

  /// <summary>
  /// Сторона куда повернут юнит
  /// </summary>
  public Facing Facing
  {
    get { return facing; }
    set
    {
      // After the first placement, setting the same value does nothing; before it, the scale is
      // always rewritten. The whole localScale is replaced, so any other scale on this Transform
      // is lost.
      if (Located && facing == value) return;

      facing = value;
      if (Transform != null)
      {
        Vector3 scale = facing == Facing.Right ? Vector3.one : new Vector3(-1, 1, 1);
        Transform.localScale = scale;
      }
    }
  }

  public Vector2 Grid { get; protected set; }

  private void SetPosition(Vector2 position)
  {
    // On the first call there is no previous state, so the previous position and previous grid
    // both fall back to the new position, and the row check below records the new grid.
    Vector2 prevPosition = Located ? Position : position;

    Vector2 prevGrid = Located ? Grid : prevPosition;

    bounds.center = position;

    TransformHelper.SetXY(Transform, position);

    Grid = Vector2Helper.ToGrid(position);

    if (prevGrid.y != Grid.y || !Located)
    {
      gridPosition = Grid;
    }

    // Grid Z is used only when Y sits exactly on the recorded row; for trolls, X must also be
    // unchanged by this move. Otherwise a between-rows Z is used, chosen by whether the object is
    // above that row.
    if (ChangableZ)
    {
      // Почему для троллей нужно - не знаю
      if (Mathf.Abs(Position.y - gridPosition.y) < Mathf.Epsilon && (!(this is Troll) || Mathf.Abs(position.x - prevPosition.x) < Mathf.Epsilon))
      {
        TransformHelper.SetZ(Transform, GetZ(Grid.x, Grid.y));
      }
      else
      {
        TransformHelper.SetZ(Transform, ZSorter.GetBetweenZ(Grid.y, position.y > gridPosition.y));
      }
    }
    Located = true;
  }
  
  // Юнит уже расположен на поле
  private bool Located { get; set; }

  public virtual Facing DefaultFacing
  {
    get { return Facing.Right; }
  }

  protected abstract float GetZ(float gridX, float gridY);

  public void PauseScripts()
  {
    foreach (var script in GetComponents<PausableCoroutineBehaviour>())
    {
      script.Pause();
    }
    // Only direct children are visited, so deeper descendants keep running.
    for (int i = 0; i < Transform.childCount; ++i)
    {
      Transform child = Transform.GetChild(i);

      PausableCoroutineBehaviour[] childScripts = child.GetComponents<PausableCoroutineBehaviour>();
      foreach (var script in childScripts)
        script.Pause();
    }
  }

  public void ResumeScripts()
  {
    var scripts = GetComponents<PausableCoroutineBehaviour>();
    foreach (var script in scripts)
    {
      script.Resume();
    }

    for (int i = 0; i < Transform.childCount; ++i)
    {
      Transform child = Transform.GetChild(i);

      PausableCoroutineBehaviour[] childScripts = child.GetComponents<PausableCoroutineBehaviour>();
      foreach (var script in childScripts)
        script.Resume();
    }
  }

  private static int idCounter = 0;
}
