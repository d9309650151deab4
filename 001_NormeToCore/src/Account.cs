/*
 * Account is a database row for one bank account, holding its ids, owner and routing data,
 * balances, currency, instant-payment cost, sync and remittance timestamps, an unread flag and
 * characteristics. Most of these properties carry EncryptedField, while Id, BankContactId,
 * BackendId, the two timestamps and IsUnread do not. BackendId is left unmarked and also feeds
 * EncryptionContext, which overrides the base class value with bytes built from the runtime type
 * name and BackendId. The two timestamp setters convert incoming values before storing them; every
 * other accessor stores and returns its value unchanged.
 */
using System.Text;
using System;

using SQLite;

namespace NormeTo.Core
{
    public class Account : BaseDatabaseObject, IBatchJobResultItem
    {
        private int? _id;

        private int _bankContactId;
        private string _backendId;

        private string _ownerName;

        private string _iban;
        private string _bic;

        private string _bankCode;

        private string _accountNumber;

        private string _name;
        private string _displayName;

        private decimal _saldo;
        private decimal _lastSaldo;

        private int _numberOfMovementsInLastSync;

        private Currency _currency;

        private decimal? _instantPaymentCost;
        private Currency _instantPaymentCostCurrency;

        private DateTime _dateOfLastSync;
        private DateTime _lastUsedInRemittance;

        private bool _isUnread;

        private AccountCharacteristics _characteristics;

        /// <summary>
        /// Characteristics starts as a fresh AccountCharacteristics, so a newly constructed account
        /// never has it null, though the public setter can still assign null later.
        /// </summary>
        public Account()
        {
            Characteristics = new AccountCharacteristics();
        }

        /// <summary>
        /// Nullable, so an account not yet given a key reports null instead of 0.
        /// </summary>
        [PrimaryKey]
        public int? Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// A plain int that reads 0 until a caller assigns it.
        /// </summary>
        public int BankContactId
        {
            get
            {
                return _bankContactId;
            }
            set
            {
                _bankContactId = value;
            }
        }

        /// <summary>
        /// Changing BackendId changes the bytes EncryptionContext returns, since that value is
        /// recomputed from BackendId on every read.
        /// </summary>
        public string BackendId
        {
            get
            {
                return _backendId;
            }
            set
            {
                _backendId = value;
            }
        }

        [EncryptedField]
        public string OwnerName
        {
            get
            {
                return _ownerName;
            }
            set
            {
                _ownerName = value;
            }
        }

        [EncryptedField]
        public string Iban
        {
            get
            {
                return _iban;
            }
            set
            {
                _iban = value;
            }
        }

        [EncryptedField]
        public string Bic
        {
            get
            {
                return _bic;
            }
            set
            {
                _bic = value;
            }
        }

        [EncryptedField]
        public string BankCode
        {
            get
            {
                return _bankCode;
            }
            set
            {
                _bankCode = value;
            }
        }

        [EncryptedField]
        public string AccountNumber
        {
            get
            {
                return _accountNumber;
            }
            set
            {
                _accountNumber = value;
            }
        }
        [EncryptedField]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [EncryptedField]
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// Saldo and LastSaldo are independent fields; nothing in this class copies one into the
        /// other, so callers must update LastSaldo themselves.
        /// </summary>
        [EncryptedField]
        public decimal Saldo
        {
            get
            {
                return _saldo;
            }
            set
            {
                _saldo = value;
            }
        }

        [EncryptedField]
        public decimal LastSaldo
        {
            get
            {
                return _lastSaldo;
            }
            set
            {
                _lastSaldo = value;
            }
        }

        [EncryptedField]
        public int NumberOfMovementsInLastSync
        {
            get
            {
                return _numberOfMovementsInLastSync;
            }
            set
            {
                _numberOfMovementsInLastSync = value;
            }
        }

        [EncryptedField]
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

        /// <summary>
        /// Nullable, so an unknown cost (null) stays distinct from a cost of zero.
        /// </summary>
        [EncryptedField]
        public decimal? InstantPaymentCost
        {
            get
            {
                return _instantPaymentCost;
            }
            set
            {
                _instantPaymentCost = value;
            }
        }

        [EncryptedField]
        public Currency InstantPaymentCostCurrency
        {
            get
            {
                return _instantPaymentCostCurrency;
            }
            set
            {
                _instantPaymentCostCurrency = value;
            }
        }

        /// <summary>
        /// Until the setter runs, the field holds default(DateTime), which is DateTime.MinValue and
        /// has not passed through the conversion.
        /// </summary>
        public DateTime DateOfLastSync
        {
            get
            {
                return _dateOfLastSync;
            }
            set
            {
                // Every write goes through ToDateTimeInUtc with DateTimeKind.Utc, so the stored
                // value is that method's result, not necessarily the exact DateTime passed in.
                _dateOfLastSync = value.ToDateTimeInUtc(DateTimeKind.Utc);
            }
        }

        public DateTime LastUsedInRemittance
        {
            get
            {
                return _lastUsedInRemittance;
            }
            set
            {
                // Normalized the same way as DateOfLastSync, so both timestamps are stored through
                // one conversion path.
                _lastUsedInRemittance = value.ToDateTimeInUtc(DateTimeKind.Utc);
            }
        }

        public bool IsUnread
        {
            get
            {
                return _isUnread;
            }
            set
            {
                _isUnread = value;
            }
        }

        [EncryptedField]
        public AccountCharacteristics Characteristics
        {
            get
            {
                return _characteristics;
            }
            set
            {
                _characteristics = value;
            }
        }

        public override byte[] EncryptionContext
        {
            get
            {
                // GetType() gives the runtime type, so a subclass yields a different context. For
                // BackendId "A1" this encodes "NormeTo.Core.Account_A1"; with a null BackendId, C#
                // string concatenation treats null as empty and gives "NormeTo.Core.Account_", so
                // every account without a backend id shares one context.
                return
                    Encoding.UTF8.GetBytes(
                        GetType().FullName + "_" + BackendId
                    );
            }
        }
    }
}
