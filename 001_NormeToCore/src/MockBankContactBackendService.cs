/*
 * Stands in for the bank contact backend without any network access. Synchronize rejects one fixed
 * credential value for each security method. Otherwise it waits briefly, sets a name chosen by
 * bank code, marks the contact approved and stamps the sync time. The credential and key-file
 * methods all go through Synchronize, so its checks and changes apply to them too. The INI letter
 * is fixed text, and locking and finishing synchronization throw NotImplementedException.
 */
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class MockBankContactBackendService : IBankContactBackendService
	{
		public MockBankContactBackendService()
		{			
		}

		public Task<BankContact> Synchronize(BankContact bankContact)
		{
			return Task.Run(async () =>
			{
				// A PIN contact with the fixed Pin value fails before the delay, so the contact is
				// left unchanged.
				if (
					bankContact.Characteristics.SecurityMethod.IsPinSecurityMethod() &&
					bankContact.Pin.Equals("66666")
				)
				{
					throw new InvalidCredentialsException(false);
				}

				if (
					bankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod() &&
					bankContact.UserId.Equals("66666")
				)
				{
					throw new InvalidCredentialsException(false);
				}

				await Task.Delay(250);

				// Any bank code not listed gets the generic mock name, and the name is overwritten
				// on every call.
				if (bankContact.BankCode.Equals("70035000"))
					bankContact.Name = "Mock Oldenburgische Landesbank (vormals Allianz Bank)";
				else if (bankContact.BankCode.Equals("70150000"))
					bankContact.Name = "Mock Stadtsparkasse München";
				else if (bankContact.BankCode.Equals("66451862"))
					bankContact.Name = "Mock Sparkasse Hanauerland";
				else if (bankContact.BankCode.Equals("70070024"))
					bankContact.Name = "Mock Deutsche Bank Privat und Geschäftskunden";
				else if (bankContact.BankCode.Equals("76030080"))
					bankContact.Name = "Mock BNP Paribas Niederlassung Deutschland";
				else if (bankContact.BankCode.Equals("12030000"))
					bankContact.Name = "Mock DKB Berlin";
				else
					bankContact.Name = "Mock Bank of Nobody";

				// The same object that was passed in is changed and returned.
				bankContact.Characteristics.IsApproved = true;
				bankContact.DateOfLastSync = DateTime.UtcNow;

				return await Task.FromResult(bankContact);
			});
		}
		/// <summary>
		/// This never returns a challenge; it always wraps the synchronized contact as a result.
		/// </summary>
		public async Task<ChallengeOrResult<BankContact>> SynchronizeBankContactWithCredentials(Credentials credentials)
		{
			var bankContact = await Synchronize(credentials.BankContact);

			return new ChallengeOrResult<BankContact>(bankContact);
		}

		/// <summary>
		/// Nothing is submitted here; it only synchronizes, so rejected credentials raise the same
		/// exception.
		/// </summary>
		public Task CreateAndSubmitRdhKeyFile(BankContact bankContact)
		{
			return Task.Run(async () =>
			{
				await Synchronize(bankContact);
			});
		}
		public Task CreateAndSubmitRdhKeyFile(Credentials credentials)
		{
			return CreateAndSubmitRdhKeyFile(credentials.BankContact);
		}
		public Task<string> GetIniLetterHTMLStringWithCredentials(Credentials credentials, bool plainText)
		{
			// plainText selects newline-separated text instead of HTML markup.
			if (plainText)
			{
				return Task.FromResult(
					"INI-Brief\n\n" +
					"Mein wundervoller INI-Brief"
				);
			}

			return Task.FromResult(
				"<h1>INI-Brief</h1>" +
				"<p>Mein wundervoller INI-Brief</p>"
			);
		}
		public Task LockBankContact(Credentials credentials)
		{
			throw new NotImplementedException();
		}
		public Task<BankContact> FinishSynchronization(TanChallenge challengeWithResponse)
		{
			throw new NotImplementedException();
		}
	}
}
