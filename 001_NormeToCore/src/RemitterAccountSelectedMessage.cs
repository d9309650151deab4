using MvvmCross.Plugins.Messenger;


namespace NormeTo.Core
{
    /// <summary>
    /// Mvx message for set remitter account
    /// </summary> 
    public class RemitterAccountSelectedMessage : MvxMessage
    {
        /// <summary>
        /// Account in new remittance
        /// </summary>
        public Account RemitterAccount { get; private set; }
        /// <summary>
        /// Send message with Remitter Account Object
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="remitterAccount">Remitter account on setting from account </param>
        public RemitterAccountSelectedMessage(object sender, Account remitterAccount) : base(sender)
        {
            // The account is not checked, so subscribers may receive null. The private setter
            // keeps it fixed once published.
            this.RemitterAccount = remitterAccount;
        }
    }
}
