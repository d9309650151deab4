/*
 * Holds an on/off choice for instant payment in the new remittance form, gated by an Enabled flag.
 * Setting Value raises PropertyChanged and the value-changed notification. Disabling forces Value
 * back to false, so it cannot stay on while disabled.
 */
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class InstantPaymentItem : AbstractNewRemittanceItem, IResettable
    {
        private bool _value;
        private bool _enabled;

        public InstantPaymentItem()
        {
            Reset();
        }

        /// <summary>
        /// Reports a change whenever Value is true, since false is the state that Reset returns to.
        /// </summary>
        public bool HasValueChanged => Value;

        public string Title => NMResources.GetString("new_remittance_instant_payment");

        public bool Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
                RaiseValueChanged();
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                RaisePropertyChanged("Enabled");

                if (!value)
                {
                    Value = false;
                }
            }
        }

        public void Reset()
        {
            // Setting Enabled to false sets Value to false again, so Reset raises the Value
            // notifications twice.
            Value = false;
            Enabled = false;
        }
    }
}
