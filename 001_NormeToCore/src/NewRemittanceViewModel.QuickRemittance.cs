/*
 * Holds the editing state for a screen that creates or edits a one-off remittance, a standing
 * order or a demand remittance, and saves it through the remittees service. Initialize fills the
 * bindable properties from optional demand-remittance data, standing-order data or an address book
 * record. Setters raise change notifications, and a PropertyChanged handler wired in the
 * constructor reacts to date and schedule changes: it snaps standing-order dates to allowed days,
 * then refreshes CanMakeRemittance and BeganEditing. MakeRemittanceCommandHandlerAsync runs the
 * save in a background job: it checks backend version limits, calls
 * RemittanceTypeCreationRequestAsync to pick a save call by RemittanceType, then drives the TAN
 * challenge and, on success, navigates back and shows a success alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuasaDex.Core.Core;
using DDBAC.Net;
using QuasaDex.Core.Core.Platform;
using DDBAC.Net.Services;
using TinyIoC;
using QuasaDex.Core.Core.Commanding;
using QuasaDex.Core.Core;
using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Data.Core.Binding;
using DDBAC.Net;
using DDBAC.Net.Protocols.FinTS;
using QuasaDex.Resources.Core;
using QuasaDex.Core.Core.Messaging;
using MvvmCross.Plugins.Messenger;
using DDBAC.Net.Services.Contracts;
using QuasaDex.Security.Core;

namespace NormeTo.Core
{
	public partial class NewRemittanceViewModel: NMViewModel, INMCloseableViewModel
	{
		/// <summary>
		/// Snaps StartingDate and LastExecutionDate to days the remitter account's standing-order
		/// options allow, keeping the current schedule. It does nothing without a remitter account
		/// or when either date is null. The start date is checked only when its German-time
		/// calendar day differs from today's. The last execution date is checked only when it
		/// differs from the start. Each date that moves is written back in UTC and announced with
		/// its own info alert. Writing a date raises PropertyChanged, so the constructor's handler
		/// runs again for the new value.
		/// </summary>
		private async Task UpdateStandingOrderDatesWithCurrentConditionsAsync ()
		{
			StandingOrderCalculator calculator = null;

			if (this.RemitterAccount != null) {
				calculator = new StandingOrderCalculator (this.RemitterAccount.Characteristics.StandingOrderOptions);
			}

			if (calculator == null || this.StartingDate == null || this.LastExecutionDate == null)
				return;

			// Today in German time is also passed as the reference below, so a start date that
			// falls on today skips the start-date check entirely.
			if (this.StartingDate.Value.Date != DateTime.UtcNow.ToDateTimeInGermanTime ().Date) {

				// .Value on the nullable result throws InvalidOperationException if the calculator
				// returns null; the exception propagates to the awaiting caller.
				DateTime? nextValidDate = calculator.GetNextValidDateForDate (this.StartingDate.Value.ToDateTimeInGermanTime (), DateTime.UtcNow.ToDateTimeInGermanTime (), this.ExecutionSchedule.Cycle.TimeUnit);

				// Compares full instants rather than calendar days, so a difference in time of day
				// alone also counts as a change and shows the alert.
				if (nextValidDate.Value.ToUniversalTime () != this.StartingDate.Value) {
					this.StartingDate = nextValidDate.Value.ToUniversalTime ();

					await this.ExecuteOnUiThreadAsync (async () => {
						await this.View.ShowInfoAlert (NMResources.GetString ("alert_title_executiondate_adjusted"), NMResources.GetString ("alert_message_executiondate_cycle_adjusted"), "OK");
					});
				}
			}

			// The last execution date is fitted against the start date as it stands after the
			// adjustment above, together with the whole cycle rather than only its time unit.
			if (this.LastExecutionDate.Value.ToUniversalTime () != this.StartingDate.Value) {
				DateTime? nextValidLastExecutionDate = calculator.GetNextValidLastExecutionDateForDate (this.LastExecutionDate.Value.ToDateTimeInGermanTime (), this.StartingDate.Value.ToDateTimeInGermanTime (), this.ExecutionSchedule.Cycle);

				if (nextValidLastExecutionDate.Value.ToUniversalTime () != this.LastExecutionDate.Value) {
					this.LastExecutionDate = nextValidLastExecutionDate.Value.ToUniversalTime ();

					await this.ExecuteOnUiThreadAsync (async () => {
						await this.View.ShowInfoAlert (NMResources.GetString ("alert_title_lastexecutiondate_adjusted"), NMResources.GetString ("alert_message_lastexecutiondate_cycle_adjusted"), "OK");
					});
				}
			}
		}

		/// <summary>
		/// Recomputes both dates for a newly chosen cycle and last-execution preference. The
		/// PropertyChanged handler calls it whenever ExecutionSchedule changes while both dates are
		/// set. Unlike the current-conditions variant, it always runs the calculator for the start
		/// date and derives the last execution date from that new start. It assigns both dates even
		/// when they are unchanged. It reads StartingDate.Value and LastExecutionDate.Value without
		/// a check, so callers must make sure both are non-null.
		/// </summary>
		private async Task UpdateStandingOrderDatesWithNewConditionsAsync (StandingOrderCyclePeriod cyclePeriod, LastExecutionDatePreferencePeriod lastExecutionDatePeriod)
		{
			StandingOrderCalculator calculator = null;

			if (this.RemitterAccount != null) {
				calculator = new StandingOrderCalculator (this.RemitterAccount.Characteristics.StandingOrderOptions);
			}

			if (calculator == null)
				return;

			DateTime? nextValidDate = calculator.GetNextValidDateForDate (this.StartingDate.Value.ToDateTimeInGermanTime (), DateTime.UtcNow.ToDateTimeInGermanTime (), cyclePeriod.TimeUnit);

			DateTime? nextValidLastExecutionDate = calculator.GetNextValidLastExecutionDateForDate (this.LastExecutionDate.Value.ToDateTimeInGermanTime (), nextValidDate.Value, cyclePeriod);

			// Changes are judged on the UTC calendar day only, so a shift in time of day alone
			// shows no alert, although the new values are still written.
			bool datesHaveBeenChanged = !nextValidDate.Value.ToUniversalTime ().Date.Equals (this.StartingDate.Value.Date) || !nextValidLastExecutionDate.Value.ToUniversalTime ().Date.Equals (this.LastExecutionDate.Value.Date);
			bool startingDateHasBeenChanged = !nextValidDate.Value.ToUniversalTime ().Date.Equals (this.StartingDate.Value.Date);
			bool lastExecutionDateHasBeenChanged = !nextValidLastExecutionDate.Value.ToUniversalTime ().Date.Equals (this.LastExecutionDate.Value.Date);

			this.StartingDate = nextValidDate.Value.ToUniversalTime ();
			this.LastExecutionDate = nextValidLastExecutionDate.Value.ToUniversalTime ();

			// With preference Future or FirstAvailable, any moved date gives one combined alert;
			// for example, if only the start moved, the user still sees the all-dates message. Any
			// other preference gives one alert per moved date, start date first, so two alerts
			// appear when both dates moved.
			if ((lastExecutionDatePeriod == LastExecutionDatePreferencePeriod.Future || lastExecutionDatePeriod == LastExecutionDatePreferencePeriod.FirstAvailable) && datesHaveBeenChanged) {
				await this.ExecuteOnUiThreadAsync (async () => {
					await this.View.ShowInfoAlert (NMResources.GetString ("alert_title_allexecutiondates_adjusted"), NMResources.GetString ("alert_message_allexecutiondates_adjusted"), "OK");
				});
			} else {
				if (startingDateHasBeenChanged) {
					await this.ExecuteOnUiThreadAsync (async () => {
						await this.View.ShowInfoAlert (NMResources.GetString ("alert_title_executiondate_adjusted"), NMResources.GetString ("alert_message_executiondate_cycle_adjusted"), "OK");
					});
				}

				if (lastExecutionDateHasBeenChanged) {
					await this.ExecuteOnUiThreadAsync (async () => {
						await this.View.ShowInfoAlert (NMResources.GetString ("alert_title_lastexecutiondate_adjusted"), NMResources.GetString ("alert_message_lastexecutiondate_cycle_adjusted"), "OK");
					});
				}
			}
		}

		/// <summary>
		/// Starts every field empty or at its default, resolves services from the TinyIoC container
		/// and wires each command to its handler. The approval state is evaluated once at the end,
		/// after ApprovalService is resolved.
		/// </summary>
		public NewRemittanceViewModel()
		{
			this.Identifier = default(uint);
			this.RecipientHolderName = string.Empty;
			this.RecipientAccountNumber = string.Empty;
			this.RecipientSortCode = string.Empty;
			this.RemittanceValue = 0.0M;
			this.RemittanceReason = string.Empty;
			this.canMakeRemittance = false;
			this.beganEditing = false;
			this.Type = QuickRemittanceType.Normal;
			this.StartingDate = null;
			this.LastExecutionDate = null;
			this.ExecutionSchedule = default(StandingOrderExecutionSchedule);
			// Set to true so CanMakeRemittance cannot become true while setters fire during
			// construction and Initialize; Initialize clears it as its last step.
			this.creatingForDemandRemittance = true;

			this.recipientSearchResults = new List<RemitteeSearchResultItem>();
			this.RemitterAccount = null;
			// Each Resolve reads from the shared TinyIoC container, so these services must be
			// registered before this view model is created.
			this.CommandSystem = TinyIoCContainer.Current.Resolve<ICommandSystem>();
			this.remittees = TinyIoCContainer.Current.Resolve<IRemittees>();
			this.auth = TinyIoCContainer.Current.Resolve<IAuthentication>();
			this.ProtocolSecurity = TinyIoCContainer.Current.Resolve<ProtocolSecurity>();
			this.onSelectAccountCommand = new Command(this.SelectAccountCommandHandlerAsync);
			this.onSelectStartingDateCommand = new Command(this.SelectStartingDateCommandHandler);
			this.onSelectLastExecutionDateCommand = new Command(this.SelectLastExecutionDateCommandHandler);
			this.onSelectScheduleCommand = new Command(this.SelectScheduleCommandHandlerAsync);
			this.onSelectRecipientCommand = new Command(this.SelectRecipientCommandHandlerAsync);
			this.onScanQRCodeCommand = new Command(this.ScanQRCodeCommandHandlerAsync);
			this.onToggleReceiverUsageCommand = new Command(this.ToggleReceiverUsageCommandHandler);
			this.backgroundJobLauncher = TinyIoCContainer.Current.Resolve<IBackgroundJobLauncher>();
			this.challengeResponseDataFactory = TinyIoCContainer.Current.Resolve<IChallengeResponseDataFactory>();
			this.versionRequirements = TinyIoCContainer.Current.Resolve<IBackendVersionRequirements>();
			this.DDBACService = TinyIoCContainer.Current.Resolve<IDDBACService>();

			// The handler is an async lambda attached to an event, so it runs as async void. The
			// setter that raised the event returns before the awaited work finishes, and
			// exceptions thrown after an await do not reach that setter.
			this.PropertyChanged += async (sender, e) =>
			{
				// A schedule change counts here only when the new schedule is not the default
				// value, so the resets to default in the constructor and Initialize do not start
				// the date checks through this branch.
				if (e.PropertyName == NMNameOf.Property<DateTime?>(this, x => x.StartingDate) || e.PropertyName == NMNameOf.Property<DateTime?>(this, x => x.LastExecutionDate) || (e.PropertyName == NMNameOf.Property<StandingOrderExecutionSchedule>(this, x => x.ExecutionSchedule) && this.ExecutionSchedule != default(StandingOrderExecutionSchedule))) {

					await this.UpdateCanMakeRemittanceAsync();

					// BeganEditing follows IsValid after each date or schedule change that passed
					// the test above.
					this.BeganEditing = this.IsValid();
				}

				if (e.PropertyName == NMNameOf.Property<string>(this, x => x.RecipientHolderName) || e.PropertyName == NMNameOf.Property<string>(this, x => x.RecipientAccountNumber)) {
					// Reset button visibility follows every change to the holder name or account
					// number.
					this.IsRecipientSelectionResetButtonVisible = this.IsRecipientSelectionResetButtonActive();
				}

				if (e.PropertyName == nameof(RemittanceType)) {
					this.ConfigureInstantPaymentRelatedOptions();
				}


				// A schedule change with both dates set also re-fits the dates to the new cycle.
				// This runs after the block above, so the current-conditions check may already
				// have run once for the same event.
				if(e.PropertyName == NMNameOf.Property<StandingOrderExecutionSchedule>(this,x => x.ExecutionSchedule))
				{
					if(this.StartingDate != null && this.LastExecutionDate != null)
					{
						await this.UpdateStandingOrderDatesWithNewConditionsAsync(this.ExecutionSchedule.Cycle,this.ExecutionSchedule.LastExecutionDatePreferencePeriod);
					}
				}
			};

			this.ApprovalService = TinyIoCContainer.Current.Resolve<IApprovalService>();
			this.UpdateApprovalState();
		}

		/// <summary>
		/// Loads the screen for one of three cases: editing from demand-remittance data, editing
		/// from standing-order data, or starting blank. Demand data wins when both kinds are
		/// passed. Recipient data from an address book record is applied afterwards and overrides
		/// the recipient fields set by any branch. The method ends by clearing
		/// creatingForDemandRemittance, which lets CanMakeRemittance become true from then on.
		/// </summary>
		public async Task Initialize(QuickRemittanceType type, IEnumerable<IDisplayableAccount> remitterAccounts, RecipientAddressBookRecord recipientAddressBookRecord, DemandRemittanceActionData demandRemittanceActionData, StandingOrderActionData standingOrderActionData, IEnumerable<RemitteeSearchResultItem> remitteeSearchResultItems)
		{
			this.Type = type;
			// RemitterAccounts must be set before the branches below, since they search it for the
			// remitter.
			this.RemitterAccounts = remitterAccounts.ToReactiveList();
			DateTime now = DateTimeHelpers.DateTimeNoInGermanTimeZone();

			// Adding minutes and subtracting the same now always yields exactly the threshold.
			// Example: with a threshold of 15 the span is 0 h 15 min, so the flag below is true.
			// With 75 the span is 1 h 15 min, Hours is 1, and the flag is false.
			TimeSpan closeToReleaseTime = now.AddMinutes(NMNSFoundation.Core.Constants.InstantPaymentReleaseTimeThresholdInMinutesForEditMode) - now;


			// When true, CanBeClosed reports false, and BackNavigationRequestedImplementation
			// executes the command directly instead of passing it to the navigate-away handler.
			this.closeToInstantPaymentReleaseTime = closeToReleaseTime.Hours == 0 && closeToReleaseTime.Minutes <= NMNSFoundation.Core.Constants.InstantPaymentReleaseTimeThresholdInMinutesForEditMode;

			this.demandRemittanceActionData = demandRemittanceActionData;
			this.standingOrderActionData = standingOrderActionData;

			// A null input sets the list to null. Otherwise the items are appended to the existing
			// list, which the constructor created empty, or copied into a new list if an earlier
			// call left it null.
			if (remitteeSearchResultItems == null)
				this.recipientSearchResults = null;
			else if (this.recipientSearchResults == null)
				this.recipientSearchResults = new List<RemitteeSearchResultItem>(remitteeSearchResultItems);
			else
				this.recipientSearchResults.AddRange(remitteeSearchResultItems);

			if (demandRemittanceActionData != null) {
				this.Identifier = demandRemittanceActionData.DemandRemittance.Identifier;
				this.RecipientHolderName = demandRemittanceActionData.DemandRemittance.Recipient.Holder.Name;
				this.RecipientAccountNumber = demandRemittanceActionData.DemandRemittance.Recipient.Account.Number;
				this.RecipientSortCode = demandRemittanceActionData.DemandRemittance.Recipient.Account.BankCodeNumber4;
				this.RemittanceValue = demandRemittanceActionData.DemandRemittance.Value.Value;
				this.RemittanceReason = demandRemittanceActionData.DemandRemittance.Purpose;
				this.canMakeRemittance = false;

				this.StartingDate = null;
				this.LastExecutionDate = null;
				this.ExecutionSchedule = default(StandingOrderExecutionSchedule);

				// Computed after the dates and schedule have been reset to null and default, and
				// before a remitter account is chosen below.
				this.BeganEditing = this.IsValid();

				// Picks the first remitter account for which the demand data reports demand mode.
				// IsDemandRemittanceMode is overwritten on each pass, so if no account matches it
				// ends false from the last account and RemitterAccount keeps its earlier value.
				// With no accounts, the flag is not touched at all.
				foreach (IDisplayableAccount currentAccount in this.RemitterAccounts)
				{
					this.IsDemandRemittanceMode = demandRemittanceActionData.IsDemandRemittanceMode(currentAccount.Number, currentAccount.BankCodeNumber);

					if (this.IsDemandRemittanceMode == true)
					{
						this.RemitterAccount = currentAccount;

						break;
					}
				}
			} else if (standingOrderActionData != null) {
				this.Identifier = standingOrderActionData.StandingOrder.Identifier;
				this.RecipientHolderName = standingOrderActionData.StandingOrder.Recipient.Holder.Name;
				this.RecipientAccountNumber = standingOrderActionData.StandingOrder.Recipient.Account.Number;
				this.RecipientSortCode = standingOrderActionData.StandingOrder.Recipient.Account.BankCodeNumber4;
				this.RemittanceValue = standingOrderActionData.StandingOrder.Value.Value;
				this.RemittanceReason = standingOrderActionData.StandingOrder.Purpose;
				// Single throws InvalidOperationException unless exactly one remitter account
				// matches the standing order's sender number and bank code.
				this.RemitterAccount = this.RemitterAccounts.Single(x => x.Number == standingOrderActionData.StandingOrder.Sender.Account.Number && x.BankCodeNumber == standingOrderActionData.StandingOrder.Sender.Account.BankCodeNumber4);
				this.StartingDate = standingOrderActionData.StandingOrder.FirstExecutionDate;
				this.LastExecutionDate = standingOrderActionData.StandingOrder.LastExecutionDate;
				this.ExecutionSchedule = standingOrderActionData.StandingOrder.ExecutionSchedule;
			} else {
				// An Identifier of 0 means creation, as IsCreation reads it, so any identifier
				// left from an earlier load is dropped here.
				if (this.Identifier > 0) {
					this.Identifier = default(uint);
				}

				this.RecipientHolderName = string.Empty;
				this.RecipientAccountNumber = string.Empty;
				this.RecipientSortCode = string.Empty;
				this.RemittanceValue = 0.0M;
				this.RemittanceReason = string.Empty;

				this.RemitterAccount = null;
				this.StartingDate = null;
				this.LastExecutionDate = null;
				this.ExecutionSchedule = default(StandingOrderExecutionSchedule);
				// Writes the backing field rather than the property, so the tri-state returns to
				// unset without a change notification.
				this.isDemandRemittanceMode = null;

				// Writes the backing field directly, so the setter's RemittanceType update does
				// not happen here; a new standing order starts with the SEPA option.
				if (this.Type == QuickRemittanceType.Standing) {
					this.selectedInstantPaymentOption = InstantPaymentOption.SepaRemittance;
				}
			}

			// Runs after the branches so the reset button and instant-payment options match the
			// recipient that was just loaded or cleared.
			this.IsRecipientSelectionResetButtonVisible = this.IsRecipientSelectionResetButtonActive();
			this.ConfigureInstantPaymentRelatedOptions();

			// The record's instant-payment availability decides the option. Available true gives
			// InstantPaymentOnly; a null usage or any other value gives SepaRemittance. That
			// setter also sets RemittanceType.
			if (recipientAddressBookRecord != null) {
				this.RecipientHolderName = recipientAddressBookRecord.Name;
				this.RecipientAccountNumber = recipientAddressBookRecord.Account.Number;
				this.RecipientSortCode = recipientAddressBookRecord.Account.BankCodeNumber4;
				this.SelectedInstantPaymentOption = (recipientAddressBookRecord.Account.InstantPaymentUsage != null && recipientAddressBookRecord.Account.InstantPaymentUsage.Available == true) ? InstantPaymentOption.InstantPaymentOnly : InstantPaymentOption.SepaRemittance;
			}

			// From here on, the CanMakeRemittance setter accepts true.
			this.creatingForDemandRemittance = false;
		}

		public bool HasDemandRemittanceActionData
		{
			get
			{
				return this.demandRemittanceActionData != null;
			}
		}

		public DemandRemittanceActionData DemandRemittanceActionData
		{
			get
			{
				return this.demandRemittanceActionData;
			}
		}

		public uint Identifier
		{
			get;
			set;
		}

		public InstantPaymentOption SelectedInstantPaymentOption
		{
			get
			{
				return this.selectedInstantPaymentOption;
			}
			set
			{
				this.selectedInstantPaymentOption = value;

				// The option is stored and announced before RemittanceType is derived from it.
				this.NotifyPropertyChanged();

				// InstantPaymentOnly maps to InstantPayment, and every other option maps to Sepa.
				this.RemittanceType = value == InstantPaymentOption.InstantPaymentOnly ? RemittanceType.InstantPayment : RemittanceType.Sepa;
			}
		}

		public List<InstantPaymentOption> AvailableInstantPaymentOptions
		{
			get
			{
				return this.availableInstantPaymentOptions;
			}
		}

		public string RecipientHolderName
		{
			get
			{
				return this.recipientHolderName;
			}
			set
			{
				this.recipientHolderName = value;
				this.NotifyPropertyChanged();

				// Once both the name and the account number are non-empty, each assignment calls
				// OnSelectedRecipientCompleted with the pending address book record. That call
				// copies the record's fields in, or resets name, number and sort code to empty
				// when no record is pending.
				if (this.IsRecipientSelectionCompletedActive())
					this.OnSelectedRecipientCompleted(this.recipientAddressBookRecord);
			}
		}

		public string RecipientAccountNumber
		{
			get
			{
				return this.recipientAccountNumber;
			}
			set
			{
				this.recipientAccountNumber = value;
				this.NotifyPropertyChanged();

				// Same rule as for the holder name: with both fields filled, the pending address
				// book record is applied, or the recipient is cleared when none is pending.
				if (this.IsRecipientSelectionCompletedActive())
					this.OnSelectedRecipientCompleted(this.recipientAddressBookRecord);
			}
		}

		public string RecipientSortCode
		{
			get
			{
				// Returns an empty string while RemittanceType is InstantPayment, hiding the
				// stored sort code without clearing it; the backing field keeps the value for when
				// the type changes back.
				return RemittanceType == RemittanceType.InstantPayment ? string.Empty : this.recipientSortCode;
			}
			set
			{
				this.recipientSortCode = value;

				this.NotifyPropertyChanged();
			}
		}

		public decimal RemittanceValue
		{
			get
			{
				return this.remittanceValue;
			}
			set
			{
				this.remittanceValue = value;
				this.NotifyPropertyChanged();
			}
		}

		public string RemittanceReason
		{
			get
			{
				return this.remittanceReason;
			}
			set
			{
				this.remittanceReason = value;
				this.NotifyPropertyChanged();
			}
		}

		public List<RemitteeSearchResultItem> RecipientSearchResults
		{
			get { return this.recipientSearchResults; }
		}

		public ReactiveList<IDisplayableAccount> RemitterAccounts
		{
			get;
			set;
		}

		public IDisplayableAccount RemitterAccount
		{
			get
			{
				return this.remitterAccount;
			}
			set
			{
				this.remitterAccount = value;

				this.NotifyPropertyChanged();
				// ExecutionSchedules is built from the selected account's standing-order options,
				// so bindings must re-read it whenever the account changes.
				this.NotifyPropertyChanged(NMNameOf.Property(this, x => x.ExecutionSchedules));
			}
		}

		public DateTime? StartingDate
		{
			get
			{
				return this.startingDate;
			}
			set
			{
				this.startingDate = value;

				this.NotifyPropertyChanged();
			}
		}

		public DateTime? LastExecutionDate
		{
			get
			{
				return this.lastExecutionDate;
			}
			set
			{
				this.lastExecutionDate = value;

				this.NotifyPropertyChanged();
			}
		}

		public StandingOrderExecutionSchedule ExecutionSchedule
		{
			get
			{
				return this.executionSchedule;
			}
			set
			{
				this.executionSchedule = value;

				this.NotifyPropertyChanged();
			}
		}

		public ICommand OnScanQRCodeCommand
		{
			get { return this.onScanQRCodeCommand; }
		}

		public ICommand OnToggleReceiverUsageCommand
		{
			get { return this.onToggleReceiverUsageCommand; }
		}

		public QuickRemittanceType Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;

				this.NotifyPropertyChanged();
				// The schedule list is announced again here as well, so bindings re-read it when
				// the type changes.
				this.NotifyPropertyChanged(NMNameOf.Property(this, x => x.ExecutionSchedules));
			}
		}

		/// <summary>
		/// Rebuilt on every read from the remitter account's standing-order options, passing null
		/// when no account is selected; each read returns a new list.
		/// </summary>
		public List<StandingOrderExecutionSchedule> ExecutionSchedules
		{
			get
			{
				var filter = StandingOrderExecutionSchedule.Builder.
				AvailableExecutionSchedules (this.RemitterAccount != null ? this.RemitterAccount.Characteristics.StandingOrderOptions : null);

				return filter.BuildList ();
			}
		}

		public ICommand OnSelectAccountCommand
		{
			get { return this.onSelectAccountCommand; }
		}

		public ICommand OnSelectStartingDateCommand
		{
			get { return this.onSelectStartingDateCommand; }
		}

		public ICommand OnSelectLastExecutionDateCommand
		{
			get { return this.onSelectLastExecutionDateCommand; }
		}

		public ICommand OnSelectScheduleCommand
		{
			get { return this.onSelectScheduleCommand; }
		}

		public ICommand OnSelectRecipientCommand
		{
			get { return this.onSelectRecipientCommand; }
		}

		/// <summary>
		/// Backed by a nullable flag, and an unset value reads as false here.
		/// RemittanceTypeCreationRequestAsync reads the field itself and treats unset differently
		/// from false.
		/// </summary>
		public bool IsDemandRemittanceMode
		{
			get
			{
				if (this.isDemandRemittanceMode.HasValue == false)
					return false;

				return this.isDemandRemittanceMode.Value;
			}
			set
			{
				this.isDemandRemittanceMode = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Ignores reason and state and pops the top view.
		/// </summary>
		public async Task CloseViewAsync(CloseViewReason reason, ValidationState state)
		{
			await this.View.PopTopAsync();
		}

		public bool IsCreation
		{
			get
			{
				// An Identifier of 0 means a new item; any other value means an existing one is
				// being edited.
				return this.Identifier == default(uint);
			}
		}

		public bool CanBeClosed
		{
			get
			{
				// False while the instant-payment release flag computed in Initialize is set.
				return this.closeToInstantPaymentReleaseTime == false;
			}
		}

		public bool CreatingForDemandRemittance
		{
			get
			{
				return this.creatingForDemandRemittance;
			}
			set
			{
				this.creatingForDemandRemittance = value;
			}
		}

		/// <summary>
		/// Setting this raises no change notification; it is also assigned by
		/// SelectedInstantPaymentOption and UpdateRemittanceViewAccordingToRemittanceTypeAsync.
		/// </summary>
		public RemittanceType RemittanceType
		{
			set
			{
				this.remittanceType = value;
			}
			get
			{
				return this.remittanceType;
			}
		}

		/// <summary>
		/// Sets the type, resets the instant-payment options to match it, and shows the BIC input
		/// only for Sepa and Eu; every other type hides it.
		/// </summary>
		public async Task UpdateRemittanceViewAccordingToRemittanceTypeAsync(RemittanceType type)
		{
			this.RemittanceType = type;

			this.ConfigureInstantPaymentRelatedOptions();

			if (type == RemittanceType.Sepa || type == RemittanceType.Eu)
			{
				this.View.SetIsBicInputVisible(true);
			}
			else
			{
				this.View.SetIsBicInputVisible(false);
			}
		}

		/// <summary>
		/// Only ever moves the state to Required, and only when the approval service has a token
		/// that has not been issued. In every other case the existing state and message are left as
		/// they are.
		/// </summary>
		public void UpdateApprovalState()
		{
			if (this.ApprovalService != null && this.ApprovalService.Token != null && this.ApprovalService.Token.Issued == false)
			{
				this.ApprovalState = NewRemittanceViewApprovalState.Required;

				this.ApprovalStateMessage = NMResources.GetString("approve_operation_and_use_app");
			}
		}

		public bool BeganEditing
		{
			get
			{
				return this.beganEditing;
			}
			set
			{
				this.beganEditing = value;

				this.NotifyPropertyChanged();
			}
		}

		public bool CanMakeRemittance
		{
			get
			{
				return this.canMakeRemittance;
			}
			set
			{
				// True is ignored while creatingForDemandRemittance is set, without a
				// notification; false always goes through and notifies.
				if(value && this.creatingForDemandRemittance)
					return;

				this.canMakeRemittance = value;

				this.NotifyPropertyChanged();
			}
		}

		public string RecipientSelectionCompleteButtonText
		{
			get
			{
				return this.recipientSelectionCompleteButtonText;
			}
			set
			{
				this.recipientSelectionCompleteButtonText = value;

				this.NotifyPropertyChanged();
			}
		}

		public string RecipientSelectionResetButtonText
		{
			get
			{
				return this.recipientSelectionResetButtonText;
			}
			set
			{
				this.recipientSelectionResetButtonText = value;
				this.NotifyPropertyChanged();
			}
		}

		public bool IsRecipientSelectionResetButtonVisible
		{
			get
			{
				return this.isRecipientSelectionResetButtonVisible;
			}
			set
			{
				this.isRecipientSelectionResetButtonVisible = value;
				this.NotifyPropertyChanged();
			}
		}


		/// <summary>
		/// The view is cast to IBankingView to open the account picker with this view model.
		/// </summary>
		private async void SelectAccountCommandHandlerAsync(object parameter)
		{
			var bankingView = this.View as IBankingView;

			await bankingView.ShowNewRemittanceSelectAccountPageAsync(this);
		}

		private void SelectStartingDateCommandHandler(object parameter)
		{
			this.View.ShowNewStandingOrderSelectStartingDatePage(this);
		}

		private void SelectLastExecutionDateCommandHandler(object parameter)
		{
			this.View.ShowNewStandingOrderSelectLastExecutionDatePage(this);
		}

		private async void SelectScheduleCommandHandlerAsync(object parameter)
		{
			await this.View.ShowNewRemittanceSelectSchedulePageAsync(this);
		}

		/// <summary>
		/// With name and number already filled, the button reapplies the pending address book
		/// record instead of opening the picker, and that clears the recipient if no record is
		/// pending. Otherwise it opens the picker, passing this view model twice, and refreshes the
		/// reset button once the page call completes.
		/// </summary>
		private async void SelectRecipientCommandHandlerAsync(object parameter)
		{
			bool recipientIsCompleted = this.IsRecipientSelectionCompletedActive();

			if (recipientIsCompleted == true) {
				this.OnSelectedRecipientCompleted(this.recipientAddressBookRecord);
			} else {
				await this.View.ShowNewRemittanceSelectRecipientPageAsync(this, this);

				this.IsRecipientSelectionResetButtonVisible = this.IsRecipientSelectionResetButtonActive();
			}
		}

		/// <summary>
		/// Forwards to ApplyRemitteeSearchResultItemAsync with false; as async void, the caller
		/// cannot await it.
		/// </summary>
		private async void SelectRemitteeSearchResultItemAsync(RemitteeSearchResultItem searchResultItem)
		{
			await this.ApplyRemitteeSearchResultItemAsync(searchResultItem, false);
		}

		private void InvokeOnMainThread(System.Action action)
		{
			// Forwards to the platform's main-thread dispatcher.
			this.Platform.InvokeOnMainThread(action);
		}

		private async void ScanQRCodeCommandHandlerAsync(object parameter)
		{
			// The async lambda is passed as an Action, so it runs as async void, and the analytics
			// call below fires without waiting for the scan.
			this.InvokeOnMainThread(async () =>
			{
				var qrCodeScanningService = TinyIoCContainer.Current.Resolve<IQrCodeScanningService>();

				string barcode = await qrCodeScanningService.StartScanningForQRCodeAsync();

				QrCodeData qrCodeData = new QrCodeData(barcode);

				if (qrCodeData.IsValid == true)
				{
					// Preselects the first remitter account whose number equals the code's account
					// number, or null if none matches.
					this.RemitterAccount = this.RemitterAccounts.Where(x => x.Number == qrCodeData.IbanParser.Account.Number).FirstOrDefault();

					this.PrepareInputsForRemittanceUsingQrCodeData(qrCodeData);
                }
				else if(qrCodeData.IsValid == false)
				{
					await this.View.ShowInfoAlert(NMResources.GetString("qr_code_scanner_not_supported_title"), NMResources.GetString("qr_code_scanner_not_supported_message"), NMResources.GetString("ok_dialog_button"));
                }
            });

			await AppAnalytics.TrackAsync("Scan QR Code button clicked.");
		}

		/// <summary>
		/// Fills the form from a decoded QR code. When a view exists, the work runs as the callback
		/// of a loading screen pushed on top, and that push is not awaited; with no view, it runs
		/// at once. The recipient is then checked with the remittees service. If it is accepted,
		/// the amount and purpose are taken over; if not, name, number and sort code are set to
		/// null.
		/// </summary>
		private async void PrepareInputsForRemittanceUsingQrCodeData(QrCodeData qrCodeData)
		{
			async void prepareInputsAsync()
			{
				this.RemitterAccount = this.RemitterAccounts.Where(x => x.Number == qrCodeData.IbanParser.Account.Number).FirstOrDefault();

				this.RecipientAccountNumber = qrCodeData.IbanParser.Account.Number;
				this.RecipientSortCode = qrCodeData.IbanParser.BankCodeNumber;
				this.RecipientHolderName = qrCodeData.HolderName;

				var remitteeBankAccountEntitled = qrCodeData.IbanParser.Account.ToBankAccount();
				remitteeBankAccountEntitled.BankCodeNumber4 = qrCodeData.IbanParser.Bank.BankCodeNumber?.ToString();
				remitteeBankAccountEntitled.InstantPaymentUsage = new InstantPaymentUsage("0");
				// Instant-payment availability is true only when the code's bank code equals this
				// fixed value.
				remitteeBankAccountEntitled.InstantPaymentUsage.Available = remitteeBankAccountEntitled.BankCodeNumber4 == "76090200";

				var remittee = TinyIoCContainer.Current.Resolve<IRemittees>();

				var isAvailableAsRecipient = await remittee.IsAvailableAsRecipient(remitteeBankAccountEntitled);

				if (isAvailableAsRecipient == true)
				{
					if (!string.IsNullOrEmpty(qrCodeData.Amount))
					{
						// Parsed with the invariant culture, so "12.50" gives 12.50; text that is
						// not a number makes decimal.Parse throw FormatException.
						this.RemittanceValue = decimal.Parse(qrCodeData.Amount, System.Globalization.CultureInfo.InvariantCulture);
					}

					this.RemittanceReason = qrCodeData.Purpose;
				}
				else
				{
					this.RecipientAccountNumber = null;
					this.RecipientSortCode = null;
					this.RecipientHolderName = null;
				}
			}

			if (this.View != null)
			{
				this.View.PushTopAsync(new LoadingViewModel(NMResources.GetString("qr_code_detection_successfull"), prepareInputsAsync), true, false);
			}
			else
			{
				prepareInputsAsync();
			}
		}

		/// <summary>
		/// Applies a pending address book record, or clears the recipient fields to empty when
		/// given null; in both cases the pending record is dropped afterwards. It then recomputes
		/// reset-button visibility and the instant-payment options. The options step derives the
		/// option field from the RemittanceType that the option setter just set, so the two agree.
		/// </summary>
		private void OnSelectedRecipientCompleted(RecipientAddressBookRecord recipientAddressBookRecord)
		{
			if (recipientAddressBookRecord != null) {
				this.RecipientHolderName = recipientAddressBookRecord.Name;
				this.RecipientAccountNumber = recipientAddressBookRecord.Account.Number;
				this.RecipientSortCode = recipientAddressBookRecord.Account.BankCodeNumber4;
				this.SelectedInstantPaymentOption = (recipientAddressBookRecord.Account.InstantPaymentUsage != null && recipientAddressBookRecord.Account.InstantPaymentUsage.Available == true) ? InstantPaymentOption.InstantPaymentOnly : InstantPaymentOption.SepaRemittance;

				this.recipientAddressBookRecord = null;
			} else {
				this.RecipientHolderName = string.Empty;
				this.RecipientAccountNumber = string.Empty;
				this.RecipientSortCode = string.Empty;

				this.recipientAddressBookRecord = null;
			}

			this.IsRecipientSelectionResetButtonVisible = this.IsRecipientSelectionResetButtonActive();

			this.ConfigureInstantPaymentRelatedOptions();
		}

		private void ToggleReceiverUsageCommandHandler(object obj)
		{
			// Any option other than SepaRemittance counts as on. The toggle switches between
			// SepaRemittance and InstantPaymentOnly, and the setter updates RemittanceType.
			bool currentState = this.SelectedInstantPaymentOption != InstantPaymentOption.SepaRemittance;

			this.SelectedInstantPaymentOption = currentState ? InstantPaymentOption.SepaRemittance : InstantPaymentOption.InstantPaymentOnly;
		}


		private bool IsRecipientSelectionCompletedActive()
		{
			// Reads the backing fields; both name and account number must be non-empty.
			if (string.IsNullOrEmpty(this.recipientHolderName) == false && string.IsNullOrEmpty(this.recipientAccountNumber) == false)
				return true;

			return false;
		}

		private bool IsRecipientSelectionResetButtonActive()
		{
			// True if any of name, number or sort code is non-empty. It reads the sort code field
			// directly, so a stored code counts even while the getter blanks it for instant
			// payment.
			if (string.IsNullOrEmpty(this.recipientHolderName) == false || string.IsNullOrEmpty(this.recipientAccountNumber) == false || string.IsNullOrEmpty(this.recipientSortCode) == false)
				return true;

			return false;
		}

		/// <summary>
		/// Builds a recipient account from the current fields with an instant-payment usage object,
		/// so the null checks below always pass and RemittanceType alone picks the branch.
		/// InstantPayment offers both options with InstantPaymentOnly selected; any other type
		/// offers only the normal option, with SepaRemittance selected. Both fields are written
		/// directly, without change notifications.
		/// </summary>
		private void ConfigureInstantPaymentRelatedOptions()
		{
			IDisplayableAccount remitteeAccount = default;
			var remitteeBankAccountEntitled = new BankAccountEntitled()
			{
				Number = this.RecipientAccountNumber,
				BankCodeNumber4 = this.RecipientSortCode,
				InstantPaymentUsage = new InstantPaymentUsage("0")
			};
			remitteeAccount = remitteeBankAccountEntitled;

			if (remitteeAccount != null &&
				remitteeAccount.InstantPaymentUsage != null &&
				this.RemittanceType == RemittanceType.InstantPayment)
			{
				this.availableInstantPaymentOptions = InstantPaymentOption.InstantPaymentAndNormal;
				this.selectedInstantPaymentOption = InstantPaymentOption.InstantPaymentOnly;
			}
			else
			{
				this.availableInstantPaymentOptions = InstantPaymentOption.NormalOnly;
				this.selectedInstantPaymentOption = InstantPaymentOption.SepaRemittance;
			}
		}

		private async Task UpdateCanMakeRemittanceAsync()
		{
			// Dates are re-fitted only when a schedule with a cycle is set; afterwards
			// CanMakeRemittance is set from CheckConditions, and the setter ignores true during
			// initialization.
			if (this.ExecutionSchedule != null && this.ExecutionSchedule != null && this.ExecutionSchedule.Cycle != null) {
				await this.UpdateStandingOrderDatesWithCurrentConditionsAsync ();
			}

			this.CanMakeRemittance = this.CheckConditions();
		}

		private async void UpdateInstantPaymentRecipientValidityAsync()
		{
			// Asks the validator about the current recipient IBAN. If the answer matches the
			// stored flag, it refreshes CanMakeRemittance and BeganEditing. If it differs, it
			// stores the new answer and updates whether the instant-payment toggle is enabled,
			// without that refresh.
			bool isValidRecipient = await this.instantPaymentValidator.IsValidInstantPaymentRecipient(this.recipientIban.Value);

			if (this.isValidInstantPaymentRecipient == isValidRecipient) {
				this.CanMakeRemittance = this.CheckConditions();
				this.BeganEditing = this.IsValid();
			} else {
				this.isValidInstantPaymentRecipient = isValidRecipient;
				this.instantPaymentToggle.Enabled = this.IsInstantPaymentToggleEnabled();
			}
		}

		/// <summary>
		/// Shows a backend-version alert when the save request version is at or below the payment
		/// threshold and version information is required. Editing an existing demand remittance
		/// gets only a warning. Any other case gets the cannot-create alert followed by the
		/// back-navigation handler, both on the main thread.
		/// </summary>
		private void VersionWarningCommand()
		{
			if (this.versionRequirements.IsSaveDemandRemittanceRequestVersionLowerOrEqualTo(Parameters.LowBackendVersions.Payment) && 
				this.versionRequirements.VersionInformationRequired)
			{
				var isEditedDemandRemittance = this.demandRemittanceActionData != null && this.demandRemittanceActionData.Action == DataBindingActionType.Edit;

				if (isEditedDemandRemittance)
				{
					this.InvokeOnMainThread(() =>
					{
						var bankingView = this.View as IBankingView;

						bankingView.ShowErrorAlert(NMResources.GetString("version_warning_error_title"), NMResources.GetString("version_warning_error_message"), NMResources.GetString("version_warning_error_ok"));
					});
				}
				else
				{
					this.InvokeOnMainThread(() =>
					{
						var bankingView = this.View as IBankingView;

						bankingView.ShowErrorAlert(NMResources.GetString("version_remittance_unable_create_title"), NMResources.GetString("version_remittance_unable_create_message"), NMResources.GetString("version_remittance_unable_create_button"));

                        this.onBackNavigationHandler.Invoke();
                    });
				}
			}
		}

		/// <summary>
		/// Runs the whole save as a background job on the view, in this order: version gate,
		/// instant-payment gate, creation request, then the TAN challenge. Each early exit shows an
		/// alert and returns. Only a successful TAN handler leads to back navigation and the
		/// success alert. After the gates, a remittees update message is sent on each outcome,
		/// including exceptions caught below.
		/// </summary>
		private async Task MakeRemittanceCommandHandlerAsync(object parameter)
		{
            await this.backgroundJobLauncher.RunBackgroundJobAsync (this.View, async controller => {
                var challengeResponseParameters = new SCARequestRunner.ExecutionParameters ();
                // The challenge data is built with the token source of the Command passed in, and
                // the same source is cancelled on the two failure paths below.
                var challengeResponseData = this.challengeResponseDataFactory.CreateTANChallengeResponseData (cts: (parameter as Command).CancellationTokenSource, parameters: challengeResponseParameters);

                var resolver = TinyIoCContainer.Current.Resolve<IMessageQueueResolver> ();
                var channelUpdatingContext = (this.remittees as IMessageQueueClient).CreateMessageQueueClientContext ();
                // The channel is tied to a context from the remittees client, and both local
                // functions below send through it.
                var remittanceUpdatingChannel = resolver.CreateMessageQueueChannel (channelUpdatingContext);

                // Sends on the current thread; a send value of false skips it, which lets the TAN
                // outcome decide whether to notify.
                void sendUpdateRemitteesMessageNet (bool send = true)
                {
                    if (send)
                    {
                        remittanceUpdatingChannel.SendMessage (new UpdateRemitteesMessage (channelUpdatingContext));
                    }
                }

                // Schedules the send on the UI thread without awaiting it, so the job carries on
                // before the message goes out.
                void sendUpdateRemitteesMessage(bool send = true)
                {
                    this.ExecuteOnUiThreadAsync(async () =>
                    {
                        sendUpdateRemitteesMessageNet(send);
                    });
                }

                try
                {
					// Uses the same condition as VersionWarningCommand, which shows the alert; the
					// job then invokes back navigation on the main thread and stops before
					// anything is saved.
					if (this.versionRequirements.IsSaveDemandRemittanceRequestVersionLowerOrEqualTo(Parameters.LowBackendVersions.Payment) &&
					    this.versionRequirements.VersionInformationRequired)
					{
						this.VersionWarningCommand();

						await this.backgroundJobLauncher.RunOnMainThreadAsync(this.View, () =>
						{
							this.onBackNavigationHandler.Invoke();
						});

						return;
					}

                    this.remittanceTypeSessionHelper = new RemittanceTypeSessionHelper();

                    var backendVersionRequirements = TinyIoCContainer.Current.Resolve<IBackendVersionRequirements>();

                    // When the helper classifies RemittanceType as instant payment and version
                    // information is required, the save is refused with a version alert and the
                    // command's token source is cancelled.
                    if (this.remittanceTypeSessionHelper.IsInstantPaymentValue(this.RemittanceType) == true && backendVersionRequirements.VersionInformationRequired)
                    {
                        await this.backgroundJobLauncher.RunOnMainThreadAsync(this.View, async () =>
                        {
						    var bankingView = this.View as IBankingView;

						    sendUpdateRemitteesMessageNet();

						    await bankingView.ShowErrorAlert (NMResources.GetString ("version_warning_error_title"), NMResources.GetString ("version_warning_error_message"), NMResources.GetString ("version_warning_error_ok"));

						    (parameter as Command).CancellationTokenSource.Cancel();
                        });

                        return;
                    }

                    // A false result means nothing was saved; the user sees a failure alert, and
                    // the command's token source is cancelled.
                    var restCreationResult = await this.RemittanceTypeCreationRequestAsync(cts: challengeResponseData.CancellationTokenSource, parameters: challengeResponseParameters);

                    sendUpdateRemitteesMessage();

                    if (restCreationResult == false)
                    {
                        await this.backgroundJobLauncher.RunOnMainThreadAsync(this.View, async () =>
                        {
                            var bankingView = this.View as IBankingView;

                            sendUpdateRemitteesMessageNet();

                            await bankingView.ShowErrorAlert(NMResources.GetString("save_failed"), NMResources.GetString("operation_attempted_but_failed"), NMResources.GetString("ok_dialog_button"));

                            (parameter as Command).CancellationTokenSource.Cancel();
                        });

                        return;
                    }
                    
                    // Runs later with the outcome of the TAN step. It always sends an update
                    // message and shows the failure alert only when that outcome is false.
                    challengeResponseData.Handler = async (restCreationResultNested) =>
                    {
                        sendUpdateRemitteesMessage();

                        if (restCreationResultNested == true)
                            return;

                        await this.backgroundJobLauncher.RunOnMainThreadAsync(this.View, async () =>
                        {
                            var bankingView = this.View as IBankingView;

                            sendUpdateRemitteesMessageNet();

                            await bankingView.ShowErrorAlert(NMResources.GetString("save_failed"), NMResources.GetString("operation_attempted_but_failed"), NMResources.GetString("ok_dialog_button"));
                        });
                    };

                    // On false, the send flag below is false too, so the job ends with no update
                    // message and no navigation.
                    var commandHandlerSuccess = await this.challengeResponseDataFactory.CommandHandlerForTANChallengeResponseData(challengeResponseData: challengeResponseData);
                    
                    sendUpdateRemitteesMessage(commandHandlerSuccess);

                    if (commandHandlerSuccess == false)
                        return;

                    // Back navigation is requested before the success alert is scheduled.
                    this.BackNavigationRequested();

                    this.AlertSuccessAction();
                }
                catch (Exception ex)
                {
                    // Any exception in the job, including those from the save and TAN calls, still
                    // sends an update message and is then shown through the view's generic
                    // handler.
                    sendUpdateRemitteesMessage();

                    this.HandleExceptionOnView(ex);
                }
            });
		}

		public async Task MakeRemittanceAction(object parameter)
		{
			await this.MakeRemittanceCommandHandlerAsync(parameter);
		}

		/// <summary>
		/// Picks one save call by RemittanceType, using a fresh RemittanceTypeSessionHelper and
		/// checking in this order: demand remittance, remittance, standing order. A type matching
		/// none of these throws NotImplementedException. The method returns whether the service
		/// reports success; it also returns false for a remittance without a remitter account.
		/// </summary>
		public async Task<bool> RemittanceTypeCreationRequestAsync(CancellationTokenSource cts = null, SCARequestRunner.ExecutionParameters parameters = null)
		{
			bool rowAffected = false;

			this.remittanceTypeSessionHelper = new RemittanceTypeSessionHelper();

			#region SaveDemandRemittanceRequest
			if (this.remittanceTypeSessionHelper.IsDemandRemittanceValue(this.RemittanceType) == true)
			{
				bool isEditedDemandRemittance = (this.demandRemittanceActionData != null && this.demandRemittanceActionData.Action == DataBindingActionType.Edit);

				// The remitter account is sent only when the tri-state flag is true; unset and
				// false both send null.
				IDisplayableAccount demandRecipientAccount = this.isDemandRemittanceMode == true ? this.RemitterAccount : null;

				SaveMode mode = SaveMode.Default;

				// Delete mode needs both an edit action and the flag explicitly false, while an
				// unset flag keeps Default. Example: editing with the flag unset saves normally,
				// but editing after the flag was set to false deletes.
				if (isEditedDemandRemittance && this.isDemandRemittanceMode == false)
				{
					mode = SaveMode.Delete;
				}

				// The recipient record is built from the current fields, so the sort code sent is
				// whatever the getter returns for the current RemittanceType.
				rowAffected = await this.remittees.SaveDemandRemittanceRequest(demandRecipientAccount, new RecipientAddressBookRecord() { Name = this.RecipientHolderName, Account = new DDBAC.Net.BankAccount(this.RecipientAccountNumber) { BankCodeNumber4 = this.RecipientSortCode } }, this.RemittanceValue, this.RemittanceReason, isEditedDemandRemittance, isEditedDemandRemittance ? this.demandRemittanceActionData.DemandRemittance : null, mode, cts, parameters);
			}
			#endregion

			#region SaveRemittanceRequest
			else if (this.remittanceTypeSessionHelper.IsRemittanceValue(this.RemittanceType) == true)
			{
                // Back navigation is requested before the remitter check and before the save call
                // is made.
                this.BackNavigationRequested();

				if (this.RemitterAccount == null){
					return rowAffected;
				}

				// Built only when name, number and sort code are non-null and InstantPaymentOnly
				// is selected; below, it decides whether the instant-payment type is sent.
				IDisplayableAccount remitteeAccount = this.RemitteeCanSendInstantPayment() ? new BankAccountEntitled() { Number = this.RecipientAccountNumber, BankCodeNumber4 = this.recipientSortCode } : (IDisplayableAccount)null;
			
				// A new item adds the recipient as a transaction solicitor with a fully populated
				// account, while an existing one is updated by number, sort code and name. Both
				// map the returned record to its Success flag; if the service task faults, .Result
				// rethrows the fault as an AggregateException.
				if(this.IsCreation == true)
					rowAffected = await this.remittees.AddRemitteeAsTransactionSolicitor(
						this.RemitterAccount, 
						(new BankAccountEntitled() {
							Number = this.RecipientAccountNumber,
							BankCodeNumber4 = this.RecipientSortCode, 
							InstantPaymentUsage = new InstantPaymentUsage("0"),
							InstantPaymentLimits = new InstantPaymentLimits(),
							BankstatementAccountUsages = new BankstatementAccountUsages()
							{
								new BankstatementAccountUsage() {Data = new BankstatementAccountUsageData()}
							},
							BranchCompetenceUsages = new BranchCompetenceUsages()
							{
								new BranchCompetenceUsage()
							},
							MoneyTransferLimits = new MoneyTransferLimits()
							{
								new MoneyTransferLimit()
								{
									MaximumAmount = new CurrencyAmount ("5000", "EUR")
								}
							},
							Availabilities = new Availabilities()
							{
								new Availability()
							},
							BetsAccountUsages = new BetsAccountUsages()
							{
								new BetsAccountUsage()
							},
							SavingAccountUsages = new SavingAccountUsages()
							{
								new SavingAccountUsage()
							},
							PersonalisationUsages = new PersonalisationUsages()
							{
								new PersonalisationUsage()
							},
							CardServicesUsages = new CardServicesUsages()
							{
								new CardServicesUsage()
							},
							CreditAccountUsages = new CreditAccountUsages()
							{
								new CreditAccountUsage()
							},
							DepotAccountUsages = new DepotAccountUsages()
							{
								new DepotAccountUsage()
							},
							SecuritiesAccountUsages = new SecuritiesAccountUsages()
							{
								new SecuritiesAccountUsage()
							}
						}).ToBankAccount(),
						this.RemittanceValue, 
						this.RemittanceReason,
						(this.remittanceTypeSessionHelper.IsNonNormalValue(this.RemittanceType) == true && remitteeAccount != null) ? BankTransactionSolicitor.RemittanceType.InstantPayment : BankTransactionSolicitor.RemittanceType.Normal,
						cts,
						parameters).ContinueWith(resultRecords => {
                    return resultRecords.Result.Success;
                });
				else
					rowAffected = await this.remittees.UpdateRemitteeFromTransactionSolicitor(
						this.RemitterAccount,
						this.RecipientAccountNumber,
						this.RecipientSortCode,
						this.RecipientHolderName,
						(this.remittanceTypeSessionHelper.IsNonNormalValue(this.RemittanceType) == true && remitteeAccount != null) ? BankTransactionSolicitor.RemittanceType.InstantPayment : BankTransactionSolicitor.RemittanceType.Normal,
						cts,
						parameters).ContinueWith(resultRecords => {
                    return resultRecords.Result.Success;
                });
			}
			#endregion

			#region SaveStandingOrderRequest
			else if (this.remittanceTypeSessionHelper.IsStandingOrderValue(this.RemittanceType) == true)
			{
				// Counts as an edit only when standing-order data is present and Identifier is
				// non-zero.
				var isEditedStandingOrder = (this.standingOrderActionData != null && this.IsCreation == false);

				var mode = SaveMode.Default;

				// StartingDate.Value and LastExecutionDate.Value throw InvalidOperationException
				// if either date is null at save time.
				rowAffected = await this.remittees.SaveStandingOrderRequest(this.RemitterAccount, new RecipientAddressBookRecord() { Name = this.RecipientHolderName, Account = new DDBAC.Net.BankAccount(this.RecipientAccountNumber) { BankCodeNumber4 = this.RecipientSortCode } },
				                                                            this.RemittanceValue, this.RemittanceReason, this.ExecutionSchedule, this.StartingDate.Value, this.LastExecutionDate.Value, isEditedStandingOrder, (this.RemitterAccount as BankAccount),
				                                                            isEditedStandingOrder ? this.standingOrderActionData.StandingOrder : null, mode, cts, parameters);
			}
			else
			{
				throw new NotImplementedException("A NewRemittanceViewType identified a remittance type that is not supported.");
			}

			#endregion

			return rowAffected;
		}

		private bool RemitteeCanSendInstantPayment()
		{
			// Requires non-null recipient fields and the InstantPaymentOnly option. Empty strings
			// pass, and during instant payment the sort code getter returns empty rather than
			// null.
			return this.RecipientHolderName != null &&
				   this.RecipientAccountNumber != null &&
				   this.RecipientSortCode != null &&
				   this.SelectedInstantPaymentOption == InstantPaymentOption.InstantPaymentOnly;
		}

		protected override void BackNavigationRequestedImplementation (Command cmd)
		{
            // While CanBeClosed is true, the command goes through the navigate-away state handler;
            // otherwise it is executed immediately with true.
            if (this.CanBeClosed == true)
            {
                this.canNavigateAwayStateHandler(cmd);
            }
            else
            {
                cmd.Execute(true);
            }
		}

		/// <summary>
		/// Refreshes the view's status on the main thread, then shows a success alert whose text
		/// depends on Type; for Demand, IsCreation decides between the create and edit texts.
		/// Dismissing the alert pops the top view and calls the view model's OnCloseAction with its
		/// close reason and state. A Type other than the three listed shows no alert.
		/// </summary>
		protected override void AlertSuccessActionImplementation()
		{
			var bankingView = this.View as IBankingView;

			Action PopTopView = (() =>
			{
				bankingView.PopTopAsync();

				if (bankingView == null || bankingView.ViewModel == null)
					return;

				if (bankingView.ViewModel.OnCloseAction == null)
					return;

				try
				{
					bankingView.ViewModel.OnCloseAction(bankingView.ViewModel.CloseReason, bankingView.ViewModel.CloseState);
				}
				catch (Exception scex)
				{
					// Exceptions from the close callback are translated, logged under this class
					// name and then shown through HandleExceptionOnView.
					string messageText = CrossExceptionTranslation.Translate (scex);

					scex.LogException(tag: nameof(NewRemittanceViewModel), description: messageText);

					this.HandleExceptionOnView(scex);
				}
			});

			Action ShowAlert = (() =>
			{
				Action SuccessAction = (async () =>
				{
					if (this.Type == QuickRemittanceType.Normal)
					{
						await bankingView.ShowSuccessAlert(NMResources.GetString("save_success"), NMResources.GetString("sepa_remittance_saved_successfully"), NMResources.GetString("ok_dialog_button"), (() => { PopTopView(); }));
					}
					else if (this.Type == QuickRemittanceType.Standing)
					{
						await bankingView.ShowSuccessAlert(NMResources.GetString("save_success"), NMResources.GetString("standingorder_saved_successfully"), NMResources.GetString("ok_dialog_button"), (() => { PopTopView(); }));
					}
					else if (this.Type == QuickRemittanceType.Demand)
					{
						bool isEdit = this.IsCreation == false;

						await bankingView.ShowSuccessAlert(NMResources.GetString("save_success"), NMResources.GetString(isEdit == true ? "demandremittance_saved_successfully_edit" : "demandremittance_saved_successfully"), NMResources.GetString("ok_dialog_button"), (() => { PopTopView(); }));
					}
				});

				SuccessAction();
			});

			this.InvokeOnMainThread(async () =>
			{
				await bankingView.UpdateStatusAsync();
                
				ShowAlert();
			});
		}

		private async void HandleExceptionOnView(Exception e)
		{
            // Passes the exception to the view's generic handler; if the user cancels, the view's
            // status is refreshed.
            var bankingView = this.View as IBankingView;

            bankingView.HandleGenericExceptionWithCancellationToken (e, onCancel: (async () => {
                await bankingView.UpdateStatusAsync();
            }));
		}

		public bool HasConnection
		{
			get;
			set;
		}

		public IApprovalService ApprovalService
		{
			get
			{
				return this.approvalService;
			}
			set
			{
				this.approvalService = value;

				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Copies the chosen account's number and bank code into the demand remittance and selects
		/// it as the remitter; a null argument is ignored. DemandRemittanceActionData must be set,
		/// as Initialize does when given demand data.
		/// </summary>
		public void SetRemitterAccordingToUserChoice(IDisplayableAccount standingOrderRemitterAccount)
		{
			if (standingOrderRemitterAccount != null)
			{
				this.DemandRemittanceActionData.DemandRemittance.Account.Number = standingOrderRemitterAccount.Number;
				this.DemandRemittanceActionData.DemandRemittance.Account.BankCodeNumber4 = standingOrderRemitterAccount.BankCodeNumber;
				this.RemitterAccount = standingOrderRemitterAccount;
			}
		}

		public NewRemittanceViewApprovalState ApprovalState
		{
			get
			{
				return this.approvalState;
			}
			set
			{
				// Notifies only on an actual change of state.
				if (ApprovalState != value)
				{
					this.approvalState = value;
					this.NotifyPropertyChanged();
				}
			}
		}

		public string ApprovalStateMessage
		{
			get
			{
				return this.approvalStateMessage;
			}
			set
			{
				// Notifies only when the message text actually changes.
				if (this.approvalStateMessage != value)
				{
					this.approvalStateMessage = value;
					this.NotifyPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Set in Initialize from the instant-payment release threshold; while true, CanBeClosed is
		/// false.
		/// </summary>
		private bool closeToInstantPaymentReleaseTime;
		private bool canMakeRemittance;
		private string recipientHolderName;
		private string recipientAccountNumber;
		/// <summary>
		/// Raw sort code; the RecipientSortCode getter hides it during instant payment.
		/// </summary>
		private string recipientSortCode;
		private decimal remittanceValue;
		private string remittanceReason;
		private List<RemitteeSearchResultItem> recipientSearchResults;
		private IDisplayableAccount remitterAccount;
		private DateTime? startingDate;
		private DateTime? lastExecutionDate;
		private StandingOrderExecutionSchedule executionSchedule;
		/// <summary>
		/// Tri-state: null means demand mode was never determined, which IsDemandRemittanceMode
		/// reads as false.
		/// </summary>
		private bool? isDemandRemittanceMode;
		private bool beganEditing;
		private string recipientSelectionResetButtonText;
		/// <summary>
		/// Replaced with a new helper on each save attempt.
		/// </summary>
		private RemittanceTypeSessionHelper remittanceTypeSessionHelper;
		private IBackendVersionRequirements backendVersionRequirements;
		private string recipientSelectionCompleteButtonText;
		private DemandRemittanceActionData demandRemittanceActionData;
		private StandingOrderActionData standingOrderActionData;
		/// <summary>
		/// True from construction until the end of Initialize; while it is true, CanMakeRemittance
		/// ignores true.
		/// </summary>
		private bool creatingForDemandRemittance;
		private QuickRemittanceType type;
		private bool isRecipientSelectionResetButtonVisible;
		private InstantPaymentOption selectedInstantPaymentOption;
		/// <summary>
		/// Written only by ConfigureInstantPaymentRelatedOptions, and null until that first runs.
		/// </summary>
		private List<InstantPaymentOption> availableInstantPaymentOptions;
		private NewRemittanceViewApprovalState approvalState;
		private string approvalStateMessage;
		private IApprovalService approvalService;
		private ICommand
			onSelectAccountCommand,
			onSelectStartingDateCommand,
			onSelectLastExecutionDateCommand,
			onSelectScheduleCommand,
			onSelectRecipientCommand,
			onScanQRCodeCommand,
			onToggleReceiverUsageCommand;
		private RemittanceType remittanceType;
		private IBackgroundJobLauncher backgroundJobLauncher;
		private IChallengeResponseDataFactory challengeResponseDataFactory;
		private IBackendVersionRequirements versionRequirements;
		private IDDBACService DDBACService;
		private ProtocolSecurity ProtocolSecurity;

        private IRemittees remittees;
        private IAuthentication auth;
        private RemitteeSearchResultItem remitteeSearchResultItem;

		private ICommandSystem CommandSystem;
	}
}
