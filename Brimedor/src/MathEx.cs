/*
 * Computes binomial coefficients from a precomputed factorial table. These are combined with
 * powers of t and 1−t into Bernstein basis polynomials, the weights used for Bézier curves.
 */
using System;
using UnityEngine;

public static class MathEx
{
    /// <summary>
    /// The table holds n! for n from 0 to 32, 33 entries, as doubles so the large values keep their
    /// magnitude.
    /// </summary>
    public static readonly double[] Factorials = new[]
    {
        1.0,1.0,2.0,6.0,24.0,120.0,720.0,5040.0,40320.0,362880.0,3628800.0,39916800.0,479001600.0,6227020800.0,87178291200.0,1307674368000.0,20922789888000.0,355687428096000.0,6402373705728000.0,121645100408832000.0,2432902008176640000.0,51090942171709440000.0,1124000727777607680000.0,25852016738884976640000.0,620448401733239439360000.0,15511210043330985984000000.0,403291461126605635584000000.0,10888869450418352160768000000.0,304888344611713860501504000000.0,8841761993739701954543616000000.0,265252859812191058636308480000000.0,8222838654177922817725562880000000.0,263130836933693530167218012160000000.0
    };

    public static float BinomialCoefficient(int n, int k)
    {
        // Any n outside 0..32 or k outside 0..n throws, because the table has no larger entries.
        if (n < 0 || n >= Factorials.Length || k < 0 || k > n)
        {
            throw new ArgumentOutOfRangeException();
        }
        // Example: n=4, k=2 gives 24 / (2·2) = 6. The division is done in double and the result is
        // then narrowed to float.
        return (float)(Factorials[n] / (Factorials[k] * Factorials[n - k]));
    }

    public static float BernsteinBasis(int i, int n, float t)
    {
        // A zero exponent yields exactly 1 without calling Pow. This covers t=0 with i=0 and t=1
        // with i=n.
        var pow1 = i == 0 ? 1f : Mathf.Pow(t, i);
        var pow2 = n == i ? 1f : Mathf.Pow(1 - t, n - i);
        // Example: i=1, n=2, t=0.5 gives 2 · 0.5 · 0.5 = 0.5.
        return BinomialCoefficient(n, i) * pow1 * pow2;
    }
}
