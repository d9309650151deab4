/*
 * Loads one account movement by account id and movement id and exposes it to bound views as
 * formatted text properties plus a six-row label and value list. Every display property is
 * computed from the single stored movement, so assigning that movement raises change notifications
 * for all of them at once. Load failures are handed to the exception reporting service instead of
 * being rethrown, which leaves the movement null. Each text getter then returns an empty string,
 * and the list falls back to its placeholder values.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Core;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Data.Core;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class AccountMovementDetailViewModel : NMViewModel
    {
        readonly IAccountMovementDataService _accountMovementDataService;
        readonly IExceptionReportingService _exceptionReportingService;
        AccountMovement _accountMovement;

        public AccountMovementDetailViewModel (IAccountMovementDataService accountMovementDataService, IExceptionReportingService exceptionReportingService)
        {
            _accountMovementDataService = accountMovementDataService;
            _exceptionReportingService = exceptionReportingService;
        }

        /// <summary>
        /// Being async void, this method cannot pass exceptions back to its caller, so both catches
        /// are needed to report failures. The database-specific catch must come before the general
        /// one, or it would never be reached. If loading fails, the property is not assigned and no
        /// change notification is raised.
        /// </summary>
        public async void Init (int accountId, int accountMovementId)
        {
            try {
                var accountMovement = await _accountMovementDataService.GetAccountMovementByIds(accountId, accountMovementId);
                AccountMovement = accountMovement;
            } catch (UnexpectedDatabaseException exception) {
                _exceptionReportingService.ReportUnexpectedDatabaseException(exception);
            } catch (Exception exception) {
                _exceptionReportingService.ReportException(exception);
            }
        }

        #region ViewItems

        /// <summary>
        /// A new list is built on every read, with six rows in a fixed order: type, amount, usage,
        /// date, receiver and IBAN. Any empty or null value is replaced by the shared default
        /// resource string.
        /// </summary>
        public IList<AccountMovementDetailViewItem> AccountMovementInformation {
            get {
                var list = new List<AccountMovementDetailViewItem>();

                list.Add(new AccountMovementDetailViewItem { Value = String.IsNullOrEmpty (TransactionText) ? NMResources.GetString("account_movement_detail_default_value") : TransactionText, Info = NMResources.GetString("account_movement_detail_type") });
                // The && short-circuits, so IsAmountPositive is only read when the amount string
                // is non-empty, which requires a loaded movement. An amount of 0 is not positive,
                // so it is flagged as negative as well.
                list.Add(new AccountMovementDetailViewItem { Value = String.IsNullOrEmpty (AmountDisplayString) ? NMResources.GetString("account_movement_detail_default_value") : AmountDisplayString, Info = NMResources.GetString("account_movement_detail_amount"), IsNegativeNumericValue = !String.IsNullOrEmpty(AmountDisplayString) && !IsAmountPositive });
                list.Add(new AccountMovementDetailViewItem { Value = String.IsNullOrEmpty (IntendedUse) ? NMResources.GetString("account_movement_detail_default_value") : IntendedUse, Info = NMResources.GetString("account_movement_detail_usage") });
                list.Add(new AccountMovementDetailViewItem { Value = String.IsNullOrEmpty (DatesDisplayString) ? NMResources.GetString("account_movement_detail_default_value") : DatesDisplayString, Info = NMResources.GetString("account_movement_detail_date") });
                list.Add(new AccountMovementDetailViewItem { Value = String.IsNullOrEmpty (RemitterName) ? NMResources.GetString("account_movement_detail_default_value") : RemitterName, Info = NMResources.GetString("account_movement_detail_receiver") });
                list.Add(new AccountMovementDetailViewItem { Value = String.IsNullOrEmpty (Iban) ? NMResources.GetString("account_movement_detail_default_value") : Iban, Info = NMResources.GetString("account_movement_detail_iban") });

                return list;
            }
        }

        public AccountMovement AccountMovement {
            get {
                return _accountMovement;
            } set {
                // The derived properties below have no backing fields and raise no notifications
                // of their own, so they are all announced here whenever the movement changes.
                _accountMovement = value;
                RaisePropertyChanged (() => AccountMovement);
                RaisePropertyChanged (() => TransactionText);
                RaisePropertyChanged (() => AmountDisplayString);
                RaisePropertyChanged (() => IntendedUse);
                RaisePropertyChanged (() => DatesDisplayString);
                RaisePropertyChanged (() => RemitterName);
                RaisePropertyChanged (() => Iban);
                RaisePropertyChanged (() => IsAmountPositive);
                RaisePropertyChanged (() => AccountMovementInformation);
            }
        }

        public string TransactionText {
            get {
                if (AccountMovement != null) {
                    return AccountMovement.TransactionText;
                } else {
                    return String.Empty;
                }
            }
        }

        public string AmountDisplayString {
            get {
                if (AccountMovement != null) {
                    // The currency's display string is passed in so the formatted amount carries
                    // its symbol.
                    return AccountMovement.Amount.ToAmountStringWithCurrencySymbol (_accountMovement.Currency.DisplayString);
                } else {
                    return String.Empty;
                }
            }
        }

        public string IntendedUse {
            get {
                if (AccountMovement != null) {
                    return AccountMovement.IntendedUse;
                } else {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Positive means strictly greater than zero.
        /// </summary>
        public bool IsAmountPositive {
            get {
                return AccountMovement.Amount > 0;
            }
        }

        public string DatesDisplayString {
            get {
                if (AccountMovement != null) {
                    // Produces "entry / validity", with both dates converted to local time before
                    // formatting.
                    return String.Format ("{0} / {1}", AccountMovement.EntryDate.ToGermanDateOnlyStringInLocalTime (), AccountMovement.ValidityDate.ToGermanDateOnlyStringInLocalTime ());
                } else {
                    return String.Empty;
                }
            }
        }

        public string RemitterName {
            get {
                if (AccountMovement != null) {
                    return AccountMovement.RemitterName;
                } else {
                    return String.Empty;
                }
            }
        }

        public string Iban {
            get {
                if (AccountMovement != null) {
                    // When the IBAN is null or empty, the account number is used instead and
                    // passed through the same readable formatting.
                    if (!String.IsNullOrEmpty (AccountMovement.Iban)) {
                        return AccountMovement.Iban.ToReadableIban ();
                    } else {
                        return AccountMovement.AccountNumber.ToReadableIban ();
                    }
                } else {
                    return String.Empty;
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read returns a new command, and running it closes this view model.
        /// </summary>
        public IMvxCommand CloseCommand {
            get {
                return new MvxCommand (() => {
                    Close (this);
                });
            }
        }

        #endregion
    }
}
