/*
 * Wraps a Java Volley JSON-object request so managed code can create it with a session and an API
 * type, in addition to the usual method, URL, body, listeners and retry policy. Each constructor
 * turns the managed strings into JNI local references and packs every argument into a stack array
 * in the order of the Java signature. It then creates the Java object and frees the string
 * references. The shared _members table names the Java class and resolves constructors by their
 * signature strings, so each signature must match a Java constructor exactly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization.Requests {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.authorization.requests']/class[@name='BearerJsonObjectRequest']"
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/requests/BearerJsonObjectRequest", DoNotGenerateAcw=true)]
	public class BearerJsonObjectRequest : global::Volley.Toolbox.JsonObjectRequest {


		/// <summary>
		/// Raw JNI handle of the Java class, read from the _members table that every member here
		/// shares.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the runtime this class's member table, so calls on instances resolve against this
		/// Java class rather than against the base request class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this exact Java class and managed type. The
		/// runtime compares them with an instance's real type to tell plain instances from managed
		/// subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over the
		/// given reference.
		/// </summary>
		protected BearerJsonObjectRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.authorization.requests']/class[@name='BearerJsonObjectRequest']/constructor[@name='BearerJsonObjectRequest' and count(parameter)=8 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='net.eldarel.android.authorization.Session'] and parameter[5][@type='net.eldarel.android.EldarelApiType'] and parameter[6][@type='com.android.volley.Response.Listener'] and parameter[7][@type='com.android.volley.Response.ErrorListener'] and parameter[8][@type='com.android.volley.RetryPolicy']]"
		[Register (".ctor", "(ILjava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;)V", "")]
		public unsafe BearerJsonObjectRequest (int method, string url, global::Org.Json.JSONObject jsonRequest, global::Net.Eldarel.Android.Authorization.Session session, global::Net.Eldarel.Android.EldarelApiType eldarelApiType, global::Volley.Response.IListener listener, global::Volley.Response.IErrorListener errorListener, global::Volley.IRetryPolicy retryPolicy) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so a nonzero Handle here means the Java object was
			// already made and bound to this peer. Constructing a second one would leave it
			// unbound.
			if (Handle != IntPtr.Zero)
				return;

			// The URL becomes a JNI local reference that the finally below releases, whether
			// construction succeeds or throws.
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				// Slots follow the Java signature order exactly: int method, URL, JSON body,
				// session, API type, success listener, error listener, retry policy. A null object
				// argument is passed as IntPtr.Zero, which Java sees as null.
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [8];
				__args [0] = new JniArgumentValue (method);
				__args [1] = new JniArgumentValue (native_url);
				__args [2] = new JniArgumentValue ((jsonRequest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) jsonRequest).Handle);
				__args [3] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				__args [4] = new JniArgumentValue ((eldarelApiType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelApiType).Handle);
				__args [5] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				__args [6] = new JniArgumentValue ((errorListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) errorListener).Handle);
				__args [7] = new JniArgumentValue ((retryPolicy == null) ? IntPtr.Zero : ((global::Java.Lang.Object) retryPolicy).Handle);
				// Passing GetType() instead of this class lets a managed subclass be created as
				// its own type. The signature string selects the eight-argument Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;)V", this.GetType (), __args);
				// The handle must be bound before FinishCreateInstance runs so the constructor
				// call targets this peer. TransferLocalRef makes the peer own the returned local
				// reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;)V", this, __args);
			} finally {
				// Only the string this constructor created is freed; object arguments keep their
				// own handles and are not deleted here.
				JNIEnv.DeleteLocalRef (native_url);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.authorization.requests']/class[@name='BearerJsonObjectRequest']/constructor[@name='BearerJsonObjectRequest' and count(parameter)=9 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='net.eldarel.android.authorization.Session'] and parameter[5][@type='net.eldarel.android.EldarelApiType'] and parameter[6][@type='com.android.volley.Response.Listener'] and parameter[7][@type='com.android.volley.Response.ErrorListener'] and parameter[8][@type='com.android.volley.RetryPolicy'] and parameter[9][@type='java.lang.String']]"
		[Register (".ctor", "(ILjava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;Ljava/lang/String;)V", "")]
		public unsafe BearerJsonObjectRequest (int method, string url, global::Org.Json.JSONObject jsonRequest, global::Net.Eldarel.Android.Authorization.Session session, global::Net.Eldarel.Android.EldarelApiType eldarelApiType, global::Volley.Response.IListener listener, global::Volley.Response.IErrorListener errorListener, global::Volley.IRetryPolicy retryPolicy, string contentType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as in the eight-argument constructor: a preset handle means the Java
			// object already exists.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_url = JNIEnv.NewString (url);
			// contentType is the ninth Java argument. Like the URL, it needs its own local
			// reference, freed in finally.
			IntPtr native_contentType = JNIEnv.NewString (contentType);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [9];
				__args [0] = new JniArgumentValue (method);
				__args [1] = new JniArgumentValue (native_url);
				__args [2] = new JniArgumentValue ((jsonRequest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) jsonRequest).Handle);
				__args [3] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				__args [4] = new JniArgumentValue ((eldarelApiType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelApiType).Handle);
				__args [5] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				__args [6] = new JniArgumentValue ((errorListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) errorListener).Handle);
				__args [7] = new JniArgumentValue ((retryPolicy == null) ? IntPtr.Zero : ((global::Java.Lang.Object) retryPolicy).Handle);
				// Content type goes last, matching the trailing java.lang.String in the
				// nine-argument signature.
				__args [8] = new JniArgumentValue (native_contentType);
				var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/Response$Listener;Lcom/android/volley/Response$ErrorListener;Lcom/android/volley/RetryPolicy;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
				// Both strings are released; dropping either delete would leak one local reference
				// per constructed request.
				JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		/// <summary>
		/// Member table for the Java class. Every lookup above goes through it, so this class path
		/// must match the name in the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/requests/BearerJsonObjectRequest", typeof (BearerJsonObjectRequest));
	}
}
