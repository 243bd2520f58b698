/*
 * Moves a raven sprite between points in coroutines. The flying renderer is shown while it moves
 * and the hovering one while it waits, and it is drawn at the front Z. Facing is set by mirroring
 * the X scale relative to the facing the prefab was drawn in.
 */
using System.Collections;
using TrollsModel;
using UnityEngine;

/// <summary>
/// Не сильно важный но прикольный класс.
/// Выводит ворона на экран для информирования пользователя. 
/// Кроме этого в древних поверьях ворона считали символом войны.
/// </summary>
public class Raven : PausableBehaviour
{
  public Facing PrefabFacing;
  public Facing StandFacing;

  public Renderer Fly;
  public Renderer Hover;

  private const float changeFacingThreshold = 0.1f;

  private void SetFacing(Facing facing)
  {
    if (facing == PrefabFacing)
    {
      Transform.localScale = Vector3.one;
    }
    else
    {
      Transform.localScale = new Vector3(-1, 1, 1);
    }
  }

  public void Awake()
  {
    SetFacing(StandFacing);
    SetFlyState();
  }

  private void Start()
  {
    TransformHelper.SetZ(Transform, ZSorter.GetFrontZ());
  }

  private void SetFlyState()
  {
    Fly.enabled = true;
    Hover.enabled = false;
  }
  
  private void SetHoverState()
  {
    Fly.enabled = false;
    Hover.enabled = true;
  }

  public IEnumerator MoveToPoint(Vector2 toPoint, float speed)
  {
    SetFlyState();

    // выдвигаем ворона до скэнографии 
    Vector2 fromPoint = Transform.position;
    // Duration is distance over speed; for example, from (0,0) to (3,4) at speed 5 takes 1 second.
    float moveTime = (toPoint - fromPoint).magnitude/speed;

    // The raven turns only when the horizontal move exceeds 0.1, so a nearly vertical move keeps
    // its current facing.
    if (Mathf.Abs(fromPoint.x - toPoint.x) > changeFacingThreshold)
    {
      Facing face = fromPoint.x < toPoint.x ? Facing.Right : Facing.Left;
      SetFacing(face);
    }

    float time = 0;
    while (time < moveTime)
    {
      float t = time/moveTime; 
      TransformHelper.SetXY(Transform, Vector2.Lerp(fromPoint, toPoint, t));
      time += deltaTime;
      yield return null;
    }

    // Snaps to the exact target, because the last lerp step stops short of t = 1, then turns back
    // to StandFacing.
    TransformHelper.SetXY(transform, toPoint);
    SetFacing(StandFacing);
  }

  public IEnumerator HoverOver(float seconds)
  {
    SetHoverState();
    yield return WaitForSeconds(seconds);
  }
}
