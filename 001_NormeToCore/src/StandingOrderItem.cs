/*
 * Holds a yes/no flag for whether the remittance is a standing order. It counts as changed only
 * while true, and Reset sets it back to false. Every assignment raises the property and
 * value-changed notifications, even when the value does not change.
 */
using System.Linq.Expressions;

namespace NormeTo.Core
{
    public class StandingOrderItem : AbstractNewRemittanceItem, IResettable
    {
        private bool _value;

        public StandingOrderItem()
        {
        }

        public bool HasValueChanged
        {
            get { return Value; }
        }

        public string Title
        {
            get { return QuasaDex.Resources.Core.NMResources.GetString("new_remittance_standingorder"); }
        }

        public bool Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
                RaiseValueChanged();
            }
        }


        public void Reset()
        {
            Value = false;
        }
    }
}
