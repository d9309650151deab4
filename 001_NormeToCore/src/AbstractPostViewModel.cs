/*
 * A base view model for a list of post documents. It holds bindable list state and exposes
 * commands for opening, long-pressing, marking as read and refreshing, passing the work to a
 * post-processing service along with the inherited TanChallengeCallback. The updating-message
 * subscription is taken when the view appears and dropped when it disappears, so IsProcessing
 * follows the service's refresh state only while the view is visible. Errors from refreshing and
 * marking as read are reported instead of thrown. Opening a document picks the viewer view model
 * by platform and then publishes an opened message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public abstract class AbstractPostViewModel : BaseTanChallengeViewModel
	{
		public const int PullToRefreshVisibilityInMillis = 250;

		private readonly IPostProcessService _postProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly INMDeviceInfoService _deviceInfoService;

		protected readonly IMvxMessenger _messenger;
		/// <summary>
		/// Non-null only between appear and disappear; null means no subscription is active.
		/// </summary>
		private MvxSubscriptionToken _post_documents_updating_mvx_message_subscription_token;

		private IList<PostViewItem> _items;
		public IList<PostViewItem> Items { get { return _items; } set { _items = value; RaisePropertyChanged("Items"); } }

		private bool _isInboxEmpty;
		public bool IsInboxEmpty { get { return _isInboxEmpty; } set { _isInboxEmpty = value; RaisePropertyChanged("IsInboxEmpty"); } }

		private PostViewItem _currentLongPressedPostViewItem;
		public PostViewItem CurrentLongPressedPostViewItem { get { return _currentLongPressedPostViewItem; } set { _currentLongPressedPostViewItem = value; RaisePropertyChanged("CurrentLongPressedPostViewItem"); } }

		private bool _isProcessing;
		public bool IsProcessing { get { return _isProcessing; } set { _isProcessing = value; RaisePropertyChanged("IsProcessing"); } }

		public string NoPostTitle { get { return NMResources.GetString("post_empty_inbox_title"); } }
		public string NoPostDescription { get { return NMResources.GetString("post_empty_inbox_description"); } }

		/// <summary>
		/// Each read of a command property builds a new command bound to a private handler.
		/// </summary>
		public IMvxCommand ShowDocumentCommand { get { return new MvxCommand<PostViewItem>(ShowDocument); } }
		public IMvxCommand PostViewItemLongPressedCommand { get { return new MvxCommand<PostViewItem>(OnPostViewItemLongPressed); } }
		/// <summary>
		/// The async lambda is fire-and-forget, so the awaited method catches and reports its own
		/// exceptions.
		/// </summary>
		public IMvxCommand MarkDocumentAsReadCommand { get { return new MvxCommand<PostViewItem>(async p => await MarkViewItemsDocumentAsRead(p)); } }
		public IMvxCommand UpdatePostDocumentsCommand { get { return new MvxCommand(async () => await UpdatePostDocuments()); } }

		public AbstractPostViewModel(IPostProcessService postProcessService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger, IChallengeProcessService challengeProcessService)
			: base(challengeProcessService)
		{
			_postProcessService = postProcessService;
			_exceptionReportingService = exceptionReportingService;
			_deviceInfoService = deviceInfoService;
			_messenger = messenger;
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			// Reading the service's current state before subscribing means a refresh that started
			// before the view appeared is still shown, even though its start message was already
			// published.
			IsProcessing = _postProcessService.IsUpdatingPostDocuments;
			_post_documents_updating_mvx_message_subscription_token = _messenger.Subscribe<PostDocumentsUpdatingMessage>(delegate_updating_message);
		}

		public override void OnViewModelWillDisappear()
		{
			// The guard lets disappear run without a prior appear or run twice; clearing the token
			// after unsubscribing keeps this true.
			if (_post_documents_updating_mvx_message_subscription_token != null)
			{
				_messenger.Unsubscribe<PostDocumentsUpdatingMessage>(_post_documents_updating_mvx_message_subscription_token);
				_post_documents_updating_mvx_message_subscription_token = null;
			}

			base.OnViewModelWillDisappear();
		}

		private async Task UpdatePostDocuments()
		{
			// The service gets the inherited TanChallengeCallback for any TAN challenge raised
			// during the refresh; failures are reported so they don't escape the command.
			try { await _postProcessService.UpdatePostDocumentsForAllBankContacts(TanChallengeCallback); }
			catch (Exception exc) { _exceptionReportingService.ReportException(exc, true, null, "UpdatePostDocuments"); }
		}

		private void on_post_document_long_pressed(PostViewItem a_postViewItem)
		{
			removeAllSelectedSectionsRows();
			a_postViewItem.IsSelected = true;
		}

		private void removeAllSelectedSectionsRows()
		{
			foreach (PostViewItem item in Items)
				item.IsSelected = false;
		}

		private async Task MarkViewItemsDocumentAsRead(PostViewItem a_postViewItem)
		{
			try
			{
				IsProcessing = true;

				// The service call comes first; if it throws, the local unread flag and the item's
				// display keep their old state.
				await _postProcessService.MarkPostDocumentAsRead(a_postViewItem.PostDocument, TanChallengeCallback, true);

				a_postViewItem.PostDocument.IsUnread = false;
				// Updates the item's derived display after its document was changed in place.
				a_postViewItem.UpdateForChangeInPostDocument();
			}
			catch (Exception exc)
			{
				_exceptionReportingService.ReportException(exc, true, null, "MarkViewItemsDocumentAsRead");
			}
			finally { IsProcessing = false; }
		}

		/// <summary>
		/// Runs for each PostDocumentsUpdatingMessage while subscribed, copying its flag to
		/// IsProcessing.
		/// </summary>
		private void delegate_updating_message(PostDocumentsUpdatingMessage a_message) { IsProcessing = a_message.IsUpdating; }

		private void ShowDocument(PostViewItem a_postViewItem)
		{
			// iOS gets the root view model and other platforms get the viewer directly; both get
			// the same input, which needs the document's nullable Id to have a value.
			switch (_deviceInfoService.Platform)
			{
				case NMPlatform.iOS:
					ShowViewModel<PostViewerViewRootViewViewModel>(PostViewerViewModel.Input.CreateInputForPostDocument(a_postViewItem.PostDocument.Id.Value, a_postViewItem.Name));
					break;

				default:
					ShowViewModel<PostViewerViewModel>(PostViewerViewModel.Input.CreateInputForPostDocument(a_postViewItem.PostDocument.Id.Value, a_postViewItem.Name));
					break;
			}

			// Published after navigation is requested, with this view model as the sender.
			_messenger.Publish<PostDocumentOpenedInViewerMessage>(new PostDocumentOpenedInViewerMessage(this));
		}

		/// <summary>
		/// Only records the item; no selection flags are changed here.
		/// </summary>
		private void OnPostViewItemLongPressed(PostViewItem a_postViewItem) { CurrentLongPressedPostViewItem = a_postViewItem; }
	}
}
