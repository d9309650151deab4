using System;
using DDBAC.Net;
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core
{
    /// <summary>
    ///     Provides a container for storing the information that relates to a single bank login.  This single bank login may
    ///     contain multiple bank accounts associated with it.
    /// </summary>
    public class BankContact : BaseDatabaseObject, IEquatable<BankContact>, IEquatable<object>
    {
        /// <summary>
        /// Equality and hashing use only Id, so two contacts with different credentials but the
        /// same Id count as equal.
        /// </summary>
        private int? _bankContactId;

        private string _displayName;

        private string _bankCode;

        private string _name;

        private string _userIdName;

        private string _userId;

        private string _customerIdName;

        private string _customerId;

        private BACSecureString _pin;

        private BACSecureString _keyPassword;

        private TANMethod _selectedTANMethod;

        private DateTime _dateOfLastSync;

        private BankContactCharacteristics _bankContactCharacteristics;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BankContact" /> class.
        /// </summary>
        public BankContact()
        {
            // Every new contact starts with an empty Characteristics object, so it can be read
            // without a null check; the setter still accepts null.
            Characteristics = new BankContactCharacteristics();
        }

        /// <summary>
        ///     Gets or sets the bank contact db id.
        /// </summary>
        /// <value>
        ///     The bank contact db id.
        /// </value>
        /// <inheritdoc />
        [AutoIncrement, PrimaryKey]
        public int? Id
        {
            // Null until the database assigns a value on insert, because the column is
            // AutoIncrement.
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
        ///     Gets or sets the name of the bank contact.  This will be displayed to the user as a friendly name
        ///     throughout the UI.
        /// </summary>
        /// <value>
        ///     The display name.
        /// </value>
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
        ///     Gets or sets the bank code.
        /// </summary>
        /// <value>
        ///     The bank code.
        /// </value>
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

        /// <summary>
        ///     Gets or sets the name of the bank.
        /// </summary>
        /// <value>
        ///     The name of the bank.
        /// </value>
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

        /// <summary>
        ///     Gets or sets the name of the user identifier.
        /// </summary>
        /// <value>
        ///     The name of the user identifier.
        /// </value>
        public string UserIdName
        {
            // Unlike UserId, UserIdName carries no EncryptedField attribute.
            get
            {
                return _userIdName;
            }

            set
            {
                _userIdName = value;
            }
        }

        /// <summary>
        ///     Gets or sets the user identifier.
        /// </summary>
        /// <value>
        ///     The user identifier.
        /// </value>
        [EncryptedField]
        public string UserId
        {
            get
            {
                return _userId;
            }

            set
            {
                _userId = value;
            }
        }

        /// <summary>
        ///     Gets or sets the name of the customer identifier.
        /// </summary>
        /// <value>
        ///     The name of the customer identifier.
        /// </value>
        public string CustomerIdName
        {
            get
            {
                return _customerIdName;
            }

            set
            {
                _customerIdName = value;
            }
        }

        /// <summary>
        ///     Gets or sets the customer identifier.
        /// </summary>
        /// <value>
        ///     The customer identifier.
        /// </value>
        [EncryptedField]
        public string CustomerId
        {
            get
            {
                return _customerId;
            }

            set
            {
                _customerId = value;
            }
        }

        /// <summary>
        ///     Gets or sets the PIN.
        /// </summary>
        /// <value>
        ///     The pin.
        /// </value>
        [EncryptedField]
        public BACSecureString Pin
        {
            // Pin and KeyPassword are held as BACSecureString and marked EncryptedField; neither
            // takes part in Equals.
            get
            {
                return _pin;
            }

            set
            {
                _pin = value;
            }
        }

        /// <summary>
        ///     Gets or sets the key password.
        /// </summary>
        /// <value>
        ///     The key password.
        /// </value>
        [EncryptedField]
        public BACSecureString KeyPassword
        {
            get
            {
                return _keyPassword;
            }

            set
            {
                _keyPassword = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected tan method.
        /// </summary>
        /// <value>
        ///     The selected tan method.
        /// </value>
        [EncryptedField]
        public TANMethod SelectedTANMethod
        {
            get
            {
                return _selectedTANMethod;
            }

            set
            {
                _selectedTANMethod = value;
            }
        }

        /// <summary>
        ///     Gets or sets the date of last sync.
        /// </summary>
        /// <value>
        ///     The date of last sync.
        /// </value>
        public DateTime DateOfLastSync
        {
            get
            {
                return _dateOfLastSync;
            }

            set
            {
                // What is stored is the result of ToDateTimeInUtc, not the assigned value, so
                // reading it back can give a different value or Kind than was set.
                _dateOfLastSync = value.ToDateTimeInUtc(DateTimeKind.Utc);
            }
        }

        /// <summary>
        ///     Gets or sets the characteristics of the bank contact.
        /// </summary>
        /// <value>
        ///     The characteristics.
        /// </value>
        [EncryptedField]
        public BankContactCharacteristics Characteristics
        {
            get
            {
                return _bankContactCharacteristics;
            }

            set
            {
                _bankContactCharacteristics = value;
            }
        }

        /// <summary>
        ///     Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Null, and any object that is not a BankContact, becomes null here and so compares
            // unequal.
            return Equals(obj as BankContact);
        }

        /// <summary>
        ///     Determines if this instance of <see cref="BankContact" /> is equal to another instance.
        /// </summary>
        /// <param name="other">The other <see cref="BankContact" /> to compare with.</param>
        /// <returns>
        ///     Returns <c>true</c> if the equality conditions are met.
        /// </returns>
        /// <inheritdoc />
        public bool Equals(BankContact other)
        {
            // Two unsaved contacts both have a null Id and therefore compare equal, because null
            // == null holds for int?.
            return other != null && Id == other.Id;
        }

        /// <summary>
        ///     Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///     A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        /// <inheritdoc />
        public override int GetHashCode()
        {
            // A null Id hashes to 0. The hash changes once the database assigns an Id, so a
            // contact should not sit in a hash-based collection across its first insert.
            return Id.GetHashCode();
        }
    }
}
