using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class PostRootViewModel
        : NMViewModel
    {
        #region Fields

        private const string cDataContainerServiceFilterOptionKey = "PostAccountFilterDataContainerKey";

        private readonly IPostProcessService postProcessService;
        private readonly ISynchronizationProcessService synchronizationProcessService;
        private readonly IDataContainerService dataContainerService;
        private readonly IMvxMessenger messenger;
        private readonly INMDeviceInfoService deviceInfoService;
        private readonly IExceptionReportingService exceptionReportingService;
        private readonly IBankContactDataService bankContactDataService;
        private readonly IAppUsageDataDataService appUsageDataDataService;
        private readonly IChallengeProcessService challengeProcessService;

        private MvxSubscriptionToken bankAccountFilterUpdatedToken;
        private MvxSubscriptionToken lastPostOpenedToken;
        private MvxSubscriptionToken postDocumentsUpdatedToken;

        private int numberOfBankContacts;

        private bool isSynchronizingBankContacts;

        private readonly TimeSpan timeBetweenAutoRefreshes;

        private AccountFilterOption filterOption;

        private IList<PostViewItem> postViewItems;

        private IList<PostViewItem> unreadPostViewItems;

        private FinancesViewBankContactUpdateState hasBankContacts;

        private bool isAutoRefreshEnabled = true;

        #endregion

        #region Constructors

        public PostRootViewModel(IPostProcessService postProcessService, ISynchronizationProcessService synchronizationProcessService,
            IDataContainerService dataContainerService,
            IMvxMessenger messenger, INMDeviceInfoService deviceInfoService, IExceptionReportingService exceptionReportingService,
            IBankContactDataService bankContactDataService, IAppUsageDataDataService appUsageDataDataService,
            IChallengeProcessService challengeProcessService)
        {
            this.postProcessService = postProcessService;
            this.synchronizationProcessService = synchronizationProcessService;
            this.dataContainerService = dataContainerService;
            this.messenger = messenger;
            this.deviceInfoService = deviceInfoService;
            this.exceptionReportingService = exceptionReportingService;
            this.bankContactDataService = bankContactDataService;
            this.appUsageDataDataService = appUsageDataDataService;
            this.challengeProcessService = challengeProcessService;

            filterOption = new AccountFilterOption();
            postViewItems = new List<PostViewItem>();
            unreadPostViewItems = new List<PostViewItem>();

            timeBetweenAutoRefreshes = new TimeSpan(1, 0, 0, 0);
        }

        #endregion

        #region Methods

        public override void Start()
        {
            base.Start();
            UpdateBankContactsCount();
            ShowViewModel<AllPostViewModel>();
            ShowViewModel<UnreadPostViewModel>();
        }

        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            StartListeningForChanges();
            AccountFilterOption filter;
            if (dataContainerService.TryGetData(cDataContainerServiceFilterOptionKey, true, out filter))
            {
                FilterOption = filter;
            }
            else
            {
                UpdateUnreadPostViewItems();
            }
            if (IsAutoRefreshEnabled() && IsNotSynchronizing())
            {
                AppUsageData appUsageData = await appUsageDataDataService.GetOrCreateAppUsageData();
                if (appUsageData.LastPostUpdateDate + timeBetweenAutoRefreshes < DateTime.UtcNow)
                {
                    await UpdatePostDocuments();
                }
            }
            EnableAutoRefresh();
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            StopListeningForChanges();
        }

        public AccountFilterOption FilterOption
        {
            get
            {
                return filterOption;
            }
            set
            {
                filterOption = value;
                RaisePropertyChanged(() => AreViewItemsFiltered);
                UpdateUnreadPostViewItems();
            }
        }

        public IList<PostViewItem> PostViewItems
        {
            get
            {
                return postViewItems;
            }
            set
            {
                postViewItems = value;
                messenger.Publish(new AllPostViewItemsUpdatedMessage(this, postViewItems));
            }
        }

        public IList<PostViewItem> UnreadPostViewItems
        {
            get
            {
                return unreadPostViewItems;
            }
            set
            {
                unreadPostViewItems = value;
                messenger.Publish(new UnreadPostViewItemsChangedMessage(this, unreadPostViewItems));
                RaisePropertyChanged(() => NumberOfUnreadDocumentsDisplayString);
            }
        }

        public string Title
        {
            get
            {
                return NMResources.GetString("post_root_view_title");
            }
        }

        public string NumberOfUnreadDocumentsDisplayString
        {
            get
            {
                return UnreadPostViewItems != null ? UnreadPostViewItems.Count > 0 ? $"{UnreadPostViewItems.Count}" : null : null; //Return null if there are no unread documents
            }
        }

        public bool AreViewItemsFiltered
        {
            get
            {
                if (FilterOption.Filter == AccountFilterOption.Option.ByAccount)
                {
                    return FilterOption.AccountForFilter != null;
                }
                return false;
            }
        }

        public FinancesViewBankContactUpdateState HasBankContacts
        {
            get
            {
                return hasBankContacts;
            }
            set
            {
                hasBankContacts = value;
                RaisePropertyChanged(nameof(HasBankContacts));
            }
        }

        #endregion

        #region Commands

        public IMvxCommand ShowPostFilterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    DisableAutoRefresh();
                    AccountFilterViewModel.Input input = new AccountFilterViewModel.Input(cDataContainerServiceFilterOptionKey, FilterOption.AccountForFilter?.Id, true, false);
                    ShowViewModel<AccountFilterViewModel>(input);
                });
            }
        }

        #endregion

        #region Observers

        private void StartListeningForChanges()
        {
            if (deviceInfoService.Platform == NMPlatform.iOS)
            {
                bankAccountFilterUpdatedToken = messenger.Subscribe<UpdateAccountFilterOptionMessage>((obj) => FilterOption = obj.FilterOption);
            }
            lastPostOpenedToken = messenger.Subscribe<PostDocumentOpenedInViewerMessage>((obj) => DisableAutoRefresh());
            postDocumentsUpdatedToken = messenger.Subscribe<PostDocumentsUpdatingMessage>((obj) =>
            {
                switch (obj.State)
                {
                    case PostDocumentsUpdatingMessage.UpdateState.DownloadingDocuments:
                        break;
                    case PostDocumentsUpdatingMessage.UpdateState.FinishedUpdating:
                        UpdateUnreadPostViewItems();
                        break;
                    default:
                        Debug.Assert(false, "PostDocumentsUpdatingMessage.State unknown");
                        break;
                }
            });
        }

        private void StopListeningForChanges()
        {
            if (lastPostOpenedToken != null)
            {
                messenger.Unsubscribe<PostDocumentOpenedInViewerMessage>(lastPostOpenedToken);
            }
            if (bankAccountFilterUpdatedToken != null)
            {
                messenger.Unsubscribe<UpdateAccountFilterOptionMessage>(bankAccountFilterUpdatedToken);
            }
            if (postDocumentsUpdatedToken != null)
            {
                messenger.Unsubscribe<PostDocumentsUpdatingMessage>(postDocumentsUpdatedToken);
            }
        }

        #endregion

        #region Helper

        private async Task UpdateUnreadPostViewItems()
        {
            if (AreViewItemsFiltered)
            {
                PostViewItems = await postProcessService.CreatePostViewItemsRelatedToAccount(FilterOption.AccountForFilter);
            }
            else
            {
                PostViewItems = await postProcessService.CreatePostViewItemsForAllPostDocuments();
            }
            UnreadPostViewItems = PostViewItems.Where((obj) => obj.IsUnread).ToList();
        }

        private bool IsNotSynchronizing()
        {
            return !synchronizationProcessService.IsSynchronizing;
        }

        private async Task UpdatePostDocuments()
        {
            try
            {
                await postProcessService.UpdatePostDocumentsForAllBankContacts(async (contact, username, responseData) => await challengeProcessService.ChallengeProcessCallback(contact, username, responseData, ShowSCASecurityCheck));
                UpdateUnreadPostViewItems();
            }
            catch (SynchronizationException synchronizationException)
            {
                if (synchronizationException.InnerExceptions == null || synchronizationException.InnerExceptions.Count <= 0 || !(synchronizationException.InnerExceptions[0] is ParallelUseOfBankContactException))
                {
                    exceptionReportingService.ReportException(synchronizationException, true);
                }//Otherwise, there is already another process running, no need to report an error
            }
            catch (Exception exception)
            {
                exceptionReportingService.ReportException(exception, true);
                //But it's okay - we don't need to show the user anything
            }
        }

        private bool IsAutoRefreshEnabled()
        {
            return isAutoRefreshEnabled;
        }

        private void DisableAutoRefresh()
        {
            isAutoRefreshEnabled = false;
        }

        private void EnableAutoRefresh()
        {
            isAutoRefreshEnabled = true;
        }

        private async void UpdateBankContactsCount()
        {
            try
            {
                isSynchronizingBankContacts = true;
                numberOfBankContacts = await bankContactDataService.GetNumberOfBankContacts();
            }
            catch (Exception exception)
            {
                exceptionReportingService.ReportException(exception, false);
            }
            finally
            {
                isSynchronizingBankContacts = false;
                RecalculateBankContactState();
            }
        }

        private void RecalculateBankContactState()
        {
            if (isSynchronizingBankContacts)
            {
                HasBankContacts = FinancesViewBankContactUpdateState.Unknown;
            }
            else if (numberOfBankContacts > 0)
            {
                HasBankContacts = FinancesViewBankContactUpdateState.HasBankContact;
            }
            else
            {
                HasBankContacts = FinancesViewBankContactUpdateState.HasNoBankContact;
            }
        }

        private void ShowSCASecurityCheck(SCASecurityCheckViewModel.Input input)
        {
            ShowViewModel<SCASecurityCheckViewModel>(input);
        }

        #endregion
    }
}
