using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Published when an input item changes its value; subscribers read the sender and the new value.
    /// </summary>
    public class NMValueChangedMessage<T> : MvxMessage
    {
        public NMValueChangedMessage(object sender, T value) : base(sender)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
