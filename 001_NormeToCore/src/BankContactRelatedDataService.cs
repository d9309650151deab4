/*
 * Deletes everything stored for one bank contact by calling a series of data services one after
 * another, each keyed by the contact's id. The telephone-banking topic user options are removed
 * through topic ids that are looked up before the topics themselves are deleted. Once every
 * removal has finished, a menu-change message is published on the main thread.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Holds no state of its own beyond the injected services, so one instance can be reused for
	/// any number of contacts.
	/// </summary>
	public class BankContactRelatedDataService : IBankContactRelatedDataService
	{
		readonly IAccountDataService accountDataService;
		/// <summary>
		/// Despite its name, this field holds the bank contact view config service passed to the
		/// constructor.
		/// </summary>
		readonly IBankContactViewConfigDataService accountOverviewFilterDataService;
		readonly IDDBACContactDataService ddbacContactDataService;
		readonly IPendingOrdersDataService pendingOrdersDataService;
		readonly IRdhKeyDataService rdhKeyDataService;
		readonly IRemittanceTemplatesDataService remittanceTemplateDataService;
		readonly IPostDocumentDataService postDocumentDataService;
		readonly IUnreadPostDocumentsDataService unreadPostDocumentsDatService;
		readonly ITelephoneBankingOneTimePasswordParametersDataService telephoneBankingOneTimePasswordParametersDataService;
		readonly ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService;
        readonly ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService;
        readonly ITelephoneBankingTopicsUserOptionsDataService telephoneBankingTopicsUserOptionsDataService;
        readonly IMvxMessenger messenger;
		readonly IMvxMainThreadDispatcher mainThreadDispatcher;
		readonly ICardManagementDataService cardManagementDataService;
		readonly ICardRelatedDataDataService cardRelatedDataDataService;

        /// <summary>
        /// Only stores the services; no argument is checked for null, so a missing service only
        /// fails when the removal method reaches it.
        /// </summary>
        public BankContactRelatedDataService(IAccountDataService accountDataService, IBankContactViewConfigDataService bankContactViewConfigDataService, IDDBACContactDataService ddbacContactDataService, IPendingOrdersDataService pendingOrdersDataService, IRdhKeyDataService rdhKeyDataService, IRemittanceTemplatesDataService remittanceTemplateDataService, IPostDocumentDataService postDocumentDataService, IUnreadPostDocumentsDataService unreadPostDocumentsDatService, ITelephoneBankingOneTimePasswordParametersDataService telephoneBankingOneTimePasswordParametersDataService, ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService, ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService, IMvxMessenger messenger, IMvxMainThreadDispatcher mainThreadDispatcher, ITelephoneBankingTopicsUserOptionsDataService telephoneBankingTopicsUserOptionsDataService, ICardManagementDataService cardManagementDataService, ICardRelatedDataDataService cardRelatedDataDataService)
        {
            this.accountDataService = accountDataService;
            accountOverviewFilterDataService = bankContactViewConfigDataService;
            this.ddbacContactDataService = ddbacContactDataService;
            this.pendingOrdersDataService = pendingOrdersDataService;
            this.rdhKeyDataService = rdhKeyDataService;
            this.remittanceTemplateDataService = remittanceTemplateDataService;
            this.postDocumentDataService = postDocumentDataService;
            this.unreadPostDocumentsDatService = unreadPostDocumentsDatService;
            this.telephoneBankingOneTimePasswordParametersDataService = telephoneBankingOneTimePasswordParametersDataService;
            this.telephoneBankingRelatedDataDataService = telephoneBankingRelatedDataDataService;
            this.telephoneBankingTopicsDataService = telephoneBankingTopicsDataService;
            this.telephoneBankingTopicsUserOptionsDataService = telephoneBankingTopicsUserOptionsDataService;
            this.messenger = messenger;
            this.mainThreadDispatcher = mainThreadDispatcher;
            this.cardManagementDataService = cardManagementDataService;
            this.cardRelatedDataDataService = cardRelatedDataDataService;
        }

        /// <summary>
        /// Removals run strictly in sequence; if any call throws, the later removals are skipped
        /// and no menu message is published.
        /// </summary>
        public async Task RemoveDataRelatedToBankContact(int bankContactId)
		{
			// ConfigureAwait(false) lets the rest of the method continue on a pool thread, which
			// is why the final message has to be sent back to the main thread.
			await accountDataService.RemoveAccountsAndRelatedData(bankContactId).ConfigureAwait(false);
            await accountOverviewFilterDataService.RemoveBankContactViewConfig(bankContactId).ConfigureAwait(false);
			await ddbacContactDataService.RemoveDDBACContact(bankContactId).ConfigureAwait(false);
			await pendingOrdersDataService.RemovePendingOrders(bankContactId).ConfigureAwait(false);
			await rdhKeyDataService.RemoveRdhKey(bankContactId).ConfigureAwait(false);
			await remittanceTemplateDataService.RemoveRemittanceTemplates(bankContactId).ConfigureAwait(false);
			await postDocumentDataService.RemovePostDocumentsForBankContact(bankContactId).ConfigureAwait(false);
			await unreadPostDocumentsDatService.RemoveUnreadPostDocumentsCountForBankContact(bankContactId).ConfigureAwait(false);
			await telephoneBankingOneTimePasswordParametersDataService.RemoveTelephoneBankingOneTimePasswordParameters(bankContactId).ConfigureAwait(false);
			await telephoneBankingRelatedDataDataService.RemoveTelephoneBankingRelatedData(bankContactId).ConfigureAwait(false);

            // The topics must be read before they are removed below, because their TopicId values
            // are the only key passed for deleting the user-selected options.
            var telephoneBankingStatusTopics = await telephoneBankingTopicsDataService.GetTelephoneBankingStatusTopicByBankContactId(bankContactId);

            // The null-conditional operator makes topicIds null when no topic collection is
            // returned, and that null is passed on as it is; for example, topics with ids 3 and 7
            // give the list [3, 7].
            var topicIds = telephoneBankingStatusTopics?.Select((topic) => topic.TopicId).ToList();
            await telephoneBankingTopicsUserOptionsDataService.RemoveUserSelectedTelephoneBankingTopicOptionsByTopicIds(topicIds);

            // This runs only after the options for those topic ids have been removed.
            await telephoneBankingTopicsDataService.RemoveTelephoneBankingStatusTopic(bankContactId).ConfigureAwait(false);
			await cardManagementDataService.RemoveCards(bankContactId);
			await cardRelatedDataDataService.RemoveCardRelatedData(bankContactId);

			// The publish is queued on the main thread, so it may not have run yet when the
			// returned task completes.
			mainThreadDispatcher.RequestMainThreadAction(() => { ChangeMenuItems(); });
		}

		void ChangeMenuItems()
		{
			// Sends a MenuItemChangeMessage with this service as its sender, so subscribers to
			// that message type can rebuild the menu now that the contact's data is gone.
			messenger.Publish(new MenuItemChangeMessage(this));
		}
	}
}
