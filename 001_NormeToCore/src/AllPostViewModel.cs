/*
 * Post box tab that shows the list carried by the latest AllPostViewItemsUpdatedMessage. It starts
 * empty, and each message replaces Items and IsInboxEmpty.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
	/// <summary>
	/// The post box tab with all post documents (of the account chosen in the filter).
	/// </summary>
	public class AllPostViewModel : AbstractPostViewModel
	{
		/// <summary>
		/// Kept for the view model's lifetime, because the messenger's subscription ends once this
		/// token is released.
		/// </summary>
		private readonly MvxSubscriptionToken _all_post_view_items_updated_token;

		public AllPostViewModel(IPostProcessService postProcessService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger, IChallengeProcessService challengeProcessService)
			: base(postProcessService, exceptionReportingService, deviceInfoService, messenger, challengeProcessService)
		{
			Items = new List<PostViewItem>();
			IsInboxEmpty = true;
			_all_post_view_items_updated_token = _messenger.Subscribe<AllPostViewItemsUpdatedMessage>(OnAllPostViewItemsUpdated);
		}

		private void OnAllPostViewItemsUpdated(AllPostViewItemsUpdatedMessage message)
		{
			// A null list becomes an empty one, so IsInboxEmpty turns true and the view never gets
			// null.
			Items = message.PostViewItems ?? new List<PostViewItem>();
			IsInboxEmpty = Items.Count == 0;
		}
	}
}
