/*
 * Converts DebitData to and from an MvvmCross IMvxBundle so that a debit can be carried as bundle
 * data. ToBundle writes each property under a key taken from nameof of that property, and
 * ToDebitData reads the same keys back, so the two methods must stay in step. Currency is stored
 * only as its abbreviation and rebuilt with new Currency(...). The two nullable dates are written
 * only when they have a value, and the reader fetches them with the optional date getter.
 */
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public static class DebitDataExtensionMethods
	{
		#region ToBundle()

		/// <summary>
		/// Saves the fields of this debit in a collection and returns it.
		/// </summary>
		/// <returns>The data collection.</returns>
		public static IMvxBundle ToBundle(this DebitData debitData)
		{
			var bundle = new MvxBundle();

			// Keys come from nameof, so renaming a DebitData property renames its key in both
			// methods at once.
			bundle.SaveData(nameof(debitData.AccountId), debitData.AccountId);
			bundle.SaveData(nameof(debitData.AccountIban), debitData.AccountIban);
			bundle.SaveData(nameof(debitData.AccountName), debitData.AccountName);
			bundle.SaveData(nameof(debitData.BookingDate), debitData.BookingDate);
			bundle.SaveData(nameof(debitData.Amount), debitData.Amount);
			// Only the abbreviation is stored, so Currency must not be null. ToDebitData builds a
			// new Currency from this string, and no other Currency state survives the round trip.
			bundle.SaveData(nameof(debitData.Currency), debitData.Currency.Abbreviation);
			bundle.SaveData(nameof(debitData.CreditorIban), debitData.CreditorIban);
			bundle.SaveData(nameof(debitData.CreditorBic), debitData.CreditorBic);
			bundle.SaveData(nameof(debitData.CreditorAccountNumber), debitData.CreditorAccountNumber);
			bundle.SaveData(nameof(debitData.CreditorSubAccountId), debitData.CreditorSubAccountId);
			bundle.SaveData(nameof(debitData.CreditorCountryCode), debitData.CreditorCountryCode);
			bundle.SaveData(nameof(debitData.CreditorBankCode), debitData.CreditorBankCode);
			bundle.SaveData(nameof(debitData.CreditorName), debitData.CreditorName);
			bundle.SaveData(nameof(debitData.IdentificationCode), debitData.IdentificationCode);
			bundle.SaveData(nameof(debitData.EndToEndId), debitData.EndToEndId);
			bundle.SaveData(nameof(debitData.MandateId), debitData.MandateId);
			bundle.SaveData(nameof(debitData.CreditorId), debitData.CreditorId);
			bundle.SaveData(nameof(debitData.Purpose), debitData.Purpose);
			bundle.SaveData(nameof(debitData.OrderId), debitData.OrderId);

            // A null ValueDate writes no key at all rather than a null entry, and the reader uses
            // GetOptionalDateTimeData for this key.
            if (debitData.ValueDate != null)
            {
                bundle.SaveData(nameof(debitData.ValueDate), debitData.ValueDate.Value);
            }

            // IsRevoked is always written, whatever the dates hold.
            bundle.SaveData(nameof(debitData.IsRevoked), debitData.IsRevoked);

			// RevocationDate follows the same rule as ValueDate: it is saved only when set.
			if (debitData.RevocationDate != null)
			{
                bundle.SaveData(nameof(debitData.RevocationDate), debitData.RevocationDate.Value);
			}

			return bundle;
		}

		#endregion
		#region ToDebitData()

		/// <summary>
		/// Rebuilds a DebitData from a bundle written by ToBundle, reading each property with a
		/// typed getter that matches the type saved for that key.
		/// </summary>
		public static DebitData ToDebitData(this IMvxBundle bundle)
		{
			// To add a DebitData field, add a SaveData call in ToBundle and an initializer here
			// under the same nameof key. Without both, the value is dropped on the round trip.
			return new DebitData
			{
			    AccountId = bundle.GetIntData(nameof(DebitData.AccountId)),
				AccountIban = bundle.GetStringData(nameof(DebitData.AccountIban)),
				AccountName = bundle.GetStringData(nameof(DebitData.AccountName)),
				BookingDate = bundle.GetDateTimeData(nameof(DebitData.BookingDate)),
				Amount = bundle.GetDecimalData(nameof(DebitData.Amount)),
				Currency = new Currency(bundle.GetStringData(nameof(DebitData.Currency))),
				CreditorIban = bundle.GetStringData(nameof(DebitData.CreditorIban)),
				CreditorBic = bundle.GetStringData(nameof(DebitData.CreditorBic)),
				CreditorAccountNumber = bundle.GetStringData(nameof(DebitData.CreditorAccountNumber)),
				CreditorSubAccountId = bundle.GetStringData(nameof(DebitData.CreditorSubAccountId)),
				CreditorCountryCode = bundle.GetStringData(nameof(DebitData.CreditorCountryCode)),
				CreditorBankCode = bundle.GetStringData(nameof(DebitData.CreditorBankCode)),
				CreditorName = bundle.GetStringData(nameof(DebitData.CreditorName)),
				IdentificationCode = bundle.GetStringData(nameof(DebitData.IdentificationCode)),
				EndToEndId = bundle.GetStringData(nameof(DebitData.EndToEndId)),
				MandateId = bundle.GetStringData(nameof(DebitData.MandateId)),
				CreditorId = bundle.GetStringData(nameof(DebitData.CreditorId)),
				Purpose = bundle.GetStringData(nameof(DebitData.Purpose)),
				OrderId = bundle.GetStringData(nameof(DebitData.OrderId)),
                ValueDate = bundle.GetOptionalDateTimeData(nameof(DebitData.ValueDate)),
                IsRevoked = bundle.GetBoolData(nameof(DebitData.IsRevoked)),
				RevocationDate = bundle.GetOptionalDateTimeData(nameof(DebitData.RevocationDate))
			};
		}

		#endregion
	}
}
