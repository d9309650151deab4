/*
 * Messenger message with no payload beyond its sender, announcing that templates were updated.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    public class UpdateTemplatesMessage : MvxMessage
    {
        public UpdateTemplatesMessage(object sender) : base(sender)
        {
        }
    }
}
