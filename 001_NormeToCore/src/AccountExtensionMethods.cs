/*
 * Decides whether an account may send a transfer to a given IBAN by checking the input, run
 * through StripWhitespace, against the account's list of transfer IBANs.
 */
using System.Linq;

namespace NormeTo.Core
{
	public static class AccountExtensionMethods
	{
		public static bool CanTransferToIban(this Account account, string recipientIbanForTansfer)
		{
			if (account == null || account.Characteristics == null || account.Characteristics.IbansForTransfers == null)
				return false;
			if (string.IsNullOrEmpty(recipientIbanForTansfer))
				return false;
			// Only the input is normalized, so the list entries must already be stored without
			// whitespace to match.
			return account.Characteristics.IbansForTransfers.Contains(recipientIbanForTansfer.StripWhitespace());
		}
	}
}
