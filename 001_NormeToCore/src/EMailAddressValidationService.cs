/*
 * Checks e-mail address strings against two shared regexes; null or empty input counts as able to
 * become correct but never as formally correct.
 */
namespace NormeTo.Core
{
	public class EMailAddressValidationService : IEMailAddressValidationService
	{
		public bool CanBecomeFormallyCorrect(string eMailAddress)
		{
            if (string.IsNullOrEmpty(eMailAddress))
				return true;
			return !Regexes.FormallyCorrectEMailAddressSoFar.IsMatch(eMailAddress);
		}

		public bool IsFormallyCorrect(string eMailAddress)
		{
            if (string.IsNullOrEmpty(eMailAddress))
				return false;
			return Regexes.FormallyCorrectEMailAddress.IsMatch(eMailAddress);
		}
	}
}
