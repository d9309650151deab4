/*
 * Represents a currency by its abbreviation plus a symbol looked up once in localized resources
 * when it is built; equality and hashing use only the abbreviation.
 */
using System;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class Currency : IEquatable<Currency>
	{
		private string abbreviationValue;
	    private string symbolValue;

	    public Currency(string abbreviation)
		{
			Abbreviation = abbreviation;
			// Abbreviation must be set first because the lookup key is built from it; assigning
			// Abbreviation later does not recompute Symbol.
			Symbol = CalculateCurrencySymbol();
		}

		public string DisplayString
		{
			get
			{
				return HasSymbol ? Symbol : Abbreviation;
			}
		}

		public string Abbreviation
		{
			get
			{
				return abbreviationValue;
			}
			set
			{
				abbreviationValue = value;
			}
		}

		public string Symbol
		{
			get
			{
				return symbolValue;
			}
			set
			{
				symbolValue = value;
			}
		}

		public bool HasSymbol
		{
			get
			{
				return !string.IsNullOrEmpty(Symbol);
			}
		}

		private string CalculateCurrencySymbol()
		{
			string lookupKey = string.Format("currency_{0}", Abbreviation);
			var currencySymbol = NMResources.GetString(lookupKey);

            // A resource value identical to the key, e.g. "currency_EUR" for abbreviation EUR,
            // counts as no symbol and yields an empty string.
            if (!lookupKey.Equals(currencySymbol))
                return currencySymbol;

		    return string.Empty;
		}

		public bool Equals(Currency other)
		{
			if (other != null)
			{
				return other.Abbreviation.Equals(Abbreviation);
			}

			return false;
		}

		public override int GetHashCode()
		{
			return Abbreviation.GetHashCode();
		}
	}
}
