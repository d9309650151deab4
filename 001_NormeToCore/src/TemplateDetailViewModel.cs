using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class TemplateDetailViewModel : NMViewModel, INMCloseableViewModel
	{
		private readonly IRemittanceTemplatesDataService remittanceTemplatesDataService;
		private readonly IAccountDataService accountDataService;
		private readonly IDataContainerService dataContainerService;
		private readonly IAsyncAlertService asyncAlertService;

		private RemittanceTemplate template;
		private Account remitterAccount;
		private bool isForViewingOnly;

		public TemplateDetailViewModel(
			IRemittanceTemplatesDataService remittanceTemplatesDataService,
			IAccountDataService accountDataService,
			IDataContainerService dataContainerService,
			IAsyncAlertService asyncAlertService
		)
		{
			this.remittanceTemplatesDataService = remittanceTemplatesDataService;
			this.accountDataService = accountDataService;
			this.dataContainerService = dataContainerService;
			this.asyncAlertService = asyncAlertService;
		}

		public async void Init(Input input)
		{
			IsForViewingOnly = input.ViewOnly;

			RemittanceTemplate loadedTemplate = await remittanceTemplatesDataService.GetTemplateById(input.RemittanceTemplateid);

			if (loadedTemplate == null)
			{
				return;
			}

			Template = loadedTemplate;

			RemitterAccount = await accountDataService.GetAccountById(Template.RemitterAccountId);
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			RemittanceTemplate updatedTemplate;
			if (dataContainerService.TryGetData("SecurityCheckViewModel/UpdatedSourceModelObjectKey",
				removeData: true, data: out updatedTemplate))
			{
				Template = updatedTemplate;
			}
		}

		public RemittanceTemplate Template
		{
			get
			{
				return template;
			}

			set
			{
				template = value;

				RaisePropertyChanged(() => AmountDisplayString);
				RaisePropertyChanged(() => TemplateName);
				RaisePropertyChanged(() => RecipientName);
				RaisePropertyChanged(() => RecipientIban);
				RaisePropertyChanged(() => IntendedUse);
			}
		}

		public Account RemitterAccount
		{
			get
			{
				return remitterAccount;
			}

			set
			{
				remitterAccount = value;

				RaisePropertyChanged(() => RemitterAccountName);
				RaisePropertyChanged(() => RemitterAccountIban);
			}
		}

		public string AmountDisplayString
		{
			get
			{
				return Template == null ? string.Empty :
					Template.Amount.ToAmountStringWithCurrencySymbol(Template.Currency.DisplayString);
			}
		}

		public string TemplateName
		{
			get
			{
				return Template == null ? string.Empty : Template.Name;
			}
		}

		public string RemitterAccountName
		{
			get
			{
				if (RemitterAccount == null)
				{
					return string.Empty;
				}

				return string.IsNullOrEmpty(RemitterAccount.DisplayName) ? RemitterAccount.Name : RemitterAccount.DisplayName;
			}
		}

		public string RemitterAccountIban
		{
			get
			{
				return RemitterAccount == null ? string.Empty : RemitterAccount.Iban.ToReadableIban();
			}
		}

		public string RecipientName
		{
			get
			{
				return Template == null ? string.Empty : Template.RecipientName;
			}
		}

		public string RecipientIban
		{
			get
			{
				return Template == null ? string.Empty : Template.RecipientIban.ToReadableIban();
			}
		}

		public string IntendedUse
		{
			get
			{
				return Template == null ? string.Empty : Template.IntendedUse;
			}
		}

		public bool IsForViewingOnly
		{
			get
			{
				return isForViewingOnly;
			}

			set
			{
				isForViewingOnly = value;

				RaisePropertyChanged(() => IsForViewingOnly);
			}
		}

		public IMvxCommand EditTemplateCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					int templateId = template.Id.Value;
					int remitterAccountId = remitterAccount.Id.Value;

					NewRemittanceViewModel.Input input =
						NewRemittanceViewModel.Input.CreateEditTemplateInput(templateId, remitterAccountId, Template.Amount, Template.RecipientName,
							Template.RecipientIban, Template.IntendedUse, Template.Name);

					if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
					{
						ShowViewModel<NewRemittanceViewModel>(input);

						return;
					}

					ShowViewModel<NewRemittanceRootViewModel>(input);
				});
			}
		}

		public IMvxCommand DeleteTemplateCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					var result = await asyncAlertService.ShowConfirmationAlert(
						NMResources.GetString("template_list_view_delete_confirmation_alert_title"),
						NMResources.GetString("template_list_view_delete_confirmation_alert_message"),
						NMResources.GetString("template_list_view_delete_confirmation_alert_confirm"),
						NMResources.GetString("template_list_view_delete_confirmation_alert_decline")
					);

					if (result == ConfirmationAlertResult.Confirmed)
					{
						RemoveTemplate();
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
					Close(this);
				});
			}
		}

		private void RemoveTemplate()
		{
			OrderSecurityCheckViewModel.Input input = OrderSecurityCheckViewModel.Input.CreateTemplateOrderInput(
				orderAction: OrderAction.Cancel,
				resetNewRemittanceViewModelDataContainerKey: null,
				sourceModelObjectId: template.Id.Value,
				remitterAccountId: remitterAccount.Id.Value,
				remitteeName: template.RecipientName,
				remitteeIban: template.RecipientIban,
				amount: template.Amount,
				currencyCode: template.Currency.Abbreviation,
				intendedUse: template.IntendedUse,
				templateName: template.Name
			);

			ShowViewModel<OrderSecurityCheckViewModel>(input);
		}

		public class Input
		{
			public Input()
			{
			}

			public Input(int remittanceTemplateId, bool viewOnly = false)
			{
				RemittanceTemplateid = remittanceTemplateId;
				ViewOnly = viewOnly;
			}

			public int RemittanceTemplateid { get; private set; }

			public bool ViewOnly { get; private set; }
		}
	}
}
