/*
 * Managed view of the nested Java interface PermissionRequestListener$RationaleResponse, whose one
 * method is reached through the named invoker.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Permission {

	[Register ("net/eldarel/android/vision/internal/permission/PermissionRequestListener$RationaleResponse", "", "Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponseInvoker")]
	public interface IPermissionRequestListenerRationaleResponse : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Takes nothing and returns nothing, as the ()V signature states.
		/// </summary>
		[Register ("requestPermission", "()V", "GetRequestPermissionHandler:Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponseInvoker, Net.Eldarel.Android.Vision")]
		void RequestPermission ();
	}
}
