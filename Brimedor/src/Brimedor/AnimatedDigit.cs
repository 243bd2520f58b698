/*
 * Shows a number as a row of pooled digit images that drift, scale and fade together over fadeTime
 * seconds. Setting Number returns the previous digit objects to the pool and fetches one object
 * per digit under content. Setting Position restarts the animation clock, picks a random
 * horizontal speed and places the object. Update then samples every curve at the normalized
 * elapsed time on each frame. Number should be set before Position, because Position reads Number
 * to size the whole group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Records which digit a pooled object shows, so it can be returned to the pool of the matching
/// prefab, and keeps its Image so Update can recolor it without a lookup.
/// </summary>
public struct DigitPrefab {
  private GameObject gameObject;
  private int digit;
  private Image image;

  public GameObject GameObject {
    get {
      return gameObject;
    }
    set {
      gameObject = value;
    }
  }

  public int Digit {
    get {
      return digit;
    }
    set {
      digit = value;
    }
  }

  public Image Image {
    get {
      return image;
    }
    set {
      image = value;
    }
  }
}

namespace Brimedor {
  public class AnimatedDigit : BehaviourExt {
    [System.NonSerialized]
    private Color color;

    private float startTime;

    [SerializeField]
    private Vector2 randomVelocityX;

    [SerializeField]
    private AnimationCurve scale;

    [Tooltip("X axis is the Number, Y axis is the scale multiplied with the animation scale")]
    [SerializeField]
    private AnimationCurve scaleFactor;

    [SerializeField]
    private float fadeTime = 1;

    [SerializeField]
    private AnimationCurve alpha;

    [SerializeField]
    private AnimationCurve verticalSpeed;

    private Vector3 velocity;

    [SerializeField]
    private Image background;

    [SerializeField]
    private Transform content;

    /// <summary>
    /// Indexed by digit value, so every digit that FindDigits yields must be a valid index into
    /// this list.
    /// </summary>
    [SerializeField]
    private List<GameObject> digitPrefabs;

    [System.NonSerialized]
    private float velocityMultiplier = 1;

    [SerializeField]
    private float backgroundAlphaMultiplier = 0.4f;

    private List<DigitPrefab> digitObjects = new List<DigitPrefab>();

    private readonly List<int> digits = new List<int>();

    private int number;

    /// <summary>
    /// Cached in the Position setter from scaleFactor at the current Number, and multiplied into
    /// every scale the animation sets.
    /// </summary>
    private float factor;

    public Color Color {
      get {
        return color;
      }
      set {
        color = value;
      }
    }

    public float VelocityMultiplier
    {
      get { return velocityMultiplier; }
      set { velocityMultiplier = value; }
    }

    public int Number
    {
      get { return number; }
      set
      {
        number = value;
        digits.Clear();
        Extensions.FindDigits(number, digits);

        // Each object goes back under the prefab it came from, which is found through its recorded
        // Digit.
        for (var i = 0; i < digitObjects.Count; i ++)
        {
          var digitObject = digitObjects[i];
          PoolService.Put(digitPrefabs[digitObject.Digit], digitObject.GameObject);
        }
        digitObjects.Clear();
        for (var i = 0; i < digits.Count; i ++)
        {
          var digit       = digits[i];
          var pooledObj   = PoolService.Get(digitPrefabs[digit], content);
          var image       = pooledObj.GetComponent<Image>();

          // Copies this object's layer so the digits render on the same layer as the number.
          pooledObj.layer = GameObject.layer;

          digitObjects.Add(new DigitPrefab()
          {
            Digit       = digit,
            GameObject  = pooledObj,
            Image       = image
          });
        }
      }
    }

    public Vector3 Position
    {
      set
      {
        startTime = Time.time;
        // Reads Number, so a Number assigned after this point does not change the scale factor.
        factor = scaleFactor.Evaluate(Number);
        // Only X is random and stays fixed; Update overwrites Y on every frame.
        velocity = new Vector3(UnityEngine.Random.Range(randomVelocityX.x, randomVelocityX.y) * VelocityMultiplier, 0);

        Transform.localScale = Vector3.one * scale.Evaluate(0) * factor;
        Transform.position = value;
      }
    }

    public float FadeTime
    {
      get { return fadeTime; }
    }

    [JetBrains.Annotations.UsedImplicitly]
    public void Update()
    {
      var since = Time.time - startTime;
      // Example: with fadeTime 1, half a second after Position gives 0.5. From fadeTime onward the
      // clamp holds every curve at its end value, and nothing here hides or releases the object.
      var time = since/fadeTime;
      time = Mathf.Clamp01(time);

      velocity.y = verticalSpeed.Evaluate(time);

      Transform.position += velocity * Time.deltaTime;
      Transform.localScale = Vector3.one * scale.Evaluate(time) * factor;
      var value = alpha.Evaluate(time);

      var color = new Color(Color.r, Color.g, Color.b, value);
      for (var i = 0; i < digitObjects.Count; i ++)
      {
        digitObjects[i].Image.color = color;
      }

      if (background != null)
      {
        // The background gets the digit color with its alpha scaled, for example 1 × 0.4 = 0.4.
        color.a *= backgroundAlphaMultiplier;
        background.color = color;
      }
    }
  }
}
