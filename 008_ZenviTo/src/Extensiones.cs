/*
 * Compares doubles by absolute difference strictly below a tolerance, defaulting to 1e-10.
 */
using System;

namespace ZenviTo
{
    internal static partial class Extensiones
    {
        internal static bool EqualsByEpsilon(this double a, double b, double e = 1e-10)
        {
            return Math.Abs(a - b) < e;
        }
    }
}
