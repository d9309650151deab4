/*
 * Builds and reads FinTS segments for address changes and SEPA direct debits through the DDBAC
 * segment API. Each Create method makes a new BACSegment from a segment name and version 1, fills
 * its fields by name, and returns it in an already completed task, so nothing actually runs
 * asynchronously. ParseGetDebitDataOrder turns a returned debit-data segment into a DebitData and
 * matches its customer account against the caller's accounts through FindAccountByBankInfo.
 * CreateRejectDebitOrder writes the same debit fields back into a rejection segment. The class
 * keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using DDBAC.Net;
using QuasaDex.Core;
using QuasaDex.Security;

namespace NormeTo.Core
{
    public class DDBACFinTSService : IDDBACFinTSService
    {
        #region Constants

        private const String ProtocolName = "FINTS";

        private const String FinTSEncoding = @"ISO-8859-1";

        #endregion

        #region Constructor

        public DDBACFinTSService()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the address fields into the first "Adressdaten" group, with the address type
        /// always set to 1; each AddressData value goes to the setter as it is, including null or
        /// empty ones.
        /// </summary>
        public Task<BACSegment> CreateChangeAddressOrder(AddressData addressData)
        {
            BACSegment segment = new BACSegment(@"HKADR", 1);
            // Every SetGD call below uses this group position, so all the values land in the same
            // group instance.
            int posAddress = segment.GetDEGPos(@"Adressdaten", 1);
            segment.SetGDInteger(posAddress, @"Adresstyp", 1, 1);
            segment.SetGDString(posAddress, @"Strasse", 1, addressData.Street);
            segment.SetGDString(posAddress, @"Hausnummer", 1, addressData.StreetNr);
            segment.SetGDString(posAddress, @"PLZ", 1, addressData.PostalCode);
            segment.SetGDString(posAddress, @"Ort", 1, addressData.City);
            segment.SetGDString(posAddress, @"TelefonPrivat", 1, addressData.PhoneNumber);
            segment.SetGDString(posAddress, @"EmailAdresse", 1, addressData.EmailAddress);
            return Task.FromResult<BACSegment>(segment);
        }

        /// <summary>
        /// The segment carries only the ordering account; no other field is set.
        /// </summary>
        public Task<BACSegment> CreateGetDebitDataOrder(BACAccount bacAccount)
        {
            BACSegment segment = new BACSegment(@"HKDSB", 1);
            segment.InsertOrderingAccount(bacAccount);
            return Task.FromResult<BACSegment>(segment);
        }

        /// <summary>
        /// Customer-account fields are read only to find the matching Account, and the rest of the
        /// segment is copied into DebitData. The call throws UnexpectedBackendException if no
        /// account matches.
        /// </summary>
        public Task<DebitData> ParseGetDebitDataOrder(IList<Account> accounts, BACSegment segment)
        {
            DebitData debitData = new DebitData();

            int posCustomerAccount = segment.GetDEGPos(@"KontoverbindungKunde", 1);
            string iban = segment.GetGDString(posCustomerAccount, @"IBAN", 1);
            string countryCode = segment.GetGDString(posCustomerAccount, @"Laenderkennzeichen", 1);
            string bankId = segment.GetGDString(posCustomerAccount, @"Kreditinstitutcode", 1);
            string bankAccountId = segment.GetGDString(posCustomerAccount, @"Kontonummer", 1);
            string bankAccountSubAccountId = segment.GetGDString(posCustomerAccount, @"Unterkontomerkmal", 1);

            // The lookup runs before any other field is read, so an unknown account stops parsing
            // at this point.
            Account account = FindAccountByBankInfo(accounts, iban, countryCode, bankId, bankAccountId, bankAccountSubAccountId);
            debitData.AccountId = account.Id.Value;
            debitData.AccountIban = account.Iban;
            // DisplayName wins, and Name is used only when DisplayName is null; an empty
            // DisplayName is kept as it is.
            debitData.AccountName = account.DisplayName ?? account.Name;

            int posBookingRef = segment.GetDEGPos(@"Buchungszeitpunkt", 1);
            DateTime bookingDate = segment.GetGDDate(posBookingRef, @"Datum", 1);
            DateTime bookingTime = segment.GetGDTime(posBookingRef, @"Uhrzeit", 1);
            // Joins the date part of one field with the time part of the other, so milliseconds
            // are lost. For example, a Datum of day D with an Uhrzeit of 14:30:05 gives day D at
            // 14:30:05.
            debitData.BookingDate = new DateTime(bookingDate.Year, bookingDate.Month, bookingDate.Day, bookingTime.Hour, bookingTime.Minute, bookingTime.Second);

            int posAmount = segment.GetDEGPos(@"Betrag", 1);
            debitData.Amount = segment.GetGDDecimal(posAmount, @"Wert", 1);
            debitData.Currency = new Currency(segment.GetGDString(posAmount, @"Waehrung", 1));

            int posCreditor = segment.GetDEGPos(@"Zahlungsempfaenger", 1);
            debitData.CreditorIban = segment.GetGDString(posCreditor, @"IBAN", 1);
            debitData.CreditorBic = segment.GetGDString(posCreditor, @"BIC", 1);
            debitData.CreditorAccountNumber = segment.GetGDString(posCreditor, @"Kontonummer", 1);
            debitData.CreditorSubAccountId = segment.GetGDString(posCreditor, @"Unterkontomerkmal", 1);
            debitData.CreditorCountryCode = segment.GetGDString(posCreditor, @"Laenderkennzeichen", 1);
            debitData.CreditorBankCode = segment.GetGDString(posCreditor, @"Kreditinstitutcode", 1);

            debitData.CreditorName = segment.GetDEString(@"NameZahlungsempfaenger", 1);
            debitData.IdentificationCode = segment.GetDEString(@"Identifizierungscode", 1);
            debitData.EndToEndId = segment.GetDEString(@"EndToEndIdentifikation", 1);
            debitData.MandateId = segment.GetDEString(@"Mandatsreferenz", 1);
            debitData.CreditorId = segment.GetDEString(@"GlaeubigerID", 1);
            debitData.Purpose = segment.GetDEString(@"VerwendungszweckSEPA", 1);
            debitData.OrderId = segment.GetDEString(@"Auftragsidentifikation", 1);
            // The nullable cast lets an absent Valuta come through as null instead of failing; the
            // same holds for DatumWiderrufen below.
            debitData.ValueDate = (DateTime?)segment[@"Valuta", 1];
            debitData.IsRevoked = segment.GetDEBoolean(@"Widerrufen", 1);
            debitData.RevocationDate = (DateTime?)segment[@"DatumWiderrufen", 1];

            return Task.FromResult<DebitData>(debitData);
        }

        /// <summary>
        /// Always writes the booking time, amount, creditor IBAN and BIC, and a fixed return
        /// reason. Every other field is written only when the DebitData value is non-empty, so
        /// optional elements stay unset otherwise.
        /// </summary>
        public Task<BACSegment> CreateRejectDebitOrder(BACAccount bacAccount, DebitData debitData)
        {
            BACSegment bacSegment = new BACSegment(@"HKDSW", 1);
            bacSegment.InsertOrderingAccount(bacAccount);

            int posBookingRef = bacSegment.GetDEGPos(@"Buchungszeitpunkt", 1);
            bacSegment.SetGDDate(posBookingRef, @"Datum", 1, debitData.BookingDate);
            // One BookingDate value supplies both the date and the time component.
            bacSegment.SetGDTime(posBookingRef, @"Zeit", 1, debitData.BookingDate);

            int posAmount = bacSegment.GetDEGPos(@"Betrag", 1);
            bacSegment.SetGDDecimal(posAmount, @"Wert", 1, debitData.Amount);
            // Currency goes out as its Abbreviation, the form the parser passes into the Currency
            // constructor.
            bacSegment.SetGDString(posAmount, @"Waehrung", 1, debitData.Currency.Abbreviation);

            int posCreditor = bacSegment.GetDEGPos(@"Zahlungsempfaenger", 1);
            bacSegment.SetGDString(posCreditor, @"IBAN", 1, debitData.CreditorIban);
            bacSegment.SetGDString(posCreditor, @"BIC", 1, debitData.CreditorBic);

            // The account number decides whether the four national creditor fields are written at
            // all. Once it is present, the sub-account, country and bank code are written even
            // when they are empty.
            if (!string.IsNullOrEmpty(debitData.CreditorAccountNumber))
            {
                bacSegment.SetGDString(posCreditor, @"Kontonummer", 1, debitData.CreditorAccountNumber);
                bacSegment.SetGDString(posCreditor, @"Unterkontomerkmal", 1, debitData.CreditorSubAccountId);
                bacSegment.SetGDString(posCreditor, @"Laenderkennzeichen", 1, debitData.CreditorCountryCode);
                bacSegment.SetGDString(posCreditor, @"Kreditinstitutcode", 1, debitData.CreditorBankCode);
            }

            if (!string.IsNullOrEmpty(debitData.CreditorName))
            {
                bacSegment.SetDEString(@"NameZahlungsempfaenger", 1, debitData.CreditorName);
            }

            if (!string.IsNullOrEmpty(debitData.IdentificationCode))
            {
                bacSegment.SetDEString(@"Identifizierungscode", 1, debitData.IdentificationCode);
            }

            if (!string.IsNullOrEmpty(debitData.EndToEndId))
            {
                bacSegment.SetDEString(@"EndToEndIdentifikation", 1, debitData.EndToEndId);
            }

            if (!string.IsNullOrEmpty(debitData.MandateId))
            {
                bacSegment.SetDEString(@"Mandatsreferenz", 1, debitData.MandateId);
            }

            if (!string.IsNullOrEmpty(debitData.CreditorId))
            {
                bacSegment.SetDEString(@"GlaeubigerID", 1, debitData.CreditorId);
            }

            // The return reason is the same fixed code on every call, whatever the DebitData
            // contains.
            bacSegment.SetDEString(@"Rueckgabegrund", 1, @"MD06");

            if (!string.IsNullOrEmpty(debitData.Purpose))
            {
                bacSegment.SetDEString(@"VerwendungszweckSEPA", 1, debitData.Purpose);
            }

            if (!string.IsNullOrEmpty(debitData.OrderId))
            {
                bacSegment.SetDEString(@"Auftragsidentifikation", 1, debitData.OrderId);
            }

            return Task.FromResult<BACSegment>(bacSegment);
        }

        /// <summary>
        /// Scans the accounts in list order and returns the first match. Within each account the
        /// IBAN is tested before the account number, and both tests use exact, case-sensitive
        /// string equality. Only IBAN and account number are compared; the bank code appears only
        /// in the error message.
        /// </summary>
        private Account FindAccountByBankInfo(IList<Account> accounts, string ibanOfBankAccount, string countryCode, string bankId, string bankAccountId, string bankAccountSubAccountId)
        {
            foreach (Account current in accounts)
            {
                // An account with an empty stored IBAN is skipped here, so it cannot match an
                // empty IBAN from the segment.
                if (!string.IsNullOrEmpty(current.Iban) && current.Iban.Equals(ibanOfBankAccount))
                {
                    return current;
                }

                if (!string.IsNullOrEmpty(current.AccountNumber) && current.AccountNumber.Equals(bankAccountId))
                {
                    return current;
                }
            }

            // Reached when no account matches, including when the list is empty.
            throw new UnexpectedBackendException("Unknown account in HIDSB: iban='" + ibanOfBankAccount + "', bankCode='" + bankId + "', accountNr='" + bankAccountId + "'.");
        }

        #endregion
    }
}
