/*
 * Moves a reward projectile in one of two modes. SetValuesSpeed flies it straight along its up
 * axis and schedules its destruction after lifeTime seconds. SetValuesTarget moves it from a start
 * point to a target over lifeTime seconds, turning it to face the target, and destroys it once
 * progress reaches 1. Both modes set the particle lifetime to the same lifeTime.
 */
using UnityEngine;

public class ChestRewardUFO : MonoBehaviour
{
    public ParticleSystem ParticleSys;
    public GameObject ImpactObject;
    float speed;
    bool useTargetPos;
    Vector2 targetPos;
    float lifeTime = 0;
    Vector2 startPos;

    public void SetValuesSpeed(float speed, float lifeTime)
    {
        Destroy(this.gameObject, lifeTime);
        this.speed = speed;
        useTargetPos = false;
        ParticleSys.startLifetime = lifeTime;
        this.lifeTime = lifeTime;
    }

    public void SetValuesTarget(float lifeTime, Vector2 targetPos, Vector2 startPos)
    {
        ParticleSys.startLifetime = lifeTime;
        this.lifeTime = lifeTime;
        useTargetPos = true;
        this.targetPos = targetPos;
        this.transform.position = startPos;
        this.startPos = startPos;
        t = 0;
    }

    float t;

    void Update()
    {
        if (!useTargetPos)
        {
            transform.position += transform.up * speed * Time.deltaTime;
        }
        else
        {
            if (t < 1)
            {
                t += Time.deltaTime / lifeTime;
                // Atan2(x, y) measures the angle clockwise from up, and a positive z rotation turns
                // counterclockwise, so with the negated angle transform.up points toward the target.
                float AngleRad = Mathf.Atan2(targetPos.x - transform.position.x, targetPos.y - transform.position.y);
                float AngleDeg = (180 / Mathf.PI) * AngleRad;
                transform.rotation = Quaternion.Euler(0, 0, -AngleDeg);
                // Lerp clamps progress to 1, so the last step lands exactly on the target; the
                // Vector2 points become Vector3 with z 0.
                transform.position = Vector3.Lerp(startPos, targetPos, t);
            }
            else
            {
                Destroy(this.gameObject);
            }

            if (t > 0.9f)
            {
                // Each frame past 90% progress spawns one impact at the target, under the UFO's
                // parent so it outlives the UFO, and removes it after 4 seconds.
                var impact = Instantiate(ImpactObject, targetPos, Quaternion.identity, transform.parent);
                Destroy(impact, 4.0f);
            }
        }
    }
}
