using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;
using QuasaDex.Core;

using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

#pragma warning disable 1998

namespace NormeTo.Core
{
    public class PostProcessService : AbstractProcessService, IPostProcessService
    {
        #region Constants

        private const string LogTag = "POST";

        #endregion
	
        #region Fields

        private readonly IPostDocumentDataService     _postDocumentDataService;
        private readonly IPostBackendService          _postBackendService;
        private readonly IAccountDataService          _accountDataService;
        private readonly ICredentialsService          _credentialsService;
        private readonly IBankContactDataService _bankContactDataService;
		private readonly IUnreadPostDocumentsDataService _unreadPostDocumentsDataService;
        private readonly IAccountViewConfigDataService _accountViewVisibilityConfigDataService;
        private readonly IMvxMessenger            _messenger;
        private readonly IAppUsageDataDataService _appUsageDataDataService;
        private volatile bool _isUpdatingPostDocuments;
		
        #endregion
		
        #region Construction & Destruction

        public PostProcessService(IPostDocumentDataService postDocumentDataService, IPostBackendService postBackendService, IAccountDataService accountDataService, 
                                  ICredentialsService credentialsService, IBankContactDataService bankContactDataService, IUnreadPostDocumentsDataService unreadPostDocumentsDataService, 
                                  IAccountViewConfigDataService accountViewConfigDataService, IMvxMessenger messenger, IReachabilityService reachabilityService, IAppUsageDataDataService appUsageDataDataService) : 
            base(reachabilityService)
        {
            _postDocumentDataService = postDocumentDataService;
            _postBackendService          = postBackendService;
            _accountDataService          = accountDataService;
            _credentialsService          = credentialsService;
            _bankContactDataService = bankContactDataService;
			_unreadPostDocumentsDataService = unreadPostDocumentsDataService;
            _accountViewVisibilityConfigDataService = accountViewConfigDataService;
            _messenger                   = messenger;
            _appUsageDataDataService     = appUsageDataDataService;
        }
		
        #endregion

        #region Properties

        public bool IsUpdatingPostDocuments
        {
            get { return _isUpdatingPostDocuments; }
            private set { _isUpdatingPostDocuments = value; NotifyPostDocumentsUpdatingStateChanged(); }
        }

        #endregion

        #region Methods
		/// <summary>
		/// Gets or creates the PostDocument for the related account - returns null if the related account is hidden.
		/// </summary>
		/// <returns>The post document or null.</returns>
		/// <param name="relatedBankConctact">Related bank conctact.</param>
		/// <param name="relatedAccountNumber">Related account number.</param>
		/// <param name="year">Year.</param>
		/// <param name="backendId">Backend identifier.</param>
		/// <param name="relatedAccountIdFallback">Account identifier used if no matching account is found.</param>
		/// <param name="cache">Optional account view config cache.</param>
        public async Task<PostDocument> GetOrCreateRelatedPostDocumentIfApplicable(BankContact relatedBankConctact, string relatedAccountNumber, int year, string backendId, int relatedAccountIdFallback, IAccountViewConfigCache cache = null)
        {
            ArgAssertion.AssertArgumentIsValid(relatedBankConctact, bankContact => bankContact != null && bankContact.Id.HasValue, nameof(relatedBankConctact));

            int relatedAccountId       = relatedAccountIdFallback;

            if (cache != null)
            {
                // Get from cache
                var foundInCache = await cache.Get(relatedBankConctact.Id.Value, relatedAccountNumber);
                if (foundInCache.Item1.HasValue)
                {
                    relatedAccountId = foundInCache.Item1.Value;
                    if (foundInCache.Item2.HasValue && !foundInCache.Item2.Value)
                        return null;
                }
            }
            else
            {
                var relatedAccount = await _accountDataService.GetAccountByAccountNumber(relatedAccountNumber, relatedBankConctact.Id.Value).ConfigureAwait(false);
                if (relatedAccount != null)
                {
                    // It's important to retrieve the real ID of the account here -
                    // because the relatedAccountId at this point could be wrong and could cause
                    // the Post Document to be NOT shown after being created (when the finish-activity tries to GetAccountView which will also try find the the Post Document)
                    relatedAccountId = relatedAccount.Id.Value;
                    var relatedaccountViewConfig = await _accountViewVisibilityConfigDataService.GetOrCreateAccountViewConfig(relatedAccount).ConfigureAwait(false);
                    if (!relatedaccountViewConfig.IsVisible)
                        return null;
                }
            }

            var postDocument = await _postDocumentDataService.GetOrCreatePostDocument(relatedBankConctact.Id.Value, relatedAccountId, year, backendId).ConfigureAwait(false);

            return postDocument;
        }

        public async Task UpdatePostDocumentsForAllBankContacts(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            await EnsureReachability();

            var tasks = new List<Task>();
            try
            {
                try
                {
                    IsUpdatingPostDocuments = true;
				
                    // Update for all bank contacts
                    var foundBankContacts = await _bankContactDataService.GetBankContacts(false).ConfigureAwait(false);
                    var foundCredentialsForBankContacts = await _credentialsService.GetCredentialsForBankContacts(foundBankContacts.Where(bc => bc.IsDravavanBankContact()).ToList(), false).ConfigureAwait(false);
				
                    foreach (var foundCredential in foundCredentialsForBankContacts)
                    {
                        tasks.Add(UpdatePostDocumentsForBankContact(foundCredential, challengeResponseCallback));
                    }

			        await Task.WhenAll(tasks).ConfigureAwait(false);

                    // Create / Update Application usage data for latest post document update
                    var appUsageData = await _appUsageDataDataService.GetOrCreateAppUsageData();
                    appUsageData.LastPostUpdateDate = DateTime.UtcNow;
                    await _appUsageDataDataService.InsertOrReplace(appUsageData);
                }
                catch
                {
                    Mvx.TaggedWarning(LogTag, "Failed to update post documents");
			    }
            }
			finally
            {
                IsUpdatingPostDocuments = false;

                var exceptions = IListExtensionMethods.GetExceptions(tasks);
                if (exceptions.Count > 0)
                    throw IListExtensionMethods.CreateSynchronizationException(exceptions, exceptions.Count);
            }
        }

        public async Task<byte[]> GetDataForPostDocument(PostDocument postDocument, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            await EnsureReachability();

            // Get Credentials
            var bankContact = await _bankContactDataService.GetBankContact(postDocument.BankContactId);
            var credentials = await _credentialsService.GetCredentialsForBankContact(bankContact, false);
            if (credentials == null)
                return null;

            // Get PostDocument data
            var retval = await _postBackendService.GetPostDocument(postDocument, credentials, challengeResponseCallback).ConfigureAwait(false);

            // Mark PostDocument (with the same Id) as read - but don't as read with the backend
            await MarkPostDocumentAsRead(postDocument, challengeResponseCallback);

            return retval;
        }

        public async Task<byte[]> GetDataForPostDocument(int postDocumentId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            await EnsureReachability();

            // Get the Post-Document
            var postDocument = await _postDocumentDataService.GetPostDocumentById(postDocumentId).ConfigureAwait(false);
            if (postDocument == null)
                throw new Exception($"No post-document exists with id '{postDocumentId}'");
					
            // Get data for it
            var retval = await GetDataForPostDocument(postDocument, challengeResponseCallback).ConfigureAwait(false);

            return retval;
        }

        public async Task<IList<PostViewItem>> CreatePostViewItemsForAllPostDocuments()
        {
            var allPostDocuments = await _postDocumentDataService.GetAllPostDocuments().ConfigureAwait(false);
			
            // Get matching account (if any)
            var allAccounts = await _accountDataService.GetAllAccounts().ConfigureAwait(false);
			var retval = new List<PostViewItem>();
            foreach (var postDocument in allPostDocuments)
            {
                var matchingAccount = allAccounts.FirstOrDefault(a => a.Id == postDocument.AccountId);
                retval.Add(new PostViewItem(postDocument, matchingAccount));
            }
			
            // Order by date descending by default
            retval = retval.OrderByDescending(item => item.PostDocument.Date).ToList();
			
            return retval;
        }

        public async Task<IList<PostViewItem>> CreatePostViewItemsRelatedToAccount(Account relatedAccount)
        {
            var relatedPostDocuments = await _postDocumentDataService.GetPostDocumentsForAccountId(relatedAccount.Id.Value).ConfigureAwait(false);
            var retval = new List<PostViewItem>();

            // Get matching account
            foreach (var postDocument in relatedPostDocuments)
            {
                retval.Add(new PostViewItem(postDocument, relatedAccount));
            }

            // Order by date descending by default
            retval = retval.OrderByDescending(item => item.PostDocument.Date).ToList();

            return retval;
        }

        public async Task MarkPostDocumentAsRead(PostDocument postDocument, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool withBackend = false)
        {
            if (postDocument.IsUnread)
            {
                if (withBackend)
                {
                    // Mark the PostDocument as read at the backend
                    await EnsureReachability();

                    var bankContact = await _bankContactDataService.GetBankContact(postDocument.BankContactId);
                    var credentials = await _credentialsService.GetCredentialsForBankContact(bankContact, false);

                    await _postBackendService.MarkPostDocumentAsRead(postDocument, credentials, challengeResponseCallback);
                }

                postDocument.IsUnread = false;
                await _postDocumentDataService.UpdatePostDocument(postDocument).ConfigureAwait(false);

                await _unreadPostDocumentsDataService.DecrementNumberOfUnreadPostDocumentsForBankContact(postDocument.BankContactId);
            }
        }

        public async Task MarkPostDocumentAsRead(int postDocumentId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool withBackend = false)
        {
            var postDocumentResult = await _postDocumentDataService.GetPostDocumentById(postDocumentId).ConfigureAwait(false);

            // Update is unread
            await MarkPostDocumentAsRead(postDocumentResult, challengeResponseCallback, withBackend).ConfigureAwait(false);
        }

        private async Task UpdatePostDocumentsForBankContact(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            // Guard
            ArgAssertion.AssertArgumentIsNotNull(credentials, nameof(credentials));
            ArgAssertion.AssertArgumentIsValid(credentials, c => c.BankContact != null && c.BankContact.Id.HasValue, nameof(credentials));

			// Get post-documents from the backend
            var postDocuments = await _postBackendService.GetPostDocuments(credentials, challengeResponseCallback).ConfigureAwait(false);	
			
            // Replace all existing for the bank-contact
            await _postDocumentDataService.ReplaceAllPostDocumentsForBankContact(credentials.BankContact.Id.Value, postDocuments).ConfigureAwait(false);
            await _unreadPostDocumentsDataService.SetNumberOfUnreadPostDocuments(postDocuments.Count(d => d.IsUnread), credentials.BankContact.Id.Value).ConfigureAwait(false);
        }

        private void NotifyPostDocumentsUpdatingStateChanged()
        {
            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(PublishPostDocumentsUpdatingState);
        }

        private void PublishPostDocumentsUpdatingState()
        {
            PostDocumentsUpdatingMessage.UpdateState state;
            if (_isUpdatingPostDocuments)
                state = PostDocumentsUpdatingMessage.UpdateState.Started;
            else
                state = PostDocumentsUpdatingMessage.UpdateState.Finished;

            _messenger.Publish(new PostDocumentsUpdatingMessage(this, state));
        }

        #endregion
    }
}
