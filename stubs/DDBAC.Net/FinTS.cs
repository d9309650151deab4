// Stands in for DDBAC.Net: the electronic account statement jobs (post box list, fetch, receipt).
using System;
using System.Collections.Generic;

namespace DDBAC.Net.FinTS
{
    using DDBAC.Net;

    /// <summary>HKKAU: lists the account's statements/documents; enumerates <see cref="Response"/> items.</summary>
    public class AcctStatementList : BACTransactionBase, IEnumerable<object>
    {
        /// <summary>
        /// The statement jobs only hold request fields and result slots, and each sets Account in
        /// its constructor. AcctStatementList gathers Response items through the internal Add and
        /// enumerates them. AcctStatement.Parameter reads ReceiptRequired as null when absent, true
        /// for "J" or "true", otherwise false.
        /// </summary>
        private readonly List<object> m_Responses = new List<object>();

        public AcctStatementList(BACAccount account)
        {
            Account = account;
        }

        public int MaxNo_Entries { get; set; }

        internal void Add(Response response) => m_Responses.Add(response);

        public IEnumerator<object> GetEnumerator() => m_Responses.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => m_Responses.GetEnumerator();

        public class Response
        {
            public BACSegment Segment { get; internal set; }
            public int? AcctStatementNo { get; internal set; }
            public int? Year { get; internal set; }
            public DateTime? Date { get; internal set; }
            public string AcctStatementType { get; internal set; }
            public int ReceiptStat { get; internal set; }
        }
    }

    /// <summary>HKEKA: fetches one statement/document.</summary>
    public class AcctStatement : BACTransactionBase
    {
        public enum AcctStatementFormat { MT940 = 1, ISO8583 = 2, PDF = 3 }

        public AcctStatement(BACAccount account)
        {
            Account = account;
        }

        public int AcctStatement_Format { get; set; }
        public int AcctStatementNo { get; set; }
        public int Year { get; set; }

        public Response getResponse { get; internal set; }

        public class Response
        {
            public int AcctStatement_Format { get; internal set; }

            /// <summary>The document as hex string.</summary>
            public string BookedTrans { get; internal set; }
        }

        public class Parameter
        {
            public const string HBCICode = "HKEKA";

            public Parameter(BACSegment bpdSegment)
            {
                string required = bpdSegment?.GetDEString("ReceiptRequired", 1);
                AcctStatement_Param = new ParamData { ReceiptRequired = required == null ? null : required == "J" || required == "true" };
            }

            public ParamData AcctStatement_Param { get; }

            public class ParamData
            {
                public bool? ReceiptRequired { get; internal set; }
            }
        }
    }

    /// <summary>HKQTG: acknowledges the receipt of a statement/document.</summary>
    public class Receipt : BACTransactionBase
    {
        public Receipt(BACAccount account)
        {
            Account = account;
        }

        public string ReferencingOrder { get; set; }
    }
}
