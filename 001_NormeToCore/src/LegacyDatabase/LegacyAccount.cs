/*
 * Maps a row of the SQLite "Account" table into an Account object. Most columns are declared with
 * MasterKeyDDBACEncryptionHookConverter on their attribute, so they are read and written through
 * that converter. The two sync dates are normalised through ToDateTimeInUtc whenever they are set.
 * ToAccount then copies every column into a new Account.
 */
using System;
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase {
    [Table("Account")]
    public class LegacyAccount : NMDatabaseObject {
        /// <summary>
        /// Backing fields let the setters below store the normalised date rather than the raw
        /// value.
        /// </summary>
        private DateTime _dateOfLastSync;
        private DateTime _lastUsedInRemittance;

        /// <summary>
        /// Nullable key, passed unchanged into Account.Id by ToAccount.
        /// </summary>
        [PrimaryKey]
        public int? Id { get; set; }

        /// <summary>
        /// BankContactId and BackendId carry no converter attribute, so they are stored as plain
        /// columns.
        /// </summary>
        public int BankContactId { get; set; }
        public string BackendId { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string OwnerName { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Iban { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Bic { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string BankCode { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string AccountNumber { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Name { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string DisplayName { get; set; }

        /// <summary>
        /// The converter attribute is applied to decimal, int, Currency and AccountCharacteristics
        /// properties as well, not only to strings.
        /// </summary>
        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public decimal Saldo { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public decimal LastSaldo { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public int NumberOfMovementsInLastSync { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public Currency Currency { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public decimal? InstantPaymentCost { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public Currency InstantPaymentCostCurrency { get; set; }

        /// <summary>
        /// The getter returns the stored value; all normalisation happens in the setter.
        /// </summary>
        public DateTime DateOfLastSync {
            get { return _dateOfLastSync; }
            // Each assignment, including one made while loading a row, passes through
            // ToDateTimeInUtc with DateTimeKind.Utc before it is stored.
            set { _dateOfLastSync = DateTimeExtensionMethods.ToDateTimeInUtc(value, DateTimeKind.Utc); }
        }

        /// <summary>
        /// Follows the same normalise-on-set rule as DateOfLastSync.
        /// </summary>
        public DateTime LastUsedInRemittance {
            get { return _lastUsedInRemittance; }
            set { _lastUsedInRemittance = DateTimeExtensionMethods.ToDateTimeInUtc(value, DateTimeKind.Utc); }
        }

        /// <summary>
        /// IsUnread has no converter attribute and is stored as a plain column.
        /// </summary>
        public bool IsUnread { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public AccountCharacteristics Characteristics { get; set; }

        /// <summary>
        /// Copies all twenty properties one for one, so a column added to this class must also be
        /// added here or it will be lost in the conversion.
        /// </summary>
        public Account ToAccount() {
            return new Account {
                Id = Id,
                BankContactId = BankContactId,
                BackendId = BackendId,
                OwnerName = OwnerName,
                Iban = Iban,
                Bic = Bic,
                BankCode = BankCode,
                AccountNumber = AccountNumber,
                Name = Name,
                DisplayName = DisplayName,
                Saldo = Saldo,
                LastSaldo = LastSaldo,
                NumberOfMovementsInLastSync = NumberOfMovementsInLastSync,
                Currency = Currency,
                InstantPaymentCost = InstantPaymentCost,
                InstantPaymentCostCurrency = InstantPaymentCostCurrency,
                DateOfLastSync = DateOfLastSync,
                LastUsedInRemittance = LastUsedInRemittance,
                IsUnread = IsUnread,
                Characteristics = Characteristics
            };
        }
    }
}
