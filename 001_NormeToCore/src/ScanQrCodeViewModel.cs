/*
 * Holds the text read from a QR code and, on close, hands it back to the caller through a shared
 * data container and a messenger notification. Init stores the container key under which the text
 * will be saved, so it must run before the close command is used. Closing with text saves it under
 * that key, closes the view, then publishes a completion message carrying the key so a listener
 * can fetch the text. With null or empty text, nothing is saved or published, but the view still
 * closes.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
namespace NormeTo.Core
{
    public class ScanQrCodeViewModel : NMViewModel
    {
        private readonly IDataContainerService dataContainerService;
        private readonly IMvxMessenger messenger;
        private string dataContainerQrCodeTextReferenceKey;
        private string qrCodeText;
        
        public ScanQrCodeViewModel(IDataContainerService dataContainerService, IMvxMessenger messenger)
        {
            this.dataContainerService = dataContainerService;
            this.messenger = messenger;
        }

        /// <summary>
        /// Declared async but awaits nothing, so it just records the key synchronously.
        /// </summary>
        public async void Init(string dataContainerQrCodeTextReferenceKey)
        {
            this.dataContainerQrCodeTextReferenceKey = dataContainerQrCodeTextReferenceKey;
        }

        public string QrCodeText
        {
            get { return this.qrCodeText; }
            set
            {
                this.qrCodeText = value;
                // Raising the change notification lets a bound view update when scanned text is
                // assigned.
                this.RaisePropertyChanged(nameof(this.QrCodeText));
            }
        }
        
        public IMvxCommand CloseCommand
        {
            get
            {
                // A new command instance is built on every read of the property.
                return new MvxCommand(() =>
                {
                    if (!string.IsNullOrEmpty(this.QrCodeText))
                    {
                        this.SaveData(
                            this.dataContainerQrCodeTextReferenceKey, 
                            this.QrCodeText);
                    }

                    // Saving happens before closing and publishing after, so a receiver of the
                    // message can already read the text by the key.
                    this.Close(this);

                    if (!string.IsNullOrEmpty(this.QrCodeText))
                    {
                        this.messenger.Publish(new QrCodeScanCompletedMessage(this, this.dataContainerQrCodeTextReferenceKey));
                    }
                });
            }
        }

        /// <summary>
        /// Forwards the key and value unchanged to the data container service.
        /// </summary>
        private void SaveData(string key, string value)
        {
            this.dataContainerService.SaveData(key, value);
        }
    }
}
