/*
 * Converts angles between radians and degrees, rounding degrees to two decimals (π/2 gives 90),
 * and compares doubles within an absolute tolerance of 1e-10.
 */
using System;

namespace BraroMex
{
    internal static class DoubleExtensions
    {
        internal static double ToDegrees(this double Radians) => Math.Round(Radians * (180d / Math.PI), 2);
        internal static double ToRadians(this double Degrees) => Degrees * Math.PI / 180d;
        internal static bool VeryEquals(this double a, double b)
        {
            return Math.Abs(a - b) < 1e-10;
        }
    }
}
