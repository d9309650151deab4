/*
 * Checks bank codes (eight digits, first digit 1 to 8) and BICs against the Regexes patterns in
 * two modes: whether a partial entry can still be completed, and whether a finished value is
 * correct.
 */
namespace NormeTo.Core
{
	public class BankCodeCheckService : IBankCodeCheckService
	{
		public BankCodeCheckService ()
		{
		}

		public bool CanBecomeFormallyCorrectBlz(string bankCode)
		{
			// Empty input can still be completed, so an empty field is not rejected; the strict
			// checks return false for it instead.
			if (string.IsNullOrEmpty (bankCode)) {
				return true;
			}
			// The SoFar pattern allows any number of digits, so the length cap is applied here:
			// "123456789" fails.
			if (bankCode.Length > 8) {
				return false;
			}
			return Regexes.FormallyCorrectBlzSoFar.IsMatch (bankCode);
		}

		public bool IsFormallyCorrectBlz(string bankCode)
		{
			if (string.IsNullOrEmpty (bankCode)) {
				return false;
			}
			return Regexes.FormallyCorrectBlz.IsMatch (bankCode);
		}

		public bool CanBecomeFormallyCorrectBic(string bankCode)
		{
			if (string.IsNullOrEmpty (bankCode)) {
				return true;
			}
			if (bankCode.Length > 11) {
				return false;
			}
			return Regexes.FormallyCorrectBicSoFar.IsMatch (bankCode);
		}

		public bool IsFormallyCorrectBic(string bankCode)
		{
			if (string.IsNullOrEmpty (bankCode)) {
				return false;
			}
			return Regexes.FormallyCorrectBic.IsMatch (bankCode);
		}
	}
}
