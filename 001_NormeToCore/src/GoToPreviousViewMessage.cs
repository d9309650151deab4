/*
 * MvvmCross messenger message that carries nothing beyond the sender given to its base class.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    public class GoToPreviousViewMessage : MvxMessage
    {
        public GoToPreviousViewMessage(object sender) 
            : base(sender)
        {
        }
    }
}
