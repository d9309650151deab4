/*
 * Runs one fingerprint authentication. StartListening shows a dialog on the current top activity
 * and starts the sensor with a cancellation signal. The platform callbacks end the authentication
 * by dismissing the dialog and raising one of three events. The cancellation signal field marks
 * whether a listen is active, and it is cleared before each outcome so that StopListening does not
 * cancel twice and a later error callback is ignored. When the user dismisses the dialog,
 * listening stops and cancellation is reported.
 */
using System;
using Android.Support.V4.App;
using Android.Support.V4.Hardware.Fingerprint;
using Android.Support.V4.OS;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace QuasaDex.Security.Droid.Fingerprint
{
	/// <summary>
	/// Listens for a fingerprint through <see cref="FingerprintManagerCompat"/> while showing
	/// <see cref="NMFingerprintAuthenticationDialogFragment"/> on the top activity.
	/// </summary>
	public class NMFingerprintUiHelper : FingerprintManagerCompat.AuthenticationCallback, INMFingerprintUiHelper
	{
		private const string DialogFragmentTag = "NMFingerprintAuthenticationDialogFragment";

		private readonly FingerprintManagerCompat _fingerprintManager;

		private CancellationSignal _cancellationSignal;
		private NMFingerprintAuthenticationDialogFragment _dialogFragment;

		public NMFingerprintUiHelper(FingerprintManagerCompat fingerprintManager)
		{
			_fingerprintManager = fingerprintManager;
		}

		public event EventHandler AuthenticationSucceeded;

		public event EventHandler AuthenticationFailed;

		public event EventHandler AuthenticationCanceled;

		public string HintText { get; set; }

		public void StartListening(FingerprintManagerCompat.CryptoObject cryptoObject)
		{
			// A new signal is created for each listen, because a cancelled signal stays cancelled.
			_cancellationSignal = new CancellationSignal();

			ShowDialog();

			_fingerprintManager.Authenticate(cryptoObject, 0, _cancellationSignal, this, null);
		}

		public void StopListening()
		{
			if (_cancellationSignal != null)
			{
				// The field is cleared before Cancel so that the error callback triggered by the
				// cancellation finds no active listen and is ignored.
				var cancellationSignal = _cancellationSignal;
				_cancellationSignal = null;

				cancellationSignal.Cancel();
			}

			DismissDialog();
		}

		public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
		{
			_cancellationSignal = null;
			DismissDialog();

			AuthenticationSucceeded?.Invoke(this, EventArgs.Empty);
		}

		public override void OnAuthenticationFailed()
		{
			// A rejected finger ends the whole prompt here instead of letting the sensor keep
			// listening.
			StopListening();

			AuthenticationFailed?.Invoke(this, EventArgs.Empty);
		}

		public override void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
		{
			// An error after StopListening is only the echo of our own cancellation.
			if (_cancellationSignal != null)
			{
				_cancellationSignal = null;
				DismissDialog();

				AuthenticationFailed?.Invoke(this, EventArgs.Empty);
			}
		}

		private void ShowDialog()
		{
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity as FragmentActivity;
			if (activity == null)
			{
				return;
			}

			_dialogFragment = new NMFingerprintAuthenticationDialogFragment();
			_dialogFragment.Dismissed += OnDialogDismissed;
			_dialogFragment.Show(activity.SupportFragmentManager, DialogFragmentTag);
			// Running the transaction at once creates the fragment's view, so its status text can
			// be set just below.
			activity.SupportFragmentManager.ExecutePendingTransactions();

			if (_dialogFragment.StatusTextView != null)
			{
				_dialogFragment.StatusTextView.Text = HintText;
			}
		}

		private void DismissDialog()
		{
			if (_dialogFragment != null)
			{
				// Unsubscribing first keeps this dismissal by the code from being reported as a
				// cancellation by the user.
				_dialogFragment.Dismissed -= OnDialogDismissed;
				_dialogFragment.Dismiss();
				_dialogFragment = null;
			}
		}

		private void OnDialogDismissed(object sender, EventArgs e)
		{
			_dialogFragment = null;
			StopListening();

			AuthenticationCanceled?.Invoke(this, EventArgs.Empty);
		}
	}
}
