using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// Contact lookup and update by BankContact, plus INI letter generation from the credentials.
	/// </summary>
	public interface IDDBACContactProcessService
	{
		/// <summary>
		/// With the defaults the lock is respected, not waited for, and the BACContact is saved.
		/// </summary>
		Task<DDBAC.Net.BACContact> GetBACContact(BankContact bankContact, bool ignoreLocking = false, bool saveBACContact = true, bool waitForLock = false);
		Task UpdateBACContact(DDBAC.Net.BACContact bacContact, BankContact bankContact, bool saveBACContact = true);

		/// <summary>
		/// Generates an INI Letter HTML
		/// </summary>
		/// <param name="credentials">The Credentials for the BankContact that the INI Letter should be generated for.</param>
		/// <param name="plainText">Whether the mail body should be plain text (false = HTML)</param>
		/// <returns>An INI Letter HTML.</returns>
		/// <exception cref="CannotGenerateIniLetterException">If the INI Letter could not be generated</exception>
		Task<string> GetIniLetterHTMLStringWithCredentials(Credentials credentials, bool plainText = false);
	}
}
