/*
 * Reads and changes a customer's address data through the bank, but only for contacts that pass
 * IsDravavanBankContact. For other contacts, GetAddressData returns an empty list and
 * UpdateAddressData returns null. Each public method does its work in a callback passed to the
 * inherited ExecuteOperation, which supplies the contact and security objects. The callback picks
 * an account from the contact's account list, builds an order segment and sends it through the
 * dialog service's ExecuteOrder. Reading keeps only addresses whose customer id belongs to an
 * account flagged as a checking account in the stored view configuration. Updating may stop after
 * the first step and return a TAN challenge instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Implementation of <see cref="IAddressDataBackendService"/> based on DDBAC.
	/// </summary>
	public class DDBACDravavanAddressDataBackendService : AbstractDDBACService, IAddressDataBackendService
	{
		/// <summary>
		/// Builds the client data order and turns the returned transactions into address records.
		/// </summary>
		private readonly IDDBACXKOLBService _ddbacXkolbService;
		private readonly IDDBACFinTSService _ddbacFinTSService;
		private readonly IAccountDataService _accountDataService;
		/// <summary>
		/// Both data services are used only to build a new AccountViewConfigCache in each
		/// GetAddressData call.
		/// </summary>
		private readonly IAccountViewConfigDataService _accountViewConfigDataService;

		/// <summary>
		/// The constructor is called when an instance of this class is created.
		/// </summary>
		/// <param name="configurationService">The configuration service.</param>
		/// <param name="ddbacContactProcessService">The BAC contact process service.</param>
		/// <param name="ddbacSecurityService">The BAC security service.</param>
		/// <param name="reachabilityService">The reachability service.</param>
		/// <param name="settingsDataService">The settings data service.</param>
		/// <param name="ddbacDialogService">The dialog service.</param>
		/// <param name="ddbacXkolbService">The XK-DRAVAVAN service.</param>
		/// <param name="dataContainerService">The data container service.</param>
		/// <param name="ddbacFinTSService">The FinTS service.</param>
		/// <param name="accountDataService">The account data service.</param>
		/// <param name="accountViewConfigDataService">The account view configuration data service.</param>
		/// <param name="securityFunctionService">The security function service.</param>
		/// <param name="appLockService">the AppLockService</param>
		public DDBACDravavanAddressDataBackendService(IConfigurationService configurationService, IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService, IReachabilityService reachabilityService, ISettingsDataService settingsDataService, IDDBACDialogService ddbacDialogService, IDDBACXKOLBService ddbacXkolbService, IDataContainerService dataContainerService, IDDBACFinTSService ddbacFinTSService, IAccountDataService accountDataService, 
		                                       IAccountViewConfigDataService accountViewConfigDataService, ISecurityFunctionService securityFunctionService, IAppLockService appLockService) : base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
		{
			_ddbacXkolbService = ddbacXkolbService;
			_ddbacFinTSService = ddbacFinTSService;
			_accountDataService = accountDataService;
			_accountViewConfigDataService = accountViewConfigDataService;
		}

		/// <inheritdoc />
		public async Task<IList<AddressData>> GetAddressData(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Created before the check so that a contact that does not qualify, or one without a
			// usable account, yields an empty list rather than null.
			IList<AddressData> addressData = new List<AddressData>();
			if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
			{
				await ExecuteOperation(credentials, async (contact, ddbacSecurity, ddbacSecurityFunction) =>
				{
					// The read order only needs some address-capable account to carry it. If there
					// is none, the callback returns early and the empty list comes back.
					BACAccount account = FindSuitableUpdAccount(contact);
					if (account == null)
					{
						return;
					}
					var segment = await _ddbacXkolbService.CreateXKOLBClientDataOrder();
					var transaction = new BACTransactionBase(segment, account);
					var result = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, credentials.BankContact.GetBankContactDisplayString(), contact.CustomerID, ddbacSecurity, transaction, challengeResponseCallback).ConfigureAwait(false);
					var ddbacResult = result.WasLastTransactionSuccessful;
					var ddbacResultMessage = result.BACMessage;
					if (!ddbacResult)
					{
						// A failed order goes to the failure handler before any transactions are
						// parsed below.
						HandleFailureThrowingException(ddbacResultMessage, transaction, contact, ddbacSecurity, credentials);
					}
					var allAddressData = await _ddbacXkolbService.GetAddressData(credentials.BankContact, ddbacResultMessage.Transactions);
					// One cache is created per call and passed to every IsCheckingAccount lookup
					// in the loop.
					var accountViewCache = new AccountViewConfigCache(_accountDataService, _accountViewConfigDataService);
					foreach (var address in allAddressData)
					{
						// Addresses are kept only if their customer id matches an address-capable
						// account marked as checking; all others are dropped without notice.
						if (await IsCheckingAccount(contact, address.CustomerId, credentials.BankContact.Id.Value, accountViewCache))
						{
							addressData.Add(address);
						}
					}
				}, false).ConfigureAwait(false);
			}
			return addressData;
		}

		/// <inheritdoc />
		public async Task<TanChallenge> UpdateAddressData(Credentials credentials, AddressData addressData, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Stays null when no TAN is needed or the contact does not qualify, so null means the
			// update finished without a second step.
			TanChallenge tanChallenge = null;
			if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
			{
				await ExecuteOperation(credentials, async (contact, ddbacSecurity, ddbacSecurityFunction) =>
				{
					// Unlike the read path, a missing account throws here, because the update must
					// use an account tied to the address's customer id.
					BACAccount account = FindUpdAccount(contact, addressData.CustomerId);
					if (account == null)
					{
						throw new NoSuitableAccountException("Failed to execute HKADR: No account found that has HKADR in UPD for customer id '" + addressData.CustomerId + "'.");
					}
					var segment = await _ddbacFinTSService.CreateChangeAddressOrder(addressData);
					var transaction = new BACTransactionBase(segment, account);
					var result = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, credentials.BankContact.GetBankContactDisplayString(), contact.CustomerID, ddbacSecurity, transaction, challengeResponseCallback).ConfigureAwait(false);
					var ddbacResult = result.WasLastTransactionSuccessful;
					var ddbacResultMessage = result.BACMessage;
					// The TAN check runs before the success check. If a TAN is expected, the
					// message is saved for a second step and turned into a challenge, and failure
					// handling is skipped even when WasLastTransactionSuccessful is false.
					if (ddbacResultMessage != null && ddbacResultMessage.EvaluationResult.IsTanExpected())
					{
						var messageData = SaveOrderDataForSecondStep(credentials.BankContact, contact, ddbacResultMessage);
						tanChallenge = HandleTANChallenge(credentials.BankContact, contact, ddbacResultMessage, ddbacSecurityFunction, messageData);
						return;
					}
					if (!ddbacResult)
					{
						HandleFailureThrowingException(ddbacResultMessage, transaction, contact, ddbacSecurity, credentials);
					}
				}, false).ConfigureAwait(false);
			}
			return tanChallenge;
		}

		/// <summary>
		/// Returns the first account in list order for which CanBeUsedToChangeAddress is true,
		/// whatever its customer id, or null if none qualifies.
		/// </summary>
		private BACAccount FindSuitableUpdAccount(BACContact contact)
		{
			foreach (var account in contact.Accounts)
			{
				if (account.CanBeUsedToChangeAddress())
				{
					return account;
				}
			}
			return null;
		}

		private BACAccount FindUpdAccount(BACContact contact, string customerId)
		{
			foreach (var account in contact.Accounts)
			{
				var accountCustomerId = account.CustomerID;
				// A trailing "/00" is removed before the exact, case-sensitive comparison. For
				// example, "12345/00" becomes "12345" and matches customer id "12345". "12345/01"
				// is left as is and does not match.
				if (accountCustomerId.EndsWith("/00"))
				{
					accountCustomerId = accountCustomerId.Substring(0, accountCustomerId.Length - 3);
				}

				if (!customerId.Equals(accountCustomerId))
				{
					continue;
				}
				if (account.CanBeUsedToChangeAddress())
				{
					return account;
				}
			}
			return null;
		}

		/// <summary>
		/// The accountId argument is compared with account customer ids, not account numbers, using
		/// the same "/00" stripping as FindUpdAccount. Returns true at the first account that
		/// matches, can change addresses and is flagged as checking. Otherwise it moves on to the
		/// next account and returns false at the end.
		/// </summary>
		private async Task<bool> IsCheckingAccount(BACContact contact, string accountId, int bankContactId, AccountViewConfigCache accountViewCache)
		{
			foreach (var account in contact.Accounts)
			{
				var accountCustomerId = account.CustomerID;
				if (accountCustomerId.EndsWith("/00"))
				{
					accountCustomerId = accountCustomerId.Substring(0, accountCustomerId.Length - 3);
				}
				if (!accountId.Equals(accountCustomerId))
				{
					continue;
				}
				if (!account.CanBeUsedToChangeAddress())
				{
					continue;
				}
				// The cache is keyed by bank contact id and account number, and only Item2 of the
				// result is read.
				var result = await accountViewCache.Get(bankContactId, account.AccountNumber).ConfigureAwait(false);
				var checkingAccount = result.Item2;
				// A missing flag (null) counts the same as false.
				if (checkingAccount == null || !checkingAccount.Value)
				{
					continue;
				}
				return true;
			}
			return false;
		}
	}
}
