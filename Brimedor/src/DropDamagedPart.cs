using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class DropDamagedPart : PausableBehaviour
{
  
  /// <summary>
  /// Ренедер который выключается при начале игры - он должен совпадать с итоговой картинкой блока
  /// </summary>
  public Renderer HideOnStart;

  /// <summary>
  /// Рендерер который выключается при начале дропа блока 
  /// </summary>
  public Renderer HideOnDrop;

  private const float gravity = -8f;
  private const float Length = 0.6f;
  private const float FadeLength = 0.2f;

  private Vector2 velocity;
  private float rotationSpeed = 110f;

  public void Awake()
  {
    if (HideOnStart)
      HideOnStart.enabled = false;
  }

  private void OnDropPart(Unit unit)
  {
    if (unit != null)
    {
      // Отвалить отдельный блок от материала, чтобы он не изменял свой спрайт при изменении материала у юнита
      MaterialEffect effect = unit.GetComponent<MaterialEffect>();
      Renderer tileRenderer = GetComponent<Renderer>();
      // The tile gets its own material, so later material changes on the unit no longer affect the
      // falling part.
      effect.DetachMaterial(tileRenderer.material);
    }

    StartPausableCoroutine(DoDrop());
  }

  private IEnumerator DoDrop()
  {
    if (HideOnStart)
      HideOnStart.enabled = true;

    if(HideOnDrop)
      HideOnDrop.enabled = false;

    // The part is thrown forward and up; with gravity -8 over Length 0.6 s, the fall speed reaches
    // about 4.8 down.
    velocity = new Vector2(Random.Range(Length, 0.8f), Random.Range(1.4f, 1.6f));
    rotationSpeed = Random.Range(90f, 120f);

    var fade = GameObject.AddComponent<FadeInOut>();
    fade.FadingLength = FadeLength;
    // The fade starts so that it ends just as the 0.6 s drop loop finishes.
    fade.Delay = Length - FadeLength;

    // The part is detached from its parent so it falls in world space, independent of the block's
    // transform.
    Transform.parent = null;

    float time = 0;
    while (time < Length)
    {
      velocity += (Vector2) new Vector3(0, gravity)*Time.deltaTime;
      Transform.position += (Vector3)velocity * Time.deltaTime;
      Transform.Rotate(new Vector3(0, 0, rotationSpeed*Time.deltaTime));
      time += Time.deltaTime;
      yield return null;
    }
  }
}
