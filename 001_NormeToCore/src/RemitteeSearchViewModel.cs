/*
 * Defines one selectable choice for a remittee search, pairing a display name with the data
 * service filter it stands for.
 */
namespace NormeTo.Core
{
    public class RemitteeSearchFilterOptionItem : ViewItem
    {
        public RemitteeSearchFilterOptionItem()
        {
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // Setters call RaisePropertyChanged on every assignment, even when the value is
                // unchanged.
                RaisePropertyChanged(() => Name);
            }
        }

        private RemitteeDataServiceFilter _filter;
        public RemitteeDataServiceFilter Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                RaisePropertyChanged(() => Filter);
            }
        }
    }
}
