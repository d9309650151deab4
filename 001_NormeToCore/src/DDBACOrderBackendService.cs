/*
 * Turns an OrderInformation into a DDBAC SEPA transaction and submits it to the bank for a
 * credential's contact. SendOrder runs inside the base class's ExecuteOperation. It loads the
 * remitter account and finds the matching DDBAC account on the contact. It then sanitises that
 * account's SEPA name and picks a builder by OrderType and, for postdated, standing and template
 * orders, by OrderAction. Every builder attaches the remitter account and adds a single pain order
 * for the remittee. After ExecuteOrder, a response that expects a TAN is saved and turned into a
 * TanChallenge; a failed response without a TAN goes to the failure handler.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.FinTS.SEPA;
using DDBAC.Net.Services;

namespace NormeTo.Core
{
    public class DDBACOrderBackendService : AbstractDDBACService, IOrderBackendService
    {
        #region class variables

        const string LOGIN_TYPE_OPERATION = "ORDER";

        /// <summary>
        /// Resolves the app-side remitter account id; its BackendId is the key used to find the
        /// same account on the DDBAC contact.
        /// </summary>
        private readonly IAccountDataService _accountDataService;
        /// <summary>
        /// Used only by RemoveNonSepaCharacters to strip characters outside the SEPA character set
        /// before the name is truncated.
        /// </summary>
        private readonly ISepaCharacterCheckService _sepaCharacterCheckService;

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public DDBACOrderBackendService(IAccountDataService accountDataService, ISepaCharacterCheckService sepaCharacterCheckService, IDataContainerService dataContainerService, IConfigurationService configurationService, IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService, IReachabilityService reachabilityService, ISettingsDataService settingsDataService, IDDBACDialogService ddbacDialogService, ISecurityFunctionService securityFunctionService, IAppLockService appLockService)
            : base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
        {
            _sepaCharacterCheckService = sepaCharacterCheckService;
            this._accountDataService = accountDataService;
        }

        #region IOrderBackendService implementation

        /// <summary>
        /// Returns the TanChallenge when the bank asks for a TAN for this order, otherwise null.
        /// The caller's challengeResponseCallback is passed unchanged to ExecuteOrder, which uses
        /// it to answer challenges during the dialog.
        /// </summary>
        public async Task<TanChallenge> SendOrder(Credentials credentials, int remitterAccountId, OrderInformation orderInformation, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            // Captured by the lambda below and read only after ExecuteOperation has been awaited,
            // so it stays null unless the TAN branch runs inside the operation.
            TanChallenge tanChallenge = null;
            await ExecuteOperation(credentials, async (contact, security, securityFunction) =>
            {
                BACTransactionBase transaction = null;
                BACMessage lastFinTSResponse;

                bool wasSuccessful;

                var account = await this._accountDataService.GetAccountById(remitterAccountId).ConfigureAwait(false);
                // Transactions are built on the contact's own BACAccount rather than on the app
                // account record, so the backend id must match an account the contact already
                // knows.
                DDBAC.Net.BACAccount bacAccount = contact.Accounts.FindAccount(account.BackendId);
                // Besides building the transaction, this rewrites bacAccount.SepaName in place
                // through RemoveNonSepaCharacters.
                transaction = GetTransactionForOrderInformation(bacAccount, orderInformation);

                // The bank contact id is cast to int, and the account's CustomerID identifies the
                // customer for the order dialog.
                DDBACResultAndMessage result = await this._ddbacDialogService.ExecuteOrder((int) credentials.BankContact.Id, contact, credentials.BankContact.GetBankContactDisplayString(), bacAccount.CustomerID, security, transaction, challengeResponseCallback);
                wasSuccessful = result.WasLastTransactionSuccessful;
                lastFinTSResponse = result.BACMessage;

                // The TAN check comes before the success check, so a response that waits for a TAN
                // starts the second step even when WasLastTransactionSuccessful is false.
                if (lastFinTSResponse != null && lastFinTSResponse.EvaluationResult.IsTanExpected())
                {
                    // The order data is stored first so that its id can travel inside the
                    // TanChallenge and the second step can find the pending order again.
                    string orderDataId = SaveOrderDataForSecondStep(credentials.BankContact, contact, lastFinTSResponse);
                    tanChallenge = HandleTANChallenge(credentials.BankContact, contact, lastFinTSResponse, securityFunction, orderDataId);
                }
                else if (!wasSuccessful)
                {
                    // Reached only when no TAN is expected and the last transaction failed; a
                    // successful order without a TAN leaves tanChallenge null.
                    HandleFailureThrowingException(lastFinTSResponse, transaction, contact, security, credentials);
                }
            }, false).ConfigureAwait(false);
            return tanChallenge;
        }

        /// <summary>
        /// Picks the name source in this order: an existing SepaName, else NameEins alone when
        /// NameZwei is empty, else NameEins and NameZwei joined without a separator. For example
        /// "AB" and "CD" give "ABCD". The result is written back to the account, so a later call
        /// starts from the already sanitised SepaName.
        /// </summary>
        void RemoveNonSepaCharacters(BACAccount ddbacAccount)
        {
            string sepaName;

            if (!string.IsNullOrEmpty(ddbacAccount.SepaName))
            {
                sepaName = ddbacAccount.SepaName;
            }
            else if (string.IsNullOrEmpty(ddbacAccount.NameZwei))
            {
                sepaName = ddbacAccount.NameEins;
            }
            else
            {
                sepaName = ddbacAccount.NameEins + ddbacAccount.NameZwei;
            }
            // Replacement runs before the length check, so any length change made by the
            // replacement counts toward the limit.
            sepaName = _sepaCharacterCheckService.ReplaceNonSepaCharacters(sepaName);
            // SEPA names are limited to 70 characters; an 85-character name keeps its first 70
            // characters and a 70-character name is left as is.
            if (sepaName.Length > 70)
            {
                sepaName = sepaName.Substring(0, 70);
            }

            ddbacAccount.SepaName = sepaName;
        }

        /// <summary>
        /// Dispatches on OrderType. Any type not listed, including future enum values, falls back
        /// to a plain single transfer.
        /// </summary>
        private BACTransactionBase GetTransactionForOrderInformation(BACAccount remitterAccount, OrderInformation orderInformation)
        {
            // Runs before any builder so that every transaction type uses the sanitised remitter
            // name as FromAccount.
            RemoveNonSepaCharacters(remitterAccount);

            switch (orderInformation.OrderType)
            {
                case OrderType.Order:
                    return BuildNormalOrder(remitterAccount, orderInformation);

                case OrderType.DateOrder:
                    return BuildPostdatedOrder(remitterAccount, orderInformation);

                case OrderType.Template:
                    return BuildPresetRemitOrder(remitterAccount, orderInformation);

                case OrderType.StandingOrder:
                    return BuildTimingRemitOrder(remitterAccount, orderInformation);

                case OrderType.Transfer:
                    return BuildTransferOrder(remitterAccount, orderInformation);

                case OrderType.InstantPayment:
                    return BuildInstantOrder(remitterAccount, orderInformation);

                default:
                    return BuildNormalOrder(remitterAccount, orderInformation);
            }
        }

        /// <summary>
        /// Every builder follows the same pattern: construct on the remitter account, register it
        /// as ordering account, set it as FromAccount of the pain message, then add the remittee
        /// order.
        /// </summary>
        private SEPASingRemitt BuildNormalOrder(BACAccount ddbacAccount, OrderInformation orderInformation)
        {
            var transaction = new SEPASingRemitt(ddbacAccount);

            transaction.InsertOrderingAccount(ddbacAccount);
            transaction.SEPAPainMessage.FromAccount = ddbacAccount;

            PopulateOrdersFromOrderInformation(orderInformation, transaction.SEPAPainMessage);

            return transaction;
        }

        /// <summary>
        /// Same shape as BuildNormalOrder, but creates an InstantSingRemitt so the bank receives an
        /// instant payment rather than a standard transfer.
        /// </summary>
        private InstantSingRemitt BuildInstantOrder(BACAccount ddbacAccount, OrderInformation orderInformation)
        {
            var transaction = new InstantSingRemitt(ddbacAccount);

            transaction.InsertOrderingAccount(ddbacAccount);
            transaction.SEPAPainMessage.FromAccount = ddbacAccount;

            PopulateOrdersFromOrderInformation(orderInformation, transaction.SEPAPainMessage);

            return transaction;
        }

        /// <summary>
        /// Builds a single transfer of the SEPASingRemittPayeeAcct kind for OrderType.Transfer; the
        /// population steps match BuildNormalOrder.
        /// </summary>
        private SEPASingRemittPayeeAcct BuildTransferOrder(BACAccount ddbacAccount, OrderInformation orderInformation)
        {
            var transaction = new SEPASingRemittPayeeAcct(ddbacAccount);

            transaction.InsertOrderingAccount(ddbacAccount);
            transaction.SEPAPainMessage.FromAccount = ddbacAccount;

            PopulateOrdersFromOrderInformation(orderInformation, transaction.SEPAPainMessage);

            return transaction;
        }

        /// <summary>
        /// Chooses the postdated transaction by OrderAction. Modify and Cancel set OrderID from
        /// OrderBackendId so the bank can identify the existing order. An action not listed here
        /// yields null.
        /// </summary>
        private BACTransactionBase BuildPostdatedOrder(BACAccount ddbacAccount, OrderInformation orderInformation)
        {
            switch (orderInformation.OrderAction)
            {
                case OrderAction.Submit:
                    var postdatedOrder = new SubmitPostdatedSEPASingRemitt(ddbacAccount);
                    postdatedOrder.InsertOrderingAccount(ddbacAccount);
                    postdatedOrder.SEPAPainMessage.FromAccount = ddbacAccount;
                    // The execution date is converted with the German-time extension before it is
                    // set on the pain message.
                    postdatedOrder.SEPAPainMessage.ExecutionDate = orderInformation.ExecutionDate.ToDateTimeInGermanTime();

                    PopulateOrdersFromOrderInformation(orderInformation, postdatedOrder.SEPAPainMessage);
                    return postdatedOrder;

                case OrderAction.Modify:
                    var modifyPostdatedOrder = new ModifyPostdatedSEPASingRemitt(ddbacAccount) {OrderID = orderInformation.OrderBackendId};
                    modifyPostdatedOrder.InsertOrderingAccount(ddbacAccount);
                    modifyPostdatedOrder.SEPAPainMessage.FromAccount = ddbacAccount;
                    modifyPostdatedOrder.SEPAPainMessage.ExecutionDate = orderInformation.ExecutionDate.ToDateTimeInGermanTime();
                    PopulateOrdersFromOrderInformation(orderInformation, modifyPostdatedOrder.SEPAPainMessage);

                    return modifyPostdatedOrder;

                case OrderAction.Cancel:
                    var cancelledPostdatedOrder = new CancelPostdatedSEPASingRemitt(ddbacAccount) {OrderID = orderInformation.OrderBackendId};
                    cancelledPostdatedOrder.InsertOrderingAccount(ddbacAccount);
                    cancelledPostdatedOrder.SEPAPainMessage.FromAccount = ddbacAccount;
                    cancelledPostdatedOrder.SEPAPainMessage.ExecutionDate = orderInformation.ExecutionDate.ToDateTimeInGermanTime();
                    PopulateOrdersFromOrderInformation(orderInformation, cancelledPostdatedOrder.SEPAPainMessage);

                    return cancelledPostdatedOrder;
            }
            return null;
        }

        /// <summary>
        /// Standing orders take their schedule as strings in YYYYMMDD form, converted in German
        /// time, next to the pain order. Submit, Modify and Cancel fill the same details; Modify
        /// and Cancel also carry OrderID. An unlisted action yields null.
        /// </summary>
        private BACTransactionBase BuildTimingRemitOrder(BACAccount ddbacAccount, OrderInformation orderInformation)
        {
            switch (orderInformation.OrderAction)
            {
                case OrderAction.Submit:
                    var addedStandingOrder = new SetupSEPAStandingOrder(ddbacAccount);

                    addedStandingOrder.InsertOrderingAccount(ddbacAccount);
                    addedStandingOrder.SEPAPainMessage.FromAccount = ddbacAccount;
                    PopulateOrdersFromOrderInformation(orderInformation, addedStandingOrder.SEPAPainMessage);
                    addedStandingOrder.StandingOrder_Details.Execute_FirstTimeOn = orderInformation.ExecutionDate.ToYYYYMMDDInGermanTime();

                    // A default(DateTime) last execution date means no end date, so
                    // LastScheduledDate is set to null; any other date becomes a YYYYMMDD string.
                    addedStandingOrder.StandingOrder_Details.LastScheduledDate = orderInformation.StandingOrderLastExecutionDate != default(DateTime) ? orderInformation.StandingOrderLastExecutionDate.ToYYYYMMDDInGermanTime() : null;
                    // The cycle's time unit is mapped to the DDBAC string form, and PeriodLen
                    // takes the cycle length as given.
                    addedStandingOrder.StandingOrder_Details.TimeUnit = orderInformation.StandingOrderCycle.TimeUnit.ToDDBACTimeUnitString();
                    // The execution day is a position within the chosen time unit and is copied
                    // without range checks here.
                    addedStandingOrder.StandingOrder_Details.ExecDay = orderInformation.StandingOrderExecutionDayOfTimeUnit;
                    addedStandingOrder.StandingOrder_Details.PeriodLen = orderInformation.StandingOrderCycle.CycleLength;

                    return addedStandingOrder;

                case OrderAction.Modify:
                    var modifiedStandingOrder = new ModifySEPAStandingOrder(ddbacAccount) {OrderID = orderInformation.OrderBackendId};
                    modifiedStandingOrder.InsertOrderingAccount(ddbacAccount);
                    modifiedStandingOrder.SEPAPainMessage.FromAccount = ddbacAccount;
                    PopulateOrdersFromOrderInformation(orderInformation, modifiedStandingOrder.SEPAPainMessage);

                    modifiedStandingOrder.StandingOrder_Details.Execute_FirstTimeOn = orderInformation.ExecutionDate.ToYYYYMMDDInGermanTime();
                    modifiedStandingOrder.StandingOrder_Details.LastScheduledDate = orderInformation.StandingOrderLastExecutionDate != default(DateTime) ? orderInformation.StandingOrderLastExecutionDate.ToYYYYMMDDInGermanTime() : null;
                    modifiedStandingOrder.StandingOrder_Details.TimeUnit = orderInformation.StandingOrderCycle.TimeUnit.ToDDBACTimeUnitString();
                    modifiedStandingOrder.StandingOrder_Details.ExecDay = orderInformation.StandingOrderExecutionDayOfTimeUnit;
                    modifiedStandingOrder.StandingOrder_Details.PeriodLen = orderInformation.StandingOrderCycle.CycleLength;

                    return modifiedStandingOrder;

                case OrderAction.Cancel:
                    var cancelledStandingOrder = new CancelSEPAStandingOrder(ddbacAccount) {OrderID = orderInformation.OrderBackendId};
                    cancelledStandingOrder.InsertOrderingAccount(ddbacAccount);
                    cancelledStandingOrder.SEPAPainMessage.FromAccount = ddbacAccount;
                    PopulateOrdersFromOrderInformation(orderInformation, cancelledStandingOrder.SEPAPainMessage);

                    cancelledStandingOrder.StandingOrder_Details.Execute_FirstTimeOn = orderInformation.ExecutionDate.ToYYYYMMDDInGermanTime();
                    cancelledStandingOrder.StandingOrder_Details.LastScheduledDate = orderInformation.StandingOrderLastExecutionDate != default(DateTime) ? orderInformation.StandingOrderLastExecutionDate.ToYYYYMMDDInGermanTime() : null;
                    cancelledStandingOrder.StandingOrder_Details.TimeUnit = orderInformation.StandingOrderCycle.TimeUnit.ToDDBACTimeUnitString();
                    cancelledStandingOrder.StandingOrder_Details.ExecDay = orderInformation.StandingOrderExecutionDayOfTimeUnit;
                    cancelledStandingOrder.StandingOrder_Details.PeriodLen = orderInformation.StandingOrderCycle.CycleLength;

                    return cancelledStandingOrder;
            }
            return null;
        }

        /// <summary>
        /// Template orders follow the submit, modify and delete pattern; Cancel maps to
        /// DeletePresetSEPARemitt, and Modify and Cancel pass OrderBackendId as OrderID.
        /// </summary>
        private BACTransactionBase BuildPresetRemitOrder(BACAccount ddbacAccount, OrderInformation orderInformation)
        {
            switch (orderInformation.OrderAction)
            {
                case OrderAction.Submit:
                    var addedTemplate = new SubmitPresetSEPARemitt(ddbacAccount);
                    addedTemplate.InsertOrderingAccount(ddbacAccount);
                    addedTemplate.SEPAPainMessage.FromAccount = ddbacAccount;
                    PopulateOrdersFromOrderInformation(orderInformation, addedTemplate.SEPAPainMessage);
                    return addedTemplate;

                case OrderAction.Modify:
                    var modifiedTemplate = new ModifyPresetSEPARemitt(ddbacAccount) {OrderID = orderInformation.OrderBackendId};
                    modifiedTemplate.InsertOrderingAccount(ddbacAccount);
                    modifiedTemplate.SEPAPainMessage.FromAccount = ddbacAccount;
                    PopulateOrdersFromOrderInformation(orderInformation, modifiedTemplate.SEPAPainMessage);
                    return modifiedTemplate;

                case OrderAction.Cancel:
                    var cancelledTemplate = new DeletePresetSEPARemitt(ddbacAccount) {OrderID = orderInformation.OrderBackendId};
                    cancelledTemplate.InsertOrderingAccount(ddbacAccount);
                    cancelledTemplate.SEPAPainMessage.FromAccount = ddbacAccount;
                    PopulateOrdersFromOrderInformation(orderInformation, cancelledTemplate.SEPAPainMessage);
                    return cancelledTemplate;
            }
            return null;
        }

        /// <summary>
        /// Adds exactly one order to the pain message per call. Each builder calls this once, so
        /// every transaction built here carries a single remittee order.
        /// </summary>
        private void PopulateOrdersFromOrderInformation(OrderInformation order, BACSepaMessage painMessage)
        {
            // remittee account maybe specified with only name and only iban ...
            var remitteeAccount = BuildAccountForRemitee(order);

            // Orders.Add creates the entry inside the message, and the fields below are set on
            // that entry.
            var painSingleOrder = painMessage.Orders.Add();
            painSingleOrder.ToAccount = remitteeAccount;

            painSingleOrder.Amount = order.Amount;
            // The currency is sent as its abbreviation, and IntendedUse becomes the remittance
            // purpose text.
            painSingleOrder.CurrencyCode = order.Currency.Abbreviation;
            painSingleOrder.Purpose = order.IntendedUse;

            // Only template orders carry a name; it is stored in InstrId, and the field is not set
            // for other order types.
            if (order.OrderType == OrderType.Template)
            {
                painSingleOrder.InstrId = order.TemplateName;
            }
        }

        /// <summary>
        /// The remittee account holds only the SEPA name and IBAN taken from the order; no further
        /// account data is set on it.
        /// </summary>
        private BACAccount BuildAccountForRemitee(OrderInformation order)
        {
            return new BACAccount {SepaName = order.RemitteeName, IBAN = order.RemitteeIban};
        }

        #endregion

    }
}
