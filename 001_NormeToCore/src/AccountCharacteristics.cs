using System;
using System.Collections.Generic;

namespace NormeTo.Core
{
    /// <summary>
    /// Class for storing characteristics options which are associated with a particular bank account
    /// </summary>
    public class AccountCharacteristics
    {   /// <value>The date order options.</value>
        /// <summary>
        /// All capability flags start false, Type starts as Account, and both option objects start
        /// null until set.
        /// </summary>
        public DateOrderOptions DateOrderOptions {
            get { return dateOrderOptions; }
            set { dateOrderOptions= value; }
        }

        /// <value>The standing order options.</value>
        public StandingOrderOptions StandingOrderOptions {
            get { return standingOrderOptions; }
            set { standingOrderOptions = value; }
        }

        /// <value><c>true</c> if this instance can be used for order; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForOrder {
            get { return canBeUsedForOrder; }
            set { canBeUsedForOrder = value; }
        }

        /// <value><c>true</c> if this instance can be used for date order; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForDateOrder {
            get { return canBeUsedForDateOrder; }
            set { canBeUsedForDateOrder = value; }
        }

        /// <value><c>true</c> if this instance can be used for standing order; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForStandingOrder {
            get { return canBeUsedForStandingOrder; }
            set { canBeUsedForStandingOrder = value; }
        }

        /// <value><c>true</c> if this instance can be used for transfer; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForTransfer {
            get { return canBeUsedForTransfer; }
            set { canBeUsedForTransfer = value; }
        }

        /// <value><c>true</c> if this instance can be used to reject debit; otherwise, <c>false</c>.</value>
        public bool CanBeUsedToRejectDebit {
            get { return canBeUsedToRejectDebit; }
            set { canBeUsedToRejectDebit = value; }
        }

        /// <value><c>true</c> if this instance can be used for instant payment; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForInstantPayment {
            get { return canBeUsedForInstantPayment; }
            set { canBeUsedForInstantPayment = value; }

        }

        /// <value><c>true</c> if this instance can be used for cash payout; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForCashPayout {
            get { return canBeUsedForCashPayout; }
            set { canBeUsedForCashPayout = value; }
        }

        /// <value><c>true</c> if this instance can be used for cash payment; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForCashPayment {
            get { return canBeUsedForCashPayment; }
            set { canBeUsedForCashPayment = value; }
        }

        /// <value>The type.</value>
        public AccountType Type {
            get { return accountType; }
            set { accountType = value; }
        }

        /// <value>The ibans for transfers.</value>
        public IList<string> IbansForTransfers {
            get {
                return ibansForTransfers;
            }
            set {
                ibansForTransfers = value;
            }
        }

        /// <value><c>true</c> if this instance can be used for any order; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForAnyOrder {
            // True if any one of order, transfer, standing order, date order or instant payment is
            // allowed. Reject-debit and the cash flags do not count.
            get {
                if (CanBeUsedForOrder)
                    return true;

                if (CanBeUsedForTransfer)
                    return true;

                if (CanBeUsedForStandingOrder)
                    return true;

                if (CanBeUsedForDateOrder)
                    return true;

                if (CanBeUsedForInstantPayment)
                    return true;

                return false;
            }
        }

        /// <value><c>true</c> if this instance can be used for transfer only; otherwise, <c>false</c>.</value>
        public bool CanBeUsedForTransferOnly {
            // True only when transfer is allowed and none of order, standing order, date order or
            // instant payment are. Reject-debit and the cash flags are ignored. Example: transfer
            // plus cash payout gives true; transfer plus instant payment gives false.
            get {
                if (CanBeUsedForOrder)
                    return false;

                if (CanBeUsedForStandingOrder)
                    return false;

                if (CanBeUsedForDateOrder)
                    return false;

                if (CanBeUsedForInstantPayment)
                    return false;

                if (CanBeUsedForTransfer)
                    return true;

                return false;
            }
        }

        /// <value><c>true</c> if this instance has ibans for transfers; otherwise, <c>false</c>.</value>
        public bool HasIbansForTransfers {
            get {
                // A null list and an empty list both give false.
                return ((IbansForTransfers != null) && (IbansForTransfers.Count > 0));
            }
        }

        private DateOrderOptions dateOrderOptions = null;
        private StandingOrderOptions standingOrderOptions = null;

        private bool canBeUsedForOrder = false;
        private bool canBeUsedForDateOrder = false;
        private bool canBeUsedForStandingOrder = false;
        private bool canBeUsedForTransfer = false;
        private bool canBeUsedToRejectDebit = false;
        private bool canBeUsedForInstantPayment = false;
        private bool canBeUsedForCashPayout = false;
        private bool canBeUsedForCashPayment = false;
        private AccountType accountType = AccountType.Account;
        private IList<string> ibansForTransfers;
    }
}
