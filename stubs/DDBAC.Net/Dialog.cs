// Stands in for DDBAC.Net: FinTS dialogs, orders and the bank's answers (messages, TAN challenges).
using System;
using System.Collections.Generic;
using DDBAC.Net.Bank;

namespace DDBAC.Net
{
    /// <summary>
    /// BACDialog hands dialog start, orders and TAN completion to StandInBank.Instance and runs
    /// every answer through Record. Record sets WasLastTransactionSuccessful from the severity,
    /// where only Error counts as failure. It also traces the four-digit result code and text to
    /// the ticket at Error or Info level. EndDialog just clears IsOpen and answers with result 100
    /// itself.
    /// </summary>
    public enum BACMessageStatus { Ok, Warning, Error }

    public enum BACDialogTypes { STA }

    public class BACEvaluationResult
    {
        internal bool TanExpected { get; set; }

        public bool IsTanExpected() => TanExpected;
    }

    public class BACPhotoTan
    {
        public byte[] PhotoData { get; set; }
    }

    public class BACChallengeResponseData
    {
        public string Challenge { get; set; }
        public object OpticalTanParameterData { get; set; }
        public BACPhotoTan PhotoTan { get; set; }
    }

    public class BACSignature
    {
        public BACSegment SignatureHeaderAcknowledgement { get; set; }
    }

    public class BACMessage
    {
        public int ResultCode { get; set; }
        public string ResultDisplayString { get; set; }
        public BACMessageStatus ResultSeverity { get; set; }
        public BACEvaluationResult EvaluationResult { get; set; } = new BACEvaluationResult();
        public BACChallengeResponseData ChallengeResponseData { get; set; }
        public BACSegment Acknowledgement { get; set; }
        public List<BACSignature> Signatures { get; set; } = new List<BACSignature>();
        public BACTransactions Transactions { get; set; } = new BACTransactions();

        /// <summary>What the bank does once the right TAN arrives (only set while a TAN is expected).</summary>
        internal Func<BACMessage> PendingAction { get; set; }
    }

    public class BACTransactions : List<BACTransaction>
    {
    }

    public class BACTransaction
    {
        public IList<BACSegment> ResponseSegments { get; set; } = new List<BACSegment>();
    }

    /// <summary>An order for the bank: a raw segment with its account, or one of the typed jobs deriving from this.</summary>
    public class BACTransactionBase
    {
        protected BACTransactionBase()
        {
        }

        public BACTransactionBase(BACSegment order, BACAccount account)
        {
            Segment = order;
            Account = account;
        }

        internal BACSegment Segment { get; }

        internal BACAccount Account { get; set; }

        public string CustomerErrorText { get; set; }

        public string ErrorMessage { get; set; }

        public void InsertOrderingAccount(BACAccount account)
        {
            Account = account;
            Segment?.InsertOrderingAccount(account);
        }

        /// <summary>Called by the bank with the response segments of the order.</summary>
        internal virtual void TakeResponse(IList<BACSegment> responseSegments)
        {
        }
    }

    public class BACDialog
    {
        public BACDialog(BACContact contact, object unused, IBACSecurity security, BACTicket ticket)
        {
            Contact = contact;
            Security = security;
            Ticket = ticket;
        }

        internal BACContact Contact { get; }
        internal IBACSecurity Security { get; }
        internal BACTicket Ticket { get; }
        internal bool IsOpen { get; set; }

        public bool WasLastTransactionSuccessful { get; internal set; }

        public BACMessage BeginDialog(BACDialogTypes type, string customerId, object unused) => Record(StandInBank.Instance.BeginDialog(this));

        public BACMessage ExecuteOrder(BACTransactionBase order) => Record(StandInBank.Instance.ExecuteOrder(this, order));

        public BACMessage FinishTwoStepTransaction(BACMessage challengeMessage, BACSecureString tan) => Record(StandInBank.Instance.FinishTwoStep(this, challengeMessage, tan));

        public BACMessage EndDialog(object unused)
        {
            IsOpen = false;
            return Record(StandInBank.Result(100, "Dialog beendet."));
        }

        internal BACMessage Record(BACMessage message)
        {
            WasLastTransactionSuccessful = message.ResultSeverity != BACMessageStatus.Error;
            Ticket?.Trace(message.ResultSeverity == BACMessageStatus.Error ? BACMonitorTraceLevel.Error : BACMonitorTraceLevel.Info,
                message.ResultCode.ToString("0000") + " " + message.ResultDisplayString);
            return message;
        }
    }
}
