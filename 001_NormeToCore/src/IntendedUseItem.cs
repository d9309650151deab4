/*
 * Holds the free-text purpose of a remittance. It accepts only text that the resolved SEPA
 * character check approves and cuts that text to 140 characters. Rejected text leaves the stored
 * value unchanged and shows a toast. Reset assigns an empty string through the same setter.
 */
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class IntendedUseItem : AbstractNewRemittanceItem, IResettable
    {
        private const int DesiderataMaxLength = 140;

        private string _value;

        public IntendedUseItem()
        {
        }

        public bool HasValueChanged
        {
            get { return !string.IsNullOrEmpty(Value); }
        }

        public string HintText
        {
            get { return QuasaDex.Resources.Core.NMResources.GetString("new_remittance_intendeduse"); }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                var isValidSepaString = Mvx.Resolve<ISepaCharacterCheckService>().IsValidSepaString(value);

                // A valid 150-character string is stored as its first 140 characters. The null
                // check guards Length, so a null that passes the character check is stored as
                // null.
                if (isValidSepaString && value != null && value.Length > DesiderataMaxLength)
                {
                    _value = value.Substring(0, DesiderataMaxLength);
                } else if (isValidSepaString)
                {
                    _value = value;
                }
                else
                {
                    Mvx.Resolve<IToastService>().ShowToast(QuasaDex.Resources.Core.NMResources.GetString("new_remittance_char_is_invalid_alert_text"));
                }

                // Notifications fire even when the input was rejected, so bindings re-read the
                // previous stored value.
                RaisePropertyChanged("Value");
                RaiseValueChanged();
            }
        }

        public void Reset()
        {
            Value = string.Empty;
        }
    }
}
