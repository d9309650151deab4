/*
 * Synchronizes a locally stored bank contact with the bank through the DDBAC library, runs the
 * two-step TAN flow and locks contacts. A sync first ends any open dialog for the contact and then
 * runs inside ExecuteOperation. If the bank expects a TAN, it stores the order data and the live
 * dialog in the data container and returns a challenge; otherwise Extend turns the outcome into an
 * updated contact or a typed exception. FinishSynchronization later restores the stored objects by
 * the challenge token, completes the second step and applies the same updates as Extend's success
 * branch.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using DDBAC.Net;
using DDBAC.Net.FinTS.SEPA;

namespace NormeTo.Core
{
    public class DDBACBankContactBackendService : AbstractDDBACService, IBankContactBackendService
    {
		#region Fields

		// ReSharper disable once InconsistentNaming
		private const string DIALOG_SUFFIX = "BACDialog";

		#endregion

		#region Constructors and Destructors

		public DDBACBankContactBackendService(IConfigurationService configurationService,
		                                      IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService,
		                                      IReachabilityService reachabilityService, ISettingsDataService settingsDataService,
		                                      IDDBACDialogService ddbacDialogService, IDataContainerService dataContainerService,
		                                      ISecurityFunctionService securityFunctionService, IAppLockService appLockService)
			: base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService,
			       ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
		{
		}

		#endregion

		#region Public API

		public async Task<ChallengeOrResult<BankContact>> SynchronizeBankContactWithCredentials(Credentials credentials)
		{
			// Id must be present because the dialog is ended by Id.Value just below.
			ArgAssertion.AssertArgumentIsValid(credentials, credentialsToAssert => credentialsToAssert != null && credentialsToAssert.BankContact != null && credentialsToAssert.BankContact.Id.HasValue, nameof(credentials));

			// Set from inside the delegate passed to ExecuteOperation; it stays null if that
			// delegate never runs.
			ChallengeOrResult<BankContact> result = null;
			try
			{
				// Closes any dialog left open for this contact before a fresh synchronization
				// starts.
				_ddbacDialogService.EndDialog(credentials.BankContact.Id.Value);
				await ExecuteOperation(credentials, (contact, security, function) =>
				{
					// The custom selector is installed only for bank codes the security function
					// service flags, so other banks keep the library's default choice.
					if (_securityFunctionService.ShouldCheckSecurityFunctions(credentials.BankContact.BankCode))
					{
						contact.DefaultSecurityFunctionSelector = DefaultSecurityFunctionSelector;
					}

					var syncResult = contact.Synchronize(security, _bacTicket);

					// Synchronize again after the security function had to be changed
					if (syncResult.MustChangeSecurityFunction)
					{
						// Only one retry is made; if the second result again asks for a change, it
						// is processed as is.
						syncResult = contact.Synchronize(security, _bacTicket);
					}

					// Step requires a TANChallenge to continue
					if (syncResult.DialogResult.EvaluationResult.IsTanExpected())
					{
						// The order data and the dialog are saved before the challenge is built so
						// that FinishSynchronization can restore both; the dialog key is built
						// from the order-data string and later looked up with the challenge token.
						var orderData = SaveOrderDataForSecondStep(credentials.BankContact, contact, syncResult.DialogResult);
						_dataContainerService.SaveData(GenerateDialogKey(orderData), syncResult.Dialog);
						var tanChallenge = HandleTANChallenge(credentials.BankContact, contact, syncResult.DialogResult, function, orderData);
						result = new ChallengeOrResult<BankContact>(tanChallenge, syncResult.DialogResult);
						// Returning here skips Extend, so the contact is not marked approved until
						// the second step succeeds.
						return;
					}

					result = new ChallengeOrResult<BankContact>(Extend(credentials.BankContact, contact, syncResult));
				}).ConfigureAwait(false);
			}
			catch (BACException ex)
			{
				// Only an invalid contact state is translated into InvalidRdhStateException; every
				// other BACException propagates.
				if(ex.ErrorCode == ErrorCodes.ContactHasInvalidState)
				{
					throw new InvalidRdhStateException("Invalid state of bank contact.", ex);
				}
				throw ex;
			}

			return result;
		}

		public async Task<BankContact> FinishSynchronization(TanChallenge challengeWithResponse)
		{
			var currentBankContact = this.RestoreBankContact(challengeWithResponse.Token);
			var currentBacContact = this.RestoreBacContact(challengeWithResponse.Token);
			var currentBacMessage = this.RestoreBACMessage(challengeWithResponse.Token);
			// Each restore is keyed by the same token that came back with the user's TAN response.
			var currentBacDialog = GetBACDialog(challengeWithResponse.Token);

			// Nothing could be restored, the app was terminated during the tan challenge
			if (currentBankContact == null && currentBacContact == null && currentBacMessage == null && currentBacDialog == null)
			{
				throw new AppTerminatedDuringTanChallengeException();
			}

			if (currentBankContact == null || currentBacContact == null || currentBacMessage == null || currentBacDialog == null)
			{
				throw new UnexpectedBackendException("Failed to restore the BankContact, BACContact, BACMessage or BACDialog to continue the tan challenge with the challenge-response");
			}

			BACMessage returnMessage = null;
			bool challengeSuccessful = false;
			try
			{
				// The blocking two-step call runs on a pool thread, and its outputs are captured
				// into the locals above.
				await Task.Run(()=> 
				{
					returnMessage = currentBacDialog.FinishTwoStepTransaction(currentBacMessage,
				                                                              challengeWithResponse.Response as BACSecureString);
					challengeSuccessful = currentBacDialog.WasLastTransactionSuccessful;
				}).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				// Any failure of the second step is wrapped, with the original kept as the inner
				// exception.
				throw new UnexpectedBackendException(string.Format("Failed to execute second step (tan challenge): {0}", ex.Message), ex);
			}

			if (challengeSuccessful == false)
			{
				// HandleFailureThrowingException receives the bank's reply; the null return is
				// reached only if that call comes back without throwing.
				HandleFailureThrowingException(returnMessage, null, null, null, null);
				return null;
			}

			// These updates repeat the success branch of Extend for a contact that needed a TAN.
			currentBankContact.Characteristics.IsApproved = true;
			currentBankContact.DateOfLastSync = DateTime.UtcNow;

			if (string.IsNullOrEmpty(currentBacContact.AccountData.UserID) == false &&
			    currentBankContact.UserId.Equals(currentBacContact.AccountData.UserID) == false)
			{
				currentBankContact.UserId = currentBacContact.AccountData.UserID;
			}

			currentBankContact.Characteristics.AvailableTANMethods = currentBacContact.GetSecurityFunctions().ToTANMethods();
			SetSelectedTANMethod(currentBankContact, currentBacContact);
			// The flag is true only when TransactionNeedsTAN returns exactly 1.
			currentBankContact.Characteristics.NeedsTANForSavingTemplates =	currentBacContact.TransactionNeedsTAN(SubmitPresetSEPARemitt.HBCICode) == 1;

			return currentBankContact;
		}

		public async Task CreateAndSubmitRdhKeyFile(Credentials credentials)
		{
			// The sync result is discarded, so a pending TAN challenge is not passed back to the
			// caller.
			await SynchronizeBankContactWithCredentials(credentials).ConfigureAwait(false);
		}

		public async Task LockBankContact(Credentials credentials)
		{
			ArgAssertion.AssertArgumentIsValid(credentials, credentialsToAssert => credentialsToAssert != null && credentialsToAssert.BankContact != null && credentialsToAssert.BankContact.Id.HasValue, nameof(credentials));

			BACSyncResult syncResult = null;
			BACContact contact = null;
			await ExecuteOperation(credentials, (innerContact, security, function) =>
									{
										syncResult = innerContact.LockContact(security, _bacTicket);
										contact = innerContact;
										// Extend's return value is ignored; on failure it throws,
										// and on success it updates the caller's BankContact in
										// place.
										Extend(credentials.BankContact, contact, syncResult);
									}).ConfigureAwait(false);
		}
		#endregion

		#region Private Helpers

		/// <summary>
		/// Checks run in a fixed order: success, invalid credentials, bank key verification, INI
		/// letter, unapproved RDH signature, error code, warning code, then a generic failure. For
		/// example, an unapproved RDH contact whose dialog reports RdhSignatureNotYetApproved is
		/// returned unchanged, with no exception and no new sync date.
		/// </summary>
		private BankContact Extend(BankContact bankContact, BACContact remoteBacContact, BACSyncResult remoteSyncResult)
		{
			if (remoteSyncResult == null)
				throw new UnexpectedBackendException(string.Format(
				                                                   "Synchronizing bank-contact with id '{0}' resulted in a null-result.",
				                                                   bankContact.Id.Value));

			if (remoteSyncResult.Success)
			{
				bankContact.Characteristics.IsApproved = true;
				bankContact.DateOfLastSync = DateTime.UtcNow;

				// The user ID is replaced only when the bank reports a non-empty one that differs.
				if (string.IsNullOrEmpty(remoteBacContact.AccountData.UserID) == false &&
				    bankContact.UserId.Equals(remoteBacContact.AccountData.UserID) == false)
				{
					bankContact.UserId = remoteBacContact.AccountData.UserID;
				}

				bankContact.Characteristics.AvailableTANMethods = remoteBacContact.GetSecurityFunctions().ToTANMethods();
				SetSelectedTANMethod(bankContact, remoteBacContact);
				bankContact.Characteristics.NeedsTANForSavingTemplates =
					remoteBacContact.TransactionNeedsTAN(SubmitPresetSEPARemitt.HBCICode) == 1;
				return bankContact;
			}

			if(remoteSyncResult.Message.HasUnderlyingStatusCode(DDBACStatusCode.InvalidCredentials)) // Invalid bank account number or invalid credentials
			{
				throw new InvalidCredentialsException(remoteSyncResult.ErrorCustomerText, true);
			}
			if (remoteSyncResult.Message.HasUnderlyingStatusCode(DDBACStatusCode.InvalidCredentialsDravavan))
			{
				throw new InvalidCredentialsException(remoteSyncResult.ErrorCustomerText, true);
			}
			if (remoteSyncResult.NeedBankHashVerification)
			{
				throw new UnverifiedFingerprintException(remoteSyncResult.BankKeyHash);
			}
			// Approval is not set here; only the sync date moves forward.
			if (remoteSyncResult.MustSendINILetter)
			{
				bankContact.DateOfLastSync = DateTime.UtcNow;
				return bankContact;
			}
			if (bankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod() &&
			    bankContact.Characteristics.IsApproved == false &&
			    remoteSyncResult.DialogResult.HasUnderlyingStatusCode(DDBACStatusCode.RdhSignatureNotYetApproved))
			{
				return bankContact;
			}
			if (DDBACStatusCode.IsErrorCode(remoteSyncResult.DialogResult.ResultCode))
			{
				throw new BackendErrorException(remoteSyncResult.ErrorCustomerText, true);
			}
			if (DDBACStatusCode.IsWarningCode(remoteSyncResult.DialogResult.ResultCode))
			{
				throw new BackendWarningException(remoteSyncResult.ErrorCustomerText, true);
			}
			// The exception message depends on whether the backend supplied text for the user.
			if (string.IsNullOrEmpty(remoteSyncResult.ErrorCustomerText))
			{
				throw new UnexpectedBackendException(
				                                     string.Format(
				                                                   "Failed to retrieve information for bank-contact '{0}' from backend. No error was given.",
				                                                   bankContact.GetBankContactDisplayString()));
			}
			throw new UnexpectedBackendException(
			                                     string.Format(
			                                                   "Failed to retrieve information for bank-contact '{0}' from backend. MessageForUser contains the backend-error-message.",
			                                                   bankContact.GetBankContactDisplayString()),
			                                     remoteSyncResult.ErrorCustomerText,
			                                     string.Empty,
			                                     null);
		}

		private string GenerateDialogKey(string initialString)
		{
			// For example, "abc" becomes "abc-BACDialog".
			return string.Format("{0}-{1}", initialString, DIALOG_SUFFIX);
		}

		private BACDialog GetBACDialog(string initialString)
		{
			BACDialog restoredDialog;
			// A missing entry yields null, which FinishSynchronization treats as a failed restore.
			if (_dataContainerService.TryGetData(GenerateDialogKey(initialString), true, out restoredDialog) == false)
			{
				return null;
			}

			return restoredDialog;
		}

		private void SetSelectedTANMethod(BankContact contact, BACContact remoteContact)
		{
			// Without available methods there is nothing to choose from, and any existing
			// selection is left untouched.
			if (contact.Characteristics.HasAvailableTANMethods == false)
			{
				return;
			}

			// No TAN method has been selected yet
			if (contact.SelectedTANMethod == null)
			{
				// Use active security function as default if no TAN method has been selected.
				var activeSecurityFunction = remoteContact.GetActiveSecurityFunction();
				// A method is chosen by matching its TypeId with the Id of the bank's active
				// security function. For example, with methods A and B and an active function
				// whose Id equals B's TypeId, B is selected; with no match, A is taken.
				if (activeSecurityFunction != null)
				{
					foreach (var tanMethod in contact.Characteristics.AvailableTANMethods)
					{
						// Try to set the active security function as selected if no TAN method has been selected.
						if (tanMethod.TypeId == activeSecurityFunction.Id)
						{
							contact.SelectedTANMethod = tanMethod;
							return;
						}
					}
				}

				// Otherwise default to first TAN method
				contact.SelectedTANMethod = contact.Characteristics.AvailableTANMethods[0];
			}
		}

		/// <summary>
		/// The selector skips entries with Id "999" and returns the first function the service does
		/// not block. For example, [999, X blocked, Y allowed] yields Y; [999, X blocked] throws;
		/// [999] alone or an empty array returns null.
		/// </summary>
		BACSecurityFunction DefaultSecurityFunctionSelector(BACSecurityFunction[] availableSecurityFunctions)
		{
			bool blockedFunctionFound = false;
			foreach(var secFunction in availableSecurityFunctions)
			{
				if (secFunction.Id == "999")
				{
					continue;
				}

				if (_securityFunctionService.ShouldBlockSecurityFunctionForDravavan(secFunction) == false)
				{
					return secFunction;
				}

				blockedFunctionFound = true;
			}

			// The exception is raised only when a blocked function was skipped and no other
			// function was found.
			if (blockedFunctionFound)
			{
				throw new InvalidTanMethodException("MobileTan is not allowed for this contact and no other security function exists.");
			}

			return null;
		}
		#endregion
    }
}
