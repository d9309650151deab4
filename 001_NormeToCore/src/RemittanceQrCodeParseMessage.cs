using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Carries the payload of a scanned QR code to the new-remittance screen, which fills the remittance from it.
	/// </summary>
	public class RemittanceQrCodeParseMessage : MvxMessage
	{
		/// <summary>
		/// The payload is passed on exactly as scanned. Parsing is left to the receiving screen.
		/// </summary>
		public RemittanceQrCodeParseMessage(object sender, string qrCodePayload) : base(sender)
		{
			QrCodePayload = qrCodePayload;
		}

		public string QrCodePayload { get; private set; }
	}
}
