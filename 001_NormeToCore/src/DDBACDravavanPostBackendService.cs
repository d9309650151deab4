/*
 * Retrieves postbox documents for bank contacts recognised as Dravavan contacts by running DDBAC
 * FinTS orders. An account-statement list order returns the document listing, and a single
 * account-statement order in PDF format returns one document's bytes. Both fetch paths first take
 * a one-slot semaphore, so only one such operation of this instance runs at a time. Each then
 * hands a lambda to the inherited ExecuteOperation, which supplies the contact and security data
 * for the dialog service. List entries are filtered, matched to local accounts and turned into
 * PostDocument objects through the lazily resolved post-process service, and marking as read
 * reuses the single-document download.
 */
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

namespace NormeTo.Core
{
	public class DDBACDravavanPostBackendService : AbstractDDBACService, IPostBackendService
	{
		/// <summary>
		/// Written into MaxNo_Entries of every list order built by
		/// GetPostBoxAcctStatementListOrder, capping how many entries one listing request asks for.
		/// </summary>
		private const int countMaxPostsPerUpdate = 9328;
		/// <summary>
		/// Splits a statement type that ends in exactly ten digits into a title and an account
		/// number. For example, "Statement 0123456789" gives group 1 "Statement" and group 2
		/// "0123456789"; the lazy first group plus \s* keeps the separating blanks out of both
		/// groups.
		/// </summary>
		private static readonly Regex regexAccountNumberFromAcctStatementType = new Regex(@"^(.*?)\s*(\d{10})$");

		private readonly IAccountDataService accountDataService;
		private readonly IAccountViewConfigDataService accountViewConfigDataService;
		private readonly IPostDocumentKindService postDocumentKindService;
		/// <summary>
		/// Initial and maximum count of 1, so GetPostDocuments and GetPostDocument (and
		/// MarkPostDocumentAsRead through it) never run their orders concurrently on this instance.
		/// </summary>
		private readonly SemaphoreSlim executeOperationSemaphore;

		public DDBACDravavanPostBackendService(
			IAccountDataService accountDataService,
			IAccountViewConfigDataService accountViewConfigDataService,
			IPostDocumentKindService postDocumentKindService,
			IDDBACDialogService ddbacDialogService,
			IConfigurationService configurationService,
			IDDBACContactProcessService ddbacContactProcessService,
			IDDBACSecurityService ddbacSecurityService,
			IDataContainerService dataContainerService,
			IReachabilityService reachabilityService,
			ISettingsDataService settingsDataService,
			ISecurityFunctionService securityFunctionService,
			IAppLockService appLockService)
			: base(
			configurationService,
			ddbacContactProcessService, 
			ddbacSecurityService, 
			reachabilityService, 
			settingsDataService, 
			ddbacDialogService, 
			dataContainerService, 
			securityFunctionService, 
			appLockService)
		{
			this.accountDataService = accountDataService;
			this.accountViewConfigDataService = accountViewConfigDataService;
			this.postDocumentKindService = postDocumentKindService;

			this.executeOperationSemaphore = new SemaphoreSlim(1, 1);
		}

		private IPostProcessService postProcessService;
		/// <summary>
		/// Resolved from the Mvx container on first access and cached in the backing field for
		/// later calls.
		/// </summary>
		public IPostProcessService PostProcessService
		{
			get
			{
				if (this.postProcessService == null)
				{
					this.postProcessService = MvvmCross.Platform.Mvx.Resolve<IPostProcessService>();
				}

				return this.postProcessService;
			}
		}

		#region IPostBackendService Members

		/// <summary>
		/// Only Dravavan contacts are served; other contacts get an empty list without touching the
		/// semaphore or the backend.
		/// </summary>
		public async Task<IList<PostDocument>> GetPostDocuments(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			if (credentials.BankContact.IsDravavanBankContact())
			{
				await this.executeOperationSemaphore.WaitAsync().ConfigureAwait(false);
				IList<PostDocument> result;
				try
				{
					// Stays empty if the lambda returns early, so a contact without a usable
					// account yields an empty result rather than an error.
					IList<PostDocument> postDocuments = new List<PostDocument>();

					await this.ExecuteOperation(
						credentials, 
						async (contact, security, funktion) =>
						{
							// Takes the first account of the contact that reports it can retrieve
							// documents; the listing is always requested for that one account.
							var bankAccount = GetSuitableAccountToRetrieveDocuments(contact);
							if (bankAccount == null)
							{
								return;
							}

							// The local account is fetched or created before the order runs, so
							// its Id and AccountNumber are available when list entries are mapped.
							var account = await this.accountDataService.GetOrCreateAccount(bankAccount.AccountId).ConfigureAwait(false);
							var acctStatementList = GetPostBoxAcctStatementListOrder(bankAccount);

							var resultAndMessage = await this._ddbacDialogService.ExecuteOrder(
								credentials.BankContact.Id.Value, 
								contact, 
								credentials.BankContact.GetBankContactDisplayString(), 
								contact.CustomerID, 
								security, 
								acctStatementList, 
								challengeResponseCallback).ConfigureAwait(false);

							bool wasLastTransactionSuccessful = resultAndMessage.WasLastTransactionSuccessful;
							BACMessage bacMessage = resultAndMessage.BACMessage;

							// A failed order is handed, together with its BACMessage, to
							// HandleFailureThrowingException before any response data is read.
							if (wasLastTransactionSuccessful == false) 
							{
								HandleFailureThrowingException(bacMessage,acctStatementList, contact, security, credentials);
							}

							// Calls the private overload, which walks the executed order's
							// responses; the list order must have been executed first for it to
							// contain them.
							postDocuments = await this.GetPostDocuments(acctStatementList, credentials.BankContact, account).ConfigureAwait(false);
						}, false).ConfigureAwait(false);

					result = postDocuments;
				}
				finally
				{
					// Released in finally so an exception from the backend or the callback does
					// not leave later calls waiting forever.
					this.executeOperationSemaphore.Release();
				}
					
				return result;
			}

			return new List<PostDocument>();
		}

		public async Task<byte[]> GetPostDocument(PostDocument postDocument, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			if (credentials.BankContact.IsDravavanBankContact())
			{
				await this.executeOperationSemaphore.WaitAsync ().ConfigureAwait(false);
				byte[] result;
				try
				{
					var bytes = new byte[0];

					await ExecuteOperation(
						credentials, 
						async (contact, security, funktion) =>
						{
							// The document's AccountId leads to the local account, whose BackendId
							// is then matched against the contact's bank accounts.
							var account = await this.accountDataService.GetAccountById(postDocument.AccountId);
							var bankAccount = GetBankAccount(contact, account);
							// Covers a missing local account, a null contact and a contact without
							// the matching bank account, since GetBankAccount returns null for all
							// three.
							if (bankAccount == null) 
							{
								throw new UnexpectedBackendException(string.Format("No suitable account has been found to retrieve the post-document with id '{0}'. That should not happen!", postDocument.Id));
							}

							var acctStatement = GetPostAcctStatementOrder(bankAccount, postDocument);

							var resultAndMessage = await this._ddbacDialogService.ExecuteOrder(
								credentials.BankContact.Id.Value, 
								contact, 
								credentials.BankContact.GetBankContactDisplayString(), 
								contact.CustomerID, 
								security, 
								acctStatement, 
								challengeResponseCallback).ConfigureAwait(false);

							bool wasLastTransactionSuccessful = resultAndMessage.WasLastTransactionSuccessful;
							BACMessage bacMessage = resultAndMessage.BACMessage;

							if (wasLastTransactionSuccessful == false) 
							{
								HandleFailureThrowingException(bacMessage, acctStatement, contact, security, credentials);
							}
						
							// Reads the response of the executed single-statement order and
							// validates it before converting it to bytes.
							bytes = GetPostDocument(acctStatement.getResponse);
						}, false).ConfigureAwait(false);

					result = bytes;
				}
				finally
				{
					this.executeOperationSemaphore.Release ();
				}

				return result;		
			}
				
			// Unlike the listing, downloading for a non-Dravavan contact is treated as an error.
			throw new InvalidCredentialsException(string.Format("The provided bank-contact is no DRAVAVAN-bank-contact (BankCode: {0})", credentials.BankContact.BankCode), false);
		}

		public async Task MarkPostDocumentAsRead(PostDocument postDocument, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			if (credentials.BankContact.IsDravavanBankContact())
			{
				// Marks as read only by downloading the document through the normal path; the
				// returned bytes are discarded.
				await GetPostDocument (postDocument, credentials, challengeResponseCallback);
			}
		}

		#endregion

		/// <summary>
		/// Returns null when no account qualifies, including when the contact has no accounts.
		/// </summary>
		private BACAccount GetSuitableAccountToRetrieveDocuments(BACContact contact)
		{
			BACAccount result = null;

			foreach(var account in contact.Accounts)
			{
				if (account.CanBeUsedToRetrieveDocuments ())
				{
					result = account;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the fitting bank account for our account.
		/// </summary>
		/// <returns>The fitting (corresponding) bank account to our account.</returns>
		/// <param name="bankContact">Bank contact.</param>
		/// <param name="account">Account.</param>
		private BACAccount GetBankAccount(BACContact bankContact, Account account)
		{
			if (bankContact == null)
			{
				return null;
			}

			if (account == null) 
			{
				return null;
			}

			BACAccount result = null;

			// ReSharper disable once LoopCanBeConvertedToQuery
			foreach (var acc in bankContact.Accounts)
			{
				// Matching is by the bank's account id against the local account's BackendId, and
				// the first match wins.
				if (acc.AccountId.Equals (account.BackendId))
				{
					result = acc;
					break;	
				}
			}

			return result;
		}
			
		/// <summary>
		/// Gets the post box acct statement list order.
		/// </summary>
		/// <returns>The post box acct statement list order.</returns>
		/// <param name="account">Account.</param>
		private AcctStatementList GetPostBoxAcctStatementListOrder(BACAccount account)
		{
			var result = new AcctStatementList(account);
			// The same account is both the order's account and the ordering account inserted into
			// it.
			result.InsertOrderingAccount (account);
			result.MaxNo_Entries = countMaxPostsPerUpdate;

			return result;
		}

		/// <summary>
		/// Gets the post acct statement order.
		/// </summary>
		/// <returns>The post acct statement order.</returns>
		/// <param name="account">Account.</param>
		/// <param name="postDocument">Post document.</param>
		private AcctStatement GetPostAcctStatementOrder(BACAccount account, PostDocument postDocument)
		{
			var result = new AcctStatement(account);
			result.InsertOrderingAccount (account);
			// The format is fixed to PDF here, and GetPostDocument(response) rejects any response
			// reporting another format.
			result.AcctStatement_Format = (int)AcctStatement.AcctStatementFormat.PDF;

			// When the item was not added with the HIKAE-response, there's a chance that postDocument.BackendId is still
			// null, which will cause to fail to parse it to an integer
			if (string.IsNullOrEmpty(postDocument.BackendId))
				throw new UnexpectedBackendException(string.Format("Failed to parse backend-id '{0}' to an int", postDocument.BackendId));

			int acctStatementNo;
			
			// The statement number and year together select one document; for example, BackendId
			// "42" with a Year in some year Y requests statement 42 of year Y, while "abc" throws.
			if (int.TryParse(postDocument.BackendId, out acctStatementNo))
			{
				result.AcctStatementNo = acctStatementNo;
				result.Year = postDocument.Year.Year;
			}
			else
			{
				throw new UnexpectedBackendException(string.Format("Failed to parse backend-id '{0}' to an int", postDocument.BackendId));
			}

			return result;
		}
			
		/// <summary>
		/// Builds a receipt order for the account that refers to another order through
		/// ReferencingOrder; it is only constructed here, not executed.
		/// </summary>
		private Receipt GetConfirmationOfReceiptOrder(BACAccount account, string referencingOrder)
		{
			return new Receipt (account)
				{
					ReferencingOrder = referencingOrder
				};
		}

		private async Task<IList<PostDocument>> GetPostDocuments(AcctStatementList acctStatementList, BankContact bankContact, Account account)
		{
			// One cache is shared by every entry of this listing and passed to each
			// GetOrCreateRelatedPostDocumentIfApplicable call.
			var viewConfigCache = new AccountViewConfigCache (this.accountDataService, this.accountViewConfigDataService);
			var result = new List<PostDocument>();
			var response = (AcctStatementList.Response)null;
			var acctStatementTitle = (string)null;
			var acctStatementResponseAccountNumber = (string)null;
			// Cut-off for old documents: in a current UTC year Y, entries dated before year Y-3
			// are skipped.
			var defaultYear = DateTime.UtcNow.Year - 3;

			foreach (var instance in acctStatementList)
			{
				response = (AcctStatementList.Response)instance;

				// Only responses whose segment type is "HIKAU" describe documents; any other
				// segment in the order's responses is ignored.
				if (response.Segment.Type.Equals("HIKAU") == false)
					continue;

				// Both statement number and year are needed to identify the document later, so
				// entries lacking either are dropped.
				if (response.AcctStatementNo.HasValue == false || response.Year.HasValue == false)
					continue;

				var year = response.Year.Value;
				if (year < defaultYear)
					continue;

				var acctStatementNo = response.AcctStatementNo.Value.ToString();
				PostDocument postDocument;

				// When the type ends in a ten-digit number, that number decides which account the
				// document belongs to and the prefix becomes the title. Otherwise the full type is
				// the title and the ordering account's number is used.
				if (GetAcctStatementAccountNumberAndAcctStatementResult (response, out acctStatementTitle, out acctStatementResponseAccountNumber) == true) 
				{
					postDocument = await this.PostProcessService.GetOrCreateRelatedPostDocumentIfApplicable (bankContact, acctStatementResponseAccountNumber, year, acctStatementNo, account.Id.Value, viewConfigCache);	
				}
				else
				{
					acctStatementTitle = response.AcctStatementType ?? string.Empty;
					postDocument = await this.PostProcessService.GetOrCreateRelatedPostDocumentIfApplicable (bankContact, account.AccountNumber, year, acctStatementNo, account.Id.Value, viewConfigCache);
				}

				// The post-process service may decline an entry by returning null, and such
				// entries are left out of the result.
				if (postDocument == null)
					continue;

				postDocument.Name = acctStatementTitle.Trim();
				// A missing date becomes default(DateTime) rather than leaving the document's
				// previous value.
				postDocument.Date = response.Date.HasValue == true ? (DateTime)response.Date : default(DateTime);
				// The kind is derived from the full statement type, including any trailing account
				// number, not from the trimmed title.
				postDocument.Kind = this.postDocumentKindService.GetPostDocumentKindFromDravavanTitle (response.AcctStatementType ?? string.Empty);
				postDocument.IsUnread = IsPostDocumentUnread (response);
				result.Add(postDocument);

				acctStatementTitle = null;
				response = null;
			}

			return result;	
		}
			
		// ReSharper disable once InconsistentNaming
		private bool GetAcctStatementAccountNumberAndAcctStatementResult(AcctStatementList.Response response, out string acctStatementTitle, out string acctStatementAccountNumber)
		{
			// On a null response, an empty type or no regex match, both outputs are null and false
			// is returned.
			if (response != null)
			{
				if (!string.IsNullOrEmpty(response.AcctStatementType))
				{
					var match = regexAccountNumberFromAcctStatementType.Match(response.AcctStatementType);
					if (match.Success == true) 
					{
						acctStatementTitle = match.Groups[1].Value;
						acctStatementAccountNumber = match.Groups[2].Value;
						return true;	
					}
				}
			}

			acctStatementTitle = null;
			acctStatementAccountNumber = null;
			return false;
		}

		private bool IsPostDocumentUnread(AcctStatementList.Response response)
		{
			if (response != null)
			{
				// Any receipt status other than 1 counts as unread, while a null response counts
				// as read.
				return response.ReceiptStat != 1;
			}

			return false;			
		}
			
		/// <summary>
		/// Checks, in order, the response, its BookedTrans content and the reported format,
		/// throwing UnexpectedBackendException at the first failure.
		/// </summary>
		private byte[] GetPostDocument(AcctStatement.Response response)
		{
			if (response == null)
			{
				throw new UnexpectedBackendException("The response for the requested PostDocument is null");			
			}

			var content = response.BookedTrans;

			if (content == null)
			{
				throw new UnexpectedBackendException(("The response for the requested PostDocument contains no data"));			
			}

			var formatInt = response.AcctStatement_Format;
			var formatExpected = (int)AcctStatement.AcctStatementFormat.PDF; 
			if (formatInt != formatExpected)
			{
				throw new UnexpectedBackendException(string.Format("The response-data for the requested PostDocument has not the expected format (expected 3, is {0})", response.AcctStatement_Format));			
			}

			try
			{
				// BookedTrans holds the document as a hex string, and any conversion error is
				// wrapped so callers see only UnexpectedBackendException.
				var result = Tools.HexStringToBytes(content);
				return result;
			}
			catch (Exception exc)
			{
				throw new UnexpectedBackendException("The response-data could not be converted to bytes", exc);
			}
		}

		/// <summary>
		/// Reads the receipt flag from the best-matching BPD segment for account statements; when
		/// the flag is absent, false is returned.
		/// </summary>
		private bool GetReceiptRequiredForFormat(BACAccount account)
		{
			var parameter = new AcctStatement.Parameter(account.FindOptimalBPDSegment(AcctStatement.Parameter.HBCICode));

			if (parameter.AcctStatement_Param.ReceiptRequired.HasValue)
			{
				return parameter.AcctStatement_Param.ReceiptRequired.Value;
			}

			return false;
		}
	}
}
