using System.Collections.Generic;

namespace NormeTo.Core
{
	/// <summary>
	/// Orders IBANs by their last ten digits (for German IBANs: the account number), so that the accounts of a bank
	/// contact come in account-number order; an IBAN shorter than ten characters is compared as a whole, null comes first.
	/// </summary>
	public class IbanLastTenDigitsComparer : IComparer<string>
	{
		private const int NumberOfDigits = 10;

		public int Compare(string x, string y)
		{
			// Ordinal comparison. CompareOrdinal sorts null before any string.
			return string.CompareOrdinal(LastTenDigits(x), LastTenDigits(y));
		}

		private static string LastTenDigits(string iban)
		{
			if (iban == null)
			{
				return null;
			}

			// Spaces are removed first, so an IBAN written in groups of four compares the same as
			// the unspaced form.
			iban = iban.Replace(" ", string.Empty);

			return iban.Length <= NumberOfDigits ? iban : iban.Substring(iban.Length - NumberOfDigits);
		}
	}
}
