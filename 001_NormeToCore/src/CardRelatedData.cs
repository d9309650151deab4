/*
 * Holds one SQLite record of card-related settings: a nullable primary key, a bank contact id, and
 * four values marked with the EncryptedField attribute. Each property only reads or writes its
 * backing field, with no validation or change notification.
 */
using SQLite;

namespace NormeTo.Core
{
    public class CardRelatedData : BaseDatabaseObject
    {
        #region Properties
		
		/// <summary>
		/// Id is nullable, so a new object has no key until one is assigned.
		/// </summary>
		private int? id;
		/// <summary>
		/// DB identification.
		/// </summary>
		[PrimaryKey]
		public int? Id { 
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
        /// BankContactId is the one non-key value without the EncryptedField attribute.
        /// </summary>
        private int bankContactId;
        public int BankContactId
        {
            get
            {
                return bankContactId;
            }
            set
            {
                bankContactId = value;
            }
        }

        private bool isUserHasNoCards;
        [EncryptedField]
        public bool IsUserHasNoCards
        {
            get
            {
				return this.isUserHasNoCards;
            }

            set
            {
				this.isUserHasNoCards = value;
            }
        }


        /// <summary>
        /// Defaults to zero when never set, and no range check is applied here.
        /// </summary>
        private int lastSelectedCardPosition;
        [EncryptedField]
        public int LastSelectedCardPosition
        {
            get
            {
				return this.lastSelectedCardPosition;
            }

            set
            {
				this.lastSelectedCardPosition = value;
            }
        }

        private bool cardManagementEnabled;
        [EncryptedField]
        public bool CardManagementEnabled
        {
            get
            {
				return this.cardManagementEnabled;
            }

            set
            {
				this.cardManagementEnabled = value;
            }
        }

        private bool cardManagementHighlight;
        [EncryptedField]
        public bool CardManagementHighlight
        {
            get
            {
				return this.cardManagementHighlight;
            }

            set
            {
				this.cardManagementHighlight = value;
            }
        }

		#endregion
        #region Constructors and Destructors

        /// <summary>
        /// Leaves every field at its default: a null id, zero numbers and false flags.
        /// </summary>
        public CardRelatedData()
        {
        }

        #endregion
    }
}
