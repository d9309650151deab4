/*
 * Binds a Java cancellation handle, separate from System.Threading.CancellationToken, whose only
 * method Cancel takes nothing and returns void.
 */
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Util {
	[Register ("net/eldarel/android/vision/util/CancellationToken", "", "Net.Eldarel.Android.Vision.Util.ICancellationTokenInvoker")]
	public interface ICancellationToken : IJavaObject, IJavaPeerable {
		[Register ("cancel", "()V", "GetCancelHandler:Net.Eldarel.Android.Vision.Util.ICancellationTokenInvoker, Net.Eldarel.Android.Vision")]
		void Cancel ();
	}
}
