/*
 * Declares the Java callback contract for a permission request, with one method for each outcome
 * plus a rationale step. Each Register attribute gives the Java name and signature and names the
 * invoker handler that routes a Java call into the managed implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Permission {

	[Register ("net/eldarel/android/vision/internal/permission/PermissionRequestListener", "", "Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerInvoker")]
	public interface IPermissionRequestListener : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Signature ()V: no arguments and no result.
		/// </summary>
		[Register ("permissionDenied", "()V", "GetPermissionDeniedHandler:Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerInvoker, Net.Eldarel.Android.Vision")]
		void PermissionDenied ();

		[Register ("permissionGranted", "()V", "GetPermissionGrantedHandler:Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerInvoker, Net.Eldarel.Android.Vision")]
		void PermissionGranted ();

		/// <summary>
		/// p0 is a peer of the nested RationaleResponse interface; the long handler name encodes
		/// that argument type so it matches the JNI signature.
		/// </summary>
		[Register ("shouldShowRequestPermissionRationale", "(Lnet/eldarel/android/vision/internal/permission/PermissionRequestListener$RationaleResponse;)V", "GetShouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_Handler:Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerInvoker, Net.Eldarel.Android.Vision")]
		void ShouldShowRequestPermissionRationale (global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse p0);
	}
}
