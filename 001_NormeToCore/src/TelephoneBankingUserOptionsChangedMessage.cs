/*
 * An MvvmCross message that carries only its sender and no payload.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core {
    public class TelephoneBankingUserOptionsChanged : MvxMessage {
        public TelephoneBankingUserOptionsChanged(object sender) : base(sender) {}
    }
}
