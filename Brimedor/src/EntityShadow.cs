using System;
using UnityEngine;

/// <summary>
/// Хранит информацию о тени юника. Должна быть тут потому что к ней обращаются из ProjectileManager,
/// в котором нежелательно хардкодить название дочернего тени. Можно заменить на GetComponentInChildren 
/// </summary>
[Serializable]
public class EntityShadow : IAlpha
{
  [SerializeField]
  private SpriteRenderer render;

  [SerializeField]
  private GameObject gameObject;

  [SerializeField] 
  private Transform transform;

  public SpriteRenderer Render { get { return render; } set { render = value; } }

  public GameObject GameObject { get { return gameObject; } set { gameObject = value; } }

  public Transform Transform { get { return transform; } set { transform = value; } }

  public void UpdatePosition(Vector2 groundPosition)
  {
    // Sets the world position, so the shadow stays on the ground while the projectile model is
    // raised locally.
    transform.position = groundPosition;
  }

  public Vector3 LocalPosition
  {
    get { return Transform.localPosition; }
  }

  public void UpdateSortOrder(int sortingLayerID, int sortOrder)
  {
    Render.sortingLayerID = sortingLayerID;
    Render.sortingOrder = sortOrder;
  }

  public float Alpha
  {
    // Reads only the sprite's colour alpha; Render must be assigned before this is used.
    get { return Render.color.a; }
    set { RenderUtils.SetAlpha(Render, value); }
  }
}
