/*
 * Wraps a Java Volley JSON-object request that takes a client id, a client secret, a URL and a
 * string map of request data, together with listeners and a retry policy. The single constructor
 * converts the three strings and the dictionary into JNI local references and packs them, with the
 * object handles, in signature order. It then creates the Java object through the shared _members
 * table and frees those local references.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization.Requests {

	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.authorization.requests']/class[@name='TokenRequest']"
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/requests/TokenRequest", DoNotGenerateAcw=true)]
	public class TokenRequest : global::Volley.Toolbox.JsonObjectRequest {


		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance without constructing a new one.
		/// </summary>
		protected TokenRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.authorization.requests']/class[@name='TokenRequest']/constructor[@name='TokenRequest' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.util.Map'] and parameter[5][@type='com.android.volley.Response.Listener'] and parameter[6][@type='com.android.volley.Response.ErrorListener'] and parameter[7][@type='com.android.volley.RetryPolicy']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;)V", "")]
		public unsafe TokenRequest (string clientId, string clientSecret, string url, global::System.Collections.Generic.IDictionary<string, string> requestData, global::Volley.Response.IListener listener, global::Volley.Response.IErrorListener errorListener, global::Volley.IRetryPolicy retryPolicy) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object was created first, so no second
			// Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_clientId = JNIEnv.NewString (clientId);
			IntPtr native_clientSecret = JNIEnv.NewString (clientSecret);
			IntPtr native_url = JNIEnv.NewString (url);
			// The managed dictionary is turned into a java.util.Map local reference through
			// JavaDictionary. It is released with the strings in finally.
			IntPtr native_requestData = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (requestData);
			try {
				// Seven slots in signature order: client id, client secret, URL, request map,
				// listener, error listener, retry policy.
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_clientId);
				__args [1] = new JniArgumentValue (native_clientSecret);
				__args [2] = new JniArgumentValue (native_url);
				__args [3] = new JniArgumentValue (native_requestData);
				__args [4] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				__args [5] = new JniArgumentValue ((errorListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) errorListener).Handle);
				__args [6] = new JniArgumentValue ((retryPolicy == null) ? IntPtr.Zero : ((global::Java.Lang.Object) retryPolicy).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_clientId);
				JNIEnv.DeleteLocalRef (native_clientSecret);
				JNIEnv.DeleteLocalRef (native_url);
				// The map reference is deleted too, because this constructor created it just as it
				// created the three strings.
				JNIEnv.DeleteLocalRef (native_requestData);
			}
		}

		/// <summary>
		/// Member table naming the Java class; its path must match the Register attribute on the
		/// class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/requests/TokenRequest", typeof (TokenRequest));
	}
}
