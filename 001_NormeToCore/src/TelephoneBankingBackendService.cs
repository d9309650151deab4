/*
 * Fetches telephone banking data for a bank contact by sending an XKOLB order to the bank and
 * parsing the reply. Both public methods take the same path: reject contacts that are not Dravavan
 * contacts, then run inside the base class's ExecuteOperation. There they take the context's first
 * account, build the order through the XKOLB service and wrap it in a transaction. The transaction
 * runs through the dialog service with the caller's challenge-response callback, and the returned
 * transactions are parsed and tagged with the contact's id.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using DDBAC.Net;
using DDBAC.Net.Services;


namespace NormeTo.Core
{
	public class TelephoneBankingBackendService : AbstractDDBACService, ITelephoneBankingBackendService
	{
		#region Concrete methods

		public async Task<TelephoneBankingStatus> GetTelephoneBankingStatus (Credentials credentials, string deviceId, Func<DDBAC.Net.BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Stays an empty status when the context has no account, because the lambda then sends
			// nothing.
			TelephoneBankingStatus result = new TelephoneBankingStatus ();

			// Checked before any dialog is opened, so other contacts never reach the bank and the
			// caller gets an exception instead.
			if (!credentials.BankContact.IsDravavanBankContact())
			{
				throw new NoDravavanContactException();
			}

            await ExecuteOperation(credentials, async (context, security, function) =>
			{
				// Only the first account addresses the order; an empty account list skips the
				// request and the empty default is returned.
				var account = context.Accounts.FirstOrDefault();

				if (account != null)
				{
					var order = await this._ddbacXkolbService.CreateXKOLBTelephoneBankingStatusOrder(deviceId);

					var transaction = new BACTransactionBase(order, account);
					// Id.Value requires the contact to have an id, since reading Value of an empty
					// nullable throws.
					var resultMessage = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, context, credentials.BankContact.GetBankContactDisplayString(), context.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);

					if (resultMessage.WasLastTransactionSuccessful)
					{
						result = await this._ddbacXkolbService.GetTelephoneBankingStatus(resultMessage.BACMessage.Transactions);

						// Topics come back from the parser without a contact, so each one is
						// tagged here with the requesting contact's id.
						foreach (var topic in result.Topics)
						{
							topic.BankContactId = credentials.BankContact.Id.Value;
						}
					}
					else
					{
						// A failed last transaction throws rather than returning the default, so
						// callers can tell a failure apart from the no-account case.
						throw new TelephoneBankingInitialisationFailedException();
					}
				}
			}, false).ConfigureAwait(false);

			return result;
		}

		public async Task<TelephoneBankingOneTimePasswordParameters> GetTelephoneBankingOneTimePasswordParameters (Credentials credentials, string deviceId, Func<DDBAC.Net.BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Returned unchanged, with no contact id set, when the context has no account.
			TelephoneBankingOneTimePasswordParameters result = new TelephoneBankingOneTimePasswordParameters();

			if (!credentials.BankContact.IsDravavanBankContact())
			{
				throw new NoDravavanContactException();
			}

            await ExecuteOperation(credentials, async (context, security, function) =>
			{
				var account = context.Accounts.FirstOrDefault();

				if (account != null)
				{
					var order = await this._ddbacXkolbService.CreateXKOLBTelephoneBankingOneTimePasswordParametersOrder(deviceId).ConfigureAwait(false);

					var transaction = new BACTransactionBase(order, account);
					var resultMessage = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, context, credentials.BankContact.GetBankContactDisplayString(), context.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);

					if (resultMessage.WasLastTransactionSuccessful)
					{
						result = await this._ddbacXkolbService.GetTelephoneBankingOneTimePasswordParameters(resultMessage.BACMessage.Transactions).ConfigureAwait(false);
						// Set after parsing, so it overrides whatever the parser put there.
						result.BankContactId = credentials.BankContact.Id.Value;
					}
					else
					{
						throw new TelephoneBankingInitialisationFailedException();
					}
				}
			}, false).ConfigureAwait(false);

			return result;
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Most dependencies go to the base class; only the XKOLB and exception reporting services
		/// are kept here.
		/// </summary>
		public TelephoneBankingBackendService (IConfigurationService configurationService, IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService, IReachabilityService reachabilityService, ISettingsDataService settingsDataService, IDDBACDialogService ddbacDialogService, IDataContainerService dataContainerService, ISecurityFunctionService securityFunctionService, IDDBACXKOLBService ddbacXkolbService, IAppLockService appLockService, IExceptionReportingService exceptionReportingService) : base (configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
		{
		    this._ddbacXkolbService = ddbacXkolbService;
			this._exceptionReportingService = exceptionReportingService;
		}
		#endregion

		#region Instance variables
		private readonly IDDBACXKOLBService _ddbacXkolbService;
		private readonly IExceptionReportingService _exceptionReportingService;
		#endregion
	}
}
