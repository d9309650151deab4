/*
 * Helpers for lists of TAN methods: one turns a list into display strings, the other finds a
 * method's position by TypeId.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public static class TANMethodExtensionMethods
	{
		public static string[] ToArrayOfDisplayStrings(this IList<TANMethod> tanMethods)
		{
			if (tanMethods == null)
			{
				// Null and empty lists both give a single empty string, so callers always get at
				// least one element.
				return new string[] { string.Empty };
			}

			if (tanMethods.Count == 0)
			{
				return new string[] { string.Empty };
			}

			var sArray = new string[tanMethods.Count];

			for (var i = 0; i < tanMethods.Count; i++)
			{
				sArray[i] = tanMethods[i].DisplayString;
			}

			return sArray;
		}

		public static int IndexOfTanMethod(this IList<TANMethod> tanMethods, TANMethod tanMethod)
		{
			if (tanMethods == null)
			{
				return -1;
			}

			if (tanMethod == null)
			{
				return -1;
			}

			for (var i = 0; i < tanMethods.Count; i++)
			{
				// Matches by TypeId rather than by reference and returns the first hit, or -1 if
				// there is none.
				if (tanMethods[i].TypeId.Equals(tanMethod.TypeId))
				{
					return i;
				}
			}

			return -1;
		}
	}
}
