/*
 * Fetches the cards for a Dravavan bank contact by sending one order to the bank. Any other
 * contact makes the method throw before anything is sent. Inside the base class's
 * ExecuteOperation, the code takes the contact's first account, builds an order segment with the
 * XKOLB service and sends it through the dialog service. On success the XKOLB service turns the
 * response transactions into cards, and each card is tagged with the contact's id. The lambda
 * passes its result out through a captured local, which is read only after the awaited operation
 * has finished.
 */
namespace NormeTo.Core
{
    using DDBAC.Net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class CardManagementBackendService : AbstractDDBACService, ICardManagementBackendService
    {
        /// <summary>
        /// Builds the cards order segment and turns the bank's response transactions into Card
        /// objects.
        /// </summary>
        private readonly IDDBACXKOLBService _ddbacXkolbService;
        private readonly IExceptionReportingService _exceptionReportingService;

        public CardManagementBackendService(IConfigurationService configurationService, IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService, IReachabilityService reachabilityService, ISettingsDataService settingsDataService, IDDBACDialogService ddbacDialogService, IDataContainerService dataContainerService, ISecurityFunctionService securityFunctionService, IDDBACXKOLBService ddbacXkolbService, IAppLockService appLockService, IExceptionReportingService exceptionReportingService) : base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
        {
            this._ddbacXkolbService = ddbacXkolbService;
            this._exceptionReportingService = exceptionReportingService;
        }

        public async Task<IList<Card>> GetCards(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
            {
                // Stays null if there is no account, the order fails without throwing, or the
                // parser returns null, so callers can get null back.
                IList<Card> cards = null;

                await ExecuteOperation(credentials, async (contact, security, securityFunction) =>
                {
                    // Only the first account is used to carry the order; with no accounts, nothing
                    // is sent.
                    var account = (from x in contact.Accounts
                                   select x).FirstOrDefault<BACAccount>();
                    if (account == null)
                    {
                        return;
                    }

                    var segment = await _ddbacXkolbService.CreateXKOLBCardsOrder();
                    var transaction = new BACTransactionBase(segment, account);
                    // The callback is passed on so the dialog can ask the user for a challenge
                    // response during the order.
                    var result = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, BankContactExtensionMethods.GetBankContactDisplayString(credentials.BankContact), contact.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);
                    var message = result.BACMessage;
                    if (!result.WasLastTransactionSuccessful)
                    {
                        HandleFailureThrowingException(message, transaction, contact, security, credentials);
                        // This return keeps cards null in case the handler returns instead of
                        // throwing.
                        return;
                    }

                    cards = await _ddbacXkolbService.GetCards(message.Transactions);
                    if (cards == null)
                    {
                        return;
                    }

                    foreach (var item in cards)
                    {
                        // Each card is tagged with the contact id so callers can tell which
                        // contact it belongs to.
                        item.BankContactId = credentials.BankContact.Id.Value;
                    }
                }, false).ConfigureAwait(false);

                return cards;
            }
            throw new NoDravavanContactException();
        }
    }
}
