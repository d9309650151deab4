/*
 * Shows and edits an address record as a view model with three titled sections: bank contact,
 * postal address and contact data. Each editable field opens a separate selection screen, handing
 * it a newly generated container key. When this view model reappears, it reads back any value
 * stored under a pending key, writes it into the shared AddressData object and rebuilds the
 * section list. Every property change re-runs validation, which caches the result for the
 * change-address command and reports it through an optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class AddressDetailsViewModel : NMViewModel, INMCloseableViewModel
	{
		#region Members

		readonly IAddressDataBackendService _addressDataBackendService;
		readonly IBankContactDataService _bankContactDataService;
		readonly ICredentialsService _credentialsService;
		readonly IDataContainerService _dataContainerService;
		readonly IEMailAddressValidationService _eMailAddressValidationService;
		AddressData _addressData;
		/// <summary>
		/// Each container key is non-null only between opening an edit screen and picking up its
		/// result in OnViewModelWillAppear.
		/// </summary>
		string _phoneNumberContainerKey;
		string _emailContainerKey;
		/// <summary>
		/// Cached result of the last ValidateInput run; CanChangeAddress reads it instead of
		/// revalidating.
		/// </summary>
		bool _isInputValid;
		IList<AddressDetailsSectionItem> _addressDetails;
		/// <summary>
		/// Invoked with the result after every validation, whether or not the result changed.
		/// </summary>
		Action<bool> _onInputValidChanged;
		string _streetContainerKey, _streetNrContainerKey, _postalCodeContainerKey, _cityContainerKey;

		#endregion

		public AddressDetailsViewModel
			(
				IAddressDataBackendService addressDataBackendService, 
				IBankContactDataService bankContactDataService, 
				ICredentialsService credentialsService, 
				IDataContainerService dataContainerService, 
				IEMailAddressValidationService eMailAddressValidationService)
		{
			_addressDataBackendService = addressDataBackendService;
			_bankContactDataService = bankContactDataService;
			_credentialsService = credentialsService;
			_dataContainerService = dataContainerService;
			_eMailAddressValidationService = eMailAddressValidationService;
		}

		/// <summary>
		/// The value goes through the AddressData setter, so bindings are notified and validation
		/// runs once before any field is edited.
		/// </summary>
		public void Init (AddressData addressData)
		{
			AddressData = addressData;
		}

		public override void OnViewModelWillAppear ()
		{
			base.OnViewModelWillAppear ();
			
			string newValue;
			// A key is cleared only after its value is read, so each edit result is applied once;
			// if TryGetData fails, the key stays set and the read is tried again on the next
			// appearance.
			if (_streetContainerKey != null && _dataContainerService.TryGetData (_streetContainerKey, true, out newValue)) {
				Street = newValue;
				_streetContainerKey = null;
			}
			if (_streetNrContainerKey != null && _dataContainerService.TryGetData (_streetNrContainerKey, true, out newValue)) {
				StreetNr = newValue;
				_streetNrContainerKey = null;
			}
			if (_postalCodeContainerKey != null && _dataContainerService.TryGetData (_postalCodeContainerKey, true, out newValue)) {
				PostalCode = newValue;
				_postalCodeContainerKey = null;
			}
			if (_cityContainerKey != null && _dataContainerService.TryGetData (_cityContainerKey, true, out newValue)) {
				City = newValue;
				_cityContainerKey = null;
			}
			if (_phoneNumberContainerKey != null && _dataContainerService.TryGetData (_phoneNumberContainerKey, true, out newValue)) {
				PhoneNumber = newValue;
				_phoneNumberContainerKey = null;
			}
			if (_emailContainerKey != null && _dataContainerService.TryGetData (_emailContainerKey, true, out newValue)) {
				Email = newValue;
				_emailContainerKey = null;
			}
			// Rebuilt on every appearance because the item values are copied into new items rather
			// than bound, so edited values only show after this call.
			BuildAddressDetails ();
		}

		#region Accessors

		AddressData AddressData {
			get { return _addressData; }
			// Raises every field-backed property at once because all of them read through this one
			// object.
			set {
				_addressData = value;
				RaisePropertyChanged (() => BankContactName);
				RaisePropertyChanged (() => CustomerId);
				RaisePropertyChanged (() => Street);
				RaisePropertyChanged (() => StreetNr);
				RaisePropertyChanged (() => PostalCode);
				RaisePropertyChanged (() => City);
				RaisePropertyChanged (() => Email);
				RaisePropertyChanged (() => PhoneNumber);
				ValidateInput ();
			}
		}

		public string BankContactName {
			// The null-conditional lets bindings read before Init without throwing; the setters
			// below have no such guard and need Init to have supplied an object.
			get { return _addressData?.BankContactName; }
		}

		public string CustomerId {
			get { return _addressData?.CustomerId; }
		}

		public string Street {
			get { return _addressData?.Street; }
			set {
				// The edit goes into the shared AddressData instance, which DoChangeAddress later
				// passes on as is.
				AddressData.Street = value;
				RaisePropertyChanged (() => Street);
				ValidateInput ();
			}
		}

		public string StreetNr {
			get { return _addressData?.StreetNr; }
			set {
				AddressData.StreetNr = value;
				RaisePropertyChanged (() => StreetNr);
				ValidateInput ();
			}
		}

		public string PostalCode {
			get { return _addressData?.PostalCode; }
			set {
				AddressData.PostalCode = value;
				RaisePropertyChanged (() => PostalCode);
				ValidateInput ();
			}
		}

		public string City {
			get { return _addressData?.City; }
			set {
				AddressData.City = value;
				RaisePropertyChanged (() => City);
				ValidateInput ();
			}
		}

		public string Email {
			get { return _addressData?.EmailAddress; }
			set {
				AddressData.EmailAddress = value;
				RaisePropertyChanged (() => Email);
				ValidateInput ();
			}
		}

		public string PhoneNumber {
			get { return _addressData?.PhoneNumber; }
			set {
				AddressData.PhoneNumber = value;
				RaisePropertyChanged (() => PhoneNumber);
				ValidateInput ();
			}
		}

		public IList<AddressDetailsSectionItem> AddressDetails {
			get { return _addressDetails; }
			set {
				_addressDetails = value;
				RaisePropertyChanged ("AddressDetails");
			}
		}

		/// <summary>
		/// Plain getter and setter with no change notification; a view assigns it to follow
		/// validity.
		/// </summary>
		public Action<bool> OnInputValidChanged {
			get { return _onInputValidChanged; }
			set {
				_onInputValidChanged = value;
			}
		}

		private void ValidateInput ()
		{
			bool isInputValid;
			// Required fields must be non-blank and within their limits, and the phone is checked
			// only when present. For example, Street "Main", StreetNr "5", PostalCode "12345",
			// City "Town", PhoneNumber null and empty Email gives true, while PostalCode "123456"
			// gives false because its length 6 exceeds 5.
			if (string.IsNullOrWhiteSpace (Street) ||
			                Street.Length > 35 ||
			                string.IsNullOrWhiteSpace (StreetNr) ||
			                StreetNr.Length > 10 ||
			                string.IsNullOrWhiteSpace (PostalCode) ||
			                !PostalCode.IsNumeric () ||
			                PostalCode.Length > 5 ||
			                string.IsNullOrWhiteSpace (City) ||
			                City.Length >= 35 ||
			                (!string.IsNullOrEmpty (PhoneNumber) && PhoneNumber.Length >= 35)) {
				isInputValid = false;
			} else if (string.IsNullOrEmpty (Email)) {
				isInputValid = true;
			} else if (Email.Length >= 35) {
				isInputValid = false;
			} else {
				// A non-empty email shorter than 35 characters is valid only if the service
				// accepts its format.
				isInputValid = _eMailAddressValidationService.IsFormallyCorrect (Email);
			}
			_isInputValid = isInputValid;
			// The cached flag is set before the callback runs, so a callback that queries the
			// commands sees the new state.
			_onInputValidChanged?.Invoke (isInputValid);
		}

		void BuildAddressDetails ()
		{
			// Bank contact items get no Command, so they are display-only; address and contact
			// items each open their matching edit screen.
			IList<AddressDetailsSectionItem> sections = new List<AddressDetailsSectionItem> ();

			AddressDetailsSectionItem bankContactSection = new AddressDetailsSectionItem {
				Title = NMResources.GetString ("address_detail_bank_contact"),
				AddressDetailsItems = new List<AddressDetailsItem> ()
			};
			sections.Add (bankContactSection);
			bankContactSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_bank_contact_name"),
				Value = BankContactName
			});
			bankContactSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_customer_id"),
				Value = CustomerId
			});

			AddressDetailsSectionItem addressSection = new AddressDetailsSectionItem {
				Title = NMResources.GetString ("address_detail_address"),
				AddressDetailsItems = new List<AddressDetailsItem> ()
			};
			sections.Add (addressSection);
			addressSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_street"),
				Value = Street,
				Command = EditStreetCommand
			});
			addressSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_street_nr"),
				Value = StreetNr,
				Command = EditStreetNrCommand
			});
			addressSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_postal_code"),
				Value = PostalCode,
				Command = EditPostalCodeCommand
			});
			addressSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_city"),
				Value = City,
				Command = EditCityCommand
			});

			AddressDetailsSectionItem contactSection = new AddressDetailsSectionItem {
				Title = NMResources.GetString ("address_detail_contact"),
				AddressDetailsItems = new List<AddressDetailsItem> ()
			};
			sections.Add (contactSection);
			contactSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_phone_number"),
				Value = PhoneNumber,
				Command = EditPhoneNumberCommand
			});
			contactSection.AddressDetailsItems.Add (new AddressDetailsItem {
				Title = NMResources.GetString ("address_detail_email"),
				Value = Email,
				Command = EditEmailCommand
			});

			// The whole list is replaced and not mutated, so a single property-changed event
			// refreshes the view.
			AddressDetails = sections;
		}

		#endregion

		#region Commands

		public IMvxCommand CloseCommand {
			// A new command object is created on each read of the property.
			get { return new MvxCommand (DoClose); }
		}

		void DoClose ()
		{
			Close (this);
		}

		public IMvxCommand ChangeAddressCommand {
			get {
				// The can-execute check returns the cached validation flag and does not validate
				// again.
				return new MvxCommand (DoChangeAddress, CanChangeAddress);
			}
		}

		void DoChangeAddress ()
		{
			// Passes the AddressData object that all edits were written into.
			ShowViewModel<AddressSecurityCheckViewModel> (this.AddressData);
		}

		bool CanChangeAddress ()
		{
			return _isInputValid;
		}

		public IMvxCommand EditStreetCommand {
			get {
				return new MvxCommand (EditStreet);
			}
		}

		void EditStreet ()
		{
			// A fresh key per edit means a result stored under an earlier key is never read back
			// by this edit.
			_streetContainerKey = Guid.NewGuid ().ToString ();
			// The current value serves as both default and current name for the selection screen.
			ShowViewModel<AbstractNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input {
				Title = NMResources.GetString ("address_detail_street"),
				NameDataContainerKey = _streetContainerKey,
				DefaultName = Street,
				CurrentName = Street
			});
		}

		public IMvxCommand EditStreetNrCommand {
			get {
				return new MvxCommand (EditStreetNr);
			}
		}

		void EditStreetNr ()
		{
			// Same key-then-navigate pattern as street editing; the result is read back in
			// OnViewModelWillAppear.
			_streetNrContainerKey = Guid.NewGuid ().ToString ();
			ShowViewModel<AbstractNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input {
				Title = NMResources.GetString ("address_detail_street_nr"),
				NameDataContainerKey = _streetNrContainerKey,
				DefaultName = StreetNr,
				CurrentName = StreetNr
			});
		}

		public IMvxCommand EditPostalCodeCommand {
			get {
				return new MvxCommand (EditPostalCode);
			}
		}

		void EditPostalCode ()
		{
			// The postal code returns as free text, and ValidateInput checks it for IsNumeric and
			// length when it is assigned.
			_postalCodeContainerKey = Guid.NewGuid ().ToString ();
			ShowViewModel<AbstractNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input {
				Title = NMResources.GetString ("address_detail_postal_code"),
				NameDataContainerKey = _postalCodeContainerKey,
				DefaultName = PostalCode,
				CurrentName = PostalCode
			});
		}

		public IMvxCommand EditCityCommand {
			get {
				return new MvxCommand (EditCity);
			}
		}

		void EditCity ()
		{
			// The city result is validated with a limit of fewer than 35 characters once it is
			// read back.
			_cityContainerKey = Guid.NewGuid ().ToString ();
			ShowViewModel<AbstractNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input {
				Title = NMResources.GetString ("address_detail_city"),
				NameDataContainerKey = _cityContainerKey,
				DefaultName = City,
				CurrentName = City
			});
		}

		public IMvxCommand EditPhoneNumberCommand {
			get {
				return new MvxCommand (EditPhoneNumber);
			}
		}

		void EditPhoneNumber ()
		{
			// A phone number may come back empty, and validation still passes in that case.
			_phoneNumberContainerKey = Guid.NewGuid ().ToString ();
			ShowViewModel<AbstractNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input {
				Title = NMResources.GetString ("address_detail_phone_number"),
				NameDataContainerKey = _phoneNumberContainerKey,
				DefaultName = PhoneNumber,
				CurrentName = PhoneNumber
			});
		}

		public IMvxCommand EditEmailCommand {
			get {
				return new MvxCommand (EditEmail);
			}
		}

		void EditEmail ()
		{
			_emailContainerKey = Guid.NewGuid ().ToString ();
			// An email returned empty passes validation; a non-empty one must also pass the format
			// service.
			ShowViewModel<AbstractNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input {
				Title = NMResources.GetString ("address_detail_email"),
				NameDataContainerKey = _emailContainerKey,
				DefaultName = Email,
				CurrentName = Email
			});
		}

		#endregion
	}
}
