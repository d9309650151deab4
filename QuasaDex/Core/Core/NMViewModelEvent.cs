namespace QuasaDex.Core.Core
{
    /// <summary>
    /// An event a view model hands to its view (see <see cref="NMViewModel.TriggerActionEvent"/>): its sender, name and state.
    /// </summary>
    public class NMViewModelEvent<T>
    {
        public NMViewModelEvent(T sender, string name, object state)
        {
            Sender = sender;
            Name = name;
            State = state;
        }

        public T Sender { get; private set; }

        public string Name { get; private set; }

        public object State { get; private set; }
    }
}
