/*
 * Turns bank responses into cash slip records and telephone banking status objects. Each method
 * scans the response segments for type XIOLB or XIOLT at version 1, reads the named binary data
 * element, decodes it to XML text and reads the elements under the root element xkolb.
 * GetCashSlips and GetTelephoneBankingStatus work over all segments, while GetCashSlipDetails
 * reads only the first one. All work runs synchronously and is returned as an already completed
 * Task.
 */
namespace NormeTo.Core
{
    using DDBAC.Net;
    using MvvmCross.Platform;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    public partial class DDBACXKOLBService : IDDBACXKOLBService
    {
        /// <summary>
        /// Collects slips from every XIOLB version 1 segment of every transaction, in order. A
        /// failure inside one segment is logged and skipped. Slips that segment added before the
        /// failure stay in the list, and the slips after it in that segment are lost.
        /// </summary>
        public Task<IList<CashSlip>> GetCashSlips(BankContact bankContact, BACTransactions transactions)
        {
            ArgAssertion.AssertArgumentIsNotNull(transactions, "transactions");

            // The list starts empty, so if no segment matches, the caller gets an empty list, not
            // null.
            IList<CashSlip> cashSlips = new List<CashSlip>();

            foreach (BACTransaction transaction in transactions)
            {
                foreach (BACSegment segment in transaction.ResponseSegments)
                {
                    if ("XIOLB".Equals(segment.Type) && 1 == segment.Version)
                    {
                        try
                        {
                            // Extract data
                            byte[] bin = segment.GetDEBinary("FunktionsspezifischeDaten", 1);
                            // Decodes the bytes with the encoding held in _iso88591Encoding before
                            // parsing. A missing xkolb or slips element makes Element return null,
                            // so the next call throws NullReferenceException, which the catch
                            // below logs.
                            string xml = this._iso88591Encoding.GetString(bin, 0, bin.Length);
                            XDocument doc = XDocument.Parse(xml);
                            IEnumerable<XElement> slips = doc.Element(XName.Get("xkolb")).Element(XName.Get("slips")).Elements(XName.Get("slip"));

                            // Parse slips
                            foreach (XElement slip in slips)
                            {
                                XElement xCurrency = slip.Element(XName.Get("currency"));
                                // The amount element is required. With NumberStyles.Number and the
                                // invariant culture, "1,234.50" parses to 1234.50: the comma is
                                // read as a group separator and the dot as the decimal point.
                                decimal amount = System.Decimal.Parse(slip.Element(XName.Get("amount")).Value, NumberStyles.Number, CultureInfo.InvariantCulture);
                                String currency = xCurrency != null ? xCurrency.Value : null;
                                // The parse ignores case, so "pending" maps to
                                // CashSlipState.Pending. An unknown name throws and ends this
                                // segment.
                                CashSlipState state = (CashSlipState)System.Enum.Parse(typeof(CashSlipState), slip.Element(XName.Get("state")).Value, true);
                                CashSlipType type = (CashSlipType)System.Enum.Parse(typeof(CashSlipType), slip.Element(XName.Get("slipType")).Value, true);
                                DateTime? expiresAt = this.ParseDateTime(slip.Element(XName.Get("expiresAt"))?.Value);

                                // A pending slip whose expiry lies in the past is reported as
                                // Expired. For example, expiresAt 10:00 read at 10:05 local time
                                // gives Expired. A slip with no expiresAt stays Pending.
                                if (CashSlipState.Pending == state && expiresAt != null && expiresAt.Value < DateTime.Now)
                                {
                                    // If the effective state is depending on the current date and time
                                    state = CashSlipState.Expired;
                                }

                                // bankContact.Id.Value is read here, so a null Id or bankContact
                                // fails this segment. The barcode, checkout token and country are
                                // left null in this list and are filled only by
                                // GetCashSlipDetails.
                                cashSlips.Add(new CashSlip
                                {
                                    BankContactId = bankContact.Id.Value,
                                    SlipId = slip.Element(XName.Get("slipId"))?.Value,
                                    State = state,
                                    CreationDate = this.ParseDateTime(slip.Element(XName.Get("created"))?.Value),
                                    ExpirationDate = expiresAt,
                                    Type = type,
                                    Iban = slip.Element(XName.Get("iban"))?.Value,
                                    Amount = amount,
                                    Currency = String.IsNullOrEmpty(currency) ? null : new Currency(currency),
                                    PaymentDate = this.ParseDateTime(slip.Element(XName.Get("paymentTimestamp"))?.Value),
                                    TransactionId = slip.Element(XName.Get("transactionId"))?.Value,
                                    BarcodeEAN13 = null,
                                    CheckoutToken = null,
                                    CountryCode = null,
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            // This is logged only and not rethrown, so callers cannot tell a
                            // partial result from a full one.
                            String message = String.Format("Failed to get cash slips for transaction {0}: {1}", nameof(transaction), ex.Message);
                            Mvx.TaggedError("XKOLB", message);
                        }
                    }
                }
            }

            return Task.FromResult(cashSlips);
        }

        /// <summary>
        /// Reads a single slip from the first response segment only. Unlike GetCashSlips, every
        /// parse failure is wrapped in UnexpectedBackendException, so no partial slip is returned.
        /// </summary>
        public Task<CashSlip> GetCashSlipDetails(BankContact bankContact, BACTransaction transaction)
        {
            ArgAssertion.AssertArgumentIsNotNull(transaction, "transaction");

            // This indexer runs outside the try, so an empty segment list throws directly and is
            // not wrapped.
            BACSegment segment = transaction.ResponseSegments[0];

            String dataElementName;
            String rootElementName;

            // Both accepted segment types use the same data element and root element names.
            if ("XIOLB".Equals(segment.Type) && 1 == segment.Version)
            {
                dataElementName = "FunktionsspezifischeDaten";
                rootElementName = "xkolb";
            }
            else if ("XIOLT".Equals(segment.Type) && 1 == segment.Version)
            {
                dataElementName = "FunktionsspezifischeDaten";
                rootElementName = "xkolb";
            }
            else
            {
                // Not known. Throw an exception
                throw new UnexpectedBackendException("Failed to get cash slip details: Unknown reponse segment.");
            }

            try
            {
                // Extract data
                byte[] bin = segment.GetDEBinary(dataElementName, 1);
                string xml = this._iso88591Encoding.GetString(bin, 0, bin.Length);
                XDocument doc = XDocument.Parse(xml);
                // Here the slip element sits directly under the root, with no slips wrapper around
                // it.
                XElement slip = doc.Element(XName.Get(rootElementName)).Element(XName.Get("slip"));
                XElement xCurrency = slip.Element(XName.Get("currency"));
                decimal amount = System.Decimal.Parse(slip.Element(XName.Get("amount")).Value, NumberStyles.Number, CultureInfo.InvariantCulture);
                String currency = xCurrency != null ? xCurrency.Value : null;
                CashSlipState state = (CashSlipState)System.Enum.Parse(typeof(CashSlipState), slip.Element(XName.Get("state")).Value, true);
                CashSlipType type = (CashSlipType)System.Enum.Parse(typeof(CashSlipType), slip.Element(XName.Get("slipType")).Value, true);
                DateTime? expiresAt = this.ParseDateTime(slip.Element(XName.Get("expiresAt"))?.Value);

                // This applies the same expiry rule as GetCashSlips: a pending slip past its
                // expiresAt is reported as Expired.
                if (CashSlipState.Pending == state && expiresAt != null && expiresAt.Value < DateTime.Now)
                {
                    // If the effective state is depending on the current date and time
                    state = CashSlipState.Expired;
                }

                // This fills the same fields as GetCashSlips plus the barcode, checkout token and
                // country, each null when its element is missing.
                return Task.FromResult(new CashSlip
                {
                    BankContactId = bankContact.Id.Value,
                    SlipId = slip.Element(XName.Get("slipId"))?.Value,
                    State = state,
                    CreationDate = this.ParseDateTime(slip.Element(XName.Get("created"))?.Value),
                    ExpirationDate = expiresAt,
                    Type = type,
                    Iban = slip.Element(XName.Get("iban"))?.Value,
                    Amount = amount,
                    Currency = String.IsNullOrEmpty(currency) ? null : new Currency(currency),
                    PaymentDate = this.ParseDateTime(slip.Element(XName.Get("paymentTimestamp"))?.Value),
                    TransactionId = slip.Element(XName.Get("transactionId"))?.Value,
                    BarcodeEAN13 = slip.Element(XName.Get("barcodeEan13"))?.Value,
                    CheckoutToken = slip.Element(XName.Get("checkoutToken"))?.Value,
                    CountryCode = slip.Element(XName.Get("country"))?.Value
                });
            }
            catch (Exception ex)
            {
                // Keeps the original exception as the inner exception.
                throw new UnexpectedBackendException(String.Format("Failed to get cash slip details for transaction {0}: {1}", nameof(transaction), ex.Message), ex);
            }
        }

        /// <summary>
        /// For a batch transaction, every matching segment is read into one shared status object. A
        /// failing segment is logged and skipped, so the status may be partly filled.
        /// </summary>
        public Task<TelephoneBankingStatus> GetTelephoneBankingStatus(BACBatchTransaction transaction)
        {
            ArgAssertion.AssertArgumentIsNotNull(transaction, "transaction");

            TelephoneBankingStatus status = new TelephoneBankingStatus();

            foreach (BACSegment segment in transaction.ResponseSegments)
            {
                if ("XIOLB".Equals(segment.Type) && 1 == segment.Version)
                {
                    try
                    {
                        // The same status instance is passed for each segment, so later segments
                        // add to or overwrite what earlier ones wrote.
                        this.ReadStatusAndTopicsFromXKOLBResponse(status, segment);
                    }
                    catch (Exception ex)
                    {
                        String message = String.Format("Failed to get Telephone Banking Status for transaction {0}: {1}", nameof(transaction), ex.Message);
                        Mvx.TaggedError("XKOLB", message);
                    }
                }
            }

            return Task.FromResult(status);
        }

        /// <summary>
        /// Reads every matching segment of all transactions into one shared status object. Unlike
        /// the batch overload, the first failure stops the whole call.
        /// </summary>
        public Task<TelephoneBankingStatus> GetTelephoneBankingStatus(BACTransactions transactions)
        {
            ArgAssertion.AssertArgumentIsNotNull(transactions, "transactions");

            TelephoneBankingStatus status = new TelephoneBankingStatus();

            foreach (BACTransaction transaction in transactions)
            {
                foreach (BACSegment segment in transaction.ResponseSegments)
                {
                    if ("XIOLB".Equals(segment.Type) && 1 == segment.Version)
                    {
                        try
                        {
                            this.ReadStatusAndTopicsFromXKOLBResponse(status, segment);
                        }
                        catch (Exception ex)
                        {
                            String message = String.Format("Failed to get Telephone Banking Status for transaction {0}: {1}", nameof(transaction), ex.Message);
                            Mvx.TaggedError("XKOLB", message);

                            // This exception carries no message or inner exception, so the cause
                            // survives only in the log written above.
                            throw new TelephoneBankingInitialisationFailedException();
                        }
                    }
                }
            }

            // Returns the filled status. If no segment matches, it is the newly constructed,
            // unfilled one.
            return Task.FromResult(status);
        }
    }
}
