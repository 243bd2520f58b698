/*
 * Finds where a projectile fired from a fixed point at constant speed meets a target moving at
 * constant velocity. It solves a quadratic in flight time and evaluates the target's path at the
 * earliest non-negative root.
 */
using System;
using UnityEngine;

public static class Kinematics
{
    public static bool InterceptMovingTarget(Vector3 objT, Vector3 velT, Vector3 objI,  // owner's target position and it's velocity vector, and owner (arrow)
                                                float speedI,                             // speed of owner (arrow)
                                                out Vector3 point)                        // point of collision
    {
        // On a false return, point is left at zero.
        point = Vector3.zero;

        // These come from requiring |objT + velT·t − objI| = speedI·t, which squares to a·t² + b·t
        // + c = 0.
        float a = velT.sqrMagnitude - speedI * speedI;
        float b = 2.0f * Vector3.Dot(velT, objT - objI);
        float c = (objT - objI).sqrMagnitude;
        float t0 = 0.0f;
        // When target speed equals projectile speed, a vanishes and the equation becomes linear,
        // giving t = −c/b.
        if (Math.Abs(a) < Mathf.Epsilon)
        {
            t0 = -c / b;
            if (t0 < 0)
            {
                return false; // no intercept in time
            }
        }
        else
        {
            // A negative discriminant means no real time exists when the distances match, so the
            // target cannot be reached.
            float d = b * b - 4.0f * a * c;
            if (d < 0)
            {
                return false; // no intercept
            }
            float sqrt = Mathf.Sqrt(d);
            float t1 = (-b + sqrt) / (2.0f * a);
            float t2 = (-b - sqrt) / (2.0f * a);
            // The earliest time that is not in the past is kept, and negative roots are discarded.
            if (t1 < 0 && t2 < 0)
            {
                return false; // no intercept in time
            }
            else if (t1 < 0)
            {
                t0 = t2;
            }
            else if (t2 < 0)
            {
                t0 = t1;
            }
            else
            {
                t0 = Mathf.Min(t1, t2);
            }
        }
        // Example: target still at (10,0,0), projectile at the origin with speed 5. Then a=−25,
        // b=0, c=100, d=10000, t1=−2 and t2=2, so t0=2 and point=(10,0,0).
        point = objT + velT * t0;

        return true;
    }
}
