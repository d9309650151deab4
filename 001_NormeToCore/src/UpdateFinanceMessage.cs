using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    /// <summary>
    /// Message that notifies the recipients that a bank needs an update of
    /// its finance information
    /// </summary>
    public class UpdateFinancesMessage : MvxMessage
    {
        /// <summary>
        /// Carries only the sender; recipients react to the message type itself.
        /// </summary>
        public UpdateFinancesMessage(object sender) : base(sender)
        {
        }
    }
}
