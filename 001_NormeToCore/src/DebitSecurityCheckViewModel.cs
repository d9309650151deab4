using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Platform;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core.Fingerprint;

namespace NormeTo.Core
{
	/// <summary>
	/// ViewModel za sigurnosnu proveru (PIN ili otisak prsta) pri odbijanju zaduženja.
	/// </summary>
	public class DebitSecurityCheckViewModel : SecurityCheckViewModel<IMvxBundle>
	{
		
		/// <summary>
		/// This class is the stored JSON format for a pending challenge. Renaming or retyping its
		/// properties stops challenges that are already saved from being restored.
		/// </summary>
		public class DataAndTanChallenge
		{
			public TanChallenge TanChallenge { get; set; }
			public bool ForSCA { get; set; }
			public int? BankContactId { get; set; }
		}
		
		private const string CONTAINER_KEY_DEBIT_DATA_REFRESH = "DebitRefreshDataContainerKey";
		private readonly IBankContactDataService _bankContactDataService;
		private readonly IAccountDataService _accountDataService;
		private readonly IHbciProcessService _hbciProcessService;
		private readonly IDataContainerService _dataContainerService;
		private readonly IMvxJsonConverter _jsonConverter;

		private DebitData _transferData;
		
		public DebitSecurityCheckViewModel(IDDBACContactProcessService ddbacContactProcessService, ICredentialsService credentialsService,
			IUserPreferencesService userPreferencesService, INMFingerprintService fingerprintService, IMasterKeyService masterKeyService,
			IAsyncAlertService asyncAlertService, IBankContactDataService bankContactDataService, IAccountDataService accountDataService,
			IHbciProcessService hbciProcessService, IDataContainerService dataContainerService, INMDeviceInfoService deviceInfoService,
			IMvxMessenger messenger, IMvxJsonConverter converter, IChallengeProcessService challengeProcessService, IAutomatedTasksService automatedTasksService)
			: base(ddbacContactProcessService, credentialsService, userPreferencesService, fingerprintService, masterKeyService, 
				asyncAlertService, deviceInfoService, messenger, challengeProcessService, automatedTasksService)
		{
			_bankContactDataService = bankContactDataService;
			_accountDataService = accountDataService;
			_hbciProcessService = hbciProcessService;
			_dataContainerService = dataContainerService;
			_jsonConverter = converter;
			
			_descriptionFingerPrint = NMResources.GetString("debit_security_check_view_input_hint_fingerprint");
		}

		/// <summary>
		/// Metoda kojom se vrši inicijalno postavljanje parametara viewmodel-a.
		/// </summary>
		/// <param name="input">Objekt koji se šalje preko korisničkog interfejsa.</param>
		/// <returns>Kontakt banke za slanje zahteva serveru</returns>
		protected override async Task<BankContact> InitImpl(IMvxBundle input)
		{
			// SendOrderImpl uses the debit data stored here, so InitImpl must run before any order
			// is sent.
			_transferData = input.ToDebitData();
			var account = await _accountDataService.GetAccountById(_transferData.AccountId).ConfigureAwait(false);

			var result = await _bankContactDataService.GetBankContact(account.BankContactId).ConfigureAwait(false);
			
			return result;
		}
		
		/// <summary>
		/// Metoda kojom se pokreće slanje na server
		/// </summary>
		/// <param name="credentials">Kredencijali za slanje akcije ka serveru</param>
		/// <param name="challengeResponseCallback">Metoda za obradu tan challenge-a iz HBCI procesa</param>
		/// <returns>Tan challenge dobijen od server</returns>
		protected override async Task<TanChallenge> SendOrderImpl(Credentials credentials,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			return await _hbciProcessService.RejectDebit(credentials, _transferData, challengeResponseCallback, true).ConfigureAwait(false);
		}

		/// <summary>
		/// Metoda koja se poziva u slučaju da je slanje uspešno
		/// </summary>
		protected override Task SynchronizeAfterSendingOrder()
		{
			//Ne treba ništa za raditi
			return Task.FromResult(0); 
		}

		/// <summary>
		/// Metoda koja se poziva u slučaju da je slanje uspešno - koristi se za osvežavanje liste zahteva
		/// </summary>
		protected override async Task UpdateForSuccessImpl()
		{
			//postavljamo flag da je došlo do promene 
			_dataContainerService.SaveData(CONTAINER_KEY_DEBIT_DATA_REFRESH, true);
			
			// The refresh flag is saved before this screen closes, so it is already stored when
			// the debit list is shown below.
			Close(this);
			
			//Ovde je delay koliko je potreban da se preda message aplikaciji
			await Task.Delay(50);
			// The list opens only after the delay, once this screen has been closed.
			ShowViewModel<DebitListViewModel>(null, PresentationParameters.ClearPresentationParams());
		}

		/// <summary>
		/// Logika za update u slučaju da se mora sačekati slanje na uređaju.
		/// </summary>
		protected override void UpdateForSuccessWithDelayedExecution()
		{
			// Unlike UpdateForSuccessImpl, this path neither sets the refresh flag nor opens the
			// debit list.
			Close(this);
		}

		/// <summary>
		/// Metoda koja se poziva u slučaju da je potreban dodatni input korisnika ka serveru
		/// </summary>
		/// <param name="tanChallenge">challenge</param>
		protected override async Task ContinueOrder(TanChallenge tanChallenge)
		{
			await _hbciProcessService.ContinueDebitDataTanChallenge(tanChallenge);
		}

		/// <summary>
		/// Metoda koja proverava da li je input prazan za potrebe init-a
		/// </summary>
		/// <param name="input">input koji treba proveriti</param>
		/// <returns>da li je prazan input</returns>
		protected override bool IsInputEmpty(IMvxBundle input)
		{
			// The null check comes first so that ToDebitData is never called on a null bundle. A
			// bundle without an IBAN also counts as empty.
			var result = input == null || string.IsNullOrEmpty(input.ToDebitData().AccountIban);
			return result;
		}

		/// <summary>
		/// Metoda koja serializuje challenge koji se potom smešta u preferences
		/// </summary>
		/// <param name="sca">da li je u pitanju SCA</param>
		protected override void SaveChallenge(bool sca)
		{
			// If no bank contact is set, BankContactId is stored as null, and RestoreChallenge
			// then skips loading a contact.
			var data = _jsonConverter.SerializeObject(new DataAndTanChallenge{TanChallenge = _challenge, ForSCA = sca, BankContactId = _bankContact?.Id});
			// Storing under the RejectDebit type keeps this challenge separate from those saved by
			// other order types.
			_userPreferencesService.SaveTanChallengeData(data, TypeOfTanChallenge.RejectDebit);
		}

		/// <summary>
		/// Metoda koja postavlja tan challenge iz preferences
		/// </summary>
		/// <param name="data">data u Stringu iz preferences</param>
		/// <returns>da li je war od SCA</returns>
		protected override async Task<bool> RestoreChallenge(string data)
		{
			// The data is expected to be JSON written by SaveChallenge.
			var dataAndTanChallenge = _jsonConverter.DeserializeObject<DataAndTanChallenge>(data);
			_challenge = PostDeserialize(dataAndTanChallenge.TanChallenge);
			// If no contact id was saved, the current _bankContact is left as it is.
			if (dataAndTanChallenge.BankContactId.HasValue)
			{
				_bankContact = await _bankContactDataService.GetBankContact(dataAndTanChallenge.BankContactId.Value);
			}
			return dataAndTanChallenge.ForSCA;
		}
	}
	
}
