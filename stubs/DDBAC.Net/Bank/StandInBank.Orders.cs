// Stands in for the bank: executes orders (SEPA transfers, date/standing orders, templates, post box, address, debits, XKOLB).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DDBAC.Net.FinTS;
using DDBAC.Net.FinTS.SEPA;

namespace DDBAC.Net.Bank
{
    internal partial class StandInBank
    {
        internal BACMessage ExecuteOrder(BACDialog dialog, BACTransactionBase order)
        {
            return Use(data =>
            {
                BACMessage refused = CheckAccess(data, dialog);
                if (refused != null)
                    return Refuse(order, refused);
                UserEntry user = FindUser(data, dialog.Contact);
                BACAccount bacAccount = order.Account ?? order.Segment?.OrderingAccount;
                AccountEntry account = FindAccount(data, user, bacAccount);
                string code = CodeOf(order);
                if (account == null)
                    return Refuse(order, Result(9010, "Unbekanntes Auftraggeberkonto."));
                if (code.StartsWith("HK", StringComparison.Ordinal) && !account.Codes.Contains(code))
                    return Refuse(order, Result(9010, "Der Geschäftsvorfall " + code + " ist für dieses Konto nicht zugelassen."));

                Func<BankData, BACMessage> perform = d =>
                {
                    try
                    {
                        UserEntry u = FindUser(d, dialog.Contact);
                        return Refuse(order, Perform(d, u, FindAccount(d, u, bacAccount), order));
                    }
                    catch (Refusal refusal)
                    {
                        return Refuse(order, Result(refusal.Code, refusal.Message));
                    }
                };
                string function = code.Split(':')[0];
                if (user.TanCodes.Contains(code) || user.TanCodes.Contains(function))
                    return TanRequest(dialog.Contact, Describe(order, code), () => Use(perform, save: true));
                BACMessage result = perform(data);
                Save(data);
                return result;
            });
        }

        private static BACMessage Refuse(BACTransactionBase order, BACMessage message)
        {
            if (message.ResultSeverity == BACMessageStatus.Error)
            {
                order.CustomerErrorText = message.ResultDisplayString;
                order.ErrorMessage = message.ResultCode.ToString("0000", CultureInfo.InvariantCulture) + " " + message.ResultDisplayString;
            }
            return message;
        }

        private static string CodeOf(BACTransactionBase order)
        {
            switch (order)
            {
                case SEPAJob job: return job.Code;
                case AcctStatementList _: return "HKKAU";
                case AcctStatement _: return AcctStatement.Parameter.HBCICode;
                case Receipt _: return "HKQTG";
            }
            string type = order.Segment?.Type ?? string.Empty;
            return type.StartsWith("XKOL", StringComparison.Ordinal) ? type + ":" + XkolbFunction(order.Segment, null) : type;
        }

        private static string Describe(BACTransactionBase order, string code)
        {
            if (order is SEPAJob job && job.SEPAPainMessage.Orders.Count > 0)
            {
                BACSepaOrder o = job.SEPAPainMessage.Orders[0];
                return code + " " + Money(o.Amount, o.CurrencyCode) + " an " + (o.ToAccount?.SepaName ?? o.ToAccount?.NameEins) + " (" + o.ToAccount?.IBAN + ")";
            }
            return code;
        }

        private BACMessage Perform(BankData data, UserEntry user, AccountEntry account, BACTransactionBase order)
        {
            switch (order)
            {
                case SEPAStandingOrderJob standing: return StandingOrder(data, account, standing);
                case SEPAJob job: return Sepa(data, user, account, job);
                case AcctStatementList list: return ListDocuments(data.Accounts.Where(a => a.UserId == user.UserId && a.BankCode == user.BankCode), list);
                case AcctStatement statement: return FetchDocument(account, statement);
                case Receipt receipt: return ConfirmReceipt(account, receipt);
            }
            BACSegment segment = order.Segment;
            switch (segment?.Type)
            {
                case "XKOLB":
                case "XKOLT":
                    return Answer(Xkolb(data, user, account, segment, null));
                case "HKADR":
                    return ChangeAddress(user, segment);
                case "HKDSB":
                    return Answer(DebitSegments(account));
                case "HKDSW":
                    return RejectDebit(data, account, segment);
            }
            return Result(9010, "Auftrag " + segment?.Type + " wird nicht unterstützt.");
        }

        private static BACMessage Answer(IList<BACSegment> segments)
        {
            if (segments == null)
                return Result(9010, "Die Funktion wird nicht unterstützt.");
            BACMessage message = Ok();
            message.Transactions.Add(new BACTransaction { ResponseSegments = segments });
            return message;
        }

        // ---------- SEPA ----------

        private BACMessage Sepa(BankData data, UserEntry user, AccountEntry account, SEPAJob job)
        {
            BACSepaOrder o = job.SEPAPainMessage.Orders.FirstOrDefault();
            string kind = job is SubmitPostdatedSEPASingRemitt || job is ModifyPostdatedSEPASingRemitt || job is CancelPostdatedSEPASingRemitt ? "date"
                : job is SubmitPresetSEPARemitt || job is ModifyPresetSEPARemitt || job is DeletePresetSEPARemitt ? "template" : null;

            if (job is CancelPostdatedSEPASingRemitt || job is DeletePresetSEPARemitt)
                return account.Orders.RemoveAll(e => e.OrderId == job.OrderID && e.Kind == kind) > 0 ? Ok("Auftrag gelöscht.") : Result(9010, "Auftrag " + job.OrderID + " unbekannt.");

            BACMessage invalid = Validate(o, kind == "template");
            if (invalid != null)
                return invalid;

            if (kind != null)
            {
                if (kind == "date" && job.SEPAPainMessage.ExecutionDate.Date <= DateTime.Today)
                    return Result(9010, "Das Ausführungsdatum muss in der Zukunft liegen.");
                OrderEntry entry;
                if (job is SubmitPostdatedSEPASingRemitt || job is SubmitPresetSEPARemitt)
                {
                    entry = new OrderEntry { OrderId = data.NewId("O"), Kind = kind };
                    account.Orders.Add(entry);
                    job.OrderID = entry.OrderId;
                }
                else
                {
                    entry = account.Orders.FirstOrDefault(e => e.OrderId == job.OrderID && e.Kind == kind);
                    if (entry == null)
                        return Result(9010, "Auftrag " + job.OrderID + " unbekannt.");
                }
                Fill(entry, o);
                entry.ExecutionDate = job.SEPAPainMessage.ExecutionDate;
                entry.TemplateName = kind == "template" ? o.InstrId : null;
                return Ok(kind == "template" ? "Vorlage gespeichert." : "Terminüberweisung gespeichert.");
            }

            bool instant = job is InstantSingRemitt;
            if (instant && !IsInstantPaymentReachable(o.ToAccount.IBAN))
                return Result(9010, "Die Empfängerbank nimmt nicht an Echtzeitüberweisungen teil.");
            decimal cost = instant ? user.InstantPaymentCost : 0m;
            if (account.Balance < o.Amount + cost)
                return Result(9120, "Deckung nicht ausreichend.");
            AccountEntry target = data.Accounts.FirstOrDefault(a => a.Iban == Normalize(o.ToAccount.IBAN));
            if (job is SEPASingRemittPayeeAcct && (target == null || target.UserId != account.UserId))
                return Result(9010, "Umbuchungen sind nur zwischen eigenen Konten möglich.");
            string text = instant ? "Echtzeitüberweisung" : job is SEPASingRemittPayeeAcct ? "Umbuchung" : "SEPA-Überweisung";
            string name = o.ToAccount.SepaName ?? o.ToAccount.NameEins;
            Book(data, account, -o.Amount, name, o.ToAccount.IBAN, null, o.Purpose, text);
            if (cost > 0)
                Book(data, account, -cost, "DRAVAVAN", null, null, "Entgelt Echtzeitüberweisung", "Entgelt");
            if (target != null)
                Book(data, target, o.Amount, account.OwnerName, account.Iban, account.Bic, o.Purpose, "SEPA-Gutschrift");
            return Ok(text + " ausgeführt.");
        }

        private BACMessage StandingOrder(BankData data, AccountEntry account, SEPAStandingOrderJob job)
        {
            if (job is CancelSEPAStandingOrder)
                return account.Orders.RemoveAll(e => e.OrderId == job.OrderID && e.Kind == "standing") > 0 ? Ok("Dauerauftrag gelöscht.") : Result(9010, "Dauerauftrag " + job.OrderID + " unbekannt.");
            BACMessage invalid = Validate(job.SEPAPainMessage.Orders.FirstOrDefault(), false);
            if (invalid != null)
                return invalid;
            BACStandingOrderDetails details = job.StandingOrder_Details;
            if (!DateTime.TryParseExact(details.Execute_FirstTimeOn, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime first))
                return Result(9010, "Erstes Ausführungsdatum fehlt.");
            if (job is SetupSEPAStandingOrder && first.Date <= DateTime.Today)
                return Result(9010, "Das erste Ausführungsdatum muss in der Zukunft liegen.");
            if (string.IsNullOrEmpty(details.TimeUnit) || (details.PeriodLen ?? 0) <= 0)
                return Result(9010, "Turnus fehlt.");
            OrderEntry entry;
            if (job is SetupSEPAStandingOrder)
            {
                entry = new OrderEntry { OrderId = data.NewId("D"), Kind = "standing" };
                account.Orders.Add(entry);
                job.OrderID = entry.OrderId;
            }
            else
            {
                entry = account.Orders.FirstOrDefault(e => e.OrderId == job.OrderID && e.Kind == "standing");
                if (entry == null)
                    return Result(9010, "Dauerauftrag " + job.OrderID + " unbekannt.");
            }
            Fill(entry, job.SEPAPainMessage.Orders[0]);
            entry.ExecutionDate = first;
            entry.FirstDate = details.Execute_FirstTimeOn;
            entry.LastDate = details.LastScheduledDate;
            entry.TimeUnit = details.TimeUnit;
            entry.ExecDay = details.ExecDay;
            entry.PeriodLen = details.PeriodLen;
            return Ok("Dauerauftrag gespeichert.");
        }

        private static BACMessage Validate(BACSepaOrder o, bool template)
        {
            if (o == null || o.ToAccount == null)
                return Result(9010, "Kein Empfänger angegeben.");
            if (!BlzInfo.IsValidIBAN(o.ToAccount.IBAN))
                return Result(9010, "Die IBAN des Empfängers ist ungültig.");
            if (string.IsNullOrWhiteSpace(o.ToAccount.SepaName ?? o.ToAccount.NameEins))
                return Result(9010, "Der Name des Empfängers fehlt.");
            if (o.Amount < 0 || (!template && o.Amount == 0))
                return Result(9010, "Der Betrag ist ungültig.");
            if (!string.IsNullOrEmpty(o.CurrencyCode) && o.CurrencyCode != "EUR")
                return Result(9010, "Nur Aufträge in EUR sind möglich.");
            return null;
        }

        private static void Fill(OrderEntry entry, BACSepaOrder o)
        {
            entry.ToName = o.ToAccount.SepaName ?? o.ToAccount.NameEins;
            entry.ToIban = Normalize(o.ToAccount.IBAN);
            entry.Amount = o.Amount;
            entry.Currency = o.CurrencyCode ?? "EUR";
            entry.Purpose = o.Purpose;
        }

        private static string Normalize(string iban) => iban?.Replace(" ", string.Empty).ToUpperInvariant();

        private static void Book(BankData data, AccountEntry account, decimal amount, string name, string iban, string bic, string purpose, string text)
        {
            account.Balance += amount;
            account.Bookings.Add(new BookingEntry
            {
                Hash = data.NewId("H"), EntryDate = DateTime.Now, ValueDate = DateTime.Today, Amount = amount,
                Name = name, Iban = Normalize(iban), Bic = bic, Purpose = purpose, Text = text
            });
        }

        private static string Money(decimal amount, string currency)
            => amount.ToString("#,0.00", CultureInfo.InvariantCulture).Replace(",", "X").Replace(".", ",").Replace("X", ".") + " " + (currency ?? "EUR");

        // ---------- post box ----------

        /// <summary>The post box is the customer's: it lists the documents of all the user's accounts, each naming its account.</summary>
        private static BACMessage ListDocuments(IEnumerable<AccountEntry> accounts, AcctStatementList list)
        {
            IEnumerable<(DocumentEntry Document, AccountEntry Account)> documents = accounts.SelectMany(a => a.Documents.Select(d => (d, a))).OrderByDescending(e => e.Item1.Date);
            if (list.MaxNo_Entries > 0)
                documents = documents.Take(list.MaxNo_Entries);
            foreach ((DocumentEntry d, AccountEntry account) in documents)
            {
                string accountNumber = account.AccountNumber.PadLeft(10, '0');
                var segment = new BACSegment("HIKAU", 1);
                segment["Kontoauszugsnummer", 1] = d.No;
                segment["Jahr", 1] = d.Year;
                segment["Erstellungsdatum", 1] = d.Date;
                segment["Kontoauszugsart", 1] = d.Title + " " + accountNumber;
                segment["Quittungsstatus", 1] = d.Read ? 1 : 0;
                list.Add(new AcctStatementList.Response
                {
                    Segment = segment, AcctStatementNo = d.No, Year = d.Year, Date = d.Date,
                    AcctStatementType = d.Title + " " + accountNumber, ReceiptStat = d.Read ? 1 : 0
                });
            }
            return Ok();
        }

        private static BACMessage FetchDocument(AccountEntry account, AcctStatement statement)
        {
            DocumentEntry document = account.Documents.FirstOrDefault(d => d.No == statement.AcctStatementNo && d.Year == statement.Year);
            if (document == null)
                return Result(9010, "Dokument nicht vorhanden.");
            if (statement.AcctStatement_Format != (int)AcctStatement.AcctStatementFormat.PDF)
                return Result(9010, "Das Dokument liegt nur als PDF vor.");
            document.Read = true;
            statement.getResponse = new AcctStatement.Response
            {
                AcctStatement_Format = (int)AcctStatement.AcctStatementFormat.PDF,
                BookedTrans = Tools.BytesToHexString(Pdf(document.Title + " " + account.AccountNumber, account.OwnerName, account.Iban, document.Date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture)))
            };
            return Ok();
        }

        private static BACMessage ConfirmReceipt(AccountEntry account, Receipt receipt)
        {
            foreach (DocumentEntry d in account.Documents.Where(d => receipt.ReferencingOrder == d.No.ToString(CultureInfo.InvariantCulture) || receipt.ReferencingOrder == d.Year + "/" + d.No))
                d.Read = true;
            return Ok("Quittung erhalten.");
        }

        /// <summary>A one-page PDF showing the given lines.</summary>
        private static byte[] Pdf(params string[] lines)
        {
            var content = new StringBuilder("BT /F1 14 Tf 56 780 Td 18 TL");
            foreach (string line in lines)
                content.Append(" (").Append((line ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '");
            content.Append(" ET");
            string stream = content.ToString();
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.Latin1.GetByteCount(stream) + " >>\nstream\n" + stream + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        // ---------- address and debits ----------

        private static BACMessage ChangeAddress(UserEntry user, BACSegment segment)
        {
            string Get(string name) => Convert.ToString(segment.GetGD("Adressdaten", name), CultureInfo.InvariantCulture);
            if (string.IsNullOrWhiteSpace(Get("Strasse")) || string.IsNullOrWhiteSpace(Get("PLZ")) || string.IsNullOrWhiteSpace(Get("Ort")))
                return Result(9010, "Die Adresse ist unvollständig.");
            user.Address = new AddressEntry
            {
                Street = Get("Strasse"), StreetNr = Get("Hausnummer"), PostalCode = Get("PLZ"), City = Get("Ort"),
                Phone = Get("TelefonPrivat"), Email = Get("EmailAdresse")
            };
            return Ok("Die Adressänderung wurde gespeichert.");
        }

        private static List<BACSegment> DebitSegments(AccountEntry account)
        {
            var segments = new List<BACSegment>();
            foreach (DebitEntry d in account.Debits)
            {
                var s = new BACSegment("HIDSB", 1);
                s.SetGD("KontoverbindungKunde", "IBAN", account.Iban);
                s.SetGD("KontoverbindungKunde", "Laenderkennzeichen", "280");
                s.SetGD("KontoverbindungKunde", "Kreditinstitutcode", account.BankCode);
                s.SetGD("KontoverbindungKunde", "Kontonummer", account.AccountNumber);
                s.SetGD("Buchungszeitpunkt", "Datum", d.BookingDate.Date);
                s.SetGD("Buchungszeitpunkt", "Uhrzeit", d.BookingDate);
                s.SetGD("Betrag", "Wert", d.Amount);
                s.SetGD("Betrag", "Waehrung", d.Currency ?? "EUR");
                s.SetGD("Zahlungsempfaenger", "IBAN", d.CreditorIban);
                s.SetGD("Zahlungsempfaenger", "BIC", d.CreditorBic);
                s["NameZahlungsempfaenger", 1] = d.CreditorName;
                s["EndToEndIdentifikation", 1] = d.EndToEndId;
                s["Mandatsreferenz", 1] = d.MandateId;
                s["GlaeubigerID", 1] = d.CreditorId;
                s["VerwendungszweckSEPA", 1] = d.Purpose;
                s["Auftragsidentifikation", 1] = d.OrderId;
                s["Valuta", 1] = d.ValueDate;
                s["Widerrufen", 1] = d.Revoked;
                s["DatumWiderrufen", 1] = d.RevocationDate;
                segments.Add(s);
            }
            return segments;
        }

        private static BACMessage RejectDebit(BankData data, AccountEntry account, BACSegment segment)
        {
            string orderId = segment.GetDEString("Auftragsidentifikation", 1);
            string endToEnd = segment.GetDEString("EndToEndIdentifikation", 1);
            object amount = segment.GetGD("Betrag", "Wert");
            DebitEntry debit = account.Debits.FirstOrDefault(d => !string.IsNullOrEmpty(orderId) && d.OrderId == orderId)
                ?? account.Debits.FirstOrDefault(d => d.EndToEndId == endToEnd && amount is decimal value && d.Amount == value);
            if (debit == null)
                return Result(9010, "Die Lastschrift ist unbekannt.");
            if (debit.Revoked)
                return Result(9010, "Die Lastschrift wurde bereits zurückgegeben.");
            debit.Revoked = true;
            debit.RevocationDate = DateTime.Now;
            Book(data, account, Math.Abs(debit.Amount), debit.CreditorName, debit.CreditorIban, debit.CreditorBic, "Rückgabe " + debit.Purpose, "Lastschriftrückgabe");
            return Ok("Die Lastschrift wurde zurückgegeben.");
        }
    }
}
