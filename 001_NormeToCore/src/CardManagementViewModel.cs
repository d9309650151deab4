/*
 * Presents the user's cards and gates their sensitive details behind a fingerprint check or the
 * app passphrase. On each appearance the view model restores authorisation from the card
 * management service, loads cards, maps them to masked or unmasked view items with images, and
 * restores the last selected position. Opening details or unmasking a number goes through
 * OpenAuthentication, which tries biometrics first and falls back to a passphrase prompt; a
 * successful check runs the caller's action. The service's KeepUserAuthorised flag carries
 * authorisation across a trip to the details screen and back, and DeviceLocked clears it and
 * rebuilds the list masked.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;
using System.Text.RegularExpressions;

namespace NormeTo.Core
{
    public class CardManagementViewModel : BaseTanChallengeViewModel
    {
        ICardManagementProcessService _cardManagementProcessService;
        IExternalProgramService _externalProgramService;
        QuasaDex.Security.Core.Fingerprint.INMFingerprintService _fingerprintService;
        IBiometricsHelperService _biometricsHelperService;
        ITextInputAlertService _textInputAlertService;
        IMasterKeyService _masterKeyService;
        /// <summary>
        /// Exists only while a fingerprint request is running; it is cleared in the finally block
        /// of OpenAuthentication.
        /// </summary>
        CancellationTokenSource _fingerprintCancellation;
        QuasaDex.Misc.Core.Alerts.INMAlertService _alertService;

        /// <summary>
        /// Per-screen authorisation state; it decides whether new view items start masked and
        /// whether details or unmasking need a fresh check.
        /// </summary>
        bool _isUserAuthorised;

        bool _shouldShowAddToWalletButton;

        /// <summary>
        /// Filled asynchronously by Start and later handed to the browser by OpenBankWebsiteSafely.
        /// </summary>
        string _newCardUrl;

        public CardManagementViewModel(IChallengeProcessService challengeProcessService, ICardManagementProcessService cardManagementProcessService, IExternalProgramService externalProgramService, QuasaDex.Security.Core.Fingerprint.INMFingerprintService nmFingerprintService, IBiometricsHelperService biometricsHelperService, ITextInputAlertService textInputAlertService, IMasterKeyService masterKeyService, QuasaDex.Misc.Core.Alerts.INMAlertService alertService)
            : base(challengeProcessService)
        {
            _cardManagementProcessService = cardManagementProcessService;
            _externalProgramService = externalProgramService;
            _fingerprintService = nmFingerprintService;
            _biometricsHelperService = biometricsHelperService;
            _textInputAlertService = textInputAlertService;
            _masterKeyService = masterKeyService;
            _alertService = alertService;
        }

        public bool ShouldShowAddToWalletButton
        {
            get { return this._shouldShowAddToWalletButton; }
            set
            {
                this._shouldShowAddToWalletButton = value;
                RaisePropertyChanged(() => ShouldShowAddToWalletButton);
            }
        }

        IList<CardViewItem> _items;
        public IList<CardViewItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        IList<Card> _cards;

        public IList<Card> Cards
        {
            get { return _cards; }
            set
            {
                _cards = value;
                // NoCardAvailable is computed from Cards and its setter stores nothing, so
                // replacing the list is what notifies bindings of its new value.
                RaisePropertyChanged(() => NoCardAvailable);
                RaisePropertyChanged(() => Cards);
            }
        }

        int _selectedCardPosition;
        public int SelectedCardPosition
        {
            get { return this._selectedCardPosition; }
            set
            {
                // Each selection is saved in the service, so Initialize can restore it the next
                // time the screen appears.
                _cardManagementProcessService.SetLastSelectedCardPosition(value);
                this._selectedCardPosition = value;
            }
        }

        public bool NoCardAvailable
        {
            get
            {
                // Distinguishes "loaded and empty" from "not loaded yet": a null list reports
                // false, so the empty-state text shows only after a load returns zero cards.
                return this.Cards != null && this.Cards.Count == 0;
            }
            set
            {
                RaisePropertyChanged(() => NoCardAvailable);
            }
        }

        public string CardDetailsTitle
        {
            get
            {
                return NMResources.GetString("card_management_show_card_details_title");
            }
        }

        public string Title
        {
            get
            {
                return NMResources.GetString("card_management_title");
            }
        }

        public string NoCardsTitle
        {
            get
            {
                return NMResources.GetString("card_management_no_card_text_title");
            }
        }

        public string NoCardsSubtitle
        {
            get
            {
                return NMResources.GetString("card_management_no_card_text_content");
            }
        }

        public string MoreInformationTitle
        {
            get
            {
                return NMResources.GetString("card_management_button_more_info_label");
            }
        }

        public IMvxCommand AddCardToWalletCommand
        {
            get { return new MvxCommand(() => { }); }
        }

        public IMvxCommand ShowCardDetailsCommand
        {
            get
            {
                // The int parameter indexes Cards, which lines up with Items because GetCards
                // builds Items from Cards in the same order.
                return new MvxCommand<int>(OpenCardSafely);
            }
        }

        public IMvxCommand MaskUnmaskCardCommand
        {
            get
            {
                // This same command instance type is handed to every CardViewItem, so a tap on any
                // card's mask toggle is routed back into UnmaskCardSafely here.
                return new MvxCommand<CardViewItem>(UnmaskCardSafely);
            }
        }

        public IMvxCommand OpenBankWebsiteCommand
        {
            get { return new MvxCommand(() => OpenBankWebsiteSafely()); }
        }

        public override async void Start()
        {
            base.Start();

            this._newCardUrl = await _cardManagementProcessService.GetBankContactNewCardUrl();
        }

        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Must run before Initialize, because CreateCardViewItem reads _isUserAuthorised to
            // decide whether each card starts masked.
            _isUserAuthorised = _cardManagementProcessService.KeepUserAuthorised;
            await this.Initialize();

            // Resetting the flag after it has been consumed means only a single return from the
            // details screen keeps the user authorised.
            _cardManagementProcessService.KeepUserAuthorised = false;
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // When the details screen was just opened, the flag is true and authorisation survives
            // the navigation; any other departure drops it.
            if (!_cardManagementProcessService.KeepUserAuthorised)
            {
                _isUserAuthorised = false;
            }
        }

        async void OpenCardSafely(int position)
        {
            if (_isUserAuthorised)
            {
                ShowViewModel<CardDetailsViewModel>(Cards[position]);
                // Setting the flag after navigating tells OnViewModelWillDisappear and the next
                // OnViewModelWillAppear to keep the user authorised.
                _cardManagementProcessService.KeepUserAuthorised = true;

                return;
            }

            await OpenAuthentication(() =>
            {
                ShowViewModel<CardDetailsViewModel>(Cards[position]);
                _cardManagementProcessService.KeepUserAuthorised = true;
            });
        }

        async void UnmaskCardSafely(CardViewItem item)
        {
            // Masking again never needs authentication; only revealing the number does.
            if (!item.ShouldMaskCard)
            {
                item.ShouldMaskCard = true;
                return;
            }

            if (_isUserAuthorised)
            {
                item.ShouldMaskCard = false;
                return;
            }

            // If authentication fails or is cancelled the callback never runs, so the card stays
            // masked.
            await OpenAuthentication(() => item.ShouldMaskCard = false);
        }

        private async Task Initialize()
        {
            this.Items = await this.GetCards();
            this.SelectedCardPosition = await this._cardManagementProcessService.GetLastSelectedCardPositionOrZero();

            // The SelectedCardPosition setter does not raise a change notification itself, so it
            // is raised here after the restored value is set.
            this.RaisePropertyChanged(() => this.SelectedCardPosition);
        }

        private async Task<IList<CardViewItem>> GetCards()
        {
            // Assigning Cards first raises NoCardAvailable, letting the empty state update before
            // images load.
            this.Cards = await this._cardManagementProcessService.GetCards();

            var cardsViewItems = this.Cards.Select(this.CreateCardViewItem).ToList();

            // Images are fetched one after another, primary then fallback for each card; the list
            // is returned only after every image request has completed.
            foreach (var item in cardsViewItems)
            {
                item.Image = await this._cardManagementProcessService.GetCardImage(item.ImageName);

                item.FallbackImage = await this._cardManagementProcessService.GetCardImage(item.FallbackImageName);
            }

            return cardsViewItems;
        }

        private CardViewItem CreateCardViewItem(Card card)
        {
            return new CardViewItem()
            {
                CardHolderName = card.NameOwner1 + " " + card.NameOwner2,
                CardExpiry = System.Text.RegularExpressions.Regex.Replace(card.Expiry, "(\\d{2})(\\d{2})(\\d{2})", "$3/$2"),
                CardNumber = System.Text.RegularExpressions.Regex.Replace(card.Pan, @"\d{4}", " $0").TrimStart(),
                ShouldMaskCard = !_isUserAuthorised,
                ImageName = card.ImageResource,
                FallbackImageName = card.FallbackImageResource,

                MaskUnmaskCardCommand = MaskUnmaskCardCommand
            };
        }

        #region Authentication

        /// <summary>
        /// Dropping authorisation and reloading rebuilds every item with ShouldMaskCard true,
        /// hiding any card number that was revealed.
        /// </summary>
        public async Task DeviceLocked()
        {
            this._isUserAuthorised = false;

            await Initialize();
        }

        /// <summary>
        /// Biometrics are tried first when configured and usable; a false result falls back to the
        /// passphrase prompt, while an exception or cancellation ends with the user unauthorised,
        /// no fallback and no callback.
        /// </summary>
        async Task OpenAuthentication(Action completedSuccessfully = null)
        {
            if (_biometricsHelperService.IsFingerprintConfiguredAndUsable())
            {
                _fingerprintCancellation = new CancellationTokenSource();
                try
                {
                    // The authorisation field is overwritten with the result, so a rejected
                    // fingerprint leaves the user unauthorised even before the passphrase
                    // fallback.
                    this._isUserAuthorised = await _fingerprintService.RequestFingerprintAuthorization(NMResources.GetString("cards_authentication_biometrics_message"), _fingerprintCancellation.Token, string.Empty);
                    if (this._isUserAuthorised)
                    {
                        completedSuccessfully?.Invoke();
                    }
                    else
                    {
                        await OpenAppGatekeper(completedSuccessfully);
                    }
                }
                catch (TaskCanceledException)
                {
                    this._isUserAuthorised = false;
                }
                catch (Exception)
                {
                    this._isUserAuthorised = false;
                }
                finally
                {
                    // Clearing the source in finally means no stale token remains after the
                    // request ends, whether it succeeded, failed or threw.
                    _fingerprintCancellation = null;
                }
            }
            else
            {
                await OpenAppGatekeper(completedSuccessfully);
            }
        }

        /// <summary>
        /// Prompts for the app passphrase and checks it with the master key service; success sets
        /// authorisation and runs the callback, while a wrong passphrase or any exception shows the
        /// same wrong-password alert.
        /// </summary>
        async Task OpenAppGatekeper(Action completedSuccessfully = null)
        {
            try
            {
                string appPassphrase = await this._textInputAlertService.ShowTextInputAlertOnMainThread(
                    NMResources.GetString("cards_authentication_title"),
                    NMResources.GetString("cards_authentication_message"),
                    string.Empty,
                    NMResources.GetString("alert_button_ok"),
                    NMResources.GetString("alert_button_cancel"));

                // A null result means the prompt was dismissed; the method returns without an
                // alert and without changing the current authorisation state.
                if (appPassphrase == null)
                {
                    return;
                }

                // The entered text is wrapped in a BACSecureString before it is passed to the
                // master key check.
                bool correctPassportProvided = await this._masterKeyService.IsCorrectMasterKeyPassphrase(new DDBAC.Net.BACSecureString(appPassphrase));
                if (correctPassportProvided)
                {
                    this._isUserAuthorised = true;

                    completedSuccessfully?.Invoke();
                }
                else
                {
                    this._isUserAuthorised = false;

                    this._alertService.ShowInfoAlert(
                        NMResources.GetString("security_view_alert_wrong_app_password_title"),
                        NMResources.GetString("security_view_alert_wrong_app_password_message"),
                        "OK");
                }
            }
            catch
            {
                this._isUserAuthorised = false;

                this._alertService.ShowInfoAlert(
                    NMResources.GetString("security_view_alert_wrong_app_password_title"),
                    NMResources.GetString("security_view_alert_wrong_app_password_message"),
                    "OK");
            }
        }

        void OpenBankWebsiteSafely()
        {
            // Opens whatever URL Start has stored in _newCardUrl at the moment the command runs.
            _externalProgramService.OpenBrowser(this._newCardUrl);
        }

        #endregion
    }
}
