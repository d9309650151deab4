/*
 * Presents one pending order and its remitter account as display strings for a bound list row.
 * Each derived getter returns an empty string or false when the order or account is missing. This
 * lets a row built with the parameterless constructor be bound before its data arrives. Setting
 * PendingOrder or RemitterAccount raises change notification for the derived properties that read
 * from it, so bound labels refresh. IBANs, dates and amounts are formatted through extension
 * methods on every read.
 */
using System;
using QuasaDex.Data.Core;
using System.Linq.Expressions;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class OrderItem : ViewItem
    {
        private PendingOrder _pendingOrder;
        private Account _remitterAccount;

        public OrderItem()
        {
        }

        public OrderItem(PendingOrder pendingOrder, Account remitterAccount)
        {
            // Assigning through the property setters makes construction raise the same
            // notifications as a later assignment.
            PendingOrder = pendingOrder;
            RemitterAccount = remitterAccount;
        }

        public PendingOrder PendingOrder
        {
            get
            {
                return _pendingOrder;
            }
            set
            {
                _pendingOrder = value;
                this.RaisePropertyChanged("PendingOrder");
                // The expression form of RaisePropertyChanged names each computed property in
                // code, so the notifications follow a property rename.
                this.RaisePropertyChanged(() => RemitteeName);
                this.RaisePropertyChanged(() => RemitteeIban);
                this.RaisePropertyChanged(() => DateOfExecutionDisplayString);
                this.RaisePropertyChanged(() => AmountDisplayString);
                this.RaisePropertyChanged(() => IntendedUse);
                this.RaisePropertyChanged(() => IsStandingOrder);
                this.RaisePropertyChanged(() => CycleDisplayString);
            }
        }

        public Account RemitterAccount
        {
            get { return _remitterAccount; }
            set
            {
                _remitterAccount = value;
                this.RaisePropertyChanged("RemitterAccount");
                this.RaisePropertyChanged(() => RemitterAccountName);
                this.RaisePropertyChanged(() => RemitterAccountIban);
            }
        }

        public string RemitterAccountName
        {
            // A null account gives an empty string. Otherwise DisplayName is used, falling back to
            // Name when DisplayName is null or empty.
            get
            {
                if (RemitterAccount == null)
                {
                    return string.Empty;
                }
                if (string.IsNullOrEmpty(RemitterAccount.DisplayName))
                {
                    return RemitterAccount.Name;
                }
                return RemitterAccount.DisplayName;
            }
        }

        public string RemitterAccountIban
        {
            get
            {
                if (RemitterAccount != null)
                {
                    return RemitterAccount.Iban.ToReadableIban();
                }
                return string.Empty;
            }
        }

        public string RemitteeName
        {
            get
            {
                if (PendingOrder == null)
                {
                    return string.Empty;
                }
                return PendingOrder.RemitteeName;
            }
        }

        public string RemitteeIban
        {
            get
            {
                if (PendingOrder != null)
                {
                    return PendingOrder.RemitteeIban.ToReadableIban();
                }
                return string.Empty;
            }
        }

        public string DateOfExecutionDisplayString
        {
            get
            {
                if (PendingOrder == null)
                {
                    return string.Empty;
                }
                return PendingOrder.DateOfExecution.ToNaturalGermanDateStringInLocalTime();
            }
        }

        public string AmountDisplayString
        {
            get
            {
                if (PendingOrder != null)
                {
                    return PendingOrder.Amount.ToAmountStringWithCurrencySymbol(PendingOrder.Currency.DisplayString);
                }
                return string.Empty;
            }
        }

        public string IntendedUse
        {
            get
            {
                if (PendingOrder != null)
                {
                    return PendingOrder.IntendedUse;
                }
                return string.Empty;
            }
        }

        public bool IsStandingOrder
        {
            // A non-null Cycle is what marks the order as a standing order; without an order the
            // answer is false.
            get
            {
                if (PendingOrder != null)
                {
                    return PendingOrder.Cycle != null;
                }
                return false;
            }
        }

        public string FinalExecutionDateDisplayString
        {
            // Only standing orders show a final date; a missing order or a null Cycle gives an
            // empty string. A FinalExecution left at default(DateTime) counts as no end date, so
            // the localized text is returned instead of a formatted date.
            get
            {
                if (PendingOrder == null || PendingOrder.Cycle == null)
                {
                    return string.Empty;
                }
                else if (PendingOrder.FinalExecution != default(DateTime))
                {
                    return PendingOrder.FinalExecution.ToGermanDateOnlyStringWithLeadingZerosInLocalTime();
                }
                else
                {
                    return NMResources.GetString("pending_remittances_view_no_final_execution");
                }
            }
        }

        public string CycleDisplayString
        {
            // Only a missing order yields an empty string; otherwise the text comes from
            // ToDisplayString on the order's Cycle.
            get
            {
                if (PendingOrder == null)
                {
                    return string.Empty;
                }
                return PendingOrder.Cycle.ToDisplayString();
            }
        }
    }
}
