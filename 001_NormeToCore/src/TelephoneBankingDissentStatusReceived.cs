/*
 * MvvmCross messenger message with no payload; subscribers learn only who sent it.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    public class TelephoneBankingDissentStatusReceived : MvxMessage
    {
        public TelephoneBankingDissentStatusReceived(object sender) : base(sender)
        {
        }
    }
}
