/*
 * Removes a bank contact's telephone banking data (one-time password parameters, related data and
 * status topic), then tells subscribers on the main thread. The parameterless overload finds the
 * contact itself: it keeps the bank contacts for which IsDravavanBankContact holds, looks up their
 * credentials and passes the first one's contact id to the int overload. Callers that already know
 * the id can call the int overload directly.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class TelephoneBankingRelatedDataService : ITelephoneBankingRelatedDataService
	{
		#region Macro context

		private readonly IMvxMessenger messenger;
		private readonly IMvxMainThreadDispatcher mainThreadDispatcher;

		#endregion

		#region Contextual properties

		private readonly IBankContactDataService bankContactDataService;
		private readonly ICredentialsService credentialsService;
		private readonly ITelephoneBankingOneTimePasswordParametersDataService telephoneBankingOneTimePasswordParametersDataService;
		private readonly ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService;
		private readonly ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService;

		#endregion

		#region Construction and sad ending

		public TelephoneBankingRelatedDataService(IMvxMessenger messenger, IMvxMainThreadDispatcher mainThreadDispatcher, IBankContactDataService bankContactDataService, ICredentialsService credentialsService, ITelephoneBankingOneTimePasswordParametersDataService telephoneBankingOneTimePasswordParametersDataService, ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService, ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService)
		{
			this.messenger = messenger;
			this.mainThreadDispatcher = mainThreadDispatcher;

			this.bankContactDataService = bankContactDataService;
			this.credentialsService = credentialsService;
			this.telephoneBankingOneTimePasswordParametersDataService = telephoneBankingOneTimePasswordParametersDataService;
			this.telephoneBankingRelatedDataDataService = telephoneBankingRelatedDataDataService;
			this.telephoneBankingTopicsDataService = telephoneBankingTopicsDataService;
		}

		#endregion

		#region Methods

		public async Task DeleteTelephoneBankingData()
		{
			var dravavanBankContacts = (await bankContactDataService.GetBankContacts(false).ConfigureAwait(false)).Where(bankContact => bankContact.IsDravavanBankContact()).ToList();
			var dravavanOnlineCredentialsForBankContacts = await credentialsService.GetCredentialsForBankContacts(dravavanBankContacts, false).ConfigureAwait(false);

			// Throws NoDravavanContactException when the lookup returns null or an empty
			// collection, so no removal is attempted.
			if (dravavanOnlineCredentialsForBankContacts == null || dravavanOnlineCredentialsForBankContacts.Count == 0)
				throw new NoDravavanContactException();

			// Only the first entry is used, even when several contacts have credentials. A null Id
			// becomes 0, and 0 is then passed to every removal.
			int bankContactId = dravavanOnlineCredentialsForBankContacts.First().BankContact.Id ?? 0;

			await DeleteTelephoneBankingData(bankContactId).ConfigureAwait(false);
		}

		public async Task DeleteTelephoneBankingData(int bankContactId)
		{
			// The three removals run one after another in this order. If one throws, the later
			// removals and both messages are skipped.
			await telephoneBankingOneTimePasswordParametersDataService.RemoveTelephoneBankingOneTimePasswordParameters(bankContactId).ConfigureAwait(false);
			await telephoneBankingRelatedDataDataService.RemoveTelephoneBankingRelatedData(bankContactId).ConfigureAwait(false);
			await telephoneBankingTopicsDataService.RemoveTelephoneBankingStatusTopic(bankContactId).ConfigureAwait(false);

			// Because of ConfigureAwait(false), this code may run off the UI thread, so both
			// messages are published through the dispatcher. They are sent only after all removals
			// have finished.
			mainThreadDispatcher.RequestMainThreadAction(
				() =>
				{
					messenger.Publish(new MenuItemChangeMessage(this));
					messenger.Publish(new TelephoneBankingDissentStatusReceived(this));
				}
			);
		}

		#endregion
	}
}
