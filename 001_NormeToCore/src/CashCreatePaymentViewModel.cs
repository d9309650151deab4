/*
 * Creates a cash payment slip for the selected account. It loads the account's bank contact and
 * credentials, asks the HBCI process service to create the slip with a TAN challenge callback,
 * then stores refresh and navigation data in the data container service before closing. The base
 * class supplies the account, amount, currency and shared services, and the text properties come
 * from resources. Failures are reported rather than thrown, and IsProcessing is true for the whole
 * submission.
 */
using System;
using System.Threading.Tasks;

using NormeTo.Core;

using DDBAC.Net;

using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;

using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class CashCreatePaymentViewModel : AbstractCashCreateOrderViewModel
	{
		private readonly IBankContactDataService _bankContactDataService;
		private readonly ICredentialsService _credentialsService;
		private readonly IHbciProcessService _hbciProcessService;

		public CashCreatePaymentViewModel(IBankContactDataService bankContactDataService, ICredentialsService credentialsService, IChallengeProcessService challengeProcessService, IAccountDataService accountDataService, IHbciProcessService hbciProcessService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger, IDataContainerService dataContainerService)
			: base(accountDataService, exceptionReportingService, deviceInfoService, messenger, dataContainerService, challengeProcessService)
		{
			_bankContactDataService = bankContactDataService;
			_credentialsService = credentialsService;
			_hbciProcessService = hbciProcessService;
		}

		public override string Title
		{
			get { return NMResources.GetString("cash_create_payment_view_title_payment"); }
		}

		public override string AmountLabel
		{
			get { return NMResources.GetString("cash_create_payment_view_amount_title"); }
		}

		public override string AccountLabel
		{
			get { return NMResources.GetString("cash_create_payment_view_account_title"); }
		}

		public override string Hint
		{
			get { return NMResources.GetString("cash_create_payment_view_hint"); }
		}

		protected override string NavigationHint
		{
			get { return "CashNavigationPayment"; }
		}
		
		public override decimal MaxOrderAmount
		{
			// Fixed ceiling of 999.99, exposed to the base view model as the largest order amount.
			get { return 999.99M; }
		}

		protected async override Task SubmitOrder()
		{
			try
			{
				IsProcessing = true;

				BankContact bankContact = await _bankContactDataService.GetBankContact(Account.BankContactId).ConfigureAwait(false);

				Credentials credentials = await _credentialsService.GetCredentialsForBankContact(bankContact, false).ConfigureAwait(false);

				CashSlip slip = await _hbciProcessService.CreateCashPayment(credentials, Account.Iban, _amount, _currency.Abbreviation, TanChallengeCallback, true).ConfigureAwait(false);

				// A reply with an unknown type, an error state or no slip id counts as a failure
				// even though the call succeeded. The throw skips the container writes and the
				// close, and control goes to the catch.
				if (slip.Type == CashSlipType.Unknown || slip.State == CashSlipState.Error || String.IsNullOrEmpty(slip.SlipId))
					throw new UnexpectedBackendException("Failed to create payment slip: Backend returned success, but new slip has invalid state.");

				_dataContainerService.SaveData("CashRefreshDataContainerKey", true);

				// SlipId is already non-empty here, so what this really tests is the bank contact,
				// whose id is needed to open the slip details. Without that id, only the refresh
				// flag is saved.
				if (!String.IsNullOrEmpty(slip.SlipId) && bankContact != null && bankContact.Id.HasValue)
				{
					_dataContainerService.SaveData("CashNavigationDataContainerKey", "CashNavigationDetails");
					_dataContainerService.SaveData("CashNavigateBankContactDataContainerKey", bankContact.Id.Value);
					_dataContainerService.SaveData("CashNavigateSlipIdDataContainerKey", slip.SlipId);
					_dataContainerService.SaveData("CashNavigateSlipDataContainerKey", slip);
				}

				Close(this);

				// On Android only, the code waits 50 ms after Close and then shows the cash
				// overview with cleared presentation parameters.
				if (_deviceInfoService.Platform == NMPlatform.Android)
				{
					await Task.Delay(50);
					ShowViewModel<CashOverviewViewModel>(PresentationParameters.ClearPresentationParams());
				}
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex, true);
			}
			finally
			{
				IsProcessing = false;
			}
		}
	}
}
