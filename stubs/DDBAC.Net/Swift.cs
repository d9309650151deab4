// Stands in for DDBAC.Net: parsed statements (MT940 lines) and statements of holdings (MT535).
using System;
using System.Collections.Generic;

namespace DDBAC.Net.Swift
{
    public class BACSwiftStatementLine
    {
        public string Name { get; set; }
        public string BankCode { get; set; }
        public string AccountNumber { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public decimal Amount { get; set; }
        public string CurrencyCode { get; set; }
        public string Purpose { get; set; }
        public string BusinessTransactionText { get; set; }
        public DateTime ValidityDate { get; set; }
        public DateTime EntryDate { get; set; }
        public string HashValue { get; set; }
    }

    public class BACSwiftStatement
    {
        public List<BACSwiftStatementLine> StatementLines { get; } = new List<BACSwiftStatementLine>();
    }

    public class BACSwiftStatementOfHoldingsEntry
    {
        public string WKN { get; set; }
        public string ISIN { get; set; }
        public string IdentificationOfSecurities { get; set; }
        public DateTime DateOfPrice { get; set; }
        public decimal PricePerUnitAmount { get; set; }
        public string PricePerUnitCurrencyCode { get; set; }
        public decimal SecuritiesQuantity { get; set; }
        public string ValueCurrencyCode { get; set; }
    }

    public class BACSwiftStatementOfHoldings
    {
        public decimal FinalValueAmount { get; internal set; }
        public List<BACSwiftStatementOfHoldingsEntry> StatementOfHoldingsEntries { get; } = new List<BACSwiftStatementOfHoldingsEntry>();
    }
}
