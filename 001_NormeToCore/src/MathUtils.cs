/*
 * Compares two doubles approximately, testing the absolute difference when either is zero and
 * otherwise the difference relative to their summed magnitudes.
 */
using System;

namespace NormeTo.Core
{
	public static class MathUtils
	{
		public static bool NearlyEqual(double a, double b, double epsilon = 2.220446049250313E-16) // a double's machine epsilon; Double.Epsilon is its smallest denormal
		{
			if (a == b)
			{
				return true;
			}

			var absA = Math.Abs(a);
			var absB = Math.Abs(b);
			var diff = Math.Abs(a - b);
			// A zero operand would turn the ratio into exactly 1 for any nonzero difference, so
			// the raw difference is compared instead.
			if (absA == 0 || absB == 0 || diff < Double.Epsilon)
			{
				return diff < epsilon;
			}

			return diff / (absA + absB) < epsilon;
		}
	}
}
