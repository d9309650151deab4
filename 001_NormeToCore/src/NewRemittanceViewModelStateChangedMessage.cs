using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    /// <summary> 
    /// Message for new remittance view model state changed
    /// </summary>       
    public class NewRemittanceViewModelStateChangedMessage : MvxMessage
    {
        /// <summary>
        /// New remittance view model state
        /// </summary>
        public NewRemittanceViewModelState ViewModelState { get; private set; }

        /// <summary>
        /// View Model state constructor
        /// </summary>
        /// <param name="sender">Sender</param> 
        /// <param name="viewModelState">View Model State</param>
        public NewRemittanceViewModelStateChangedMessage(object sender, NewRemittanceViewModelState viewModelState) : base(sender)
        {
            // Set only here. The private setter keeps the state fixed for every subscriber that
            // receives this message.
            this.ViewModelState = viewModelState;
        }
    }
}
