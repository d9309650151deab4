// Stands in for DDBAC.Net: batch jobs (balances, bookings, orders, templates, holdings, custom segments in one dialog).
using System;
using System.Collections.Generic;
using System.Linq;
using DDBAC.Net.Bank;

namespace DDBAC.Net
{
    [Flags]
    public enum BACBatchOptions
    {
        None = 0,
        CreateSessionOperationType = 1,
        OperationType = 2,
        DDBAC_BATCH_OPTION_GET_BANK_MESSAGES = 4,
        DDBAC_BATCH_OPTION_SUBMIT_STANDING_ORDERS = 8,
        DDBAC_BATCH_OPTION_GET_INVOICES = 16
    }

    public class BACBatchJob
    {
        public delegate void BACBatchTransactionCompleteCallback(BACBatchTransaction transaction);

        public BACBatchJob(BACContact contact)
        {
            Contact = contact;
        }

        /// <summary>A job over all accounts of the contact.</summary>
        public static BACBatchJob Create(BACContact contact, BACBatchOptions options) => Create(contact, options, null, null);

        public static BACBatchJob Create(BACContact contact, BACBatchOptions options, DateTime? from, object unused)
        {
            var job = new BACBatchJob(contact) { Options = options };
            foreach (BACAccount account in contact.Accounts ?? new BACAccountList())
                job.Accounts.Add(BACBatchAccount.Create(account, options, from, null));
            return job;
        }

        internal BACContact Contact { get; }

        /// <summary>The last answer, continued by <see cref="Continue"/> when it asks a TAN.</summary>
        internal BACMessage LastMessage { get; set; }

        public BACBatchOptions Options { get; set; }
        public BACTicket Ticket { get; set; }
        public string PrevBPD { get; set; }
        public List<BACBatchAccount> Accounts { get; } = new List<BACBatchAccount>();
        public List<BACSegment> Order { get; } = new List<BACSegment>();

        public BACMessage Execute(BACDialog dialog, BACBatchTransactionCompleteCallback callback)
            => LastMessage = dialog.Record(StandInBank.Instance.ExecuteBatchJob(dialog, this, callback));

        public BACMessage Continue(BACDialog dialog, BACSecureString tan, bool unused)
            => LastMessage = dialog.FinishTwoStepTransaction(LastMessage, tan);
    }

    public class BACBatchAccount
    {
        /// <summary>Batch entry for an account; with options other than None the bank answers balance, bookings since <paramref name="from"/>, orders, templates and holdings.</summary>
        public static BACBatchAccount Create(BACAccount account, BACBatchOptions options, DateTime? from, object unused)
            => new BACBatchAccount { Account = account, Options = options, From = from };

        public BACAccount Account { get; set; }

        internal BACBatchOptions Options { get; set; }

        internal DateTime? From { get; set; }

        /// <summary>Set by the bank when it no longer holds the account.</summary>
        internal bool Deleted { get; set; }

        public List<BACBatchTransaction> Transactions { get; } = new List<BACBatchTransaction>();
    }

    public class BACBatchResult
    {
        /// <summary>The result of an executed batch job: its accounts with their answered transactions, and those the bank no longer holds.</summary>
        public BACBatchResult(BACBatchJob job)
        {
            Accounts = job.Accounts.Where(account => !account.Deleted).ToList();
            AccountsThatHaveBeenDeleted = job.Accounts.Where(account => account.Deleted).ToList();
        }

        public IEnumerable<BACBatchAccount> Accounts { get; internal set; } = Enumerable.Empty<BACBatchAccount>();
        public IEnumerable<BACBatchAccount> AccountsThatHaveBeenDeleted { get; internal set; } = Enumerable.Empty<BACBatchAccount>();
    }

    public class BACBatchTransaction
    {
        public BACBatchTransaction(BACSegment order, BACBatchAccount account, string name)
        {
            OrderSegment = order;
            BatchAccount = account;
            Name = name;
        }

        public string Name { get; internal set; }
        public BACBatchAccount BatchAccount { get; internal set; }
        public BACSegment OrderSegment { get; internal set; }
        public IList<BACSegment> ResponseSegments { get; internal set; } = new List<BACSegment>();
        public BACStatusSegment StatusSegment { get; internal set; } = new BACStatusSegment(null);
    }

    public class BACBatchTransactionSaldo : BACBatchTransaction
    {
        public BACBatchTransactionSaldo() : base(null, null, null) { }
        public decimal Amount { get; internal set; }
    }

    public class BACBatchTransactionStatement : BACBatchTransaction
    {
        public BACBatchTransactionStatement() : base(null, null, null) { }
        public Swift.BACSwiftStatement BookedTrans { get; internal set; }
        public string JobTaskID { get; internal set; }
        public string ReturnMessage { get; internal set; }
    }

    public class BACOrder
    {
    }

    public class BACBatchSepaMessage : BACOrder
    {
        public string OrderID { get; internal set; }
        public BACSepaMessage SepaMessage { get; internal set; }
        public BACStandingOrderDetails Recurring { get; internal set; }
    }

    public class BACBatchTransactionOrders : BACBatchTransaction
    {
        public BACBatchTransactionOrders() : base(null, null, null) { }
        public List<BACBatchSepaMessage> Orders { get; } = new List<BACBatchSepaMessage>();
    }

    public class BACBatchTransactionPortfolio : BACBatchTransaction
    {
        public BACBatchTransactionPortfolio() : base(null, null, null) { }
        public Swift.BACSwiftStatementOfHoldings StatementOfHoldings { get; internal set; }
    }

    public class BACBatchPayeeAcct
    {
        public string IBAN { get; internal set; }
    }

    public class BACBatchTransactionPayeeAcct : BACBatchTransaction
    {
        public BACBatchTransactionPayeeAcct() : base(null, null, null) { }
        public IEnumerable<BACBatchPayeeAcct> PayeeAccts { get; internal set; } = new List<BACBatchPayeeAcct>();
    }
}
