using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
	/// <summary>
	/// The post box tab with the unread post documents (of the account chosen in the filter).
	/// </summary>
	public class UnreadPostViewModel : AbstractPostViewModel
	{
		private readonly MvxSubscriptionToken _unread_post_view_items_changed_token;

		public UnreadPostViewModel(IPostProcessService postProcessService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger, IChallengeProcessService challengeProcessService)
			: base(postProcessService, exceptionReportingService, deviceInfoService, messenger, challengeProcessService)
		{
			Items = new List<PostViewItem>();
			IsInboxEmpty = true;
			_unread_post_view_items_changed_token = _messenger.Subscribe<UnreadPostViewItemsChangedMessage>(OnUnreadPostViewItemsChanged);
		}

		private void OnUnreadPostViewItemsChanged(UnreadPostViewItemsChangedMessage message)
		{
			Items = message.UnreadPostViewItems ?? new List<PostViewItem>();
			IsInboxEmpty = Items.Count == 0;
		}
	}
}
