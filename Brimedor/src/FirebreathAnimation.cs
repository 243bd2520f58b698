/*
 * While active, spawns a fireball child every Frequency seconds and tracks it until its Dead event
 * fires. Each ball's end point can be pushed out while the ability has targets. After OnStopEffect
 * no more balls are spawned, and the object destroys itself once every tracked ball has died.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirebreathAnimation : PausableBehaviour
{
    public GameObject Fireball;
    public float Offset;
    public float Frequency;

    private float last;
    private List<FirebreathBallAnimation> balls = new List<FirebreathBallAnimation>();
    private Ability ability;
    private bool terminated;

    protected override void PausableUpdate()
    {
        if (terminated)
        {
            // Self-destruction waits until each spawned ball has reported Dead through BallDead.
            if (balls.Count == 0)
            {
                PoolService.Destroy(GameObject);
            }
            return;
        }
        // With Frequency 0.2, a ball is spawned at most once per 0.2 s of Time.time.
        if(Time.time > last + Frequency)
        {
            last = Time.time;
            var instance = PoolService.Instantiate(Fireball) as GameObject;
            instance.transform.parent = Transform;
            instance.transform.localPosition = Vector3.zero;
            var ball = instance.GetComponent<FirebreathBallAnimation>();
            // Subscribing here lets the balls list empty out as balls die, which the terminated
            // branch relies on.
            ball.Dead += BallDead;
            ball.StartX = Offset;
            // The initial end comes from the first effect's front range; the target branch below
            // may replace it.
            ball.EndX = ability.Rule.Effects[0].Targeting.FrontRange;

            balls.Add(ball);
        }
        if(ability != null && ability.LastTargets != null && ability.LastTargets.HasTarget)
        {
            // Balls must continue to hit targets within range even if no progress was made by projectiles.
            float end = 0.5f + ability.Rule.Targeting.FrontRange;
            foreach (var ball in balls)
            {
                ball.EndX = end;
            }
        }
    }

    private void OnStopEffect()
    {
        terminated = true;
    }

    private void BallDead(FirebreathBallAnimation ball)
    {
        balls.Remove(ball);
    }

    public void SetAbility(Ability ability)
    {
        this.ability = ability;
    }
}
