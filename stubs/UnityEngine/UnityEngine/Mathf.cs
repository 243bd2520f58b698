// Stand-in for UnityEngine.Mathf: float maths the game calls, done for real.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }
}
