/*
 * Holds the fields of one remittance as plain properties with no validation. Four constructors
 * form a chain, each calling the next shorter one and then adding one group of fields: first the
 * core transfer data, then an execution date, then a standing-order cycle, then the first and last
 * standing-order dates. The parameterless constructor lets callers set properties one at a time
 * instead.
 */
using System;

namespace NormeTo.Core {
    // This class represents the data being encoded to and decoded from the QR-Code
    public class QrCodeRemittance {
        string _Recipient;
        Currency _Currency;
        string _IBan;
        string _Bic;
        string _IntendedUse;
        decimal _Amount;
        string _UserHelpText;
        DateTime _ExecutionDate;
        StandingOrderCycle _StandingOrderCycle;
        DateTime _StandingOrderFirstExecutionDate;
        DateTime _StandingOrderLastExecutionDate;

        /// <summary>
        /// Leaves every field at its default value: strings null, Amount zero, every date
        /// DateTime.MinValue, and Currency and StandingOrderCycle at their type defaults.
        /// </summary>
        public QrCodeRemittance() {

        }

        /// <summary>
        /// Base of the chain: sets the seven fields every remittance carries, while the date and
        /// standing-order fields keep their defaults unless a longer overload is used.
        /// </summary>
        public QrCodeRemittance(string recipient, string iban, string bic, string intendedUse, decimal amount, Currency currency, string userHelpText) {
            this.Recipient = recipient;
            this.IBan = iban;
            this.Bic = bic;
            this.IntendedUse = intendedUse;
            this.Amount = amount;
            this.Currency = currency;
            this.UserHelpText = userHelpText;
        }

        /// <summary>
        /// Runs the base constructor first, then adds only the execution date, so the
        /// standing-order fields stay at their defaults.
        /// </summary>
        public QrCodeRemittance(string recipient, string iban, string bic, string intendedUse, decimal amount, Currency currency, string userHelpText, DateTime executionDate) : this(recipient, iban, bic, intendedUse, amount, currency, userHelpText) {
            this.ExecutionDate = executionDate;
        }

        public QrCodeRemittance(string recipient, string iban, string bic, string intendedUse, decimal amount, Currency currency, string userHelpText, DateTime executionDate, StandingOrderCycle standingOrderCycle) : this(recipient, iban, bic, intendedUse, amount, currency, userHelpText, executionDate) {
            this.StandingOrderCycle = standingOrderCycle;
        }

        /// <summary>
        /// Runs the whole chain, then stores the standing order's first and last execution dates;
        /// no check is made that the first comes before the last.
        /// </summary>
        public QrCodeRemittance(string recipient, string iban, string bic, string intendedUse, decimal amount, Currency currency, string userHelpText, DateTime executionDate, StandingOrderCycle standingOrderCycle, DateTime periodicFirstExecutionDate, DateTime periodicLastExecutionDate) : this(recipient, iban, bic, intendedUse, amount, currency, userHelpText, executionDate, standingOrderCycle) {
            this.StandingOrderFirstExecutionDate = periodicFirstExecutionDate;
            this.StandingOrderLastExecutionDate = periodicLastExecutionDate;
        }

        public string Recipient {
            get { return _Recipient; }
            set { _Recipient = value; }
        }

        public Currency Currency {
            get { return _Currency; }
            set { _Currency = value; }
        }

        public string IBan {
            get { return _IBan; }
            set { _IBan = value; }
        }

        public string Bic {
            get { return _Bic; }
            set { _Bic = value; }
        }

        public string IntendedUse {
            get { return _IntendedUse; }
            set { _IntendedUse = value; }
        }

        /// <summary>
        /// decimal keeps the amount exact in base ten, so values such as 0.10 are not rounded the
        /// way a double would round them; no sign or range check is made here.
        /// </summary>
        public decimal Amount {
            get { return _Amount; }
            set { _Amount = value; }
        }

        public string UserHelpText {
            get { return _UserHelpText; }
            set { _UserHelpText = value; }
        }

        /// <summary>
        /// DateTime cannot be null, so an unset date reads as DateTime.MinValue and not as a
        /// missing value.
        /// </summary>
        public DateTime ExecutionDate {
            get { return _ExecutionDate; }
            set { _ExecutionDate = value; }
        }

        public StandingOrderCycle StandingOrderCycle {
            get { return _StandingOrderCycle; }
            set { _StandingOrderCycle = value; }
        }

        public DateTime StandingOrderFirstExecutionDate {
            get { return _StandingOrderFirstExecutionDate; }
            set { _StandingOrderFirstExecutionDate = value; }
        }

        public DateTime StandingOrderLastExecutionDate {
            get { return _StandingOrderLastExecutionDate; }
            set { _StandingOrderLastExecutionDate = value; }
        }
    }
}
