/*
 * Shows the details of one direct debit, read from a navigation bundle, and lets the user close
 * the view or move on to rejecting the debit. Init decodes the bundle into DebitData, and its
 * setter raises change notifications so that bound views re-read the formatted amount, IBANs,
 * names, purpose and booking date. Every string property returns null until Init has set data.
 * Rejecting bundles the same data again and passes it to DebitSecurityCheckViewModel.
 */
using System.Linq.Expressions;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class DebitDetailsViewModel : NMViewModel, INMCloseableViewModel
    {
        private readonly IBankContactDataService _bankContactDataService;
        private readonly ICredentialsService _credentialsService;

        private DebitData _debitData;

        public DebitDetailsViewModel(IBankContactDataService bankContactDataService, ICredentialsService credentialsService)
        {
            _bankContactDataService = bankContactDataService;
            _credentialsService     = credentialsService;
        }

        public void Init(IMvxBundle bundle)
            => DebitData = bundle.ToDebitData();

        private DebitData DebitData
        {
            get => _debitData;
            set
            {
                _debitData = value;

                RaisePropertyChanged(() => AmountDisplayString);
                RaisePropertyChanged(() => AccountIban);
                RaisePropertyChanged(() => AccountName);
                RaisePropertyChanged(() => CreditorName);
                RaisePropertyChanged(() => CreditorIban);
                RaisePropertyChanged(() => Purpose);
                RaisePropertyChanged(() => BookingDateDisplayString);
            }
        }

        public string AmountDisplayString => DebitData?.Amount.ToAmountStringWithCurrencySymbol(DebitData?.Currency.DisplayString);
        public string AccountIban => _debitData?.AccountIban.ToReadableIban();
        public string AccountName => _debitData?.AccountName;
        public string CreditorName => _debitData?.CreditorName;
        public string CreditorIban => _debitData?.CreditorIban.ToReadableIban();
        public string Purpose => _debitData?.Purpose;
        /// <summary>
        /// When no data is loaded, this reports false rather than null.
        /// </summary>
        public bool IsRevoked => _debitData?.IsRevoked ?? false;

        public string RevocationDisplayString
        {
            get
            {
                if (_debitData == null) return null;

                // If the debit is not revoked, a general info text is shown instead of a
                // revocation notice.
                if (!_debitData.IsRevoked) return NMResources.GetString("debit_detail_info_text");

                var dateTime = _debitData.RevocationDate;

                // If a revocation date exists, the dated sentence plus a trailing space is put
                // into the description. If not, an empty string is put in, so the notice reads
                // with no date.
                var revocationDate = dateTime.HasValue ? string.Format(NMResources.GetString("debit_detail_already_revoked_description_date"), dateTime.Value.ToGermanDateOnlyStringWithLeadingZerosInLocalTime()) + " " : string.Empty;

                return string.Format(NMResources.GetString("debit_detail_already_revoked_description"), revocationDate);
            }
        }

        public string BookingDateDisplayString => _debitData?.BookingDate.ToGermanDateOnlyStringWithLeadingZerosInLocalTime();

        /// <summary>
        /// Each read of this property builds a new command object.
        /// </summary>
        public IMvxCommand CloseCommand => new MvxCommand(() => Close(this));

        /// <summary>
        /// The command can run only while the debit is not revoked. It reads DebitData directly, so
        /// Init must have run first.
        /// </summary>
        public IMvxCommand RejectDebitCommand => new MvxCommand(() => ShowViewModel<DebitSecurityCheckViewModel>(DebitData.ToBundle()), () => !DebitData.IsRevoked);
    }
}
