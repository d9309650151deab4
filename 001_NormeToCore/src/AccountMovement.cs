/*
 * Holds one account movement as a database object, with plain get and set properties over private
 * fields and a nullable Id marked as the SQLite primary key. Most remitter and payment details,
 * including the non-string Amount and Currency, carry the EncryptedField attribute, while the ids,
 * dates and flags do not. EntryDate and ValidityDate pass through ToDateTimeInUtc when set, but
 * CreationDateTime is stored as given. EncryptionContext builds its bytes from the runtime type
 * name, AccountId and BackendId, so its result changes whenever either of those two values
 * changes.
 */
using System;
using System.Text;

using QuasaDex.Data.Core;

namespace NormeTo.Core
{
	public class AccountMovement: BaseDatabaseObject, IBatchJobResultItem
	{
		/// <summary>
		/// Nullable, so Id stays null until a value is assigned.
		/// </summary>
		private Nullable<int> mId;
		private int mAccountId;
		private string mBackendId;
		private string mRemitterName;
		private string mBankCode;
		private string mAccountNumber;
		private string mIban;
		private string mBic;
		private decimal mAmount;
		private Currency mCurrency;
		private string mTransactionText;
		private string mIntendedUse;
		private DateTime mEntryDate;
		private DateTime mValidityDate;
		private DateTime mCreationDateTime;
		private bool mIsUnread;
		private bool mIsNew;

		public AccountMovement ()
		{
		}

		[SQLite.PrimaryKey]
		public Nullable<int> Id
		{
			get { return mId; }
			set { mId = value; }
		}

		public int AccountId
		{
			get 
			{ 
				return mAccountId; 
			}
			set 
			{ 
				mAccountId = value; 
			}
		}

		public string BackendId
		{
			get 
			{ 
				return mBackendId; 
			}
			set 
			{ 
				mBackendId = value; 
			}
		}

		[EncryptedField]
		public string RemitterName
		{
			get 
			{ 
				return mRemitterName; 
			}
			set 
			{ 
				mRemitterName = value; 
			}
		}

		[EncryptedField]
		public string BankCode
		{
			get 
			{ 
				return mBankCode; 
			}
			set 
			{ 
				mBankCode = value; 
			}
		}

		[EncryptedField]
		public string AccountNumber
		{
			get 
			{ 
				return mAccountNumber; 
			}
			set 
			{ 
				mAccountNumber = value; 
			}
		}

		[EncryptedField]
		public string Iban
		{
			get 
			{ 
				return mIban; 
			}
			set 
			{ 
				mIban = value; 
			}
		}

		[EncryptedField]
		public string Bic
		{
			get 
			{ 
				return mBic; 
			}
			set 
			{ 
				mBic = value; 
			}
		}

		[EncryptedField]
		public decimal Amount
		{
			get 
			{ 
				return mAmount; 
			}
			set 
			{ 
				mAmount = value; 
			}
		}

		[EncryptedField]
		public Currency Currency
		{
			get 
			{ 
				return mCurrency; 
			}
			set 
			{ 
				mCurrency = value; 
			}
		}

		[EncryptedField]
		public string TransactionText
		{
			get 
			{ 
				return mTransactionText; 
			}
			set 
			{ 
				mTransactionText = value; 
			}
		}

		[EncryptedField]
		public string IntendedUse
		{
			get 
			{ 
				return mIntendedUse; 
			}
			set 
			{ 
				mIntendedUse = value; 
			}
		}

		public DateTime EntryDate
		{
			get 
			{ 
				return mEntryDate; 
			}
			set 
			{ 
				// The value is normalized through the ToDateTimeInUtc extension with
				// DateTimeKind.Utc, so what the getter returns may differ from what was passed in.
				// ValidityDate does the same, and CreationDateTime skips this step.
				mEntryDate = value.ToDateTimeInUtc(DateTimeKind.Utc); 
			}
		}

		public DateTime ValidityDate
		{
			get 
			{ 
				return mValidityDate;
			}
			set 
			{ 
				mValidityDate = value.ToDateTimeInUtc(DateTimeKind.Utc); 
			}
		}

		public DateTime CreationDateTime
		{
			get 
			{ 
				return mCreationDateTime;
			}
			set 
			{ 
				mCreationDateTime = value; 
			}
		}

		public bool IsUnread
		{
			get
			{ 
				return mIsUnread;
			}
			set 
			{ 
				mIsUnread = value; 
			}
		}

		public bool IsNew
		{
			get 
			{ 
				return mIsNew;
			}
			set 
			{ 
				mIsNew = value; 
			}
		}

		public override byte[] EncryptionContext
		{
			get 
			{ 
				// For example, AccountId 7 and BackendId "abc" give the UTF-8 bytes of
				// "NormeTo.Core.AccountMovement_7_abc". A null BackendId concatenates as empty,
				// giving "NormeTo.Core.AccountMovement_7_". GetType() makes a subclass use its own
				// full name.
				return System.Text.Encoding.UTF8.GetBytes(GetType().FullName + "_" + AccountId.ToString() + "_" + BackendId);
			}
		}
	}
}
