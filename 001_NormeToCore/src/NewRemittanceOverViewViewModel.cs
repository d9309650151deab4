/*
 * Shows a read-only summary of a remittance entered on an earlier screen, then hands it to the
 * security check screen for sending. Init copies the navigation Input into fields and formats the
 * dates and the cycle. It then loads the remitter's account and bank contact in the background;
 * these decide whether saving as a template is allowed and which instant-payment cost hint
 * appears. OnViewModelWillAppear first reopens a pending TAN challenge screen on Android, then
 * collects a template name returned by the name selection screen through the data container, using
 * a one-time key. SendRemittance works out the order type from the input mode and fields and
 * passes all values on to OrderSecurityCheckViewModel.
 */
using System;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class NewRemittanceOverViewViewModel : NMViewModel, INMCloseableViewModel
	{
		readonly IDataContainerService dataContainerService;
		readonly IBankContactDataService bankContactDataService;
		readonly IAccountDataService accountDataService;

		readonly ISepaCharacterCheckService sepaCharacterCheckService;

		readonly IAsyncAlertService asyncAlertService;
		readonly IExceptionReportingService exceptionReportingService;
		readonly IUserPreferencesService userPreferencesService;
		readonly IAppLockService appLockService;
		readonly INMDeviceInfoService deviceInfoService;

		/// <summary>
		/// Decides the title, the button text, whether template saving is allowed, and the order
		/// type.
		/// </summary>
		NewRemittanceInputMode inputMode;

		int sourceModelObjectId;
		/// <summary>
		/// Not read here; only passed through to the security check input.
		/// </summary>
		string resetNewRemittanceViewModelDataContainerKey;
		/// <summary>
		/// Null unless the name selection screen was opened. ShowTemplateNameSelection sets it, and
		/// OnViewModelWillAppear reads it once and clears it.
		/// </summary>
		string templateNameDataContainerKey;
		int remitterAccountId;
		string currencyDisplayString;
		string currencyCode;
		DateTime dateOfOrder;
		bool useInstantPayment;
		StandingOrderCycle standingOrderCycle;
		/// <summary>
		/// default(DateTime) means no last execution date was given.
		/// </summary>
		DateTime lastExecutionDate;
		bool isTransfer;
		BankContact remitterBankContact;
		decimal amount;
		string remitterName;
		string remitterIban;
		string remitteeName;
		string remitteeIban;
		string intendedUse;
		string dateOfOrderDisplayString;
		string standingOrderCycleDisplayString;
		string lastExecutionDateDisplayString;
		string instantPaymentCost;
		bool shouldSaveAsTemplate;
		string templateName;
		bool isTemplateNameTooLong;

		public NewRemittanceOverViewViewModel(IDataContainerService dataContainerService, IBankContactDataService bankContactDataService, IAccountDataService accountDataService, ISepaCharacterCheckService sepaCharacterCheckService, IAsyncAlertService asyncAlertService, IExceptionReportingService exceptionReportingService, IUserPreferencesService userPreferencesService, IAppLockService appLockService, INMDeviceInfoService deviceInfoService)
		{
			this.dataContainerService = dataContainerService;
			this.bankContactDataService = bankContactDataService;
			this.accountDataService = accountDataService;

			this.sepaCharacterCheckService = sepaCharacterCheckService;

			this.asyncAlertService = asyncAlertService;
			this.exceptionReportingService = exceptionReportingService;
			this.userPreferencesService = userPreferencesService;
			this.appLockService = appLockService;
			this.deviceInfoService = deviceInfoService;
		}

		/// <summary>
		/// Because the method is async void, it returns at the first await, so the view may bind
		/// before the account is loaded. Until then RemitterBankContact is null,
		/// IsSavingAsTemplateAllowed is false and InstantPaymentCost is null. The name, IBAN and
		/// date properties have no change notification, so they must be set here, before binding.
		/// </summary>
		public async void Init(Input input)
		{
			inputMode = input.InputMode;

			sourceModelObjectId = input.SourceModelObjectId;
			resetNewRemittanceViewModelDataContainerKey = input.ResetNewRemittanceViewModelDataContainerKey;
			remitterAccountId = input.RemitterAccountId;
			amount = input.Amount;
			currencyDisplayString = input.CurrencyDisplayString;
			currencyCode = input.CurrencyCode;
			RemitterName = input.RemitterName;
			RemitterIban = input.RemitterIban;
			RemitteeName = input.RemitteeName;
			RemitteeIban = input.RemitteeIban;
			IntendedUse = input.IntendedUse;
			dateOfOrder = input.DateOfOrder;
			DateOfOrderDisplayString = input.DateOfOrder.ToGermanDateOnlyStringWithLeadingZerosInLocalTime();
			useInstantPayment = input.UseInstantPayment;
			standingOrderCycle = input.StandingOrderCycle;
			// A null cycle yields an empty string, which HasTurnus reads as "no cycle".
			StandingOrderCycleDisplayString = input.StandingOrderCycle != null ? input.StandingOrderCycle.ToDisplayString() : string.Empty;
			lastExecutionDate = input.LastExecutionDate;
			// A default DateTime means the order has no end date, so the resource text is shown
			// instead of a date.
			LastExecutionDateDisplayString = input.LastExecutionDate != default(DateTime) ? input.LastExecutionDate.ToGermanDateOnlyStringWithLeadingZerosInLocalTime() : NMResources.GetString("new_remittance_standingorderlastexecution_empty_value_string");
			// This goes through the validating setter, so a name longer than 35 characters, or one
			// that fails the SEPA check, is not stored. In that case templateName stays null, and
			// an over-long name sets IsTemplateNameTooLong.
			TemplateName = input.TemplateName;
			isTransfer = input.IsTransfer;

			try
			{
				// Any exception from either lookup lands in the catch block, including one from
				// reading BankContactId on a null account. The bank contact then stays null, so
				// template saving stays disabled.
				var account = await accountDataService.GetAccountById(input.RemitterAccountId);
				// The setter raises a change for IsSavingAsTemplateAllowed, because that value
				// depends on the contact loaded here.
				RemitterBankContact = await bankContactDataService.GetBankContact(account.BankContactId);

				if (useInstantPayment)
				{
					// The setter notifies the view, because this value arrives after the view has
					// already bound.
					InstantPaymentCost = GetInstantPaymentCostHint(account);
				}
			}
			catch (Exception ex)
			{
				exceptionReportingService.ReportException(ex, true);
			}
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			// Runs only on Android, with the app unlocked, when a TAN challenge is open and the
			// user left the app during it. Each case then returns early, so the template name
			// handling below is skipped.
			if (deviceInfoService.Platform == NMPlatform.Android && !appLockService.IsLocked && userPreferencesService.HasTanChallenge && userPreferencesService.HasLeftApplicationOnTanChallenge)
			{
				switch (userPreferencesService.TypeOfOpenTanChallenge)
				{
					case TypeOfTanChallenge.Order:
						ShowViewModel<OrderSecurityCheckViewModel>();
						return;

					case TypeOfTanChallenge.RejectDebit:
						ShowViewModel<DebitSecurityCheckViewModel>();
						return;

					case TypeOfTanChallenge.ChangeAddress:
						ShowViewModel<AddressSecurityCheckViewModel>();
						return;

					// Returns without opening a screen, but still skips the template name
					// handling.
					case TypeOfTanChallenge.Cash:
						return;

					case TypeOfTanChallenge.Synchronize:
						ShowViewModel<BankContactPinTanMethodDetailViewModel>();
						return;

					default:
						return;
				}
			}

			// Non-empty only if the user opened the template name selection from this screen.
			if (!string.IsNullOrEmpty(templateNameDataContainerKey))
			{
				string selectedTemplateName = string.Empty;

				// A missing or empty result keeps the current name. A returned name still passes
				// through the validating setter, so an invalid one is dropped.
				if (dataContainerService.TryGetData<string>(templateNameDataContainerKey, true, out selectedTemplateName) && !string.IsNullOrEmpty(selectedTemplateName))
				{
					TemplateName = selectedTemplateName;
				}

				// Clearing the key stops later appearances from reading the same result again.
				templateNameDataContainerKey = null;
			}

			// Clears the checkbox whenever no valid name is stored, for example after a name was
			// rejected by the setter.
			if (string.IsNullOrEmpty(TemplateName))
			{
				ShouldSaveAsTemplate = false;
			}
		}

		/// <summary>
		/// Private, so the view only sees it through IsSavingAsTemplateAllowed, which is why the
		/// setter notifies that property.
		/// </summary>
		BankContact RemitterBankContact
		{
			get
			{
				return remitterBankContact;
			}

			set
			{
				remitterBankContact = value;
				RaisePropertyChanged(() => IsSavingAsTemplateAllowed);
			}
		}

		public string Title
		{
			get
			{
				if (inputMode.IsEditMode())
				{
					return NMResources.GetString("new_remittance_overview_edit_title");
				}
				else
				{
					return NMResources.GetString("new_remittance_overview_title");
				}
			}
		}

		public string AmountDisplayString
		{
			get
			{
				return amount.ToAmountStringWithCurrencySymbol(currencyDisplayString);
			}
		}

		public string RemitterName
		{
			get
			{
				return remitterName;
			}

			private set
			{
				remitterName = value;
			}
		}

		/// <summary>
		/// The getter formats the stored IBAN for display. SendRemittance passes the raw
		/// remitteeIban field instead of this formatted value.
		/// </summary>
		public string RemitterIban
		{
			get
			{
				return remitterIban.ToReadableIban();
			}

			private set
			{
				remitterIban = value;
			}
		}

		public string RemitteeName
		{
			get
			{
				return remitteeName;
			}

			private set
			{
				remitteeName = value;
			}
		}

		public string RemitteeIban
		{
			get
			{
				return remitteeIban.ToReadableIban();
			}

			private set
			{
				remitteeIban = value;
			}
		}

		public string IntendedUse
		{
			get
			{
				return intendedUse;
			}

			private set
			{
				intendedUse = value;
			}
		}

		public string DateOfOrderDisplayString
		{
			get
			{
				return dateOfOrderDisplayString;
			}

			private set
			{
				dateOfOrderDisplayString = value;
			}
		}

		public string StandingOrderCycleDisplayString
		{
			get
			{
				return standingOrderCycleDisplayString;
			}

			private set
			{
				standingOrderCycleDisplayString = value;
			}
		}

		public string LastExecutionDateDisplayString
		{
			get
			{
				return lastExecutionDateDisplayString;
			}

			private set
			{
				lastExecutionDateDisplayString = value;
			}
		}

		/// <summary>
		/// True when Init received a non-null cycle whose display string is not empty.
		/// </summary>
		public bool HasTurnus
		{
			get
			{
				return !string.IsNullOrEmpty(StandingOrderCycleDisplayString);
			}
		}

		/// <summary>
		/// Read-only after Init, so no change notification is needed.
		/// </summary>
		public bool UseInstantPayment
		{
			get
			{
				return useInstantPayment;
			}
		}

		public string InstantPaymentCost
		{
			get
			{
				return instantPaymentCost;
			}

			private set
			{
				instantPaymentCost = value;
				RaisePropertyChanged(nameof(InstantPaymentCost));
			}
		}

		/// <summary>
		/// For a new remittance the checks run in a fixed order: instant payment beats transfer,
		/// transfer beats a standing order, and a cycle beats a date. For example, instant payment
		/// with a cycle gives InstantPayment. A missing date, or one falling on today, gives Order;
		/// any other date gives DateOrder. The edit and template modes map to fixed types, and any
		/// other mode falls back to Template.
		/// </summary>
		private OrderType GetOrderType()
		{
			switch (inputMode)
			{
				case NewRemittanceInputMode.NewRemittance:
					if (useInstantPayment)
					{
						return OrderType.InstantPayment;
					}
					else if (isTransfer)
					{
						return OrderType.Transfer;
					}
					else if (standingOrderCycle != null)
					{
						return OrderType.StandingOrder;
					}
					else if (dateOfOrder == default(DateTime))
					{
						return OrderType.Order;
					}
					else if (dateOfOrder.ToDateTimeInUtc(DateTimeKind.Local).Date == DateTime.UtcNow.Date)
					{
						return OrderType.Order;
					}
					else
					{
						return OrderType.DateOrder;
					}

				case NewRemittanceInputMode.NewTemplate:
					return OrderType.Template;

				case NewRemittanceInputMode.EditTemplate:
					return OrderType.Template;

				case NewRemittanceInputMode.EditDateOrder:
					return OrderType.DateOrder;

				case NewRemittanceInputMode.EditStandingOrder:
					return OrderType.StandingOrder;

				default:
					return OrderType.Template;
			}
		}

		/// <summary>
		/// If the account carries its own cost, the amount with its currency symbol is inserted
		/// into the resource format string; otherwise a generic hint is returned.
		/// </summary>
		private string GetInstantPaymentCostHint(Account account)
		{
			if (account.InstantPaymentCost.HasValue)
			{
				return string.Format(NMResources.GetString("new_remittance_overview_instant_payment_hint"), account.InstantPaymentCost.Value.ToAmountStringWithCurrencySymbol(account.InstantPaymentCostCurrency.DisplayString));
			}

			else
			{
				return NMResources.GetString("new_remittance_overview_instant_payment_default_hint");
			}
		}

		/// <summary>
		/// The template check runs first, so a mode that counts as both template and edit gets the
		/// template text.
		/// </summary>
		public string SendRemittanceButtonTitle
		{
			get
			{
				if (inputMode.IsTemplateMode())
				{
					return NMResources.GetString("new_remittance_overview_button_template_title");
				}
				else if (inputMode.IsEditMode())
				{
					return NMResources.GetString("new_remittance_overview_button_edit_title");
				}
				else
				{
					return NMResources.GetString("new_remittance_overview_button_title");
				}
			}
		}

		/// <summary>
		/// Saving as a template is allowed only when all of these hold: the mode is NewRemittance,
		/// the bank contact has loaded, the bank does not require a TAN for saving templates, and
		/// the order is not a transfer.
		/// </summary>
		public bool IsSavingAsTemplateAllowed
		{
			get
			{
				if (inputMode != NewRemittanceInputMode.NewRemittance)
				{
					return false;
				}

				if (RemitterBankContact == null)
				{
					return false;
				}

				if (RemitterBankContact.Characteristics.NeedsTANForSavingTemplates)
				{
					return false;
				}

				return !isTransfer;
			}
		}

		public bool ShouldSaveAsTemplate
		{
			get
			{
				return shouldSaveAsTemplate;
			}

			set
			{
				shouldSaveAsTemplate = value;
				RaisePropertyChanged("ShouldSaveAsTemplate");
			}
		}

		/// <summary>
		/// A null value is stored and clears the flag. A value longer than 35 characters keeps the
		/// old name and sets the flag; for example, a 36-character name is rejected. Other values,
		/// including the empty string, are stored only if the SEPA check passes; otherwise they are
		/// silently ignored and the flag is left unchanged.
		/// </summary>
		public string TemplateName
		{
			get
			{
				return templateName;
			}

			set
			{
				if (value == null)
				{
					templateName = value;
					IsTemplateNameTooLong = false;
				}
				else if (value.Length > 35)
				{
					IsTemplateNameTooLong = true;
				}
				else if (sepaCharacterCheckService.IsValidSepaString(value))
				{
					templateName = value;
					IsTemplateNameTooLong = false;
				}

				// Raised in every case, so a bound field that received a rejected value shows the
				// stored name again.
				RaisePropertyChanged("TemplateName");
			}
		}

		public bool IsTemplateNameTooLong
		{
			get
			{
				return isTemplateNameTooLong;
			}

			set
			{
				isTemplateNameTooLong = value;
				RaisePropertyChanged("IsTemplateNameTooLong");
			}
		}

		/// <summary>
		/// Each read creates a new command object.
		/// </summary>
		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(delegate
				{
					CloseViewModel();
				});
			}
		}

		public IMvxCommand SendRemittanceCommand
		{
			get
			{
				return new MvxCommand(SendRemittance);
			}
		}

		public IMvxCommand ShouldSaveAsTemplateCommand
		{
			get
			{
				// The view passes the checkbox state as the command parameter.
				return new MvxCommand<bool>(delegate (bool value)
				{
					ShouldSaveAsTemplate = value;
				});
			}
		}

		public IMvxCommand TemplateNameSelectionViewModelCommand
		{
			get
			{
				return new MvxCommand(delegate
				{
					ShowTemplateNameSelection();
				});
			}
		}

		/// <summary>
		/// Holds the navigation parameters as strings and primitive values. The read-only
		/// properties rebuild the decimal amount, the dates and the cycle from them.
		/// </summary>
		public class Input
		{
			public Input()
			{
			}

			public Input(NewRemittanceInputMode inputMode, string resetNewRemittanceViewModelDataContainerKey, int sourceModelObjectId, int remitterAccountId, decimal amount, string currencyDisplayString, string currencyCode, string remitterName, string remitterIban, string remitteeName, string remitteeIban, string intendedUse, DateTime dateOfOrder, bool useInstantPayment, StandingOrderCycle standingOrderCycle, DateTime lastExecution, string templateName, bool isTransfer)
			{
				InputMode = inputMode;
				ResetNewRemittanceViewModelDataContainerKey = resetNewRemittanceViewModelDataContainerKey;
				SourceModelObjectId = sourceModelObjectId;
				RemitterAccountId = remitterAccountId;
				CurrencyDisplayString = currencyDisplayString;
				CurrencyCode = currencyCode;
				RemitterName = remitterName;
				RemitterIban = remitterIban;
				RemitteeName = remitteeName;
				RemitteeIban = remitteeIban;
				IntendedUse = intendedUse;
				TemplateName = templateName;
				IsTransfer = isTransfer;
				UseInstantPayment = useInstantPayment;
				// Formatting here and parsing in Amount both use the current culture. For example,
				// 12.5 becomes "12,5" under a German culture and parses back to 12.5.
				AmountString = string.Format("{0}", amount);
				DateOfOrderISO8601String = dateOfOrder.ToIso8601StringInUtc();
				StandingOrderTimeUnit = standingOrderCycle != null ? standingOrderCycle.TimeUnit : StandingOrderTimeUnit.None;
				// -1 marks "no cycle", and StandingOrderCycle turns that back into null.
				StandingOrderCycleLength = standingOrderCycle != null ? standingOrderCycle.CycleLength : -1;
				LastExecutionIso8601String = lastExecution.ToIso8601StringInUtc();
			}

			public NewRemittanceInputMode InputMode { get; private set; }
			public string ResetNewRemittanceViewModelDataContainerKey { get; private set; }
			public int SourceModelObjectId { get; private set; }
			public int RemitterAccountId { get; private set; }

			public string AmountString { get; private set; }
			public decimal Amount
			{
				get
				{
					decimal amount;
					// If parsing fails, the result is 0.
					decimal.TryParse(AmountString, out amount);
					return amount;
				}
			}

			public string CurrencyDisplayString { get; private set; }
			public string CurrencyCode { get; private set; }

			public string RemitterName { get; private set; }
			public string RemitterIban { get; private set; }
			public string RemitteeName { get; private set; }
			public string RemitteeIban { get; private set; }
			public string IntendedUse { get; private set; }
			public string DateOfOrderISO8601String { get; private set; }
			public DateTime DateOfOrder
			{
				get
				{
					return DateOfOrderISO8601String.ToDateTimeFromIso8601String();
				}
			}

			public bool UseInstantPayment { get; private set; }
			public StandingOrderTimeUnit StandingOrderTimeUnit { get; private set; }
			public int StandingOrderCycleLength { get; private set; }
			public StandingOrderCycle StandingOrderCycle
			{
				get
				{
					// A length of zero or less yields null, so Init treats the order as having no
					// cycle.
					if (StandingOrderCycleLength > 0)
					{
						return new StandingOrderCycle(StandingOrderTimeUnit, StandingOrderCycleLength);
					}

					return null;
				}
			}

			public string LastExecutionIso8601String { get; private set; }
			public DateTime LastExecutionDate
			{
				get
				{
					return LastExecutionIso8601String.ToDateTimeFromIso8601String();
				}
			}

			public string TemplateName { get; private set; }
			public bool IsTransfer { get; private set; }
		}

		private void ShowTemplateNameSelection()
		{
			// A fresh key for each opening keeps a result from an earlier selection from being
			// read by mistake.
			this.templateNameDataContainerKey = Guid.NewGuid().ToString();

			var input = new AbstractNameSelectionViewModel.Input
			{
				NameDataContainerKey = templateNameDataContainerKey,
				DefaultName = TemplateName,
				CurrentName = TemplateName,
			};

			ShowViewModel<TemplateNameSelectionViewModel>(input);
		}

		private void CloseViewModel()
		{
			Close(this);
		}

		/// <summary>
		/// Stops with an alert only when template saving is allowed, the box is checked and no name
		/// is stored. Otherwise it moves on to the security check.
		/// </summary>
		private async void SendRemittance()
		{
			if (IsSavingAsTemplateAllowed && ShouldSaveAsTemplate && string.IsNullOrEmpty(TemplateName))
			{
				await asyncAlertService.ShowInfoAlert(NMResources.GetString("new_remittance_overview_template_name_empty_alert_title"), NMResources.GetString("new_remittance_overview_template_name_empty_alert_message"), "OK");
			}
			else
			{
				// The order type is computed here, at send time, from the fields Init stored. The
				// raw IBAN is passed, not the formatted RemitteeIban.
				var input = new OrderSecurityCheckViewModel.Input(GetOrderType(), inputMode.ToOrderAction(), resetNewRemittanceViewModelDataContainerKey, sourceModelObjectId, remitterAccountId, RemitteeName, remitteeIban, amount, currencyCode, IntendedUse, dateOfOrder, standingOrderCycle, lastExecutionDate, ShouldSaveAsTemplate, TemplateName);
				ShowViewModel<OrderSecurityCheckViewModel>(input);
			}
		}
	}
}
