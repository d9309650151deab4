/*
 * Represents one payment card as a database row. The database layer builds a Card through the
 * parameterless constructor and property setters, while the other constructor copies fields from
 * an XML card element. Every property just reads or writes its backing field, and the attributes
 * on Id and the card fields carry the storage metadata. Id, BankContactId and CVC are never read
 * from XML, so code that parses a card must set them afterwards if they are needed.
 */
using System.Xml.Linq;
using SQLite;

namespace NormeTo.Core
{
    public class Card : BaseDatabaseObject
    {
        /// <summary>
        /// Nullable, so a card that has not been assigned a key holds null rather than 0. Cards
        /// built from XML keep null here until something sets Id.
        /// </summary>
        private int? _id;
        /// <summary>
        /// A plain int, so it reads 0 until a caller links the card to a bank contact. Neither
        /// constructor sets it.
        /// </summary>
        private int _bankContactId;
        private string _accountNumber;
        private string _cardNumber;
        private string _pan;
        private string _expiry;
        private string _bankCode;
        private string _sequenceNumber;
        private string _nameOwner1;
        private string _nameOwner2;
        private string _cvc;
        private string _disposition;
        private string _cardType;
        private bool _mobilePaymentsSupported;
        private string _imageResource;
        private string _fallbackImageResource;

        /// <summary>
        /// SQLite-net needs a public parameterless constructor to create objects when it reads
        /// rows. It then fills each column through the property setters.
        /// </summary>
        public Card()
        {
        }

        /// <summary>
        /// Each lookup uses a plain local name with no XML namespace, so elements in a namespace
        /// are not found. The explicit string conversion turns a missing element into null instead
        /// of throwing. A null card argument throws NullReferenceException on the first lookup.
        /// </summary>
        public Card(XElement card)
        {
            _accountNumber = (string)card.Element("accountNumber");
            _cardNumber = (string)card.Element("cardNumber");
            _pan = (string)card.Element("pan");
            _expiry = (string)card.Element("expiry");
            _bankCode = (string)card.Element("bankCode");
            _sequenceNumber = (string)card.Element("sequenceNumber");
            _nameOwner1 = (string)card.Element("nameOwner1");
            _nameOwner2 = (string)card.Element("nameOwner2");
            _disposition = (string)card.Element("disposition");
            // The XML element is named "type", not "cardType", so renaming either side breaks this
            // mapping.
            _cardType = (string)card.Element("type");
            // The bool? conversion yields null for a missing element, and ?? turns that into
            // false. The conversion accepts "true", "false", "1" or "0", so "1" gives true. Other
            // content such as "yes" throws FormatException and stops construction.
            _mobilePaymentsSupported = (bool?)card.Element("mobilePaymentsSupported") ?? false;
            _imageResource = (string)card.Element("imageResource");
            _fallbackImageResource = (string)card.Element("fallbackImageResource");
        }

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
        /// AccountNumber and the other card-detail properties below carry EncryptedField; Id and
        /// BankContactId do not.
        /// </summary>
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
        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                _cardNumber = value;
            }
        }

        [EncryptedField]
        public string Pan
        {
            get
            {
                return _pan;
            }
            set
            {
                _pan = value;
            }
        }

        [EncryptedField]
        public string Expiry
        {
            get
            {
                return _expiry;
            }
            set
            {
                _expiry = value;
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
        public string SequenceNumber
        {
            get
            {
                return _sequenceNumber;
            }
            set
            {
                _sequenceNumber = value;
            }
        }

        [EncryptedField]
        public string NameOwner1
        {
            get
            {
                return _nameOwner1;
            }
            set
            {
                _nameOwner1 = value;
            }
        }

        [EncryptedField]
        public string NameOwner2
        {
            get
            {
                return _nameOwner2;
            }
            set
            {
                _nameOwner2 = value;
            }
        }

        /// <summary>
        /// No XML element is mapped to CVC, so it stays null on parsed cards. Only the setter or a
        /// database load fills it.
        /// </summary>
        [EncryptedField]
        public string CVC
        {
            get
            {
                return _cvc;
            }
            set
            {
                _cvc = value;
            }
        }

        [EncryptedField]
        public string Disposition
        {
            get
            {
                return _disposition;
            }
            set
            {
                _disposition = value;
            }
        }

        [EncryptedField]
        public string CardType
        {
            get
            {
                return _cardType;
            }
            set
            {
                _cardType = value;
            }
        }

        [EncryptedField]
        public bool MobilePaymentsSupported
        {
            get
            {
                return _mobilePaymentsSupported;
            }
            set
            {
                _mobilePaymentsSupported = value;
            }
        }

        [EncryptedField]
        public string ImageResource
        {
            get
            {
                return _imageResource;
            }
            set
            {
                _imageResource = value;
            }
        }

        [EncryptedField]
        public string FallbackImageResource
        {
            get
            {
                return _fallbackImageResource;
            }
            set
            {
                _fallbackImageResource = value;
            }
        }
    }
}
