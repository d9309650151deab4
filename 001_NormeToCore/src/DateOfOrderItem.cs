/*
 * Holds an order date for a remittance form, stored in UTC and shown to the user in local time.
 * Reset sets it to the current UTC moment, and the item counts as changed once its date differs
 * from today's UTC date. Each assignment to Value notifies listeners of both Value and the
 * local-time display string, then raises the base value-changed event.
 */
using System;
using System.Linq.Expressions;

namespace NormeTo.Core
{
    public class DateOfOrderItem : AbstractNewRemittanceItem, IResettable
    {
        private DateTime _value;
        private bool _enabled;

        public DateOfOrderItem()
        {
            // Calling Reset here routes the first value through the setter, so the item starts at
            // the current UTC time and its notifications fire.
            Reset();
        }

        public bool HasValueChanged
        {
            // Only the UTC date parts are compared. For example, a date set to tomorrow gives
            // true, while a time set earlier today gives false.
            get { return Value.Date != DateTime.UtcNow.Date; }
        }

        public string HintText
        {
            get { return QuasaDex.Resources.Core.NMResources.GetString("new_remittance_dateoforder"); }
        }

        public DateTime Value
        {
            get { return _value; }
            set
            {
                _value = value.ToDateTimeInUtc(DateTimeKind.Utc);
                RaisePropertyChanged("Value");
                // The display string is derived from Value, so it must be announced again on every
                // change or bound views would keep showing the old text.
                RaisePropertyChanged<string>(() => DateDisplayStringInLocalTime);
                RaiseValueChanged();
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                RaisePropertyChanged("Enabled");
            }
        }

        public string DateDisplayStringInLocalTime
        {
            get { return Value.ToGermanDateOnlyStringWithLeadingZerosInLocalTime(); }
        }

        public void Reset()
        {
            // Die Beleg-Datums im Auftrag stets im UTC speichern, um Konflikte mit der Server-Zeitrechnung zu vermeiden. Anwender erhalten das Datum als Lokalzeit angezeigt.
            Value = DateTime.UtcNow;
        }
    }
}
