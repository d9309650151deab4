/*
 * Loads, creates and saves banking contacts that are stored as XML strings, and guards each bank
 * contact with a per-id semaphore. GetBACContact takes the lock unless told not to, then reads the
 * stored record or builds and saves a new one from bank info. It parses the XML and syncs the id
 * and user names from the BankContact. On success the lock stays held until UpdateBACContact saves
 * and releases it; on failure GetBACContact releases it itself.
 * GetIniLetterHTMLStringWithCredentials reads the contact without locking and renders an INI
 * letter.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net;
using QuasaDex.Misc.Core;
using MvvmCross.Platform;

namespace NormeTo.Core
{
	public class DDBACContactProcessService : IDDBACContactProcessService
	{
		/// <summary>
		/// Passed to Register only when waitForLock is true: 300000 ms, five minutes; otherwise 0
		/// is passed.
		/// </summary>
		const int BankContactSemaphoreTimeoutMs = 300000;

		readonly IDDBACContactDataService _ddbacContactDataService;
		readonly IDDBACSecurityService _ddbacSecurityService;
		readonly IBankContactSemaphoreService _bankContactSemaphoreService;

		private IBankInfoBackendService _bankInfoBackendService;

		public IBankInfoBackendService BankInfoBackendService
		{
			get
			{
				// Resolved lazily from the MvvmCross container on first use, unless the setter
				// supplied a value first.
				if (null == _bankInfoBackendService)
				{
					_bankInfoBackendService = Mvx.Resolve<IBankInfoBackendService>();
				}

				return _bankInfoBackendService;
			}
			set
			{
				_bankInfoBackendService = value;
			}
		}

		public DDBACContactProcessService(IDDBACContactDataService ddbacContactDataService, IDDBACSecurityService ddbacSecurityService, IBankContactSemaphoreService bankContactSemaphoreService)
		{
			_ddbacContactDataService = ddbacContactDataService;
			_ddbacSecurityService = ddbacSecurityService;
			_bankContactSemaphoreService = bankContactSemaphoreService;
		}

		public async Task<BACContact> GetBACContact(BankContact bankContact, bool ignoreLocking = false, bool saveBACContact = true, bool waitForLock = false)
		{
			BACContact bacContact = null;
			bool lockAcquired = false;
			DDBACContact ddbacContact = null;

			ArgAssertion.AssertArgumentIsNotNull(bankContact, "bankContact");

			try
			{
				if (!ignoreLocking)
				{
					// lockAcquired records ownership, so the catch block releases only a lock this
					// call registered; with ignoreLocking nothing is registered or released.
					lockAcquired = await _bankContactSemaphoreService.Register((int)bankContact.Id, waitForLock ? BankContactSemaphoreTimeoutMs : 0);

					if (!lockAcquired)
					{
						throw new ParallelUseOfBankContactException();
					}
				}

				ddbacContact = await _ddbacContactDataService.GetDDBACContact((int)bankContact.Id).ConfigureAwait(false);

				// With no stored record a new contact is built; if saveBACContact is false it is
				// returned but not persisted, so the next call builds it again.
				if (ddbacContact == null)
				{
					BACContact newBACContact = await CreateBACContactFromBankContact(bankContact).ConfigureAwait(false);

					ddbacContact = new DDBACContact(bankContact, newBACContact);

					if (saveBACContact)
					{
						await _ddbacContactDataService.UpdateDDBACContact(ddbacContact).ConfigureAwait(false);
					}
				}

				bacContact = new BACContact();
				// The contact is always reparsed from the XML string, even when it was just
				// created, so both paths return an object loaded the same way.
				bacContact.LoadXml(ddbacContact.BACContactXMLString);

				AddBACContactIdentifier(bacContact, bankContact);
				UpdateBACContactUserNamesIfNecessary(bacContact, bankContact);

				ddbacContact = null;
			}
			catch (Exception)
			{
				// On success the lock is deliberately left held for the caller's later
				// UpdateBACContact.
				if (lockAcquired)
				{
					await _bankContactSemaphoreService.Unregister((int)bankContact.Id);
				}

				throw;
			}

			return bacContact;
		}

		public async Task UpdateBACContact(BACContact bacContact, BankContact bankContact, bool saveBACContact = true)
		{
			ArgAssertion.AssertArgumentIsNotNull(bacContact, "bacContact");
			ArgAssertion.AssertArgumentIsNotNull(bankContact, "bankContact");

			if (saveBACContact)
			{
				DDBACContact ddbacContact = new DDBACContact(bankContact, bacContact);

				await _ddbacContactDataService.UpdateDDBACContact(ddbacContact).ConfigureAwait(false);
			}

			// Unregister runs after the save, so the lock is held until the record is written; if
			// the save throws, it is not reached.
			await _bankContactSemaphoreService.Unregister((int)bankContact.Id);
		}

		public async Task<string> GetIniLetterHTMLStringWithCredentials(Credentials credentials, bool plainText = false)
		{
			string iniLetterHTMLString = string.Empty;

			ArgAssertion.AssertArgumentIsValid(credentials, 
				cr => { return ((null != cr) && (null != cr.BankContact) && (cr.BankContact.Id != null)); },
				"credentials");

			try
			{
				// ignoreLocking is true, so no lock is taken and no UpdateBACContact is needed;
				// saveBACContact keeps its default, so a missing record is created and saved here.
				BACContact bacContact = await GetBACContact(credentials.BankContact, true).ConfigureAwait(false);

				IBACSecurity bacSecurity = await _ddbacSecurityService.CreateBACSecurity(bacContact, credentials).ConfigureAwait(false);

				if (!bacContact.CanGenerateIniLetter())
				{
					throw new Exception("BACContact.CanGenerateIniLetter() evaluated to false");
				}

				bacContact.CopyContactDataToSecurity(bacSecurity);

				bool isDravavanBankCode = BankCodeConstants.IsDravavanBankCode(credentials.BankContact.BankCode);
				// Example: plainText true with a Dravavan bank code gives "TEXT-DRAVAVAN"; the
				// defaults give "HTML".
				string iniLetterFormat = (plainText ? "TEXT" : "HTML") + (isDravavanBankCode ? "-DRAVAVAN" : "");

				iniLetterHTMLString = bacContact.GenerateIniLetter(bacSecurity, string.Empty, iniLetterFormat);
			}
			catch (Exception e)
			{
				// Any failure inside the try, including the CanGenerateIniLetter check, is wrapped
				// with the original exception as inner exception; argument failures above are not
				// wrapped.
				throw new CannotGenerateIniLetterException(string.Format("Cannot generate INI-letter for bank-contact '{0}'", credentials.BankContact.GetBankContactDisplayString()), e);
			}
			
			return iniLetterHTMLString;
		}

		private async Task<BACContact> CreateBACContactFromBankContact(BankContact bankContact)
		{
			BACContact bacContact = new BACContact();

			BACBankInfo bacBankInfo = await BankInfoBackendService.GetBacBankInfoForBankWithBankCode(bankContact.BankCode).ConfigureAwait(false);

			bacContact.BankCode = bacBankInfo.BankCode;
			// The bank name is written back onto the passed BankContact, not onto the new
			// BACContact.
			bankContact.Name = bacBankInfo.Bankname;
			bacContact.UserID = bankContact.UserId;
			bacContact.CustomerID = bankContact.CustomerId;
			bacContact.SecurityMediaDetailID = bankContact.Characteristics.SecurityMethod.ToSecurityMediaDetailID();

			BACTicket bacTicket = new BACTicket();

			bacContact.CompleteContactData(null, bacTicket, bacBankInfo);

			return bacContact;
		}

		private void AddBACContactIdentifier(BACContact bacContact, BankContact bankContact)
		{
			ArgAssertion.AssertArgumentIsNotNull(bankContact, "bankContact");

			if (bankContact.Id != null)
			{
				// Id is nullable; when it is null, ID keeps whatever value the XML held.
				bacContact.ID = ((int)bankContact.Id).ToString();
			}
		}

		private void UpdateBACContactUserNamesIfNecessary(BACContact bacContact, BankContact bankContact)
		{
			ArgAssertion.AssertArgumentIsNotNull(bankContact, "bankContact");

			// Copies UserId whenever the two differ, including null on one side: stored "a" with a
			// null UserId becomes null, while both null leaves it unchanged. CustomerID below
			// follows the same rule.
			if ((bacContact.UserID == null && bankContact.UserId != null) || (bacContact.UserID != null && !bacContact.UserID.Equals(bankContact.UserId)))
			{
				bacContact.UserID = bankContact.UserId;
			}

			if ((bacContact.CustomerID == null && bankContact.CustomerId != null) || (bacContact.CustomerID != null && !bacContact.CustomerID.Equals(bankContact.CustomerId)))
			{
				bacContact.CustomerID = bankContact.CustomerId;
			}
		}
	}
}
