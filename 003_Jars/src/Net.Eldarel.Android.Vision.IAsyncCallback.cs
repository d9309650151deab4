/*
 * Exposes a Java callback interface with no members to managed code, resolved through the named
 * invoker type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision {

	[Register ("net/eldarel/android/vision/AsyncCallback", "", "Net.Eldarel.Android.Vision.IAsyncCallbackInvoker")]
	public interface IAsyncCallback : IJavaObject, IJavaPeerable {
	}
}
