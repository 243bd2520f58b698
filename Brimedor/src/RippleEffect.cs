/*
 * Recolours a sprite every frame from a gradient, using the fractional part of game time.
 */
using JetBrains.Annotations;
using UnityEngine;

public class RippleEffect : MonoBehaviour {

    [SerializeField]
    private SpriteRenderer sprite;
    [SerializeField]
    private Gradient gradient;

    
    public void Update() {
        float time = Time.time;
        // Keeps the fraction of the current second, from 0 up to just under 1, and then doubles
        // it; 3.3 s gives 0.6 and 3.7 s gives 1.4.
        time = time - (int) time;
        time *= 2f;

        sprite.color = gradient.Evaluate(time);
        
    }
	
}
