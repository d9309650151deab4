using System;
using Android.Support.V4.Hardware.Fingerprint;

namespace QuasaDex.Security.Droid.Fingerprint
{
	/// <summary>
	/// One fingerprint prompt: shows the dialog while the sensor listens and tells how it ended.
	/// </summary>
	public interface INMFingerprintUiHelper
	{
		event EventHandler AuthenticationSucceeded;

		event EventHandler AuthenticationFailed;

		event EventHandler AuthenticationCanceled;

		string HintText { get; set; }

		void StartListening(FingerprintManagerCompat.CryptoObject cryptoObject);

		void StopListening();
	}
}
