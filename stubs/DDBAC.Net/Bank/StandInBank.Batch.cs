// Stands in for the bank: answers batch jobs (balance, bookings, orders, templates, holdings, payee accounts) and XKOLB requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using DDBAC.Net.Swift;

namespace DDBAC.Net.Bank
{
    internal partial class StandInBank
    {
        /// <summary>Refusal of a request, turned into an error status by the caller.</summary>
        private class Refusal : Exception
        {
            internal Refusal(int code, string text) : base(text)
            {
                Code = code;
            }

            internal int Code { get; }
        }

        internal BACMessage ExecuteBatchJob(BACDialog dialog, BACBatchJob job, BACBatchJob.BACBatchTransactionCompleteCallback callback)
        {
            return Use(data =>
            {
                BACMessage refused = CheckAccess(data, dialog);
                if (refused != null)
                {
                    // a refused message executes none of its segments: each is answered with the refusal
                    foreach (BACBatchTransaction transaction in job.Accounts.SelectMany(a => a.Transactions))
                        transaction.StatusSegment = new BACStatusSegment(refused.Acknowledgement);
                    return refused;
                }
                UserEntry user = FindUser(data, dialog.Contact);
                Func<BankData, BACMessage> run = d => RunBatchJob(d, FindUser(d, dialog.Contact), job, callback);
                bool needsTan = job.Accounts.SelectMany(a => a.Transactions).Any(t => t.OrderSegment != null && user.TanCodes.Contains(t.OrderSegment.Type))
                    || (user.TanCodes.Contains("HKKAZ") && job.Accounts.Any(a => a.Options != BACBatchOptions.None));
                if (needsTan)
                    return TanRequest(dialog.Contact, "Umsatzabfrage", () => Use(run, save: true));
                BACMessage result = run(data);
                Save(data);
                return result;
            });
        }

        private BACMessage RunBatchJob(BankData data, UserEntry user, BACBatchJob job, BACBatchJob.BACBatchTransactionCompleteCallback callback)
        {
            BACMessage message = Ok("Sammelauftrag ausgeführt.");
            foreach (BACBatchAccount batchAccount in job.Accounts)
            {
                AccountEntry account = FindAccount(data, user, batchAccount.Account);
                batchAccount.Deleted = account == null;
                foreach (BACBatchTransaction transaction in batchAccount.Transactions)
                {
                    Answer(transaction, () => account == null ? throw new Refusal(9010, "Unbekanntes Konto.") : Custom(data, user, account, transaction.OrderSegment, transaction.Name));
                    callback?.Invoke(transaction);
                }
                if (account == null || batchAccount.Options == BACBatchOptions.None)
                    continue;
                foreach (BACBatchTransaction transaction in Standard(data, user, account, batchAccount))
                {
                    batchAccount.Transactions.Add(transaction);
                    callback?.Invoke(transaction);
                }
            }
            AccountEntry first = data.Accounts.FirstOrDefault(a => a.UserId == user.UserId && a.BankCode == user.BankCode);
            foreach (BACSegment order in job.Order)
            {
                try
                {
                    message.Transactions.Add(new BACTransaction { ResponseSegments = Custom(data, user, first, order, null) });
                }
                catch (Refusal refusal)
                {
                    message.Transactions.Add(new BACTransaction { ResponseSegments = new List<BACSegment> { BACStatusSegment.Create("HIRMS", (refusal.Code, refusal.Message)) } });
                }
            }
            return message;
        }

        private static void Answer(BACBatchTransaction transaction, Func<IList<BACSegment>> work)
        {
            try
            {
                transaction.ResponseSegments = work();
                transaction.StatusSegment = new BACStatusSegment(BACStatusSegment.Create("HIRMS", (20, "Auftrag ausgeführt.")));
            }
            catch (Refusal refusal)
            {
                transaction.ResponseSegments = new List<BACSegment>();
                transaction.StatusSegment = new BACStatusSegment(BACStatusSegment.Create("HIRMS", (refusal.Code, refusal.Message)));
            }
        }

        /// <summary>Answers a segment the app built itself (XKOLB, HKDSB, ...).</summary>
        private IList<BACSegment> Custom(BankData data, UserEntry user, AccountEntry account, BACSegment segment, string name)
        {
            string type = segment?.Type ?? (name != null && name.StartsWith("xkolb", StringComparison.Ordinal) ? "XKOLB" : null);
            switch (type)
            {
                case "XKOLB":
                case "XKOLT":
                    return Xkolb(data, user, account, segment, name) ?? throw new Refusal(9010, "XKOLB-Funktion unbekannt.");
                case "HKDSB":
                    return DebitSegments(account);
            }
            throw new Refusal(9010, "Auftrag " + type + " wird nicht unterstützt.");
        }

        private static BACStatusSegment OkStatus() => new BACStatusSegment(BACStatusSegment.Create("HIRMS", (20, "Auftrag ausgeführt.")));

        /// <summary>The standard answers for an account: balance, bookings since the batch account's date, orders, templates, holdings, payee accounts.</summary>
        private static IEnumerable<BACBatchTransaction> Standard(BankData data, UserEntry user, AccountEntry account, BACBatchAccount batchAccount)
        {
            if (account.Codes.Contains("HKSAL"))
                yield return new BACBatchTransactionSaldo { Name = "HKSAL", BatchAccount = batchAccount, OrderSegment = new BACSegment("HKSAL", 7), Amount = account.Balance, StatusSegment = OkStatus() };

            if (account.Codes.Contains("HKKAZ"))
            {
                var statement = new BACSwiftStatement();
                DateTime from = batchAccount.From?.Date ?? DateTime.MinValue;
                foreach (BookingEntry b in account.Bookings.Where(b => b.EntryDate >= from).OrderBy(b => b.EntryDate))
                {
                    string iban = b.Iban ?? string.Empty;
                    bool german = iban.StartsWith("DE", StringComparison.Ordinal) && iban.Length == 22;
                    statement.StatementLines.Add(new BACSwiftStatementLine
                    {
                        HashValue = b.Hash, Name = b.Name, IBAN = b.Iban, BIC = b.Bic,
                        BankCode = german ? iban.Substring(4, 8) : null, AccountNumber = german ? iban.Substring(12).TrimStart('0') : null,
                        Amount = b.Amount, CurrencyCode = account.Currency, Purpose = b.Purpose, BusinessTransactionText = b.Text,
                        EntryDate = b.EntryDate, ValidityDate = b.ValueDate
                    });
                }
                yield return new BACBatchTransactionStatement
                {
                    Name = "HKKAZ", BatchAccount = batchAccount, OrderSegment = new BACSegment("HKKAZ", 7), BookedTrans = statement,
                    JobTaskID = data.NewId("J"), ReturnMessage = statement.StatementLines.Count + " Umsätze", StatusSegment = OkStatus()
                };
            }

            foreach (var (code, kind) in new[] { ("HKCSB", "date"), ("HKCDB", "standing"), ("HKCVB", "template") })
            {
                if (!account.Codes.Contains(code))
                    continue;
                var orders = new BACBatchTransactionOrders { Name = code, BatchAccount = batchAccount, OrderSegment = new BACSegment(code, 1), StatusSegment = OkStatus() };
                foreach (OrderEntry o in account.Orders.Where(o => o.Kind == kind))
                {
                    var message = new BACSepaMessage { FromAccount = batchAccount.Account, ExecutionDate = o.ExecutionDate };
                    BACSepaOrder single = message.Orders.Add();
                    single.ToAccount = new BACAccount { IBAN = o.ToIban, NameEins = o.ToName, SepaName = o.ToName };
                    single.Amount = o.Amount;
                    single.CurrencyCode = o.Currency;
                    single.Purpose = o.Purpose;
                    single.InstrId = o.TemplateName;
                    orders.Orders.Add(new BACBatchSepaMessage
                    {
                        OrderID = o.OrderId, SepaMessage = message,
                        Recurring = kind != "standing" ? null : new BACStandingOrderDetails { Execute_FirstTimeOn = o.FirstDate, LastScheduledDate = o.LastDate, TimeUnit = o.TimeUnit, ExecDay = o.ExecDay, PeriodLen = o.PeriodLen }
                    });
                }
                yield return orders;
            }

            if (account.Holdings != null && account.Codes.Contains("HKWPD"))
            {
                var holdings = new BACSwiftStatementOfHoldings();
                holdings.StatementOfHoldingsEntries.AddRange(account.Holdings);
                holdings.FinalValueAmount = account.Holdings.Sum(h => h.PricePerUnitCurrencyCode == "PCT" ? h.PricePerUnitAmount * h.SecuritiesQuantity / 100m : h.PricePerUnitAmount * h.SecuritiesQuantity);
                yield return new BACBatchTransactionPortfolio { Name = "HKWPD", BatchAccount = batchAccount, OrderSegment = new BACSegment("HKWPD", 6), StatementOfHoldings = holdings, StatusSegment = OkStatus() };
            }

            if (account.Codes.Contains("HKCUM"))
            {
                yield return new BACBatchTransactionPayeeAcct
                {
                    Name = "HKCUB", BatchAccount = batchAccount, OrderSegment = new BACSegment("HKCUB", 1), StatusSegment = OkStatus(),
                    PayeeAccts = data.Accounts.Where(a => a.UserId == user.UserId && a.BankCode == user.BankCode && a.Codes.Contains("HKCUM")).Select(a => new BACBatchPayeeAcct { IBAN = a.Iban }).ToList()
                };
            }
        }

        // ---------- XKOLB ----------

        private static readonly Dictionary<string, string> s_XkolbNames = new Dictionary<string, string>
        {
            { "xkolb_mobile", "mobil" }, { "xkolb_ipcost", "ipcost" }, { "xkolb_tb_status", "status" }, { "xkolb_card", "cards" }
        };

        /// <summary>The XKOLB function: element "Funktion" or "execKey", the func id of the XML data, or the batch transaction's name.</summary>
        private static string XkolbFunction(BACSegment segment, string transactionName)
        {
            string function = segment?.GetDEString("Funktion", 1) ?? segment?.GetDEString("execKey", 1);
            XElement input = XkolbInput(segment);
            function = function ?? input?.DescendantsAndSelf("func").FirstOrDefault()?.Attribute("id")?.Value ?? input?.Descendants("execKey").FirstOrDefault()?.Value;
            if (function == null && input != null && input.Descendants("info").Any())
                function = "info";
            if (function == null && transactionName != null)
                s_XkolbNames.TryGetValue(transactionName, out function);
            return function;
        }

        private static XElement XkolbInput(BACSegment segment)
        {
            byte[] bytes = segment?.GetDEBinary("FunktionsspezifischeDaten", 1);
            if (bytes == null || bytes.Length == 0)
                return null;
            string text = Encoding.Latin1.GetString(bytes).Trim();
            try
            {
                if (!text.StartsWith("<", StringComparison.Ordinal))
                    text = Encoding.Latin1.GetString(Convert.FromBase64String(text));
                return XElement.Parse(text);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string XkolbParameter(BACSegment segment, string name)
        {
            string value = segment?.GetDEString(name, 1)
                ?? XkolbInput(segment)?.Descendants().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase))?.Value;
            return value == null ? null : WebUtility.UrlDecode(value);
        }

        /// <summary>The XIOLB/XIOLT answer for an XKOLB/XKOLT request, or null for an unknown function.</summary>
        private IList<BACSegment> Xkolb(BankData data, UserEntry user, AccountEntry account, BACSegment segment, string transactionName)
        {
            string function = XkolbFunction(segment, transactionName);
            XElement answer;
            switch (function)
            {
                case "mobil":
                case "status":
                case "otp":
                case "cards":
                    if (!user.Xkolb.TryGetValue(function, out string stored))
                        throw new Refusal(9010, "Keine Daten für " + function + ".");
                    answer = XElement.Parse(stored);
                    break;
                case "info":
                    AddressEntry a = user.Address ?? new AddressEntry();
                    answer = new XElement("xkolb", new XElement("data", new XElement("kunden", new XElement("kunde", new XAttribute("value", user.CustomerId),
                        new XElement("adresse", new XElement("strasse", a.Street), new XElement("hausnummer", a.StreetNr), new XElement("plz", a.PostalCode),
                            new XElement("ort", a.City), new XElement("email", a.Email), new XElement("telefon", new XAttribute("type", "privat"), a.Phone))))));
                    break;
                case "ipcost":
                    answer = new XElement("xkolb", new XElement("data", new XElement("konten",
                        data.Accounts.Where(x => x.UserId == user.UserId && x.BankCode == user.BankCode && x.Codes.Contains("HKIPZ"))
                            .Select(x => new XElement("konto", new XAttribute("value", x.AccountId),
                                new XElement("ipKosten", new XAttribute("currency", x.Currency), user.InstantPaymentCost.ToString("0.00", CultureInfo.InvariantCulture)))))));
                    break;
                case "slipList":
                    IEnumerable<CashSlipEntry> slips = user.CashSlips.OrderByDescending(s => s.Created);
                    if (DateTimeOffset.TryParse(XkolbParameter(segment, "createdfrom"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset createdFrom))
                        slips = slips.Where(s => s.Created >= createdFrom.LocalDateTime);
                    if (int.TryParse(XkolbParameter(segment, "nslips"), out int count))
                        slips = slips.Take(count);
                    answer = new XElement("xkolb", new XElement("slips", slips.Select(SlipXml)));
                    break;
                case "tokendetails":
                    string slipId = XkolbParameter(segment, "slipId");
                    answer = new XElement("xkolb", SlipXml(user.CashSlips.FirstOrDefault(s => s.SlipId == slipId) ?? throw new Refusal(9010, "Zahlschein unbekannt.")));
                    break;
                case "ccashout":
                case "csdep":
                    answer = new XElement("xkolb", SlipXml(CreateSlip(data, user, account, function == "ccashout", segment)));
                    break;
                case "atmlist":
                    answer = new XElement("xkolb", new XElement("stores", data.Locations.Where(l => l.DataSet == "cash" && InBounds(l, segment)).Select(l => new XElement("store",
                        new XElement("title", l.Name), new XElement("longitude", l.Long.ToString(CultureInfo.InvariantCulture)), new XElement("latitude", l.Lat.ToString(CultureInfo.InvariantCulture)),
                        new XElement("streetAndNo", l.Street), new XElement("zipcode", l.PostalCode), new XElement("city", l.City), new XElement("phone", l.Phone), new XElement("openingHours", l.Open)))));
                    break;
                default:
                    return null;
            }
            var response = new BACSegment(segment != null && segment.Type == "XKOLT" ? "XIOLT" : "XIOLB", 1);
            response.SetDEBinary("FunktionsspezifischeDaten", 1, Latin1Xml(answer));
            return new List<BACSegment> { response };
        }

        /// <summary>The XML as ISO-8859-1 bytes; characters beyond ASCII become character references so every reader decodes them alike.</summary>
        private static byte[] Latin1Xml(XElement element)
        {
            var text = new StringBuilder();
            foreach (char c in element.ToString(SaveOptions.DisableFormatting))
            {
                if (c < 128)
                    text.Append(c);
                else
                    text.Append("&#").Append(((int)c).ToString(CultureInfo.InvariantCulture)).Append(';');
            }
            return Encoding.Latin1.GetBytes(text.ToString());
        }

        private static bool InBounds(LocationEntry location, BACSegment segment)
        {
            double Get(string name) => double.TryParse(XkolbParameter(segment, name), NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : double.NaN;
            double top = Get("top_left_latitude");
            double left = Get("top_left_longitude");
            double bottom = Get("bottom_right_latitude");
            double right = Get("bottom_right_longitude");
            if (double.IsNaN(top) || double.IsNaN(left) || double.IsNaN(bottom) || double.IsNaN(right) || (top == 0 && left == 0 && bottom == 0 && right == 0))
                return true;
            return location.Lat <= top && location.Lat >= bottom && location.Long >= left && location.Long <= right;
        }

        private static string Iso(DateTime? value) => value?.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);

        private static XElement SlipXml(CashSlipEntry s) => new XElement("slip",
            new XElement("slipId", s.SlipId), new XElement("state", s.State), new XElement("slipType", s.SlipType),
            new XElement("amount", s.Amount.ToString("0.00", CultureInfo.InvariantCulture)), new XElement("currency", s.Currency),
            new XElement("created", Iso(s.Created)), new XElement("expiresAt", Iso(s.ExpiresAt)), new XElement("iban", s.Iban),
            s.PaymentTimestamp == null ? null : new XElement("paymentTimestamp", Iso(s.PaymentTimestamp)),
            new XElement("transactionId", s.TransactionId), new XElement("barcodeEan13", s.BarcodeEan13),
            new XElement("checkoutToken", s.CheckoutToken), new XElement("country", s.Country));

        /// <summary>A cash payout (reserves the amount on the account at once) or a cash payment slip (booked when paid in).</summary>
        private static CashSlipEntry CreateSlip(BankData data, UserEntry user, AccountEntry account, bool payout, BACSegment segment)
        {
            string iban = Normalize(XkolbParameter(segment, payout ? "iban" : "targetIBAN") ?? XkolbParameter(segment, "iban")) ?? account?.Iban;
            AccountEntry target = data.Accounts.FirstOrDefault(a => a.UserId == user.UserId && a.BankCode == user.BankCode && (a.Iban == iban || a.Iban.EndsWith(iban ?? "?", StringComparison.Ordinal)))
                ?? throw new Refusal(9010, "Konto unbekannt.");
            if (!decimal.TryParse(XkolbParameter(segment, "amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal amount) || amount <= 0 || amount > 999m)
                throw new Refusal(9010, "Der Betrag muss zwischen 0,01 und 999,00 EUR liegen.");
            if (payout && target.Balance < amount)
                throw new Refusal(9120, "Deckung nicht ausreichend.");
            long number = data.NextId++;
            var slip = new CashSlipEntry
            {
                SlipId = "S" + number.ToString(CultureInfo.InvariantCulture), SlipType = payout ? "Payout" : "Payment", State = "Pending",
                Created = DateTime.Now, ExpiresAt = DateTime.Now.AddDays(payout ? 2 : 14), Iban = target.Iban, Amount = amount,
                Currency = XkolbParameter(segment, "currency") ?? "EUR", TransactionId = "T" + number.ToString(CultureInfo.InvariantCulture),
                BarcodeEan13 = Ean13("40" + number.ToString("D10", CultureInfo.InvariantCulture)), CheckoutToken = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant(), Country = "DE"
            };
            user.CashSlips.Add(slip);
            if (payout)
                Book(data, target, -amount, "Barauszahlung", null, null, "Barauszahlung Zahlschein " + slip.SlipId, "Barauszahlung");
            return slip;
        }

        private static string Ean13(string twelveDigits)
        {
            int sum = 0;
            for (int i = 0; i < 12; i++)
                sum += (twelveDigits[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return twelveDigits + ((10 - sum % 10) % 10).ToString(CultureInfo.InvariantCulture);
        }
    }
}
