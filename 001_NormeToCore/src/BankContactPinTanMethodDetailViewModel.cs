/*
 * Shows one PIN/TAN bank contact and lets the user rename it, open its PIN settings, choose its
 * TAN method, synchronize it or delete it. Init stores the contact id. Each time the view appears,
 * it subscribes to background and app-lock messages, reloads the contact, applies results that
 * child view models left in the data container, and rebuilds the bound section items. Setting
 * BankContact refreshes the TAN method list and selection and raises change notifications for
 * every derived property. A synchronization that returns a TAN challenge hands it to the SCA view
 * model through challengeTempDataService and waits on a TaskCompletionSource. A suspended
 * challenge is serialized into user preferences and resumed on a later Init or appearance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	/// <summary>
	/// Most bindable properties have no backing field and read through BankContact, so bindings
	/// only see new values after BankContact is reassigned or the matching change notification is
	/// raised.
	/// </summary>
	public class BankContactPinTanMethodDetailViewModel : NMViewModel
	{
		/// <summary>
		/// Data container object which is saved to challenge temp data and retrieved when using deeplinks.
		/// </summary>
		public class DataAndTanChallenge //We need a wrapper class to save the challenge in the datacontainer
		{
			private TanChallenge challenge;
			public TanChallenge TanChallenge
			{
				get { return challenge; }
				set { challenge = value; }
			}

			private int? bankContactId;
			public int? BankContactId
			{
				get { return bankContactId; }
				set { bankContactId = value; }
			}
		}

		private readonly IBankContactDataService bankContactDataService;
		private readonly IBankContactProcessService bankContactProcessService;
		private readonly ICredentialsService credentialsService;
		private readonly INMAlertService alertService;
		private readonly IExceptionReportingService exceptionReportingService;
		private readonly IDataContainerService dataContainerService;
		private readonly INMDeviceInfoService deviceInfoService;
		private readonly IChallengeTempDataService challengeTempDataService;
		private readonly IUserPreferencesService userPreferencesService;
		private readonly IMvxJsonConverter jsonConverter;
		private readonly IMvxMessenger messenger;
		private readonly IDDBACContactProcessService ddbacContactProcessService;

		/// <summary>
		/// Id used by UpdateBankContact to load the contact and passed to PinTanServiceViewModel;
		/// set by Init and by a restored challenge that carries an id.
		/// </summary>
		private int bankContactID;

		/// <summary>
		/// <c>string</c> containing the already known datacontainerkey for updating the name of the BankContact with the resulting value
		/// <para>
		/// Needed to update the <see cref="DisplayName" /> of the BankContact correctly after the other viewmodel gets closed.
		/// </para>
		/// </summary>
		private string bankContactDataKey;

		/// <summary>
		/// Key under which the TAN method chooser leaves the chosen index as a string;
		/// OnViewModelWillAppear parses it and clears the key so each result is applied once.
		/// </summary>
		private string requestChallengeDataKey;

		/// <summary>
		/// Null means not subscribed; SubscribeToMessages checks these before subscribing and Reset
		/// unsubscribes and nulls them.
		/// </summary>
		private MvxSubscriptionToken backgroundMessageToken;
		private MvxSubscriptionToken applockedMessageToken;

		public BankContactPinTanMethodDetailViewModel(IBankContactDataService bankContactDataService, IBankContactProcessService bankContactProcessService, ICredentialsService credentialsService, INMAlertService alertService, IExceptionReportingService exceptionReportingService, IDataContainerService dataContainerService, INMDeviceInfoService deviceInfoService, IChallengeTempDataService challengeTempDataService, IUserPreferencesService userPreferencesService, IMvxJsonConverter converter, IMvxMessenger messenger, IDDBACContactProcessService ddbacContactProcessService)
		{
			this.bankContactDataService = bankContactDataService;
			this.bankContactProcessService = bankContactProcessService;
			this.credentialsService = credentialsService;
			this.alertService = alertService;
			this.exceptionReportingService = exceptionReportingService;
			this.dataContainerService = dataContainerService;
			this.deviceInfoService = deviceInfoService;
			this.challengeTempDataService = challengeTempDataService;
			this.userPreferencesService = userPreferencesService;
			this.jsonConverter = converter;
			this.messenger = messenger;
			this.ddbacContactProcessService = ddbacContactProcessService;
		}

		private BankContact bankContact;

		public BankContact BankContact
		{
			get { return bankContact; }
			set
			{
				// The field must be assigned first because UpdateAvailableAndSelectedTanMethod
				// reads BankContact; that call also sets SelectedTANMethodDisplayStringIndex,
				// which can verify the TAN method and save the contact.
				bankContact = value;
				UpdateAvailableAndSelectedTanMethod();

				// DisplayName, Pin, BankCode, CustomerId and HasSetPasswordString dereference
				// BankContact without a null check, so bindings need a loaded contact before they
				// read them.
				RaisePropertyChanged(() => BankContact);
				RaisePropertyChanged(() => DisplayName);
				RaisePropertyChanged(() => DateOfLastSyncDisplayString);
				RaisePropertyChanged(() => BankCode);
				RaisePropertyChanged(() => UserIdHint);
				RaisePropertyChanged(() => UserId);
				RaisePropertyChanged(() => HasCustomerId);
				RaisePropertyChanged(() => CustomerIdHint);
				RaisePropertyChanged(() => CustomerId);
				RaisePropertyChanged(() => HasSetPasswordString);
				RaisePropertyChanged(() => Pin);
				RaisePropertyChanged(() => TanMethodDisplayString);
			}
		}

		IList<BankContactDetailSectionItem> bankContactDetails;
		public IList<BankContactDetailSectionItem> BankContactDetails
		{
			get { return bankContactDetails; }

			set
			{
				bankContactDetails = value;

				RaisePropertyChanged(() => BankContactDetails);
			}
		}

		/// <summary>
		/// Falls back to the bank's Name when no display name is set, e.g. DisplayName "" and Name
		/// "Bank A" gives "Bank A".
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (string.IsNullOrEmpty(BankContact.DisplayName))
				{
					return BankContact.Name;
				}

				return BankContact.DisplayName;
			}

			// Writes through to the contact only; UpdateBankContactName also patches the already
			// built name row so the list shows the change.
			set
			{
				BankContact.DisplayName = value;

				RaisePropertyChanged(() => Name);
			}
		}

		/// <summary>
		/// Returns the PIN as plain text, or null when none is stored; setting wraps the text in a
		/// new BACSecureString.
		/// </summary>
		public string Pin
		{
			get
			{
				return BankContact.Pin?.GetPlainString();
			}

			set
			{
				BankContact.Pin = new BACSecureString(value);

				RaisePropertyChanged(() => Pin);
			}
		}

		public string Name
		{
			get
			{
				return BankContact.Name;
			}
		}

		/// <summary>
		/// Formatted in local time as a natural German date string; empty when no contact is
		/// loaded.
		/// </summary>
		public string DateOfLastSyncDisplayString
		{
			get
			{
				if (BankContact == null)
				{
					return string.Empty;
				}

				return BankContact.DateOfLastSync.ToNaturalGermanDateStringInLocalTime();
			}
		}

		public string BankCode
		{
			get
			{
				if (!string.IsNullOrEmpty(BankContact.BankCode))
				{
					return BankContact.BankCode;
				}

				return string.Empty;
			}
		}

		public string UserIdHint
		{
			get
			{
				if (BankContact == null)
				{
					return string.Empty;
				}

				return BankContact.UserIdName;
			}
		}

		public string UserId
		{
			get
			{
				if (BankContact == null)
				{
					return string.Empty;
				}

				return BankContact.UserId;
			}
		}

		/// <summary>
		/// True only when the contact has a non-empty label for a customer id; CustomerIdHint
		/// relies on this check for its null handling.
		/// </summary>
		public bool HasCustomerId
		{
			get
			{
				return BankContact == null ? false : !string.IsNullOrEmpty(BankContact.CustomerIdName);
			}
		}

		public string CustomerIdHint
		{
			get
			{
				if (!HasCustomerId)
				{
					return string.Empty;
				}

				return BankContact.CustomerIdName;
			}
		}

		public string CustomerId
		{
			get
			{
				if (!string.IsNullOrEmpty(BankContact.CustomerId))
				{
					return BankContact.CustomerId;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Tests the secure PIN's length without turning it into plain text; the PIN row in
		/// UpdateDataThatIsPassedThroughViewModels makes the same choice from the plain string.
		/// </summary>
		public string HasSetPasswordString
		{
			get
			{
				if (this.BankContact.Pin != null && this.BankContact.Pin.Length > 0)
				{
					return NMResources.GetString("bank_contact_pin_tan_method_detail_view_password_set");
				}
				else
				{
					return NMResources.GetString("bank_contact_pin_tan_method_detail_view_password_not_set");
				}
			}
		}

		/// <summary>
		/// True only with more than one method, e.g. one available method gives false because there
		/// is nothing to choose.
		/// </summary>
		public bool HasTanMethod
		{
			get
			{
				if (BankContact != null && BankContact.Characteristics.AvailableTANMethods != null && BankContact.Characteristics.AvailableTANMethods.Count > 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public string TanMethodDisplayString
		{
			get
			{
				if (BankContact?.SelectedTANMethod != null)
				{
					return BankContact.SelectedTANMethod.DisplayString;
				}

				return string.Empty;
			}
			// Needs a selected TAN method; it renames that method object rather than selecting
			// another one.
			set
			{
				BankContact.SelectedTANMethod.DisplayString = value;
			}
		}

		public string TanMethodHint
		{
			get
			{
				return NMResources.GetString("bank_contact_pin_tan_method_detail_view_tan_title");
			}
		}

		/// <summary>
		/// Starts as one empty entry so a bound picker always has an element;
		/// UpdateAvailableAndSelectedTanMethod replaces it.
		/// </summary>
		private string[] availableTanMethodsDisplayStrings = new string[] { string.Empty };
		public string[] AvailableTanMethodsDisplayStrings
		{
			get
			{
				return availableTanMethodsDisplayStrings;
			}
			set
			{
				availableTanMethodsDisplayStrings = value;

				RaisePropertyChanged(() => AvailableTanMethodsDisplayStrings);
			}
		}

		/// <summary>
		/// -1 means nothing selected yet.
		/// </summary>
		private int selectedTANMethodDisplayStringIndex = -1;
		/// <summary>
		/// Last accepted index, passed to UpdateSelectedTANMethodForBankContact so a failed
		/// verification can tell re-applying the current choice from a new one.
		/// </summary>
		private int oldSelectedTANMethodDisplayStringIndex = -1;
		public int SelectedTANMethodDisplayStringIndex
		{
			get
			{
				return selectedTANMethodDisplayStringIndex;
			}
			set
			{
				// A rejected change returns before anything is stored or raised, e.g. old index 1,
				// user picks 2, verification throws, so the index stays 1.
				if (!UpdateSelectedTANMethodForBankContact(value, oldSelectedTANMethodDisplayStringIndex))
				{
					return;
				}

				selectedTANMethodDisplayStringIndex = value;
				RaisePropertyChanged(() => SelectedTANMethodDisplayStringIndex);
				RaisePropertyChanged(() => TanMethodDisplayString);

				// Updated last so the next change compares against this accepted value.
				oldSelectedTANMethodDisplayStringIndex = value;
			}
		}

		bool isProcessing;
		public bool IsProcessing
		{
			get { return isProcessing; }

			set
			{
				isProcessing = value;

				RaisePropertyChanged(() => IsProcessing);
			}
		}

		public IMvxCommand EditNameCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// A fresh key per edit, so OnViewModelWillAppear only applies the name written
					// for this request.
					bankContactDataKey = Guid.NewGuid().ToString();

					ShowViewModel<AbstractNameSelectionViewModel>(new AbstractNameSelectionViewModel.Input()
					{
						Title = NMResources.GetString("bank_contact_name_placeholder"),
						NameDataContainerKey = bankContactDataKey,
						DefaultName = BankContact.Name,
						CurrentName = BankContact.DisplayName
					});
				});
			}
		}

		public IMvxCommand ShowPinTanMethodPasswordSettingsViewModelCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					int? bankContactId = this.BankContact.Id;
					// Requires a stored contact id; Value throws InvalidOperationException when Id
					// is null.
					ShowViewModel<BankContactPinTanPasswordSettingsViewModel>(new { bankContactId = bankContactId.Value });
				});
			}
		}

		public IMvxCommand EditPINCommand
		{
			get
			{
				return new MvxCommand(() => { });
			}
		}

		public IMvxCommand EditTanCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					requestChallengeDataKey = Guid.NewGuid().ToString();

					int? bankContactId = this.BankContact.Id;
					// Passes the current index so the chooser can preselect it, along with the key
					// under which it returns the chosen index.
					ShowViewModel<BankContactChooseTanMethodViewModel>(new { bankContactId = bankContactId.Value, selectedTanMethodId = selectedTANMethodDisplayStringIndex, tanMethodDataContainerKey = requestChallengeDataKey });
				});
			}
		}

		public IMvxCommand ShowServiceViewModelCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// Uses the id from Init or a restored challenge rather than BankContact.Id.
					ShowViewModel<PinTanServiceViewModel>(new PinTanServiceViewModel.Input(bankContactID));
				});
			}
		}

		public IMvxCommand SynchronizeContactCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					// Ignores taps while a run is in progress; IsProcessing is only set after
					// credentials have been obtained.
					if (IsProcessing)
					{
						return;
					}

					await SynchronizeBankContact();
				});
			}
		}

		public IMvxCommand UpdateContactAndCloseViewModelCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					// Saves the edits made through bound setters before the view closes.
					await bankContactDataService.UpdateBankContacts(new List<BankContact> { BankContact });

					Close(this);
				});
			}
		}

		/// <summary>
		/// Updates the name of the BankContact with the given name.
		/// </summary>
		/// <param name="newName"><c>string</c> containing the new name.</param>
		private void UpdateBankContactName(string newName)
		{
			// The setter stores newName even when empty; the getter then falls back to Name, which
			// the row below mirrors.
			DisplayName = newName;

			if (string.IsNullOrEmpty(newName))
			{
				// Section 0, item 0 is the name row built in
				// UpdateDataThatIsPassedThroughViewModels, so BankContactDetails must already
				// exist.
				BankContactDetails[0].BankContactDetailItems[0].Value = BankContact.Name;
			}
			else
			{
				BankContactDetails[0].BankContactDetailItems[0].Value = newName;
			}

			RaisePropertyChanged(() => BankContactDetails);
		}

		/// <summary>
		/// Create <see cref="BankContactDetailSectionItem"/> and add according data.
		/// </summary>
		private void UpdateDataThatIsPassedThroughViewModels()
		{
			// Builds both sections from the current property values, so it must run after the
			// contact is loaded; the name row must stay first in the first section because
			// UpdateBankContactName writes to it by index.
			List<BankContactDetailSectionItem> bankContactDetailSectionItems = new List<BankContactDetailSectionItem>();

			BankContactDetailSectionItem generalBankContactDetailItem = new BankContactDetailSectionItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_general_title"),
				BankContactDetailItems = new List<BankContactDetailItem>()
			};

			BankContactDetailItem nameBankContactDetailItem = new BankContactDetailItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_name_title"),
				Value = DisplayName,
				Command = EditNameCommand
			};

			BankContactDetailItem synchronizedBankContactDetailItem = new BankContactDetailItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_synchronized_title"),
				Value = DateOfLastSyncDisplayString
			};

			generalBankContactDetailItem.BankContactDetailItems.Add(nameBankContactDetailItem);
			generalBankContactDetailItem.BankContactDetailItems.Add(synchronizedBankContactDetailItem);

			BankContactDetailSectionItem credentialsBankContactDetailSectionItem = new BankContactDetailSectionItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_access_security_title"),
				BankContactDetailItems = new List<BankContactDetailItem>()
			};

			BankContactDetailItem bankCodeBankContactDetailItem = new BankContactDetailItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_bank_code_title"),
				Value = BankCode
			};

			BankContactDetailItem userDetailBankContactDetailItem = new BankContactDetailItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_customer_title"),
				Value = UserId
			};

			// Shows only whether a PIN is set, never the PIN itself.
			BankContactDetailItem pinBankContactDetailItem = new BankContactDetailItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_pin_hint"),
				Value = string.IsNullOrEmpty(Pin) ? NMResources.GetString("bank_contact_pin_tan_method_detail_view_password_not_set") : NMResources.GetString("bank_contact_pin_tan_method_detail_view_password_set"),
				Command = ShowPinTanMethodPasswordSettingsViewModelCommand
			};

			BankContactDetailItem tanBankContactDetailItem = new BankContactDetailItem()
			{
				Title = NMResources.GetString("bank_contact_pin_tan_method_detail_view_tan_title"),
				Value = TanMethodDisplayString,
				Command = EditTanCommand
			};

			credentialsBankContactDetailSectionItem.BankContactDetailItems.Add(bankCodeBankContactDetailItem);
			credentialsBankContactDetailSectionItem.BankContactDetailItems.Add(userDetailBankContactDetailItem);
			credentialsBankContactDetailSectionItem.BankContactDetailItems.Add(pinBankContactDetailItem);
			credentialsBankContactDetailSectionItem.BankContactDetailItems.Add(tanBankContactDetailItem);

			bankContactDetailSectionItems.Add(generalBankContactDetailItem);
			bankContactDetailSectionItems.Add(credentialsBankContactDetailSectionItem);

			// Assigned as a whole so the setter raises a single change notification.
			BankContactDetails = bankContactDetailSectionItems;
		}

		public IMvxCommand RemoveBankContactCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					AskIfWeShouldRemoveBankContact();
				});
			}
		}

		private void AskIfWeShouldRemoveBankContact()
		{
			string title = NMResources.GetString("alert_title_remove_bank_contact");
			string message = NMResources.GetString("alert_message_remove_bank_contact");
			string okButtonTitle = NMResources.GetString("alert_button_ok");
			string cancelButtonTitle = NMResources.GetString("alert_button_cancel");

			// Deletion runs only on confirm; cancel does nothing.
			alertService.ShowConfirmationAlert(title, message, okButtonTitle, cancelButtonTitle, Action_DeleteBankContact, () => { });
		}
		#region Init and Reset

		/// <summary>
		/// async void, so navigation does not wait for it; a saved challenge is resumed first, and
		/// the assignment below then overrides any id the challenge restored with the navigation
		/// parameter.
		/// </summary>
		public async void Init(int bankContactId)
		{
			//We need to check if we are called from the deeplinking to go back to this page from the SCA page
			if (userPreferencesService.HasTanChallenge)
			{
				//load serialized string
				string json = userPreferencesService.GetAndClearSavedTanChallengeData();
				// GetAndClearSavedTanChallengeData also clears the stored data, so the same
				// challenge is not resumed again by OnViewModelWillAppear.
				await StoreTanChallengeSavedAsJson(json);
			}

			bankContactID = bankContactId;
		}

		/// <summary>
		/// Order matters: subscribe, resume any saved challenge, reload the contact, apply child
		/// results, then rebuild the rows from the final values.
		/// </summary>
		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			SubscribeToMessages();

			//We need to check if we are called from the deeplinking to go back to this page from the SCA page
			if (userPreferencesService.HasTanChallenge)
			{
				//load serialized string
				string json =  userPreferencesService.GetAndClearSavedTanChallengeData();
				await StoreTanChallengeSavedAsJson(json);
			}

			// Reloads so changes made while other views were shown, such as a new PIN, are picked
			// up.
			await UpdateBankContact();

			// Runs only when this view started a name edit and a result is present; the key is
			// cleared so the name is applied once.
			if (bankContactDataKey != null && dataContainerService.TryGetData(bankContactDataKey, true, out string result))
			{
				UpdateBankContactName(result);

				bankContactDataKey = null;
			}

			if (requestChallengeDataKey != null && dataContainerService.TryGetData(requestChallengeDataKey, true, out string pinNumber))
			{
				// int.Parse throws FormatException on non-numeric data; the setter verifies the
				// method and saves the contact.
				SelectedTANMethodDisplayStringIndex = int.Parse(pinNumber);

				requestChallengeDataKey = null;
			}

			// Last, so the rows reflect the reloaded contact, the new name and the new TAN method.
			UpdateDataThatIsPassedThroughViewModels();
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			// Pairs with SubscribeToMessages so the handlers only run while the view is shown.
			Reset();
		}

		private void SubscribeToMessages()
		{
			// Checks keep repeated appearances from adding duplicate subscriptions.
			if (backgroundMessageToken == null)
			{
				backgroundMessageToken = messenger.Subscribe<NMAppDidEnterBackgroundMessage>(OnAppDidEnterBackground);
			}
			if (applockedMessageToken == null)
			{
				applockedMessageToken = messenger.Subscribe<AppLockedMessage>(OnAppLocked);
			}
		}

		private void OnAppDidEnterBackground(NMAppDidEnterBackgroundMessage message)
		{
			// Android signals leaving through the background message and iOS through the app-lock
			// message; each sets the same preference flag.
			if (deviceInfoService.Platform == NMPlatform.Android)
			{
				userPreferencesService.HasLeftApplicationOnTanChallenge = true;
			}
		}

		private void OnAppLocked(AppLockedMessage message)
		{
			if (deviceInfoService.Platform == NMPlatform.iOS)
			{
				userPreferencesService.HasLeftApplicationOnTanChallenge = true;
			}
		}

		private void Reset()
		{
			//We need to unsubscribe from the messages that we subscribed

			if (backgroundMessageToken != null)
			{
				messenger.Unsubscribe<NMAppDidEnterBackgroundMessage>(backgroundMessageToken);
				backgroundMessageToken = null;
			}
			if (applockedMessageToken != null)
			{
				messenger.Unsubscribe<AppLockedMessage>(applockedMessageToken);
				applockedMessageToken = null;
			}
		}

		#endregion
		#region helpers

		/// <summary>
		/// Updates the <see cref="bankContact"/> from the <see cref="bankContactDataService"/>.
		/// </summary>
		private async Task UpdateBankContact()
		{
			// Failures are reported and swallowed, leaving BankContact at its previous value.
			try
			{
				BankContact = await bankContactDataService.GetBankContact(bankContactID);
			}
			catch (Exception ex)
			{
				exceptionReportingService.ReportException(ex);
			}
		}

		/// <summary>
		/// Tries to update the <see cref="BankContact"/> <see cref="SelectedTANMethodDisplayStringIndex"/>.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="BankContact"/> <see cref="SelectedTANMethodDisplayStringIndex"/> could update, otherwise <c>false</c>.</returns>
		/// <param name="newIndex">Containing the new index.</param>
		/// <param name="oldIndex">Containing the old index.</param>
		private bool UpdateSelectedTANMethodForBankContact(int newIndex, int oldIndex)
		{
			// Out-of-range indexes are accepted without verifying or saving, e.g. with three
			// methods, -1 or 3 returns true and the setter stores it.
			if (newIndex < 0 || newIndex >= AvailableTanMethodsDisplayStrings.Length)
			{
				return true;
			}

			string newDisplayString = AvailableTanMethodsDisplayStrings[newIndex];

			try
			{
				// A thrown exception means the bank code and method combination was not accepted.
				bankContactProcessService.VerifyTanMethod(BankContact.BankCode, newDisplayString);
			}
			catch (Exception ex)
			{
				exceptionReportingService.ReportException(ex);
				// True only when re-applying the last accepted index, which is the case when
				// UpdateAvailableAndSelectedTanMethod sets both indexes to one value, so loading a
				// contact still succeeds if verification fails.
				return newIndex == oldIndex;
			}

			// Matched by display string and the first match wins; with no match the previous
			// selection stays but the result is still true.
			foreach (TANMethod tanMethod in BankContact.Characteristics.AvailableTANMethods)
			{
				if (tanMethod.DisplayString.Equals(newDisplayString))
				{
					BankContact.SelectedTANMethod = tanMethod;

					break;
				}
			}

			//we want to save the new TanMethodForBankContact whenever it was successful
			bankContactDataService.UpdateBankContacts(new List<BankContact> { BankContact });

			return true;
		}

		/// <summary>
		/// Updates the available TAN methods and the selected TAN method of the <see cref="BankContact"/>.
		/// </summary>
		private void UpdateAvailableAndSelectedTanMethod()
		{
			// Also requires Characteristics to be non-null; otherwise the list resets to one empty
			// entry at index 0.
			if (BankContact != null && BankContact.Characteristics.AvailableTANMethods != null && BankContact.Characteristics.AvailableTANMethods.Count > 0)
			{
				AvailableTanMethodsDisplayStrings = BankContact.Characteristics.AvailableTANMethods.ToArrayOfDisplayStrings();

				if (BankContact.SelectedTANMethod != null)
				{
					int index = TANMethodExtensionMethods.IndexOfTanMethod(BankContact.Characteristics.AvailableTANMethods, BankContact.SelectedTANMethod);
					// The chained assignment sets the old index first, so the setter sees equal
					// indexes; a selected method missing from the list, index -1, falls back to 0.
					SelectedTANMethodDisplayStringIndex = oldSelectedTANMethodDisplayStringIndex = index < 0 ? 0 : index;
				}
				else
				{
					SelectedTANMethodDisplayStringIndex = oldSelectedTANMethodDisplayStringIndex = 0;
				}
			}
			else
			{
				AvailableTanMethodsDisplayStrings = new string[] { string.Empty };
				SelectedTANMethodDisplayStringIndex = oldSelectedTANMethodDisplayStringIndex = 0;
			}
		}

		//Command called when the bank contact wants to be removed
		private async void Action_DeleteBankContact()
		{
			// Errors during removal are reported inside RemoveBankContact, so the view still
			// closes afterwards.
			await RemoveBankContact();

			if (deviceInfoService.FormFactor == NMFormFactor.Phone && deviceInfoService.Platform == NMPlatform.iOS)
			{
				// Only iOS phones publish UpdateFinancesMessage before closing.
				messenger.Publish(new UpdateFinancesMessage(this));
			}

			Close(this);
		}

		/// <summary>
		/// Removes the <see cref="bankContact"/> and related data.
		/// </summary>
		private async Task RemoveBankContact()
		{
			try
			{
				// Requires a stored contact id; Value throws for a null Id, which is reported
				// below.
				await bankContactProcessService.RemoveBankContactAndRelatedData(BankContact.Id.Value);
			}
			catch (Exception ex)
			{
				exceptionReportingService.ReportException(ex);
			}
		}

		/// <summary>
		/// Synchronizes the <see cref="BankContact"/> and lets the user answer a resulting TAN challenge.
		/// </summary>
		/// <returns>A <see cref="Task"/>.</returns>
		private async Task SynchronizeBankContact()
		{
			try
			{
				// No credentials ends the run quietly; IsProcessing is still reset by the finally
				// block.
				Credentials credentials = await credentialsService.GetCredentialsForBankContact(BankContact);

				if (credentials == null)
				{
					return;
				}

				IsProcessing = true;

				// A null challenge means the bank finished without a TAN, so the contact is
				// reloaded and the rows rebuilt.
				TanChallenge challenge = await bankContactProcessService.SynchronizeBankContact(credentials);

				if (challenge == null)
				{
					await UpdateBankContact();
					UpdateDataThatIsPassedThroughViewModels();
					return;
				}

				// Handed to challengeTempDataService with the challenge; this method waits below
				// until it is completed with a TanChallengeResult.
				TaskCompletionSource<TanChallengeResult> tcs = new TaskCompletionSource<TanChallengeResult>();

				BACContact contact = await ddbacContactProcessService.GetBACContact(BankContact, true, true, false);
				BACTwoStepProcedure tanMethod = contact.GetActiveTanMethod();

				// The last argument is true only when the active TAN procedure uses the photo
				// format.
				var activeDataKey = challengeTempDataService.StoreChallenge(challenge, DisplayName, tcs, tanMethod != null && tanMethod.TANFormat == BTxF_TANFormat.Photo);

				this.ShowViewModel<SCASecurityCheckViewModel>(new SCASecurityCheckViewModel.Input(activeDataKey));
				var challengeResult = await tcs.Task;

				// Success completes the synchronization; Error and any unknown value throw a
				// general exception; Cancelled throws ChallengeResponseCancelledException;
				// Suspended saves the challenge for a later resume.
				switch (challengeResult)
				{
					case TanChallengeResult.Success:
						await bankContactProcessService.FinishSynchronizeBankContact(challenge);
						break;
					case TanChallengeResult.Error:
					default:
						throw new System.Exception("Error in TAN-Challenge result.");
					case TanChallengeResult.Cancelled:
						throw new ChallengeResponseCancelledException();
					case TanChallengeResult.Suspended:
						StoreTanChallengeInTempData(challenge, BankContact);
						break;
				}
			}
			catch (Exception ex)
			{
				// Every failure, including a cancelled challenge, is reported here and not
				// rethrown to the command.
				exceptionReportingService.ReportException(ex);
			}
			finally
			{
				IsProcessing = false;
			}
		}

		/// <summary>
		/// Lets the user answer the given TAN challenge and finishes the synchronization.
		/// </summary>
		/// <returns>A <see cref="Task"/>.</returns>
		/// <param name="challenge">The TAN challenge to answer.</param>
		private async Task FinishSynchronizeBankContact(TanChallenge challenge)
		{
			// Same challenge handling as the second half of SynchronizeBankContact, applied to a
			// challenge that already exists, as when resuming a saved one.
			try
			{
				IsProcessing = true;

				TaskCompletionSource<TanChallengeResult> tcs = new TaskCompletionSource<TanChallengeResult>();

				BACContact contact = await ddbacContactProcessService.GetBACContact(BankContact, true, true, false);
				BACTwoStepProcedure tanMethod = contact.GetActiveTanMethod();

				var activeDataKey = challengeTempDataService.StoreChallenge(challenge, DisplayName, tcs, tanMethod != null && tanMethod.TANFormat == BTxF_TANFormat.Photo);

				this.ShowViewModel<SCASecurityCheckViewModel>(new SCASecurityCheckViewModel.Input(activeDataKey));
				var challengeResult = await tcs.Task;

				switch (challengeResult)
				{
					case TanChallengeResult.Success:
						await bankContactProcessService.FinishSynchronizeBankContact(challenge);
						break;
					case TanChallengeResult.Error:
					default:
						throw new System.Exception("Error in TAN-Challenge result.");
					case TanChallengeResult.Cancelled:
						throw new ChallengeResponseCancelledException();
					case TanChallengeResult.Suspended:
						StoreTanChallengeInTempData(challenge, BankContact);
						break;
				}
			}
			catch (Exception ex)
			{
				exceptionReportingService.ReportException(ex);
			}
			finally
			{
				IsProcessing = false;
			}
		}

		/// <summary>
		/// Saves the TAN challenge together with the id of the bank contact, so it can be resumed later.
		/// </summary>
		/// <param name="challenge">The TAN challenge.</param>
		/// <param name="contact">The bank contact the challenge belongs to.</param>
		private void StoreTanChallengeInTempData(TanChallenge challenge, BankContact contact)
		{
			// BankContactId is null when no contact is given.
			DataAndTanChallenge dataAndTanChallenge = new DataAndTanChallenge()
			{
				TanChallenge = challenge,
				BankContactId = contact?.Id
			};

			string json = jsonConverter.SerializeObject(dataAndTanChallenge);
			// Tagged as a synchronize challenge; Init and OnViewModelWillAppear detect it through
			// HasTanChallenge.
			userPreferencesService.SaveTanChallengeData(json, TypeOfTanChallenge.Synchronize);
		}

		#region StoreSerializedTanChallenge

		/// <summary>
		/// Restores the TAN challenge saved as json string and finishes it.
		/// </summary>
		/// <returns>A <see cref="Task"/>.</returns>
		/// <param name="jsonString">Serialized tan challenge.</param>
		private async Task StoreTanChallengeSavedAsJson(string jsonString)
		{
			//we need to check if it is the DataAndTanChallenge which we need to load
			DataAndTanChallenge dataAndTanChallenge = jsonConverter.DeserializeObject<DataAndTanChallenge>(jsonString);
			// The saved JSON must hold a DataAndTanChallenge as written by
			// StoreTanChallengeInTempData.
			TanChallenge challenge = dataAndTanChallenge.TanChallenge;
			int? bankContactId = dataAndTanChallenge.BankContactId;

			// With an id the matching contact is loaded before resuming; without one the current
			// id and contact are used.
			if (bankContactId.HasValue)
			{
				this.bankContactID = bankContactId.Value;
				await UpdateBankContact();
			}

			// Sends the restored challenge through the SCA screen again and finishes or re-saves
			// it depending on the result.
			await FinishSynchronizeBankContact(challenge);
		}
		#endregion
		#endregion
	}
}
