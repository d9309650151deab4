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
        ICardManagementProcessService bvp;
        IExternalProgramService bvq;
        QuasaDex.Security.Core.Fingerprint.INMFingerprintService bvr;
        IBiometricsHelperService bvs;
        ITextInputAlertService bvt;
        IMasterKeyService bvu;
        CancellationTokenSource bvx;
        QuasaDex.Misc.Core.Alerts.INMAlertService bvv;

        bool bvw;

        bool l;

        string n;

        public CardManagementViewModel(IChallengeProcessService challengeProcessService, ICardManagementProcessService cardManagementProcessService, IExternalProgramService externalProgramService, QuasaDex.Security.Core.Fingerprint.INMFingerprintService nmFingerprintService, IBiometricsHelperService biometricsHelperService, ITextInputAlertService textInputAlertService, IMasterKeyService masterKeyService, QuasaDex.Misc.Core.Alerts.INMAlertService alertService)
            : base(challengeProcessService)
        {
            bvp = cardManagementProcessService;
            bvq = externalProgramService;
            bvr = nmFingerprintService;
            bvs = biometricsHelperService;
            bvt = textInputAlertService;
            bvu = masterKeyService;
            bvv = alertService;
        }

        public bool ShouldShowAddToWalletButton
        {
            get { return this.l; }
            set
            {
                this.l = value;
                RaisePropertyChanged(() => ShouldShowAddToWalletButton);
            }
        }

        IList<CardViewItem> bvy;
        public IList<CardViewItem> Items
        {
            get { return bvy; }
            set
            {
                bvy = value;
                RaisePropertyChanged(() => Items);
            }
        }

        IList<Card> bvz;

        public IList<Card> Cards
        {
            get { return bvz; }
            set
            {
                bvz = value;
                RaisePropertyChanged(() => NoCardAvailable);
                RaisePropertyChanged(() => Cards);
            }
        }

        int m;
        public int SelectedCardPosition
        {
            get { return this.m; }
            set
            {
                bvp.SetLastSelectedCardPosition(value);
                this.m = value;
            }
        }

        public bool NoCardAvailable
        {
            get
            {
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
                return new MvxCommand<int>(OpenCardSafely);
            }
        }

        public IMvxCommand MaskUnmaskCardCommand
        {
            get
            {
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

            this.n = await bvp.GetBankContactNewCardUrl();
        }

        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            bvw = bvp.KeepUserAuthorised;
            await this.Initialize();

            bvp.KeepUserAuthorised = false;
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            if (!bvp.KeepUserAuthorised)
            {
                bvw = false;
            }
        }

        async void OpenCardSafely(int position)
        {
            if (bvw)
            {
                ShowViewModel<CardDetailsViewModel>(Cards[position]);
                bvp.KeepUserAuthorised = true;

                return;
            }

            await OpenAuthentication(() =>
            {
                ShowViewModel<CardDetailsViewModel>(Cards[position]);
                bvp.KeepUserAuthorised = true;
            });
        }

        async void UnmaskCardSafely(CardViewItem item)
        {
            if (!item.ShouldMaskCard)
            {
                item.ShouldMaskCard = true;
                return;
            }

            if (bvw)
            {
                item.ShouldMaskCard = false;
                return;
            }

            await OpenAuthentication(() => item.ShouldMaskCard = false);
        }

        private async Task Initialize()
        {
            this.Items = await this.GetCards();
            this.SelectedCardPosition = await this.bvp.GetLastSelectedCardPositionOrZero();

            this.RaisePropertyChanged(() => this.SelectedCardPosition);
        }

        private async Task<IList<CardViewItem>> GetCards()
        {
            this.Cards = await this.bvp.GetCards();

            var cardsViewItems = this.Cards.Select(this.CreateCardViewItem).ToList();

            foreach (var item in cardsViewItems)
            {
                item.Image = await this.bvp.GetCardImage(item.ImageName);

                item.FallbackImage = await this.bvp.GetCardImage(item.FallbackImageName);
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
                ShouldMaskCard = !bvw,
                ImageName = card.ImageResource,
                FallbackImageName = card.FallbackImageResource,

                MaskUnmaskCardCommand = MaskUnmaskCardCommand
            };
        }

        #region Authentication

        public async Task DeviceLocked()
        {
            this.bvw = false;

            await Initialize();
        }

        async Task OpenAuthentication(Action completedSuccessfully = null)
        {
            if (bvs.IsFingerprintConfiguredAndUsable())
            {
                bvx = new CancellationTokenSource();
                try
                {
                    this.bvw = await bvr.RequestFingerprintAuthorization(NMResources.GetString("cards_authentication_biometrics_message"), bvx.Token, string.Empty);
                    if (this.bvw)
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
                    this.bvw = false;
                }
                catch (Exception)
                {
                    this.bvw = false;
                }
                finally
                {
                    bvx = null;
                }
            }
            else
            {
                await OpenAppGatekeper(completedSuccessfully);
            }
        }

        async Task OpenAppGatekeper(Action completedSuccessfully = null)
        {
            try
            {
                string appPassphrase = await this.bvt.ShowTextInputAlertOnMainThread(
                    NMResources.GetString("cards_authentication_title"),
                    NMResources.GetString("cards_authentication_message"),
                    string.Empty,
                    NMResources.GetString("alert_button_ok"),
                    NMResources.GetString("alert_button_cancel"));

                if (appPassphrase == null)
                {
                    return;
                }

                bool correctPassportProvided = await this.bvu.IsCorrectMasterKeyPassphrase(new DDBAC.Net.BACSecureString(appPassphrase));
                if (correctPassportProvided)
                {
                    this.bvw = true;

                    completedSuccessfully?.Invoke();
                }
                else
                {
                    this.bvw = false;

                    this.bvv.ShowInfoAlert(
                        NMResources.GetString("security_view_alert_wrong_app_password_title"),
                        NMResources.GetString("security_view_alert_wrong_app_password_message"),
                        "OK");
                }
            }
            catch
            {
                this.bvw = false;

                this.bvv.ShowInfoAlert(
                    NMResources.GetString("security_view_alert_wrong_app_password_title"),
                    NMResources.GetString("security_view_alert_wrong_app_password_message"),
                    "OK");
            }
        }

        void OpenBankWebsiteSafely()
        {
            bvq.OpenBrowser(this.n);
        }

        #endregion
    }
}
