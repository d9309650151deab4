/*
 * MvvmCross messenger message carrying the scanned Token string, which the private setter fixes at
 * construction.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class QrCodeScanCompletedMessage : MvxMessage
	{
		public string Token { get; private set; }

		public QrCodeScanCompletedMessage(object sender, string token) : base(sender)
		{
			Token = token;
		}
	}
}
