namespace NormeTo.Core
{
	using System.Text;

	using MvvmCross.Core.ViewModels;
	using MvvmCross.Plugins.Messenger;
	using MvvmCross.Platform;

	using QuasaDex.Misc.Core.Alerts;
	using QuasaDex.Misc.Core.Device;
    using QuasaDex.Resources.Core;

	/// <summary>
	/// Point of interest detail view model.
	/// </summary>
	public class PointOfInterestDetailViewModel : AbstractPointOfInterestViewModel, INMCloseableViewModel
	{
		/// <summary>
		/// The point of interest adapter.
		/// </summary>
		readonly IPointOfInterestDataService pointOfInterestDataService;

		/// <summary>
		/// The exception reporting service.
		/// </summary>
		readonly IExceptionReportingService exceptionReportingService;

		/// <summary>
		/// The phonecall service.
		/// </summary>
		readonly IPhoneCallService phonecallService;

		/// <summary>
		/// The device information service.
		/// </summary>
		readonly INMDeviceInfoService deviceInfoService;

		/// <summary>
		/// The sharing service.
		/// </summary>
		readonly ISharingService sharingService;

		/// <summary>
		/// The open map application service.
		/// </summary>
		readonly IOpenMapApplicationService openMapApplicationService;

		/// <summary>
		/// The alert service.
		/// </summary>
		readonly INMAlertService alertService;

		/// <summary>
		/// The cash branches process service.
		/// </summary>
		readonly ICashBranchesProcessService cashBranchesProcessService;

		/// <summary>
		/// The cash logo service.
		/// </summary>
		readonly ICashLogoService cashLogoService;

		/// <summary>
		/// The cash to ss service.
		/// </summary>
		readonly ICashToSService cashToSService;

		/// <summary>
		/// The cash processing service.
		/// </summary>
		readonly ICashProcessingService cashProcessingService;

		/// <summary>
		/// The messenger.
		/// </summary>
		readonly IMvxMessenger messenger;

		/// <summary>
		/// The point of interest.
		/// </summary>
		PointOfInterest pointOfInterest;

		/// <summary>
		/// The items.
		/// </summary>
		System.Collections.Generic.IList<QuasaDex.Core.Core.NMListSectionViewItem<ViewItem>> items;

		/// <summary>
		/// The has cash payout account.
		/// </summary>
		bool hasCashPayoutAccount;

		/// <summary>
		/// The has cash payment account.
		/// </summary>
		bool hasCashPaymentAccount;

		/// <summary>
		/// Initializes a new instance of the <see cref="NormeTo.Core.PointOfInterestDetailViewModel"/> class.
		/// </summary>
		/// <param name="pointOfInterestDataService">Point of interest data service.</param>
		/// <param name="locationService">Location service.</param>
		/// <param name="exceptionReportingService">Exception reporting service.</param>
		/// <param name="phoneCallService">Phone call service.</param>
		/// <param name="deviceInfoService">Device info service.</param>
		/// <param name="sharingService">Sharing service.</param>
		/// <param name="openMapApplicationService">Open map application service.</param>
		/// <param name="alertService">Alert service.</param>
		/// <param name="cashBranchesProcessService">Cash branches process service.</param>
		/// <param name="cashLogoService">Cash logo service.</param>
		/// <param name="cashToSService">Cash to s service.</param>
		/// <param name="cashProcessingService">Cash processing service.</param>
		/// <param name="messenger">Messenger.</param>
		/// <param name="challengeProcessService">Challenge process service.</param>
		public PointOfInterestDetailViewModel(IPointOfInterestDataService pointOfInterestDataService,
											  ILocationService locationService,
											  IExceptionReportingService exceptionReportingService,
											  IPhoneCallService phoneCallService,
											  INMDeviceInfoService deviceInfoService,
											  ISharingService sharingService,
											  IOpenMapApplicationService openMapApplicationService,
											  INMAlertService alertService,
											  ICashBranchesProcessService cashBranchesProcessService,
											  ICashLogoService cashLogoService,
											  ICashToSService cashToSService,
											  ICashProcessingService cashProcessingService,
											  IMvxMessenger messenger,
											  IChallengeProcessService challengeProcessService) : base(locationService,
																									   challengeProcessService)
		{
			this.pointOfInterestDataService = pointOfInterestDataService;
			this.exceptionReportingService = exceptionReportingService;
			this.phonecallService = phoneCallService;

			this.deviceInfoService = deviceInfoService;
			this.sharingService = sharingService;
			this.openMapApplicationService = openMapApplicationService;
			this.alertService = alertService;

			this.cashBranchesProcessService = cashBranchesProcessService;
			this.cashLogoService = cashLogoService;
			this.cashToSService = cashToSService;
			this.cashProcessingService = cashProcessingService;
			this.messenger = messenger;
		}

		/// <summary>
		/// Init the specified input.
		/// </summary>
		/// <param name="input">Input.</param>
		async public void Init(Input input)
		{
			// This method is async void, so callers cannot await it or catch from it. Every
			// failure is reported here instead, and Items then stays unset, so the list shows
			// nothing.
			try
			{
				if (input != null)
				{
					// The input takes one of two paths. A cash branch is looked up by StoreId and
					// PointOfInterestId is ignored; otherwise StoreId is ignored. A null input
					// leaves PointOfInterest, Items and both flags unset.
					if (input.IsCashBranch == true)
					{
						this.PointOfInterest = await this.cashBranchesProcessService.GetCurrentCashBranch(input.StoreId);

						// If the terms are not accepted, no account lookup is made and both flags
						// are forced to false.
						var hasAccepted = await this.cashToSService.HasAcceptedCurrentToS();

						switch (hasAccepted)
						{
							case true:

								var cashRegistration = await this.cashProcessingService.HasCashPayoutAndPaymentAccount(true);

								this.HasCashPayoutAccount = cashRegistration.Item1;
								this.HasCashPaymentAccount = cashRegistration.Item2;
								break;

							case false:
							default:

								this.HasCashPayoutAccount = false;
								this.HasCashPaymentAccount = false;

								break;
						}
					}
					else
					{
						this.PointOfInterest = await this.pointOfInterestDataService.GetPointOfInterestById(input.PointOfInterestId);
					}

					// Assigned before the items are built, because the header reads
					// DistanceToReferencePointOfInterestDisplayString once, when it is created.
					this.ReferencePointOfInterestForDistanceCalculation = this.PointOfInterest;
					this.HasCurrentLocationBeenSet = input.HasLocationBeenSet;

					// The cash flags above must be set before this call, because the controls row
					// copies HasCashPayoutAccount and HasCashPaymentAccount when it is built.
					// Setting the flags later changes the properties but not the rows already
					// built.
					var detailItems = await this.LoadPointOfInterestDetailItems();

					// Assigned once, with the finished list, so bindings get a single change
					// notification.
					this.Items = detailItems;
				}
			}
			catch (UnexpectedDatabaseException databaseException)
			{
				// Database failures go to their own reporting call; all other exceptions fall
				// through to the general handler below.
				this.exceptionReportingService.ReportUnexpectedDatabaseException(databaseException);
			}
			catch (System.Exception exception)
			{
				this.exceptionReportingService.ReportException(exception);
			}
		}

		/// <summary>
		/// Gets or sets the point of interest.
		/// </summary>
		/// <value>The point of interest.</value>
		public PointOfInterest PointOfInterest
		{
			get { return this.pointOfInterest; }
			set
			{
				this.pointOfInterest = value;
				this.RaisePropertyChanged(() => this.PointOfInterest);
			}
		}

		/// <summary>
		/// Gets the point of interest share information.
		/// </summary>
		/// <value>The point of interest share information.</value>
		public string PointOfInterestShareInformation
		{
			// The format arguments are, in order, name, phone number, address and opening times,
			// so the resource string's placeholders must follow that order. This throws if no
			// point of interest has been loaded yet.
			get { return string.Format(NMResources.GetString("pointofinterest_details_share_info_format"), this.pointOfInterest.Name, this.pointOfInterest.PhoneNumber, this.pointOfInterest.Address, this.pointOfInterest.OpeningTimes); }
		}

		/// <summary>
		/// Gets or sets the items.
		/// </summary>
		/// <value>The items.</value>
		public System.Collections.Generic.IList<QuasaDex.Core.Core.NMListSectionViewItem<ViewItem>> Items
		{
			get { return this.items; }
			set
			{
				this.items = value;
				this.RaisePropertyChanged(() => this.Items);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="NormeTo.Core.PointOfInterestDetailViewModel"/>
		/// has cash payout account.
		/// </summary>
		/// <value><c>true</c> if has cash payout account; otherwise, <c>false</c>.
		/// </value>
		public bool HasCashPayoutAccount
		{
			get { return this.hasCashPayoutAccount; }
			set
			{
				this.hasCashPayoutAccount = value;
				this.RaisePropertyChanged(() => this.HasCashPayoutAccount);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="NormeTo.Core.PointOfInterestDetailViewModel"/>
		/// has cash payment account.
		/// </summary>
		/// <value><c>true</c> if has cash payment account; otherwise, <c>false</c>.
		/// </value>
		public bool HasCashPaymentAccount
		{
			get { return this.hasCashPaymentAccount; }
			set
			{
				this.hasCashPaymentAccount = value;
				this.RaisePropertyChanged(() => this.HasCashPaymentAccount);
			}
		}

		/// <summary>
		/// Gets the share command.
		/// </summary>
		/// <value>The share command.</value>
		public IMvxCommand ShareCommand
        {
            get
            {
                // Each read of a command property builds a new MvxCommand. The header, the
                // controls row and the phone row each hold their own instance.
                return new MvxCommand(() =>
				{
					this.sharingService.ShareData(null,
					                              this.PointOfInterestShareInformation);
				});
            }
        }

		/// <summary>
		/// Gets the close command.
		/// </summary>
		/// <value>The close command.</value>
		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					this.ChangePresentation(new CloseBottomSheetPresentationHint());
				});
			}
		}

		/// <summary>
		/// Gets the call command.
		/// </summary>
		/// <value>The call command.</value>
		public IMvxCommand CallCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// The phone number is dialled through a confirmation alert. TextPhone is the
					// alert's message, which is also why the phone row shows an info marker when
					// TextPhone is set.
					this.phonecallService.StartPhoneCall(this.PointOfInterest.PhoneNumber, 
														 true,
														 NMResources.GetString("pointofinterestmap_details_callAlert_Title"),
														 this.PointOfInterest.TextPhone,
														 NMResources.GetString("pointofinterestmap_details_callAlert_ConfirmButton"),
														 NMResources.GetString("pointofinterestmap_details_callAlert_DismissButton"));
				});
			}
		}

		/// <summary>
		/// Gets the directions command.
		/// </summary>
		/// <value>The directions command.</value>
		public IMvxCommand DirectionsCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					this.openMapApplicationService.OpenSystemMapApplication(pointOfInterest.Latitude, pointOfInterest.Longitude, this.PointOfInterest);
				});
			}
		}

		/// <summary>
		/// Gets the create payout command.
		/// </summary>
		/// <value>The create payout command.</value>
		public IMvxCommand CreatePayoutCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// Android opens the view model directly. iOS and any other platform only
					// publish a message keyed "CashNavigationPayout", which some subscriber must
					// handle.
					switch (this.deviceInfoService.Platform)
					{
						case QuasaDex.Misc.Core.NMPlatform.Android:
							this.ShowViewModel<CashCreatePayoutViewModel>();
							break;

						case QuasaDex.Misc.Core.NMPlatform.iOS:
						default:

							this.messenger.Publish(new ShowCashViewModelMessage(this, "CashNavigationPayout"));
							break;
					}
				});
			}
		}

		/// <summary>
		/// Gets the create payment command.
		/// </summary>
		/// <value>The create payment command.</value>
		public IMvxCommand CreatePaymentCommand
		{
			get
			{
                return new MvxCommand(() =>
				{
					// Follows the same platform split as CreatePayoutCommand, using the key
					// "CashNavigationPayment".
					switch (this.deviceInfoService.Platform)
					{
						case QuasaDex.Misc.Core.NMPlatform.Android:

							this.ShowViewModel<CashCreatePaymentViewModel>();
							break;

						case QuasaDex.Misc.Core.NMPlatform.iOS:
						default:

							this.messenger.Publish(new ShowCashViewModelMessage(this, "CashNavigationPayment"));
							break;
					}
				});
			}
		}

		/// <summary>
		/// Loads the point of interest detail items.
		/// </summary>
		/// <returns>The point of interest detail items.</returns>
		async private System.Threading.Tasks.Task<System.Collections.Generic.IList<QuasaDex.Core.Core.NMListSectionViewItem<ViewItem>>> LoadPointOfInterestDetailItems()
		{
			var items = new System.Collections.Generic.List<QuasaDex.Core.Core.NMListSectionViewItem<ViewItem>>();

			// The header is awaited first because it may download a logo. The section rows are
			// built synchronously afterwards.
			var headerItem = await this.LoadPointOfInterestDetailHeaderViewItem();

			// The list always holds exactly one section.
			items.Add(new QuasaDex.Core.Core.NMListSectionViewItem<ViewItem>
			{
				Header = headerItem,
				Items = this.LoadPointOfInterestSectionViewItems()
			});

			return items;
		}

		/// <summary>
		/// Loads the point of interest detail header view item.
		/// </summary>
		/// <returns>The point of interest detail header view item.</returns>
		async private System.Threading.Tasks.Task<PointOfInterestDetailHeaderViewItem> LoadPointOfInterestDetailHeaderViewItem()
		{
			var isCashBranch = this.PointOfInterest.Type == PointOfInterestType.DRAVAVANCashBranch;

			byte[] logo = null;

			// A logo is fetched only for cash branches that have a non-empty LogoUrl. Other points
			// of interest get a header with a null Logo.
			if (isCashBranch == true && string.IsNullOrEmpty(this.PointOfInterest.LogoUrl) == false)
			{
				try
				{
					logo = await this.cashLogoService.GetLogo(this.PointOfInterest.LogoUrl);
				}
				catch (System.Exception exception)
				{
					// A failed logo download is only logged, so the header is still built without
					// a logo.
					Mvx.TaggedError("POI", "Failed to load logo.", exception);
				}
			}

			var viewItem = new PointOfInterestDetailHeaderViewItem
			{
				Title = this.PointOfInterest.Name,
				Type = this.PointOfInterest.Type,
				Distance = this.DistanceToReferencePointOfInterestDisplayString,
				ClosesIn = (isCashBranch == false) ? string.Empty : (this.PointOfInterest.MinutesUntilClose != null) ? string.Format(NMResources.GetString("pointofinterest_details_closes_in"), this.PointOfInterest.MinutesUntilClose.Value.ToString()) : NMResources.GetString("pointofinterest_details_closed"),
				Logo = logo,
				CloseCommand = this.CloseCommand
			};

			return viewItem;
		}

		/// <summary>
		/// Loads the point of interest section view items.
		/// </summary>
		/// <returns>The point of interest section view items.</returns>
		private System.Collections.Generic.IList<ViewItem> LoadPointOfInterestSectionViewItems()
		{
			var sectionViewItems = new System.Collections.Generic.List<ViewItem>();

			// Each row below is added only when its text is non-null and non-empty.
			var hasEquipment = false == string.IsNullOrEmpty(this.pointOfInterest.Equipment);
			var hasAddress = false == string.IsNullOrEmpty(this.PointOfInterest.Address);
			var hasOpeningTimes = false == string.IsNullOrEmpty(this.PointOfInterest.OpeningTimes);
			var hasAdviceHours = false == string.IsNullOrEmpty(this.PointOfInterest.AdviceHours);
			var hasPhone = false == string.IsNullOrEmpty(this.PointOfInterest.PhoneNumber);
			var hasEmail = false == string.IsNullOrEmpty(this.PointOfInterest.Email);

			// Controls
			var controlsItem = new PointOfInterestDetailsControlsViewItem();
			controlsItem.CallCommand = this.CallCommand;
			controlsItem.CreatePayoutCommand = this.CreatePayoutCommand;
			controlsItem.CreatePaymentCommand = this.CreatePaymentCommand;
			controlsItem.ShareCommand = this.ShareCommand;
			controlsItem.DirectionsCommand = this.DirectionsCommand;
			controlsItem.Type = this.PointOfInterest.Type;
			controlsItem.HasPhone = hasPhone;
			controlsItem.HasCashPayoutAccount = this.HasCashPayoutAccount;
			controlsItem.HasCashPaymentAccount = this.HasCashPaymentAccount;
			// The controls row is always first and is added even when every detail field is empty.
			// The other rows follow in a fixed order: phone, address, email, schedule, advice
			// hours, equipment summary, equipment details.
			sectionViewItems.Add(controlsItem);

			// Phone
			if (hasPhone == true)
			{
				var phoneItem = new PointOfInterestDetailsViewItem(NMResources.GetString("pointofinterestmap_phone"), this.PointOfInterest.PhoneNumber, this.PointOfInterest.Type, this.CallCommand);
				phoneItem.HasInfo = false == string.IsNullOrEmpty(this.PointOfInterest.TextPhone);
				sectionViewItems.Add(phoneItem);
			}

			// Address
			if (hasAddress == true)
			{
				var addressItem = new PointOfInterestDetailsViewItem(NMResources.GetString("pointofinterestmap_address"), this.PointOfInterest.Address);
				sectionViewItems.Add(addressItem);
			}

			// Email
			if (hasEmail == true)
			{
				var emailItem = new PointOfInterestDetailsViewItem(NMResources.GetString("pointofinterestmap_email"), this.PointOfInterest.Email);
				sectionViewItems.Add(emailItem);
			}

			// Opening
			var openingTitle = NMResources.GetString("pointofinterestmap_schedule");

			if (hasOpeningTimes == true)
			{
				var openingItem = new PointOfInterestDetailsViewItem(openingTitle, this.PointOfInterest.OpeningTimes);
				sectionViewItems.Add(openingItem);
			}

			// Advice hours
			if (hasAdviceHours == true)
			{
				// This row has no title of its own. Its meaning comes from following the schedule
				// row, so it must stay right after it.
				var adviceItem = new PointOfInterestDetailsViewItem(string.Empty, pointOfInterest.AdviceHours);
				sectionViewItems.Add(adviceItem);
			}

			// Equipment
			var equipmentText = LoadPointOfInterestEquipmentText(this.pointOfInterest);

			// This summary is built from the boolean flags and is skipped when none of them is
			// true. The free-text Equipment row below is independent of it.
			if (string.IsNullOrEmpty(equipmentText) == false)
			{
				var equipmentItem = new PointOfInterestDetailsViewItem(NMResources.GetString("pointofinterestmap_equipment"), equipmentText);
				sectionViewItems.Add(equipmentItem);
			}

			if (hasEquipment == true)
			{
				// Also untitled, so it relies on following the equipment summary. It still shows
				// when the summary is absent.
				var equipmentDetailsItem = new PointOfInterestDetailsViewItem(string.Empty, this.PointOfInterest.Equipment);
				sectionViewItems.Add(equipmentDetailsItem);
			}

			return sectionViewItems;
		}

		/// <summary>
		/// Loads the point of interest equipment text.
		/// </summary>
		/// <returns>The point of interest equipment text.</returns>
		/// <param name="pointOfInterest">Point of interest.</param>
		private string LoadPointOfInterestEquipmentText(PointOfInterest pointOfInterest)
		{
			var textBuilder = new StringBuilder();

			// Lines are appended in a fixed order: dispense, deposit, printer, wireless network,
			// disability access.
			if (pointOfInterest.CanDispense == true)
			{
				textBuilder.AppendLine(NMResources.GetString("point_of_interest_info_view_dispenser_title"));
			}

			if (pointOfInterest.CanDeposit == true)
			{
				textBuilder.AppendLine(NMResources.GetString("point_of_interest_info_view_deposit_title"));
			}

			if (pointOfInterest.HasPrinter == true)
			{
				textBuilder.AppendLine(NMResources.GetString("point_of_interest_info_view_printer_title"));
			}

			if (pointOfInterest.HasWlan == true)
			{
				textBuilder.AppendLine(NMResources.GetString("point_of_interest_info_view_wlan_title"));
			}

			if (pointOfInterest.DisabilityAccess == true)
			{
				textBuilder.AppendLine(NMResources.GetString("point_of_interest_info_view_disability_title"));
			}

			// Trim drops the line break left by the last AppendLine. For example, CanDispense and
			// HasWlan give two lines with no trailing break, and no true flag gives an empty
			// string.
			return textBuilder.ToString().Trim();
		}

		/// <summary>
		/// Navigation input for the point of interest details.
		/// </summary>
		public class Input
		{
			/// <summary>
			/// Gets or sets the point of interest identifier.
			/// </summary>
			/// <value>The point of interest identifier.</value>
			public int PointOfInterestId { get; set; }

			/// <summary>
			/// Gets or sets the store identifier.
			/// </summary>
			/// <value>The store identifier.</value>
			public string StoreId { get; set; }

			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="Input"/> is cash branch.
			/// </summary>
			/// <value><c>true</c> if is cash branch; otherwise, <c>false</c>.
			/// </value>
			public bool IsCashBranch { get; set; }

			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="Input"/> has location been set.
			/// </summary>
			/// <value><c>true</c> if has location been set; otherwise, <c>false</c>.
			/// </value>
			public bool HasLocationBeenSet { get; set; }
		}
	}
}
