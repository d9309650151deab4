/*
 * Obtains credentials for one or several bank contacts, optionally without offering to save the
 * entered credentials, and prompts for the app password.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface ICredentialsService
	{
		Task<IList<Credentials>> GetCredentialsForBankContacts(IList<BankContact> bankContacts, bool ommitSavingEnteredCredentialsOption = false);

		Task<Credentials> GetCredentialsForBankContact(BankContact bankContact, bool ommitSavingEnteredCredentialsOption = false);

		Task<AppPasswordAuthenticationResult> AskUserToAuthenticateByAppPassword(string hintText);
	}
}
