using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Hands a QR code payload, kept under a data-container key while the scanner was shown, back to the screen that asked for it.
	/// </summary>
	public class RestoreQrCodeMessage : MvxMessage
	{
		/// <summary>
		/// The key lets a receiver tell whether the payload belongs to the data it saved before
		/// showing the scanner.
		/// </summary>
		public RestoreQrCodeMessage(object sender, string dataContainerKey, string qrCodePayload) : base(sender)
		{
			DataContainerKey = dataContainerKey;
			QrCodePayload = qrCodePayload;
		}

		public string DataContainerKey { get; private set; }

		public string QrCodePayload { get; private set; }
	}
}
