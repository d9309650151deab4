using System;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// Service for mobile menu changes and notifying of these changes.
    /// </summary>
    public class MobileMenuChangeService : IMobileMenuChangeService
    {
        /// <summary>
        /// Telephone banking service reference.
        /// </summary>
        readonly ITelephoneBankingProcessService _telephoneBankingProcessService;
        /// <summary>
        /// Card management service reference.
        /// </summary>
        readonly ICardManagementProcessService _cardManagementProcessService;
        /// <summary>
        /// Core MVVMCross messaging component reference.
        /// </summary>
        readonly IMvxMessenger _messenger;
        /// <summary>
        /// MVVMCross main thread dispatcher.
        /// </summary>
        readonly IMvxMainThreadDispatcher _mainThreadDispatcher;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:NormeTo.Core.MobileMenuChangeService"/> class.
        /// </summary>
        /// <param name="telephoneBankingProcessService">Telephone banking service reference.</param>
        /// <param name="messenger">Core MVVMCross messaging component reference.</param>
        /// <param name="mainThreadDispatcher">MVVMCross main thread dispatcher.</param>
        /// <param name="cardManagementProcessService">Card management service reference.</param>
        public MobileMenuChangeService(ITelephoneBankingProcessService telephoneBankingProcessService, IMvxMessenger messenger, IMvxMainThreadDispatcher mainThreadDispatcher, ICardManagementProcessService cardManagementProcessService)
        {
            _telephoneBankingProcessService = telephoneBankingProcessService;
            _messenger = messenger;
            _mainThreadDispatcher = mainThreadDispatcher;
            _cardManagementProcessService = cardManagementProcessService;
        }

        /// <summary>
        /// Notifies listeners about the more menu state change.
        /// </summary>
        public void MobileMenuStateUpdated()
        {
            // Publishing goes through the main thread dispatcher, so subscribers that update menu
            // views handle the message on the UI thread.
            _mainThreadDispatcher.RequestMainThreadAction(() =>
            {
                _messenger.Publish(new MenuItemChangeMessage(this));
            });
        }

        /// <summary>
        /// Gets the badge value for the items in the more menu.
        /// </summary>
        /// <returns>The more badge value.</returns>
        public async Task<int> GetMoreBadgeValue()
        {
            // Each highlighted service adds one, so the result ranges from 0 to 2; for example, if
            // only card management is highlighted, the result is 1.
            var badgeCount = 0;

            // The two checks are awaited one after the other, not in parallel; if either throws,
            // the exception propagates and no partial count is returned.
            if (await _telephoneBankingProcessService.IsTelephoneBankingHighlight())
            {
                badgeCount++;
            }

            if (await _cardManagementProcessService.IsCardManagementHighlight())
            {
                badgeCount++;
            }

            return badgeCount;
        }
    }
}
