/*
 * Maps rows of the AccountMovement table through SQLite attributes and turns them into
 * AccountMovement model objects. Each column is a private field behind a plain property. The
 * remitter, bank, account, amount, currency and text properties carry an NMHookConverter attribute
 * naming MasterKeyDDBACEncryptionHookConverter; the keys, dates, timestamp and flags do not. The
 * entry and validity date setters pass incoming values through ToDateTimeInUtc before storing
 * them. ToAccountMovement reads the populated properties and copies each one into a new model, so
 * a call before the fields are filled yields default values.
 */
using System;

using QuasaDex.Data.Sqlite;

using SQLite;

namespace NormeTo.Core.LegacyDatabase
{
    /// <summary>
    /// Movement of accounts which handle the transaction's details
    /// <para />
    /// Decryption Flag, Map raw value to extended property variables,
    /// Create Model method used to map a new value from the models	
    /// </summary>
    [Table("AccountMovement")]
    public class LegacyAccountMovement : NMDatabaseObject
    {
        #region Attributes

        /// <summary>
        /// Nullable primary key backing field; ToAccountMovement copies it unchanged, so a null
        /// here stays null on the model.
        /// </summary>
        private int? id;
        /// <summary>
        /// Non-nullable, so an unset value is 0 rather than null.
        /// </summary>
        private int accountId;

        private string backendId;

        private string remitterName;
        private string bankCode;
        private string accountNumber;
        private string iban;
        private string bic;
        private decimal amount;
        private Currency _currency;

        private string transactionText;
        private string intendedUse;

        private DateTime entryDate;
        private DateTime validityDate;
        private DateTime creationDateTime;
        private bool isUnread;
        private bool isNew;
        #endregion

        #region Property

        [PrimaryKey]
        public int? Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Reference to the associated account in local database
        /// </summary>
        public int AccountId
        {
            get
            {
                return accountId;
            }
            set
            {
                accountId = value;
            }
        }

        /// <summary>
        /// No converter attribute here, so this value is handled like the key columns and not like
        /// the marked text columns below.
        /// </summary>
        public string BackendId
        {
            get
            {
                return backendId;
            }
            set
            {
                backendId = value;
            }
        }

        /// <summary>
        /// Each property marked with this attribute names the same converter type; adding a column
        /// that should be handled like these needs the same attribute.
        /// </summary>
        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string RemitterName
        {
            get
            {
                return remitterName;
            }
            set
            {
                remitterName = value;
            }
        }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string BankCode
        {
            get
            {
                return bankCode;
            }
            set
            {
                bankCode = value;
            }
        }
        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string AccountNumber
        {
            get
            {
                return accountNumber;
            }
            set
            {
                accountNumber = value;
            }
        }
        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Iban
        {
            get
            {
                return iban;
            }
            set
            {
                iban = value;
            }
        }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Bic
        {
            get
            {
                return bic;
            }
            set
            {
                bic = value;
            }
        }

        /// <summary>
        /// Unlike the other marked properties this one is a decimal rather than a string, so the
        /// named converter has to handle a non-string column too.
        /// </summary>
        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }

        /// <summary>
        /// Currency is also a non-string type under the same converter; it is passed through to the
        /// model as-is.
        /// </summary>
        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public Currency Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                _currency = value;
            }
        }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string TransactionText
        {
            get
            {
                return transactionText;
            }
            set
            {
                transactionText = value;
            }
        }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string IntendedUse
        {
            get
            {
                return intendedUse;
            }
            set
            {
                intendedUse = value;
            }
        }

        public DateTime EntryDate
        {
            get
            {
                return entryDate;
            }
            set
            {
                // Stores the result of ToDateTimeInUtc with DateTimeKind.Local rather than the raw
                // value, so the getter can return a different value than was assigned.
                entryDate = value.ToDateTimeInUtc(DateTimeKind.Local);
            }
        }

        public DateTime ValidityDate
        {
            get
            {
                return validityDate;
            }
            set
            {
                // Same normalisation as EntryDate; keep the two setters consistent if the
                // conversion changes.
                validityDate = value.ToDateTimeInUtc(DateTimeKind.Local);
            }
        }

        public DateTime CreationDateTime
        {
            get
            {
                return creationDateTime;
            }
            set
            {
                // Unlike the entry and validity dates, this value is stored without conversion.
                creationDateTime = value;
            }
        }

        public bool IsUnread
        {
            get
            {
                return isUnread;
            }
            set
            {
                isUnread = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                isNew = value;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Builds a new AccountMovement by reading every property of this row and assigning it to
        /// the matching model property. Reading goes through the getters, so the dates passed on
        /// are the values already normalised by the setters above, and the model's own setters then
        /// receive them. When a column is added to this class, it must also be added to the
        /// initializer here, or the model will keep that property's default.
        /// </summary>
        public AccountMovement ToAccountMovement()
        {

            return new AccountMovement
            {
                Id = Id,
                AccountId = AccountId,
                BackendId = BackendId,
                RemitterName = RemitterName,
                BankCode = BankCode,
                AccountNumber = AccountNumber,
                Iban = Iban,
                Bic = Bic,
                Amount = Amount,
                Currency = Currency,
                TransactionText = TransactionText,
                IntendedUse = IntendedUse,
                EntryDate = EntryDate,
                ValidityDate = ValidityDate,
                CreationDateTime = CreationDateTime,
                IsUnread = IsUnread,
                IsNew = IsNew
            };

        }
        #endregion
    }
}
