/*
 * Drives a bank-contact setup flow in three stages: the user ID and customer ID are entered and
 * checked against existing contacts, a key password is chosen and the key file is validated with
 * the backend, and an ini letter can be emailed. Init creates the BankContact that every later
 * step reads and writes. CheckForExistingBankContact sets HasSavedUserData, SubmitKey feeds its
 * outcome into ProcessKeySubmissionResult, and that sets HasSubmittedKey, which
 * ShowFinancesViewModelCommand later reads to decide whether to synchronize. The closeWasClicked
 * flag lets results that arrive after the view was closed be dropped. Most setters raise change
 * notifications for the derived properties that the view binds to.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;


namespace NormeTo.Core
{
    /// <summary>
    /// View model for adding a bank contact that uses a key file. It holds one BankContact, which
    /// all three setup stages build up in place.
    /// </summary>
    public class AddBankContactKeyDataMethodViewModel : NMViewModel
    {
        /// <summary>
        /// Navigation parameters passed to Init. The setters are private, so values can only be
        /// given through the constructors.
        /// </summary>
        public class Input
        {
            public string BankCode { get; private set; }
            public string BankName { get; private set; }
            public string BankBic { get; private set; }
            public string UserId { get; private set; }
            public int EasySetupVersion { get; private set; }
            public bool SkipUserIdInput { get; private set; }


            /// <summary>
            /// The defaults are no user-ID skipping and easy-setup version 0, which means not
            /// version 3. Every other constructor chains here to get them.
            /// </summary>
            public Input()
            {
                SkipUserIdInput = false;
                EasySetupVersion = 0;
            }

            public Input(string bankCode, string name, string bic) : this()
            {
                BankCode = bankCode;
                BankName = name;
                BankBic = bic;
            }

            /// <summary>
            /// Carries a preset user ID and an easy-setup version, and leaves SkipUserIdInput
            /// false.
            /// </summary>
            public Input(string bankCode, string name, string bic, string userId, int easySetupVersion) : this()
            {
                BankCode = bankCode;
                BankName = name;
                BankBic = bic;
                UserId = userId;
                EasySetupVersion = easySetupVersion;
            }

            /// <summary>
            /// Carries a preset user ID and a skip flag, and leaves EasySetupVersion at 0.
            /// </summary>
            public Input(string bankCode, string name, string bic, string userId, bool skipUserIdInput) : this()
            {
                BankCode = bankCode;
                BankName = name;
                BankBic = bic;
                UserId = userId;
                SkipUserIdInput = skipUserIdInput;
            }
        }

        /// <summary>
        /// Chooses where the key passphrase comes from. AppPassword uses the master key from
        /// masterKeyService, and NewPassword uses the password typed into KeyPassword.
        /// </summary>
        public enum PasswordType
        {
            AppPassword = 0,
            NewPassword = 1
        }


        //-- Attributes --
        private readonly IBankContactDataService bankContactDataService;
        private readonly IBankContactProcessService bankContactProcessService;
        private readonly ISynchronizationProcessService synchronizationProcessService;
        private readonly INMAlertService alertService;
        private readonly INMDeviceInfoService deviceInfoService;
        private readonly IExceptionReportingService exceptionReportingService;
        private readonly IPublicKeyDataService publicKeyDataService;
        private readonly IMasterKeyService masterKeyService;
        private readonly IEMailAddressValidationService  eMailAddressValidationService;
        private BankContact bankContact;
        /// <summary>
        /// Set only by CloseCommand. ProcessKeySubmissionResult reads it to drop key submission
        /// results once the view has been closed.
        /// </summary>
        private bool closeWasClicked;
        /// <summary>
        /// Computed once in Init. It makes ShowContactActivationStep true whatever the user ID is.
        /// </summary>
        private bool isEasySetupVersion3;
        private string bankInfoDisplayString;
        /// <summary>
        /// Holds the text with the "BIC: " prefix already added by the BankBicDisplayString setter.
        /// </summary>
        private string bankInfoBicDisplayString;
        private string userId;
        private ValueValidationState userIdValidationState;
        private bool isSavingUserData;
        private bool hasSavedUserData;
        private PasswordType keyPasswordType;
        /// <summary>
        /// The typed key password, kept as a BACSecureString. KeyPassword converts it to plain text
        /// on demand, and it is passed directly as the passphrase for NewPassword.
        /// </summary>
        private BACSecureString keyPassword;
        private BACSecureString keyPasswordValidation;
        private bool shouldSavePassword;
        private bool isSubmittingKey;
        private bool hasSubmittedKey;
        private bool isOLBorDirectBank;
        private string eMailAddress;
        private EMailAddressValidation eMailAddressValidationState;
        private bool isProvidingIniLetter;
        private bool hasProvidedIniLetter;
        /// <summary>
        /// Backing field for the lazily created ProvideIniLetterCommand. It keeps a single
        /// instance, so RaiseCanExecuteChanged reaches the command the view is bound to.
        /// </summary>
        private IMvxCommand provideIniLetterCommand;



        //-- Constructors --
        public AddBankContactKeyDataMethodViewModel(IBankContactDataService bankContactDataService,
                                                    IBankContactProcessService bankContactProcessService,
                                                    ISynchronizationProcessService synchronizationProcessService,
                                                    INMAlertService alertService,
                                                    INMDeviceInfoService deviceInfoService,
                                                    IExceptionReportingService exceptionReportingService,
                                                    IPublicKeyDataService publicKeyDataService,
                                                    IMasterKeyService masterKeyService,
                                                    IEMailAddressValidationService eMailAddressValidationService)
        {
            this.bankContactDataService = bankContactDataService;
            this.bankContactProcessService = bankContactProcessService;
            this.synchronizationProcessService = synchronizationProcessService;
            this.alertService = alertService;
            this.deviceInfoService = deviceInfoService;
            this.exceptionReportingService = exceptionReportingService;
            this.publicKeyDataService = publicKeyDataService;
            this.masterKeyService = masterKeyService;
            this.eMailAddressValidationService = eMailAddressValidationService;

            // A placeholder contact, so the UserId and CustomerId accessors have an object to use
            // before Init replaces it with one from the data service.
            bankContact = new BankContact();
        }


        //-- Methods (public) --
        public async void Init(Input input)
        {
            isEasySetupVersion3 = input.EasySetupVersion == 3;

            try
            {
                // This local shadows the field. The field is assigned from it on the next line, so
                // the setters that follow write into the created contact and not the placeholder.
                BankContact bankContact = await bankContactDataService.CreateBankContact();

                this.bankContact = bankContact;
                this.bankContact.Characteristics.SecurityMethod = SecurityMethod.RDH10KeyFile;
                this.bankContact.BankCode = input.BankCode;
                this.bankContact.Name = input.BankName;
                this.bankContact.Characteristics.IsApproved = false;
                this.bankContact.Characteristics.IsSetupFinished = false;

                // A null or empty preset leaves UserId untouched, so anything the user has already
                // typed is kept.
                if (!string.IsNullOrEmpty(input.UserId))
                {
                    this.UserId = input.UserId;
                }

                if (input.SkipUserIdInput)
                {
                    // Repeats the '#' stripping so the contact's user ID matches UserId even when
                    // the UserId setter above did not run because the input gave no user ID.
                    this.bankContact.UserId = UserId != null && UserId.StartsWith("#") ? UserId.Substring(1) : UserId;

                    // SaveUserDataCommand passes no can-execute delegate to MvxCommand, so when
                    // input is skipped this goes straight to the existing-contact check.
                    if (SaveUserDataCommand.CanExecute())
                    {
                        SaveUserDataCommand.Execute();
                    }
                }
            }
            catch (UnexpectedDatabaseException e)
            {
                exceptionReportingService.ReportUnexpectedDatabaseException(e, true, "Init");
            }
            catch (Exception e)
            {
                exceptionReportingService.ReportException(e, true, null, "Init");
            }

            BankInfoDisplayString = input.BankName;
            BankBicDisplayString = input.BankBic;
            // Only these two bank codes set the flag; any other code, null included, clears it.
            IsOLBorDirectBank = input.BankCode == "70035000" || input.BankCode == "28020050";
        }


        //-- Properties --
        public string BankInfoDisplayString
        {
            get
            {
                return bankInfoDisplayString;
            }
            set
            {
                bankInfoDisplayString = value;
                RaisePropertyChanged(() => BankInfoDisplayString);
            }
        }

        public string BankBicDisplayString
        {
            get
            {
                return bankInfoBicDisplayString;
            }
            set
            {
                // The prefix is added on write, so the getter returns the prefixed text. For
                // example, "ABCDEF" is stored as "BIC: ABCDEF", and null becomes "BIC: ".
                bankInfoBicDisplayString = "BIC: " + value;
                RaisePropertyChanged(() => BankBicDisplayString);
            }
        }

        /// <summary>
        /// True for every user ID in easy-setup version 3. Otherwise it is true only when the
        /// entered user ID begins with '#', for example "#123" gives true, "123" gives false and
        /// null gives false.
        /// </summary>
        public bool ShowContactActivationStep
        {
            get
            {
                if (isEasySetupVersion3)
                {
                    return true;
                }
                else if (UserId == null)
                {
                    return false;
                }
                else
                {
                    return UserId.StartsWith("#");
                }
            }
        }

        public string UserId
        {
            get
            {
                return userId;
            }
            // The raw value, including any leading '#', stays in userId so that
            // ShowContactActivationStep can still see the marker. The contact receives the value
            // without it, so "#123" is stored on the contact as "123".
            set
            {
                userId = value;
                bankContact.UserId = userId != null && userId.StartsWith("#") ? userId.Substring(1) : userId;
                // Any edit resets validation, which clears an Invalid state set after the backend
                // rejected the credentials.
                UserIdValidationState = ValueValidationState.Unchecked;

                RaisePropertyChanged(() => IsUserIDInputTooLong);
                RaisePropertyChanged(() => UserId);
                RaisePropertyChanged(() => CanSaveUserData);
                RaisePropertyChanged(() => ShowContactActivationStep);
            }
        }

        public bool IsUserIDInputTooLong
        {
            get
            {
                if (UserId != null)
                {
                    // The limit is 30 characters: a 30-character ID passes and a 31-character ID
                    // is too long.
                    return UserId.Length > 30;
                }
                else
                {
                    return false;
                }
            }
        }

        public string CustomerId
        {
            get
            {
                return bankContact.CustomerId;
            }
            // The value is written straight into the contact. Like UserId, it resets the shared
            // user-ID validation state and re-evaluates CanSaveUserData.
            set
            {
                bankContact.CustomerId = value;
                UserIdValidationState = ValueValidationState.Unchecked;

                RaisePropertyChanged(() => IsCustomerIDInputTooLong);
                RaisePropertyChanged(() => CustomerId);
                RaisePropertyChanged(() => CanSaveUserData);
            }
        }

        public bool IsCustomerIDInputTooLong
        {
            get
            {
                if (CustomerId != null)
                {
                    // Uses the same 30-character limit as the user ID. A null customer ID is never
                    // too long, so leaving it empty does not block saving.
                    return CustomerId.Length > 30;
                }
                else
                {
                    return false;
                }
            }
        }

        public ValueValidationState UserIdValidationState
        {
            get
            {
                return userIdValidationState;
            }
            set
            {
                userIdValidationState = value;
                RaisePropertyChanged(nameof(UserIdValidationState));
            }
        }

        /// <summary>
        /// True only for a non-null, non-empty user ID of at most 30 characters together with a
        /// customer ID of at most 30 characters or null.
        /// </summary>
        public bool CanSaveUserData
        {
            get
            {
                if (UserId == null)
                {
                    return false;
                }
                else if (UserId.Length <= 0)
                {
                    return false;
                }
                else if (string.IsNullOrEmpty(UserId))
                {
                    return false;
                }
                else if (IsUserIDInputTooLong)
                {
                    return false;
                }
                else
                {
                    return !IsCustomerIDInputTooLong;
                }
            }
        }

        public bool IsSavingUserData
        {
            get
            {
                return isSavingUserData;
            }
            set
            {
                isSavingUserData = value;
                RaisePropertyChanged(nameof(IsSavingUserData));
            }
        }

        /// <summary>
        /// Set to true only by CheckForExistingBankContact once no duplicate is found. It is reset
        /// by ProcessKeySubmissionResult on credential or backend errors, which sends the user back
        /// to the user-data step.
        /// </summary>
        public bool HasSavedUserData
        {
            get
            {
                return hasSavedUserData;
            }
            set
            {
                hasSavedUserData = value;
                RaisePropertyChanged(nameof(HasSavedUserData));
            }
        }

        public PasswordType KeyPasswordType
        {
            get
            {
                return keyPasswordType;
            }
            set
            {
                keyPasswordType = value;
                RaisePropertyChanged(nameof(KeyPasswordType));
            }
        }

        /// <summary>
        /// The getter returns an empty string when nothing has been entered, never null, so the
        /// complexity checks below always receive a string.
        /// </summary>
        public string KeyPassword
        {
            get
            {
                return keyPassword != null ? keyPassword.ToPlainString() : string.Empty;
            }
            // Each assignment replaces the secure string and refreshes every rule that depends on
            // it, including the match with KeyPasswordValidation and CanSubmitKey.
            set
            {
                keyPassword = new BACSecureString(value);
                RaisePropertyChanged(nameof(KeyPassword));
                RaisePropertyChanged(() => KeyPasswordHasMinimumLength);
                RaisePropertyChanged(() => KeyPasswordContainsUpperCaseLetters);
                RaisePropertyChanged(() => KeyPasswordContainsLowerCaseLetters);
                RaisePropertyChanged(() => KeyPasswordContainsNumbers);
                RaisePropertyChanged(() => KeyPasswordContainsSpecialCharacters);
                RaisePropertyChanged(() => KeyPasswordMeetsComplexityRequirements);
                RaisePropertyChanged(() => KeyPasswordValidationIsEqual);
                RaisePropertyChanged(() => CanSubmitKey);
            }
        }

        public string KeyPasswordValidation
        {
            get
            {
                return keyPasswordValidation != null ? keyPasswordValidation.ToPlainString() : string.Empty;
            }
            set
            {
                keyPasswordValidation = new BACSecureString(value);
                RaisePropertyChanged(nameof(KeyPasswordValidation));
                RaisePropertyChanged(() => KeyPasswordValidationIsEqual);
                RaisePropertyChanged(() => CanSubmitKey);
            }
        }

        public bool KeyPasswordHasMinimumLength
        {
            get
            {
                if (!string.IsNullOrEmpty(KeyPassword))
                {
                    return KeyPassword.Length >= 8;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool KeyPasswordContainsUpperCaseLetters
        {
            get
            {
                return KeyPassword.ContainsUpperCaseLetters();
            }
        }

        public bool KeyPasswordContainsLowerCaseLetters
        {
            get
            {
                return KeyPassword.ContainsLowerCaseLetters();
            }
        }

        public bool KeyPasswordContainsNumbers
        {
            get
            {
                return KeyPassword.ContainsNumbers();
            }
        }

        public bool KeyPasswordContainsSpecialCharacters
        {
            get
            {
                return KeyPassword.ContainsSpecialCharacters();
            }
        }

        /// <summary>
        /// Requires at least 8 characters and at least three of the four character classes. For
        /// example, "abcdef12" has lowercase letters and numbers, which is 2 and fails, while
        /// "Abcdef12" adds uppercase letters, which is 3 and passes.
        /// </summary>
        public bool KeyPasswordMeetsComplexityRequirements
        {
            get
            {
                if (!KeyPasswordHasMinimumLength)
                {
                    return false;
                }
                else
                {
                    var passedRequirementsCount = 0;

                    if (KeyPasswordContainsUpperCaseLetters)
                    {
                        passedRequirementsCount++;
                    }

                    if (KeyPasswordContainsLowerCaseLetters)
                    {
                        passedRequirementsCount++;
                    }

                    if (KeyPasswordContainsNumbers)
                    {
                        passedRequirementsCount++;
                    }

                    if (KeyPasswordContainsSpecialCharacters)
                    {
                        passedRequirementsCount++;
                    }

                    return passedRequirementsCount >= 3;
                }
            }
        }

        /// <summary>
        /// An empty confirmation is never equal, so two empty fields still give false. Otherwise it
        /// is an ordinal, case-sensitive string comparison against the password.
        /// </summary>
        public bool KeyPasswordValidationIsEqual
        {
            get
            {
                string password = KeyPassword;
                string passwordValidation = KeyPasswordValidation;

                if (!string.IsNullOrEmpty(passwordValidation))
                {
                    return passwordValidation.Equals(password);
                }
                else
                {
                    return false;
                }
            }
        }

        public bool ShouldSavePassword
        {
            get
            {
                return shouldSavePassword;
            }
            // Turning the option on does not take effect at once. It shows a confirmation alert,
            // and the field changes only inside its callbacks. Both callbacks raise the change
            // notification so a toggle the user switched on is redrawn to match the outcome.
            set
            {
                if (value)
                {
                    alertService
                        .ShowConfirmationAlert(
                            NMResources.GetString("add_bank_contact_rdh_method_view_save_password_alert_title"),
                            NMResources.GetString("add_bank_contact_rdh_method_view_save_password_alert_message"),
                            NMResources.GetString("add_bank_contact_rdh_method_view_save_password_alert_decline_title"),
                            NMResources.GetString("add_bank_contact_rdh_method_view_save_password_alert_confirm_title"),
                            () =>
                                {
                                    // The first callback, which goes with the decline button title
                                    // passed above, leaves saving switched off.
                                    shouldSavePassword = false;
                                    RaisePropertyChanged(nameof(ShouldSavePassword));
                                },
                            () =>
                                {
                                    shouldSavePassword = true;
                                    RaisePropertyChanged(nameof(ShouldSavePassword));
                                }
                        );
                }
                else
                {
                    // Switching the option off needs no confirmation and takes effect at once.
                    shouldSavePassword = value;
                    RaisePropertyChanged(nameof(ShouldSavePassword));
                }
            }
        }

        /// <summary>
        /// Requires the password rules to pass and the confirmation to match. It is used only when
        /// KeyPasswordType is NewPassword.
        /// </summary>
        public bool CanSubmitKey
        {
            get
            {
                if (KeyPasswordMeetsComplexityRequirements && KeyPasswordValidationIsEqual)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsSubmittingKey
        {
            get
            {
                return isSubmittingKey;
            }
            set
            {
                isSubmittingKey = value;
                RaisePropertyChanged(nameof(IsSubmittingKey));
            }
        }

        public bool HasSubmittedKey
        {
            get
            {
                return hasSubmittedKey;
            }
            set
            {
                hasSubmittedKey = value;
                RaisePropertyChanged(nameof(HasSubmittedKey));
            }
        }

        public bool IsOLBorDirectBank
        {
            get
            {
                return isOLBorDirectBank;
            }
            set
            {
                isOLBorDirectBank = value;
                RaisePropertyChanged(nameof(IsOLBorDirectBank));
            }
        }

        public string EMailAddress
        {
            get
            {
                return eMailAddress;
            }
            // Each change re-derives EMailAddressValidationState, which in turn refreshes
            // CanComposeEMail and IsEMailAddressInvalid.
            set
            {
                eMailAddress = value;
                RaisePropertyChanged(nameof(EMailAddress));
                UpdateEMailAddressValidationState();
            }
        }

        public EMailAddressValidation EMailAddressValidationState
        {
            get
            {
                return eMailAddressValidationState;
            }
            set
            {
                eMailAddressValidationState = value;
                RaisePropertyChanged(nameof(EMailAddressValidationState));
                RaisePropertyChanged(() => CanComposeEMail);
                RaisePropertyChanged(() => IsEMailAddressInvalid);
            }
        }

        /// <summary>
        /// False only for Unchecked and Invalid, so an address in the CanBecomeFormallyCorrect
        /// state already enables composing.
        /// </summary>
        public bool CanComposeEMail
        {
            get
            {
                if (EMailAddressValidationState != EMailAddressValidation.Unchecked &&
                    EMailAddressValidationState != EMailAddressValidation.Invalid
                    )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsEMailAddressInvalid
        {
            get
            {
                return EMailAddressValidationState == EMailAddressValidation.Invalid;
            }
        }

        public string InvalidEMailAddressHintText
        {
            get
            {
                return NMResources.GetString("add_bank_contact_rdh_method_view_ini_letter_invalid_email_hint");
            }
        }

        public bool IsProvidingIniLetter
        {
            get
            {
                return isProvidingIniLetter;
            }
            // Raising CanExecuteChanged here disables ProvideIniLetterCommand while a send is
            // running and enables it again afterwards.
            set
            {
                isProvidingIniLetter = value;
                RaisePropertyChanged(nameof(IsProvidingIniLetter));
                ProvideIniLetterCommand.RaiseCanExecuteChanged();
            }
        }

        public bool HasProvidedIniLetter
        {
            get
            {
                return hasProvidedIniLetter;
            }
            set
            {
                hasProvidedIniLetter = value;
                RaisePropertyChanged(nameof(HasProvidedIniLetter));
            }
        }

        /// <summary>
        /// A new command is created on every read, with no can-execute delegate. Executing it
        /// starts the duplicate-contact check.
        /// </summary>
        public IMvxCommand SaveUserDataCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    CheckForExistingBankContact();
                });
            }
        }

        public IMvxCommand SubmitKeyCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SubmitKey();
                },
                () =>
                {
                    // An app password needs no typed input, so the command is always enabled for
                    // it. For a new password, the complexity and match rules decide.
                    if ((KeyPasswordType == PasswordType.AppPassword))
                    {
                        return true;
                    }
                    else
                    {
                        return CanSubmitKey;
                    }
                });
            }
        }

        public IMvxCommand ProvideIniLetterCommand
        {
            get
            {
                // The null-coalescing assignment creates the command on first access and reuses it
                // after that.
                return provideIniLetterCommand = provideIniLetterCommand ?? new MvxCommand(async () =>
                {
                    // Only the exact Valid state may send. CanBecomeFormallyCorrect is turned into
                    // Invalid here so the hint text appears.
                    if (EMailAddressValidationState != EMailAddressValidation.Valid)
                    {
                        string title = NMResources.GetString("add_bank_contact_rdh_method_view_ini_letter_invalid_email_alert_title");
                        string message = NMResources.GetString("add_bank_contact_rdh_method_view_ini_letter_invalid_email_alert_message");

                        alertService.ShowInfoAlert(title, message, "OK");
                        EMailAddressValidationState = EMailAddressValidation.Invalid;
                        return;
                    }

                    IsProvidingIniLetter = true;

                    try
                    {
                        BACSecureString masterKey;

                        // Uses the same passphrase choice as SubmitKey, so the ini letter is
                        // produced with the passphrase that protects the key.
                        if (KeyPasswordType == PasswordType.NewPassword)
                        {
                            masterKey = keyPassword;
                        }
                        else
                        {
                            masterKey = await masterKeyService.GetMasterKeyForUseAsKeyPassphrase();
                        }

                        var credentials = new Credentials(bankContact, masterKey);
                        var iniLetterWasSendSuccessful = await bankContactProcessService.ProvideIniLetterForBankContactViaEmail(credentials, EMailAddress);
                        // The service result decides success, so a false return is shown the same
                        // way as a failure.
                        HasProvidedIniLetter = iniLetterWasSendSuccessful;
                    }
                    catch (CannotGenerateIniLetterException)
                    {
                        HasProvidedIniLetter = false;
                        return;
                    }
                    catch (InternetConnectionNotAvailableException e)
                    {
                        // A connection failure is reported without changing HasProvidedIniLetter,
                        // so any earlier success stays visible.
                        exceptionReportingService.ReportInternetConnectionNotAvailableException(e);
                        return;
                    }
                    catch (Exception e)
                    {
                        HasProvidedIniLetter = false;
                        exceptionReportingService.ReportException(e, true, null, "ProvideIniLetter");
                        return;
                    }
                    finally
                    {
                        // Runs on every path after the busy flag was set, including the early
                        // returns in the catch blocks, so the command is always enabled again.
                        IsProvidingIniLetter = false;
                    }
                }, () =>
                {
                    return !IsProvidingIniLetter;
                });
            }
        }

        public IMvxCommand ShowFinancesViewModelCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Leaves the flow first, a modal close on every platform other than Android
                    // and navigation to RootViewModel on Android. Any synchronization below then
                    // runs after the view has been left.
                    if (deviceInfoService.Platform != NMPlatform.Android)
                    {
                        ChangePresentation(new CloseNavigatedModalViewModelHint());
                    }
                    else
                    {
                        ShowViewModel<RootViewModel>();
                    }

                    // Synchronizes only after a successful key submission. It rebuilds the
                    // credentials from the same passphrase source that SubmitKey recorded on the
                    // contact.
                    if (HasSubmittedKey)
                    {
                        try
                        {
                            Credentials credentials;

                            if (bankContact.Characteristics.IsAppPasswordUsedForKey)
                            {
                                var masterKey = await masterKeyService.GetMasterKeyForUseAsKeyPassphrase();
                                credentials = new Credentials(bankContact, masterKey);
                            }
                            else
                            {
                                credentials = new Credentials(bankContact, keyPassword);
                            }

                            await synchronizationProcessService.SynchronizeDataForBankContact(credentials, null);
                        }
                        catch (Exception e)
                        {
                            exceptionReportingService.ReportException(e, true, null, "ShowFinancesViewModelCommand");
                        }
                    }
                });
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Marks the view as closed before dismissing it, so a key submission still
                    // running will not show alerts or publish messages afterwards.
                    closeWasClicked = true;
                    ChangePresentation(new CloseNavigatedModalViewModelHint());
                });
            }
        }


        //-- Methods (private) --
        private void UpdateEMailAddressValidationState()
        {
            if (string.IsNullOrEmpty(EMailAddress))
            {
                EMailAddressValidationState = EMailAddressValidation.Unchecked;
            }
            else if (eMailAddressValidationService.IsFormallyCorrect(EMailAddress))
            {
                EMailAddressValidationState = EMailAddressValidation.Valid;
            }
            else if (eMailAddressValidationService.CanBecomeFormallyCorrect(EMailAddress))
            {
                EMailAddressValidationState = EMailAddressValidation.CanBecomeFormallyCorrect;
            }
            else
            {
                EMailAddressValidationState = EMailAddressValidation.Invalid;
            }
        }

        /// <summary>
        /// Handles the outcome of SubmitKey. It reports or reacts to the exception, stores a valid
        /// result on the contact and then notifies listeners that finances changed. Exception types
        /// are checked in order and the first match wins.
        /// </summary>
        private async Task ProcessKeySubmissionResult(BankContact bankContact, bool submissionValid, Exception exception = null)
        {
            // After a close nothing is done, not even the finances message.
            if (closeWasClicked)
            {
                return;
            }

            // The bank's key fingerprint is not yet trusted, so the user is asked to confirm it.
            // This alert runs alongside the rest of the method, which still records
            // HasSubmittedKey as false because submissionValid is false here.
            if (exception is UnverifiedFingerprintException)
            {
                var unverifiedFingerprintException = (UnverifiedFingerprintException)exception;

                var confirmationTitle = NMResources.GetString(
                    "alert_title_fingerprint"
                );
                var confirmationMessage = string.Format(NMResources.GetString(
                    "alert_message_fingerprint"),
                    this.bankContact.Name,
                    unverifiedFingerprintException.Fingerprint
                );
                alertService.ShowConfirmationAlert(
                    confirmationTitle,
                    confirmationMessage,
                    NMResources.GetString("alert_ok_fingerprint"),
                    NMResources.GetString("alert_notok_fingerprint"),
                    async () =>
                    {
                        // Accepting stores the fingerprint for this bank code and then runs the
                        // whole submission again, which calls back into this method with the new
                        // result.
                        await publicKeyDataService.UpdatePublicKeyFingerPrint(this.bankContact.BankCode, unverifiedFingerprintException.Fingerprint);

                        SubmitKeyCommand.Execute();
                    },
                    () =>
                    {
                        var declineTitle = NMResources.GetString("alert_title_fingerprint_notok");
                        var declineMessage = NMResources.GetString("alert_message_fingerprint_notok");

                        alertService.ShowInfoAlert(
                            declineTitle,
                            declineMessage,
                            NMResources.GetString("alert_ok_fingerprint_notok"),
                            () =>
                            {
                                // Declining ends the flow the same way as finishing, leaving the
                                // flow without synchronizing because HasSubmittedKey is false.
                                if (ShowFinancesViewModelCommand.CanExecute())
                                {
                                    ShowFinancesViewModelCommand.Execute();
                                }
                            }
                        );
                    }
                );
            }
            else if (exception is InvalidRdhStateException)
            {
                exceptionReportingService.ReportInvalidRdhStateException(exception as InvalidRdhStateException);
            }
            else if (exception is PassphraseNotSetException)
            {
                exceptionReportingService.ReportException(exception, true, null, "ProcessKeySubmissionResult");
            }
            else if (exception is InternetConnectionNotAvailableException)
            {
                exceptionReportingService.ReportInternetConnectionNotAvailableException(exception as InternetConnectionNotAvailableException);
            }
            else if (exception is InvalidCredentialsException)
            {
                HasSavedUserData = false;
                UserIdValidationState = ValueValidationState.Invalid;

                exceptionReportingService.ReportInvalidCredentialsException(exception as InvalidCredentialsException);
            }
            else if (exception is BackendWarningException)
            {
                HasSavedUserData = false;
                exceptionReportingService.ReportBackendWarningException(exception as BackendWarningException, true, "ProcessKeySubmissionResult");
            }
            else if (exception is BackendErrorException)
            {
                HasSavedUserData = false;

                exceptionReportingService.ReportBackendErrorException(exception as BackendErrorException, true, "ProcessKeySubmissionResult");
            }
            else if (exception is UnexpectedBackendException)
            {
                exceptionReportingService.ReportUnexpectedBackendException(exception as UnexpectedBackendException, true, "ProcessKeySubmissionResult");
            }
            else if (exception != null)
            {
                exceptionReportingService.ReportException(exception, true, null, "ProcessKeySubmissionResult");
            }

            if (submissionValid)
            {
                try
                {
                    // The flag is set on the field while the list holds the parameter. SubmitKey
                    // passes the field, so both refer to the same contact.
                    this.bankContact.Characteristics.IsSetupFinished = true;
                    await bankContactDataService.UpdateBankContacts(new List<BankContact>
                            {
                                bankContact
                            });
                }
                catch (UnexpectedDatabaseException e)
                {
                    exceptionReportingService.ReportUnexpectedDatabaseException(e, true, "ProcessKeySubmissionResult");
                }

                // Set even when persisting failed, because the backend has already accepted the
                // key.
                HasSubmittedKey = true;
            }
            else
            {
                HasSubmittedKey = false;
            }

            // Published on both success and failure, so listeners refresh either way.
            IMvxMessenger messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish<UpdateFinancesMessage>(new UpdateFinancesMessage(this));
        }

        /// <summary>
        /// async void, invoked by SaveUserDataCommand. The lookup uses the contact's stripped user
        /// ID, so "#123" and "123" count as the same ID.
        /// </summary>
        private async void CheckForExistingBankContact()
        {
            bool bankContactExists;

            try
            {
                bankContactExists = await bankContactProcessService.CheckForExistingBankContact(
                    bankContact.BankCode,
                    bankContact.UserId,
                    CustomerId
                );
            }
            catch (Exception e)
            {
                // On a lookup failure the error is reported and HasSavedUserData keeps its old
                // value, so the flow does not advance.
                exceptionReportingService.ReportException(e, true, null, "CheckForExistingBankContact");
                return;
            }

            if (bankContactExists)
            {
                string title = NMResources.GetString("alert_title_error");
                string message = NMResources.GetString("alert_message_bankcontact_already_exists");

                alertService.ShowInfoAlert(title, message);
            }
            else
            {
                // Advancing to the key-password step happens only here, once no duplicate contact
                // was found.
                HasSavedUserData = true;
            }
        }

        /// <summary>
        /// async void, invoked by SubmitKeyCommand. It decides the passphrase, records how the key
        /// is protected on the contact, validates the key file with the backend and passes the
        /// result on. It runs again when a fingerprint is accepted.
        /// </summary>
        private async void SubmitKey()
        {
            IsSubmittingKey = true;
            // Starts as the typed password. It is replaced below when the app password is chosen.
            var masterKey = keyPassword;

            if (KeyPasswordType == PasswordType.AppPassword)
            {
                try
                {
                    masterKey = await masterKeyService.GetMasterKeyForUseAsKeyPassphrase();
                    // With an app password the master key is always stored on the contact, and the
                    // flag tells later synchronization to fetch it again.
                    bankContact.KeyPassword = masterKey;
                    bankContact.Characteristics.IsAppPasswordUsedForKey = true;
                }
                catch (KeyNotDecryptedException e)
                {
                    // The busy flag must be cleared before returning, because these early exits
                    // skip the finally block further down.
                    IsSubmittingKey = false;
                    exceptionReportingService.ReportKeyNotDecryptedException(e, true, "SubmitKey");
                    return;
                }
                catch (Exception e)
                {
                    IsSubmittingKey = false;
                    exceptionReportingService.ReportException(e, true, null, "SubmitKey");
                    return;
                }
            }
            else
            {
                // A typed password is stored on the contact only when the user confirmed saving
                // it; otherwise it lives only in this view model's keyPassword.
                if (ShouldSavePassword)
                {
                    bankContact.KeyPassword = masterKey;
                }

                bankContact.Characteristics.IsAppPasswordUsedForKey = false;
            }

            var ok = false;
            var exception = (Exception)null;

            try
            {
                var credentials = new Credentials(bankContact, masterKey);
                ok = await bankContactProcessService.ValidateKeyFileForCredentialsWithBackend(credentials);
            }
            catch (Exception e)
            {
                // The exception is captured instead of reported here, so
                // ProcessKeySubmissionResult can react to each type, for example by asking about
                // an unverified fingerprint.
                exception = e;
            }
            finally
            {
                // Cleared before the result is processed, so the busy indicator is gone before any
                // alert from ProcessKeySubmissionResult appears.
                IsSubmittingKey = false;
            }

            await ProcessKeySubmissionResult(this.bankContact, ok, exception);
        }
    }
}
