/*
 * Wraps a cash slip and its account as a list row, turning the slip's type, state, amount and
 * dates into display text and flags. Every display string is computed on each read from Data and
 * Account. The time-relative texts compare stored dates with DateTime.Now, so they change without
 * any field changing. The class raises PropertyChanged only from UpdateForExpirationDate, which
 * tells bindings to re-read ExpirationDateDisplayString. Subscribers are kept in one delegate
 * field that is updated by compare-exchange loops, so handlers added or removed from concurrent
 * threads are not lost.
 */
using QuasaDex.Resources.Core;
using System;
using System.ComponentModel;

namespace NormeTo.Core
{
    public class CashSlipListItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Thresholds in signed minutes until a date: from 0 down to -60 shows minutes, down to
        /// -1440 shows hours, and below that shows days. They are negative because dates already
        /// past give negative values.
        /// </summary>
        private const int MinutesUntilTextIsMarkedAsMoreThanOneHourExpired = -60;
        private const int MinutesUntilTextIsMarkedAsMoreThanOneDayExpired = -1440;

        private CashSlip _data;
        private Account _account;
        /// <summary>
        /// Backing delegate for PropertyChanged; it is null while nobody is subscribed, which
        /// UpdateForExpirationDate checks before invoking.
        /// </summary>
        private PropertyChangedEventHandler _propertyChangedHandler;

        /// <summary>
        /// The display properties dereference both arguments, so both must be non-null for those
        /// properties to be read.
        /// </summary>
        public CashSlipListItem(CashSlip data, Account account)
        {
            Data = data;
            Account = account;
        }

        public CashSlip Data
        {
            get { return _data; }
            private set { _data = value; }
        }

        public Account Account
        {
            get { return _account; }
            private set { _account = value; }
        }

        public CashSlipState State => Data.State;

        public string AmountDisplayString
        {
            get
            {
                // Payments show the amount as stored and payouts show it negated, so a stored 25
                // appears as -25 for a payout; any other type gets an empty string.
                switch (Data.Type)
                {
                    case CashSlipType.Payment:
                        {
                            return Data.Amount.ToAmountStringWithCurrencySymbol(Data.Currency.DisplayString);
                        }

                    case CashSlipType.Payout:
                        {
                            return (-Data.Amount).ToAmountStringWithCurrencySymbol(Data.Currency.DisplayString);
                        }

                    default:
                        {
                            return string.Empty;
                        }
                }
            }
        }

        /// <summary>
        /// True for every type other than Payout, including types whose AmountDisplayString is
        /// empty.
        /// </summary>
        public bool IsAmountPositive
        {
            get
            {
                if (Data.Type == CashSlipType.Payout)
                {
                    return false;
                }

                return true;
            }
        }

        public string AccountName
        {
            get
            {
                // DisplayName wins when set; a null or empty DisplayName falls back to Name.
                if (!string.IsNullOrEmpty(Account.DisplayName))
                {
                    return Account.DisplayName;
                }

                return Account.Name;
            }
        }

        public string AccountIban
        {
            get
            {
                return Account.Iban;
            }
        }

        public string ExpirationDateDisplayString
        {
            get
            {
                // Pending and any state not listed share the countdown text; Expired and Paid get
                // relative past-time texts; Invalidated and Error get fixed resource strings.
                switch (State)
                {
                    case CashSlipState.Pending: { return CalculateExpirationDateDisplayString(); }
                    case CashSlipState.Invalidated: { return NMResources.GetString("cash_overview_view_list_item_expiration_time_invalidated"); }
                    case CashSlipState.Expired: { return CalculateCancelledDateDisplayString(); }
                    case CashSlipState.Error: { return NMResources.GetString("cash_overview_view_list_item_expiration_time_error"); }
                    case CashSlipState.Paid: { return CalculatePaidSinceString(); }
                }

                return CalculateExpirationDateDisplayString();
            }
        }

        public bool HasError
        {
            get
            {
                return Data.State == CashSlipState.Error;
            }
        }

        /// <summary>
        /// These accessors swap the delegate without a lock: each loop combines or removes the
        /// handler against a snapshot, then retries if CompareExchange finds that another thread
        /// changed the field in between.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var oldHandler = _propertyChangedHandler;
                PropertyChangedEventHandler newHandler;
                PropertyChangedEventHandler comparisonHandler;

                do
                {
                    comparisonHandler = oldHandler;
                    newHandler = comparisonHandler + value;
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, newHandler, comparisonHandler);
                } while (oldHandler != comparisonHandler);
            }
            remove
            {
                var oldHandler = _propertyChangedHandler;
                PropertyChangedEventHandler newHandler;
                PropertyChangedEventHandler comparisonHandler;

                do
                {
                    comparisonHandler = oldHandler;
                    newHandler = comparisonHandler - value;
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, newHandler, comparisonHandler);
                } while (oldHandler != comparisonHandler);
            }
        }

        /// <summary>
        /// Raises a change only for ExpirationDateDisplayString, whose text depends on the current
        /// time; nothing in this class runs on a timer, so the text stays as last read until this
        /// is called.
        /// </summary>
        public void UpdateForExpirationDate()
        {
            if (_propertyChangedHandler != null)
            {
                _propertyChangedHandler(this, new PropertyChangedEventArgs("ExpirationDateDisplayString"));
            }
        }

        /// <summary>
        /// Returns an empty string when there is no expiration date.
        /// </summary>
        private string CalculateExpirationDateDisplayString()
        {
            if (!Data.ExpirationDate.HasValue)
            {
                return "";
            }

            // Positive values mean minutes remaining. The cast truncates toward zero, so 30
            // seconds past expiration gives 0 and still uses the time-left text.
            var minutesPassed = (int)(Data.ExpirationDate.Value - DateTime.Now).TotalMinutes;

            if (minutesPassed >= 0)
            {
                return string.Format(NMResources.GetString("cash_overview_view_list_item_expiration_time_left"), minutesPassed);
            }

            // Example: expired 45 minutes ago gives -45, which is shown as 45 minutes.
            if (minutesPassed >= MinutesUntilTextIsMarkedAsMoreThanOneHourExpired)
            {
                return string.Format(NMResources.GetString("cash_overview_view_list_item_expired_since_minutes"), -minutesPassed);
            }

            if (minutesPassed >= MinutesUntilTextIsMarkedAsMoreThanOneDayExpired)
            {
                // Example: expired 90 minutes ago gives -90, which is past the hour threshold, and
                // a TotalHours of 1.5 truncates to 1.
                return string.Format(NMResources.GetString("cash_overview_view_list_item_expired_since_hours"), (int)(DateTime.Now - Data.ExpirationDate.Value).TotalHours);
            }

            // Anything beyond 1440 minutes shows whole days; 3 days and 5 hours shows 3.
            return string.Format(NMResources.GetString("cash_overview_view_list_item_expired_since_days"), (int)(DateTime.Now - Data.ExpirationDate.Value).TotalDays);
        }

        /// <summary>
        /// Uses the same thresholds as the countdown, but a missing date, or one not yet past,
        /// shows the plain expired text instead of time left.
        /// </summary>
        private string CalculateCancelledDateDisplayString()
        {
            if (!Data.ExpirationDate.HasValue)
            {
                return NMResources.GetString("cash_overview_view_list_item_expiration_time_expired");
            }

            var minutesPassed = (int)(Data.ExpirationDate.Value - DateTime.Now).TotalMinutes;

            if (minutesPassed >= 0)
            {
                return NMResources.GetString("cash_overview_view_list_item_expiration_time_expired");
            }

            if (minutesPassed >= MinutesUntilTextIsMarkedAsMoreThanOneHourExpired)
            {
                return string.Format(NMResources.GetString("cash_overview_view_list_item_expired_since_minutes"), -minutesPassed);
            }

            if (minutesPassed >= MinutesUntilTextIsMarkedAsMoreThanOneDayExpired)
            {
                return string.Format(NMResources.GetString("cash_overview_view_list_item_expired_since_hours"), (int)(DateTime.Now - Data.ExpirationDate.Value).TotalHours);
            }

            return string.Format(NMResources.GetString("cash_overview_view_list_item_expired_since_days"), (int)(DateTime.Now - Data.ExpirationDate.Value).TotalDays);
        }

        /// <summary>
        /// Uses PaymentDate with the same minute, hour and day steps and the paid-since texts; a
        /// missing date, or one not in the past, gives the plain paid text.
        /// </summary>
        private string CalculatePaidSinceString()
        {
            if (!Data.PaymentDate.HasValue)
            {
                return NMResources.GetString("cash_overview_view_list_item_expiration_time_paid");
            }

            var minutesPassed = (int)(Data.PaymentDate.Value - DateTime.Now).TotalMinutes;

            if (minutesPassed >= 0)
            {
                return NMResources.GetString("cash_overview_view_list_item_expiration_time_paid");
            }

            if (minutesPassed >= MinutesUntilTextIsMarkedAsMoreThanOneHourExpired)
            {
                return string.Format(NMResources.GetString("cash_overview_view_list_item_paid_since_minutes"), -minutesPassed);
            }

            if (minutesPassed >= MinutesUntilTextIsMarkedAsMoreThanOneDayExpired)
            {
                return string.Format(NMResources.GetString("cash_overview_view_list_item_paid_since_hours"), (int)(DateTime.Now - Data.PaymentDate.Value).TotalHours);
            }

            return string.Format(NMResources.GetString("cash_overview_view_list_item_paid_since_days"), (int)(DateTime.Now - Data.PaymentDate.Value).TotalDays);
        }
    }
}
