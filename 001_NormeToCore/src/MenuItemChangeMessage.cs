using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    /// <summary>
    /// Core MVVMCross message for notifying about changes in mobile menu items.
    /// </summary>
    public class MenuItemChangeMessage : MvxMessage
    {
        /// <summary>
        /// Carries only the sender; listeners re-query the menu state themselves.
        /// </summary>
        public MenuItemChangeMessage(object sender) : base(sender) { }
    }
}
