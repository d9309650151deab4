using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Net.Eldarel.Android.Vision.Camera;
using Net.Eldarel.Android.Vision.Document;
using Net.Eldarel.Android.Vision.Network.Model;
using NormeTo.Core;
using QuasaDex.Core.Core;

namespace NormeTo.Console.Platform
{
    /// <summary>
    /// The phone platform's part of the photo transfer (NewRemittanceViewModel.StartPlatformSpecificEldarelWorkflow):
    /// the document capture of the Eldarel Vision library covers the app, its listener saves the payment extractions
    /// as the transfer's external input, then the app shows again and the transfer screen fills from them. On this
    /// machine the capture never answers: the typed line "photo name=value; …" plays what it would deliver.
    /// </summary>
    public class EldarelCapture : Java.Lang.Object, ICameraFragmentListener
    {
        // the payment extractions the Eldarel Vision library delivers; the photo line may use the short names
        private const string Recipient = "paymentRecipient", Iban = "iban", Amount = "amountToPay", Purpose = "paymentPurpose";
        private static readonly Dictionary<string, string> ShortNames = new Dictionary<string, string> { { "recipient", Recipient }, { "amount", Amount }, { "purpose", Purpose } };

        private static EldarelCapture _open;
        private readonly ConsoleStart _start;
        private readonly CameraFragmentStandard _camera = new CameraFragmentStandard();

        private EldarelCapture(ConsoleStart start)
        {
            _start = start;
        }

        /// <summary>The view of the transfer screen sets the platform's workflow on the view model it shows.</summary>
        public static void Attach(IMvxViewModel viewModel, ConsoleStart start)
        {
            if (viewModel is NewRemittanceViewModel remittance)
                remittance.StartPlatformSpecificEldarelWorkflow = () => new EldarelCapture(start).Open();
        }

        /// <summary>The typed line "photo name=value; …": the extractions of the photographed transfer slip.</summary>
        public static void Photo(ConsoleStart start, string text)
        {
            var extractions = new Dictionary<string, string>();
            foreach (var pair in text.Split(';').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
                extractions[ShortNames.TryGetValue(pair[0].Trim(), out var name) ? name : pair[0].Trim()] = pair[1].Trim();
            if (_open == null)
                start.Print("(the camera is not open: StartEldarelWorkflow on the transfer screen opens it)");
            else
                _open.Deliver(extractions);
        }

        private void Open()
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new SwitchToEldarelWorkflowMessage(this));
            _camera.SetListener(this);
            _open = this;
            // the capture's screen covers the app
            foreach (var viewModel in Screens())
                ConsolePresenter.RunAs(viewModel, viewModel.OnViewModelWillDisappear);
            _start.App.AppDidEnterBackground();
            _start.Print("(camera: the Eldarel capture is open; photo name=value; … photographs a transfer slip)");
        }

        public void OnExtractionsAvailable(IDictionary<string, EldarelVisionSpecificExtraction> extractions)
        {
            Deliver(extractions.ToDictionary(e => e.Key, e => e.Value.Value));
        }

        private void Deliver(IDictionary<string, string> extractions)
        {
            string Extraction(string name) => extractions.TryGetValue(name, out var value) ? value : null;
            // names and purposes go through the SEPA character replacement as a GiroCode's do (ä → ae, ß → ss)
            string SepaText(string name) => Extraction(name) is string text ? Mvx.Resolve<ISepaCharacterCheckService>().ReplaceNonSepaCharacters(text) : null;
            Mvx.Resolve<IUserPreferencesService>().SaveRemittanceExternalInputData(new NewRemittanceViewModel.ExternalInput
            {
                RemitteeName = SepaText(Recipient),
                RemitteeIban = Extraction(Iban),
                // the amount comes as "42.17:EUR"
                Amount = new TransferAmountItem { ValueString = Extraction(Amount)?.Split(':')[0] }.Value ?? 0m,
                IntendUse = SepaText(Purpose),
                IsEldarelExtraction = true
            });
            Close();
        }

        public void OnError(Net.Eldarel.Android.Vision.EldarelVisionError error)
        {
            Close();
        }

        /// <summary>The capture ends and the app shows again.</summary>
        private void Close()
        {
            _open = null;
            _camera.Dispose();
            Dispose();
            _start.App.AppWillEnterForeground();
            // screens closed meanwhile are gone on the phone: their view models (and messenger subscriptions) must not take the input
            GC.Collect();
            GC.WaitForPendingFinalizers();
            foreach (var viewModel in Screens())
                ConsolePresenter.RunAs(viewModel, viewModel.OnViewModelWillAppear);
        }

        // the phone's activity around the tabs (RootViewModel) and the screen it shows
        private IEnumerable<NMViewModel> Screens() => _start.Presenter.Path.Where(s => s is RootViewModel).Concat(new[] { _start.Presenter.Visible }).OfType<NMViewModel>();

        // the library analyses the photo itself and hands over the extractions; documents and QR codes stay there
        public void OnCheckImportedDocument(Net.Eldarel.Android.Vision.IDocument document, ICameraFragmentListenerDocumentCheckResultCallback callback)
        {
        }

        public void OnDocumentAvailable(Net.Eldarel.Android.Vision.IDocument document)
        {
        }

        public void OnProceedToMultiPageReviewScreen(EldarelVisionMultiPageDocument multiPageDocument)
        {
        }

        public void OnQRCodeAvailable(QRCodeDocument qrCodeDocument)
        {
        }
    }
}
