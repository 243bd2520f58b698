/*
 * Sways the object along its own x axis around its starting position. Each frame it returns to
 * startPos and then shifts by OffsetScale times sin(Phase + time times TimeScale).
 */
using UnityEngine;

class WaterAnimation : MonoBehaviour {
    public float OffsetScale = 1f, TimeScale = 1f, Phase;
    float time;
    Vector3 startPos;

    public void Start() {
        time = 0;
        startPos = transform.localPosition;
    }

    public void Update() {
        time += Time.deltaTime;
        transform.localPosition = startPos;
        float shift = Mathf.Sin(Phase + time * TimeScale);
        transform.Translate(shift * OffsetScale, 0, 0);
    }
}
