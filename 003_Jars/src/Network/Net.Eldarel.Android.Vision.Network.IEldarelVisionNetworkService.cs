/*
 * Binds a Java network service interface with upload, analyze, delete and cleanup operations. The
 * three request methods each take a callback and return a cancellation token, so results arrive
 * through the callback and the token can cancel the request while it is outstanding. Cleanup takes
 * no arguments and returns nothing. The parameters are named by position only, as p0 and p1.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Network {

	[Register ("net/eldarel/android/vision/network/EldarelVisionNetworkService", "", "Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkServiceInvoker")]
	public interface IEldarelVisionNetworkService : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Analyze takes a Java LinkedHashMap, which keeps its entries in insertion order on the
		/// Java side; its keys and values are untyped here.
		/// </summary>
		[Register ("analyze", "(Ljava/util/LinkedHashMap;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)Lnet/eldarel/android/vision/util/CancellationToken;", "GetAnalyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkServiceInvoker, Net.Eldarel.Android.Vision")]
		global::Net.Eldarel.Android.Vision.Util.ICancellationToken Analyze (global::Java.Util.LinkedHashMap p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1);

		[Register ("cleanup", "()V", "GetCleanupHandler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkServiceInvoker, Net.Eldarel.Android.Vision")]
		void Cleanup ();

		/// <summary>
		/// Delete takes a plain string, which the JNI signature marshals as java.lang.String,
		/// together with the same callback type.
		/// </summary>
		[Register ("delete", "(Ljava/lang/String;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)Lnet/eldarel/android/vision/util/CancellationToken;", "GetDelete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkServiceInvoker, Net.Eldarel.Android.Vision")]
		global::Net.Eldarel.Android.Vision.Util.ICancellationToken Delete (string p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1);

		/// <summary>
		/// Upload takes a document bound by IDocument, which is passed to Java as its peer object.
		/// </summary>
		[Register ("upload", "(Lnet/eldarel/android/vision/Document;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)Lnet/eldarel/android/vision/util/CancellationToken;", "GetUpload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkServiceInvoker, Net.Eldarel.Android.Vision")]
		global::Net.Eldarel.Android.Vision.Util.ICancellationToken Upload (global::Net.Eldarel.Android.Vision.IDocument p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1);
	}
}
