/*
 * View model that derives a German IBAN from a bank code and account number as either input
 * changes, resolving the calculator service on each attempt. Each input setter updates
 * CanResetInput, raises its change and recalculates; the reset command clears everything through
 * those same setters.
 */
using QuasaDex.Core.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using DDBAC.Net.Services;


namespace NormeTo.Core
{
	public class IBanCalculatorViewModel : NMViewModel
	{
		private string _AccountNumber;
		private string _BankCode;
		private string _CalculatedIBan;

		public IBanCalculatorViewModel() : base()
		{
		}


		public string AccountNumber 
		{
			get { return _AccountNumber; }
			set
			{
				_AccountNumber = value;

				// CanResetInput follows only the field just set, so emptying BankCode disables
				// reset even while AccountNumber still holds text.
				if (_AccountNumber.Length == 0)
					this.CanResetInput = false;
				else
					this.CanResetInput = true;

				RaisePropertyChanged(() => AccountNumber);
				UpdateCalculatedIBan();
			}
		}

		public string BankCode
		{
			get { return _BankCode; }
			set
			{
				_BankCode = value;

				if (_BankCode.Length == 0)
					this.CanResetInput = false;
				else
					this.CanResetInput = true;
				
				RaisePropertyChanged(() => BankCode);
				UpdateCalculatedIBan();
			}
		}

		public string CalculatedIBan
		{
			get { return _CalculatedIBan; }
			set
			{
				_CalculatedIBan = value;
				
				RaisePropertyChanged(() => CalculatedIBan);
			}
		}

		private bool _canResetInput = false;

		public bool CanResetInput 
		{
			get { return _canResetInput; }
			set
			{
				_canResetInput = value;

				RaisePropertyChanged(() => CanResetInput);
			}
		}


        #region Commands


		public IMvxCommand CloseCommand
		{
			get
			{
				// Each read of the property builds a new command instance.
				return new MvxCommand(() => Close(this));
			}
		}


		public IMvxCommand ResetInputCommand 
		{
			get
			{
				return new MvxCommand(() => ClearInput());
			}
		}


		#endregion


		private void UpdateCalculatedIBan()
		{
			try
			{
				// With either input empty nothing is assigned, so the previous IBAN stays shown.
				if (!string.IsNullOrEmpty(_BankCode) && !string.IsNullOrEmpty(_AccountNumber))
					CalculatedIBan = Mvx.Resolve<IIBANCalculatorService>().ConvertToStandardGermanIban(_BankCode, _AccountNumber);
			}
			catch (System.ArgumentException)
			{
				// Any ArgumentException from the service blanks the result rather than
				// propagating.
				CalculatedIBan = string.Empty;
			}
		}

		private void ClearInput()
		{
			AccountNumber = string.Empty;
			BankCode = string.Empty;
			// Required because the setters above skip recalculation once a field is empty, which
			// would leave the old IBAN.
			CalculatedIBan = string.Empty;
		}
	}
}
