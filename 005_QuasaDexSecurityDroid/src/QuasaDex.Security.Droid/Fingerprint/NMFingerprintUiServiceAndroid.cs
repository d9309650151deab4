/*
 * Creates a fingerprint prompt helper bound to the fingerprint manager of the application context,
 * which is resolved through MvvmCross on each call.
 */
using Android.Support.V4.Hardware.Fingerprint;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace QuasaDex.Security.Droid.Fingerprint
{
	public class NMFingerprintUiServiceAndroid : INMFingerprintUiServiceAndroid
	{
		#region Implementation of INMFingerprintUiServiceAndroid

		public INMFingerprintUiHelper CreateFingerprintUiHelper()
		{
			var applicationContext = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;

			return new NMFingerprintUiHelper(FingerprintManagerCompat.From(applicationContext));
		}

		#endregion
	}
}
