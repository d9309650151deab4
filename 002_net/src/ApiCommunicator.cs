/*
 * Exposes a Java API client class and its nested preview-size enum to managed code through JNI.
 * Managed calls flow down: every instance method converts its arguments to JNI values, invokes the
 * matching Java method through the shared `_members` table and wraps the returned Java reference
 * as a Bolts Task. Calls can also flow up: each Register attribute names a handler whose cached
 * delegate lets Java reach an `n_` method, which rebuilds managed arguments and calls the virtual
 * method so a managed override runs. A Java object must be bound to the wrapper before any
 * instance call, which the public constructor arranges.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']"
	[Register ("net/eldarel/android/ApiCommunicator", DoNotGenerateAcw=true)]
	public class ApiCommunicator : global::Java.Lang.Object {
		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator.PreviewSize']"
		[Register ("net/eldarel/android/ApiCommunicator$PreviewSize", DoNotGenerateAcw=true)]
		public sealed class PreviewSize : global::Java.Lang.Enum {
			/// <summary>
			/// Member lookup table for the Java enum class, keyed by its JNI name. It caches the
			/// class reference and the field and method IDs that the string keys below resolve to,
			/// so repeated calls skip a fresh JNI lookup.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/ApiCommunicator$PreviewSize", typeof (PreviewSize));

			/// <summary>
			/// Reads the Java enum constant on every access rather than caching it. The peer
			/// returned comes from the runtime's handle-to-object mapping, so the same Java
			/// constant yields a matching managed wrapper each time.
			/// </summary>
			public static global::Net.Eldarel.Android.ApiCommunicator.PreviewSize Big {
				// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator.PreviewSize']/field[@name='BIG']"
				[Register ("BIG")]
				get {
					const string __id = "BIG.Lnet/eldarel/android/ApiCommunicator$PreviewSize;";
			
					// The key is "name.signature", the form `StaticFields` expects. The signature
					// must name the enum type exactly, or the field lookup fails at runtime.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef hands the local reference from the field read to the
					// wrapper, which releases it. With DoNotTransfer that local reference would
					// stay alive until the JNI frame ends.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator.PreviewSize> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same lookup as Big, with only the field name changed; any new constant on the Java
			/// side needs its own property written this way to be reachable from managed code.
			/// </summary>
			public static global::Net.Eldarel.Android.ApiCommunicator.PreviewSize Medium {
				// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator.PreviewSize']/field[@name='MEDIUM']"
				[Register ("MEDIUM")]
				get {
					const string __id = "MEDIUM.Lnet/eldarel/android/ApiCommunicator$PreviewSize;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator.PreviewSize> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Raw JNI class handle for this enum, exposed internally so other wrappers can pass it
			/// to low-level JNI calls that need a jclass.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hands the base class this type's lookup table so that inherited members resolve
			/// against the enum class rather than a parent.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The base class uses this handle and ThresholdType to know which Java class this
			/// wrapper stands for when it decides how to dispatch calls.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Paired with ThresholdClass: the managed type whose Java class is the one bound in
			/// `_members`.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used only by the runtime to wrap an existing Java enum object. The transfer flag
			/// says whether the wrapper now owns the passed reference; the class has no public
			/// constructor because Java enum instances cannot be made from outside.
			/// </summary>
			internal PreviewSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Calls the Java getDimensions method and converts its result to a managed string.
			/// Whatever text the Java enum stores for this constant comes back unchanged.
			/// </summary>
			public unsafe string Dimensions {
				// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator.PreviewSize']/method[@name='getDimensions' and count(parameter)=0]"
				[Register ("getDimensions", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getDimensions.()Ljava/lang/String;";
					try {
						// The class is sealed, so no managed subclass can override this and the
						// call goes straight to the Java method with no arguments, hence the null
						// argument pointer.
						var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
						// Copies the Java string into a managed string and frees the local
						// reference in the same step; a null Java string comes back as null.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator.PreviewSize']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/ApiCommunicator$PreviewSize;", "")]
			public static unsafe global::Net.Eldarel.Android.ApiCommunicator.PreviewSize ValueOf (string name)
			{
				// A JNI local reference to a new Java string copy of the name; it is released in
				// the finally block whether or not the call succeeds.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					// Argument buffer on the stack for one object argument, so the call allocates
					// nothing on the managed heap.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Java's Enum.valueOf throws IllegalArgumentException for a name that matches
					// no constant; the match is exact and case-sensitive, so "BIG" works while
					// "Big" does not.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lnet/eldarel/android/ApiCommunicator$PreviewSize;", __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator.PreviewSize> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the string reference even when valueOf throws, so repeated failed
					// lookups do not pile up local references.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator.PreviewSize']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lnet/eldarel/android/ApiCommunicator$PreviewSize;", "")]
			public static unsafe global::Net.Eldarel.Android.ApiCommunicator.PreviewSize[] Values ()
			{
				// Returns the constants in Java declaration order. Java's values() builds a fresh
				// array on each call, so changing the managed array affects nothing on the Java
				// side.
				const string __id = "values.()[Lnet/eldarel/android/ApiCommunicator$PreviewSize;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray copies the Java array into a managed array, wrapping each element
					// as a PreviewSize, and frees the array reference because of TransferLocalRef.
					return (global::Net.Eldarel.Android.ApiCommunicator.PreviewSize[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.ApiCommunicator.PreviewSize));
				} finally {
				}
			}

		}

		/// <summary>
		/// Lookup table for the outer Java class. Every instance method below finds its Java method
		/// ID here by the "name.signature" key, so a key must match the Java declaration exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/ApiCommunicator", typeof (ApiCommunicator));

		/// <summary>
		/// `new` hides the inherited class_ref; code inside this type then gets the handle for this
		/// Java class rather than the base Object class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The base class uses this table for inherited calls, so they resolve against this Java
		/// class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Tells the base class which Java class this wrapper is bound to, which it uses when
		/// choosing between virtual and non-virtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type that matches ThresholdClass. A managed subclass reports a different
		/// runtime type, which is how the runtime tells the two cases apart.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation constructor: the runtime calls it to wrap a Java object that already exists,
		/// such as one created on the Java side and handed to managed code. It must stay, or
		/// subclasses cannot be rebuilt from Java references.
		/// </summary>
		protected ApiCommunicator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/constructor[@name='ApiCommunicator' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='net.eldarel.android.EldarelApiType'] and parameter[3][@type='com.android.volley.RequestQueue'] and parameter[4][@type='net.eldarel.android.requests.RetryPolicyFactory']]"
		[Register (".ctor", "(Ljava/lang/String;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/RequestQueue;Lnet/eldarel/android/requests/RetryPolicyFactory;)V", "")]
		public unsafe ApiCommunicator (string baseUriString, global::Net.Eldarel.Android.EldarelApiType eldarelApiType, global::Volley.RequestQueue mRequestQueue, global::Net.Eldarel.Android.Requests.IRetryPolicyFactory retryPolicyFactory)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java peer is already attached before this body runs, so
			// creating a second Java object would orphan the first.
			if (Handle != IntPtr.Zero)
				return;

			// Only the URI string needs a new JNI reference. The other three arguments are already
			// Java objects, and their existing handles are passed as they are.
			IntPtr native_baseUriString = JNIEnv.NewString (baseUriString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_baseUriString);
				// A null argument becomes IntPtr.Zero, which Java receives as null; the cast to
				// Java.Lang.Object reaches the handle of wrappers typed as interfaces, such as the
				// retry-policy factory.
				__args [1] = new JniArgumentValue (eldarelApiType == null ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelApiType).Handle);
				__args [2] = new JniArgumentValue (mRequestQueue == null ? IntPtr.Zero : ((global::Java.Lang.Object) mRequestQueue).Handle);
				__args [3] = new JniArgumentValue (retryPolicyFactory == null ? IntPtr.Zero : ((global::Java.Lang.Object) retryPolicyFactory).Handle);
				// GetType() is passed so that a managed subclass gets its own Java type instead of
				// this base class. The returned reference is the new Java object.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/RequestQueue;Lnet/eldarel/android/requests/RetryPolicyFactory;)V", GetType (), __args);
				// The handle must be bound before FinishCreateInstance runs, so Java callbacks
				// made during construction can find this managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same arguments and signature as the start step;
				// the two must agree or the Java constructor lookup fails.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lnet/eldarel/android/EldarelApiType;Lcom/android/volley/RequestQueue;Lnet/eldarel/android/requests/RetryPolicyFactory;)V", this, __args);
			} finally {
				// Frees the URI string reference whether construction succeeds or throws; the Java
				// object keeps its own reference if it stored the string.
				JNIEnv.DeleteLocalRef (native_baseUriString);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of the Uri-based DeleteDocument, so the runtime calls it
		/// when a managed subclass overrides that method and needs a native entry point for Java to
		/// call.
		/// </summary>
		static Delegate GetDeleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Built once and stored in a static field; the stored reference keeps the delegate
			// alive, because native code holds only a function pointer the garbage collector
			// cannot see.
			if (cb_deleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ == null)
				cb_deleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_DeleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_);
			return cb_deleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Entry point when Java calls deleteDocument(Uri, Session) on an object whose managed
		/// class overrides it. Arguments arrive as raw JNI references owned by the Java caller.
		/// </summary>
		static IntPtr n_DeleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentUri, IntPtr native_session)
		{
			// DoNotTransfer leaves the references owned by the Java caller; the wrappers only look
			// up or create peers and must not free what they did not allocate.
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri documentUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_documentUri, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method so the override runs. ToLocalJniHandle hands Java a new
			// local reference to the returned Task, or zero for a null result.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteDocument (documentUri, session));
			return __ret;
		}

		/// <summary>
		/// Cache for the delegate above; it stays null until a subclass override is first
		/// registered.
		/// </summary>
		static Delegate cb_deleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='deleteDocument' and count(parameter)=2 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='net.eldarel.android.authorization.Session']]"
		[Register ("deleteDocument", "(Landroid/net/Uri;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetDeleteDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task DeleteDocument (global::Android.Net.Uri documentUri, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Cached at compile time; the part after the dot is the JNI signature, which tells
			// this overload apart from the String-based one.
			const string __id = "deleteDocument.(Landroid/net/Uri;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Uri goes to Java as null; this method does no null check of its own, so
				// whatever Java does with null decides the result.
				__args [0] = new JniArgumentValue (documentUri == null ? IntPtr.Zero : ((global::Java.Lang.Object) documentUri).Handle);
				__args [1] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// Dispatches virtually when this object's runtime type is exactly this class and
				// non-virtually otherwise, so base.DeleteDocument called from an override reaches
				// the Java method instead of looping back through the callback.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Java Task and takes over its local reference. The Task is a
				// Java object, so completion and continuations follow the Bolts Java API, not .NET
				// tasks.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for the String-based overload of deleteDocument; kept apart from the Uri one
		/// because the delegate must match this overload's signature.
		/// </summary>
		static Delegate GetDeleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Same lazy cache as the other handlers; the delegate takes four pointers and returns
			// one, matching the JNI shape of the callback below.
			if (cb_deleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_deleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_DeleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_deleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Java-to-managed entry for deleteDocument(String, Session). The String arrives as a
		/// reference that must be converted to a managed string.
		/// </summary>
		static IntPtr n_DeleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without freeing the caller's reference;
			// a null reference yields a null string.
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// The result reference passed back here becomes Java's to manage once the native frame
			// returns.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteDocument (documentId, session));
			return __ret;
		}

		/// <summary>
		/// Holds the delegate for the String overload; both DeleteDocument overloads keep separate
		/// fields because their Java signatures differ.
		/// </summary>
		static Delegate cb_deleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='deleteDocument' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='net.eldarel.android.authorization.Session']]"
		[Register ("deleteDocument", "(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetDeleteDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task DeleteDocument (string documentId, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// The signature key ties this call to the String parameter version; a wrong key would
			// invoke the other overload's method ID or fail the lookup.
			const string __id = "deleteDocument.(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// A new Java copy of the identifier; freed in the finally block after the call
			// returns.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_documentId);
				__args [1] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// Virtual dispatch for an unchanged wrapper and non-virtual for subclasses, as in
				// the Uri overload.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees only the string this method created; the session handle belongs to its
				// wrapper and is not released here.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for errorReportForDocument; its delegate carries three string references plus
		/// the session after the usual environment and `this` pointers.
		/// </summary>
		static Delegate GetErrorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Delegate built once on first registration and kept in the static field below so the
			// function pointer given to Java stays valid.
			if (cb_errorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_errorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ErrorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_errorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Rebuilds four managed arguments from JNI references: three strings for identifier,
		/// summary and description, then the session wrapper.
		/// </summary>
		static IntPtr n_ErrorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, IntPtr native_summary, IntPtr native_description, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each GetString call below copies one Java string, leaving the original reference
			// with the Java caller.
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			string summary = JNIEnv.GetString (native_summary, JniHandleOwnership.DoNotTransfer);
			string description = JNIEnv.GetString (native_description, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// Calls the possibly overridden managed method and returns a new local reference to
			// its Task for Java to own.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ErrorReportForDocument (documentId, summary, description, session));
			return __ret;
		}

		/// <summary>
		/// Static cache for the errorReportForDocument delegate.
		/// </summary>
		static Delegate cb_errorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='errorReportForDocument' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='net.eldarel.android.authorization.Session']]"
		[Register ("errorReportForDocument", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetErrorReportForDocument_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task ErrorReportForDocument (string documentId, string summary, string description, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Signature key listing three String parameters and a Session, matching the Java
			// method's declaration order.
			const string __id = "errorReportForDocument.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Three string references are created before the try block, so all three exist when
			// the finally block releases them.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			IntPtr native_summary = JNIEnv.NewString (summary);
			IntPtr native_description = JNIEnv.NewString (description);
			try {
				// Four argument slots in Java parameter order; swapping summary and description
				// here would swap them in the Java call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_documentId);
				__args [1] = new JniArgumentValue (native_summary);
				__args [2] = new JniArgumentValue (native_description);
				// A null session is passed to Java as null rather than rejected here.
				__args [3] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// The Java method receives the strings in the order shown and returns a Task.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each of the three string references is released after the call, including when
				// the Java method throws.
				JNIEnv.DeleteLocalRef (native_documentId);
				JNIEnv.DeleteLocalRef (native_summary);
				JNIEnv.DeleteLocalRef (native_description);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for getDocument(Uri, Session), registered only when a managed subclass overrides
		/// the Uri overload.
		/// </summary>
		static Delegate GetGetDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// The delegate is created once and reused for every later registration.
			if (cb_getDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_);
			return cb_getDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Java-to-managed path for the Uri overload: wraps the Uri and session without taking
		/// ownership, then calls the managed method.
		/// </summary>
		static IntPtr n_GetDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentUri, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject finds or creates a managed Android.Net.Uri peer for the Java Uri; a zero
			// reference gives null.
			global::Android.Net.Uri documentUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_documentUri, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// The managed override's Task becomes a new local reference returned to Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetDocument (documentUri, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the Uri-based getDocument callback.
		/// </summary>
		static Delegate cb_getDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='getDocument' and count(parameter)=2 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='net.eldarel.android.authorization.Session']]"
		[Register ("getDocument", "(Landroid/net/Uri;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetDocument_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetDocument (global::Android.Net.Uri documentUri, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key selecting the Uri parameter overload of getDocument.
			const string __id = "getDocument.(Landroid/net/Uri;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// No managed strings are involved here, so the finally block has nothing to free; both
			// arguments reuse existing wrapper handles.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Converts a null Uri into a Java null.
				__args [0] = new JniArgumentValue (documentUri == null ? IntPtr.Zero : ((global::Java.Lang.Object) documentUri).Handle);
				__args [1] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// Invokes getDocument with the Uri and session handles and receives a Java Task
				// reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned reference is owned and later released by the Task wrapper.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for the String overload of getDocument.
		/// </summary>
		static Delegate GetGetDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Delegate signature: environment, this, identifier and session pointers, returning
			// the Task pointer.
			if (cb_getDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_getDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Entry point when Java calls getDocument(String, Session) on an object whose managed
		/// class overrides it.
		/// </summary>
		static IntPtr n_GetDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed copy of the identifier; the Java caller keeps ownership of the original
			// reference.
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// Returns the managed method's Task to Java as a fresh local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetDocument (documentId, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the String-based getDocument callback.
		/// </summary>
		static Delegate cb_getDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='getDocument' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='net.eldarel.android.authorization.Session']]"
		[Register ("getDocument", "(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetDocument (string documentId, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key for the String overload; it must agree with the Register signature above so that
			// calls and callbacks bind the same Java method.
			const string __id = "getDocument.(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Java copy of the identifier, valid until the finally block deletes it.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_documentId);
				__args [1] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// Dispatch follows the same virtual or non-virtual rule as the other instance
				// calls.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the identifier string after the call finishes or throws.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for getDocumentList, whose two int parameters travel as plain values rather than
		/// references.
		/// </summary>
		static Delegate GetGetDocumentList_IILnet_eldarel_android_authorization_Session_Handler ()
		{
			// The delegate type lists two int slots between the `this` pointer and the session
			// pointer, matching the JNI signature "(II...)".
			if (cb_getDocumentList_IILnet_eldarel_android_authorization_Session_ == null)
				cb_getDocumentList_IILnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr, IntPtr>) n_GetDocumentList_IILnet_eldarel_android_authorization_Session_);
			return cb_getDocumentList_IILnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// The two ints arrive directly as values, so there is nothing to convert or release for
		/// them; only the session needs a wrapper.
		/// </summary>
		static IntPtr n_GetDocumentList_IILnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, int offset, int limit, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// The offset and limit go to the managed method as received, with no range check here,
			// so negative values reach any override unchanged.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetDocumentList (offset, limit, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the getDocumentList callback.
		/// </summary>
		static Delegate cb_getDocumentList_IILnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='getDocumentList' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='net.eldarel.android.authorization.Session']]"
		[Register ("getDocumentList", "(IILnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetDocumentList_IILnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetDocumentList (int offset, int limit, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key whose "II" part marks the two int parameters that come before the session.
			const string __id = "getDocumentList.(IILnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			try {
				// Three slots: two ints stored by value and one object handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The ints are passed by value, so values such as offset 20 and limit 10 go to
				// Java exactly as given; whether they are valid is left to the Java method.
				__args [0] = new JniArgumentValue (offset);
				__args [1] = new JniArgumentValue (limit);
				__args [2] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the Java Task returned for the requested page.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for getExtractions, registered when a subclass overrides it.
		/// </summary>
		static Delegate GetGetExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Created once and stored so that the delegate outlives the registration call.
			if (cb_getExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_getExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Converts the identifier and session from JNI references before calling the managed
		/// method.
		/// </summary>
		static IntPtr n_GetExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// Passes the managed override's Task back to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetExtractions (documentId, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the getExtractions callback.
		/// </summary>
		static Delegate cb_getExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='getExtractions' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='net.eldarel.android.authorization.Session']]"
		[Register ("getExtractions", "(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetExtractions (string documentId, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key for getExtractions with a String identifier and a Session.
			const string __id = "getExtractions.(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// The identifier string created here is released in the finally block.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_documentId);
				__args [1] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// Returns the Java Task reference for the extraction request.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the identifier reference after the Java call.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for getIncubatorExtractions; it has the same shape as getExtractions but a
		/// separate registration and delegate.
		/// </summary>
		static Delegate GetGetIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// The delegate is built on first use only.
			if (cb_getIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_getIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Same argument conversion as the getExtractions callback, routed to
		/// GetIncubatorExtractions instead.
		/// </summary>
		static IntPtr n_GetIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// The result goes back to Java as a local reference that Java then owns.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetIncubatorExtractions (documentId, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the getIncubatorExtractions callback.
		/// </summary>
		static Delegate cb_getIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='getIncubatorExtractions' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='net.eldarel.android.authorization.Session']]"
		[Register ("getIncubatorExtractions", "(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetIncubatorExtractions_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetIncubatorExtractions (string documentId, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key for getIncubatorExtractions; it differs from getExtractions only in the method
			// name, so a wrong name here would quietly call the other method.
			const string __id = "getIncubatorExtractions.(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Java copy of the identifier, released after the call.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_documentId);
				__args [1] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// Invokes the Java method and receives its Task.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the identifier reference on every path out of the try block.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for getLayoutForDocument.
		/// </summary>
		static Delegate GetGetLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Lazily built delegate taking identifier and session pointers.
			if (cb_getLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_getLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Java-to-managed path for getLayoutForDocument.
		/// </summary>
		static IntPtr n_GetLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// Returns the override's Task as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetLayoutForDocument (documentId, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the getLayoutForDocument callback.
		/// </summary>
		static Delegate cb_getLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='getLayoutForDocument' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='net.eldarel.android.authorization.Session']]"
		[Register ("getLayoutForDocument", "(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetLayoutForDocument_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetLayoutForDocument (string documentId, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key for getLayoutForDocument with a String identifier and a Session.
			const string __id = "getLayoutForDocument.(Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Identifier reference, deleted in the finally block.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_documentId);
				__args [1] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				// Virtual or non-virtual dispatch as for the other instance calls; returns a Java
				// Task.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the identifier string.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for getPreview, which mixes a string, an int page number, the nested enum and
		/// the session.
		/// </summary>
		static Delegate GetGetPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// The delegate type has an int slot for the page number between the identifier and
			// enum pointers.
			if (cb_getPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr>) n_GetPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_);
			return cb_getPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Callback for getPreview: the page number arrives by value, and the enum and session
		/// arrive as references.
		/// </summary>
		static IntPtr n_GetPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, int pageNumber, IntPtr native_previewSize, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java enum constant as a PreviewSize peer; a Java null yields a null
			// managed argument.
			global::Net.Eldarel.Android.ApiCommunicator.PreviewSize previewSize = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator.PreviewSize> (native_previewSize, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// The managed override receives the page number unchanged and returns a Task, which
			// goes back to Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetPreview (documentId, pageNumber, previewSize, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the getPreview callback.
		/// </summary>
		static Delegate cb_getPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='getPreview' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='net.eldarel.android.ApiCommunicator.PreviewSize'] and parameter[4][@type='net.eldarel.android.authorization.Session']]"
		[Register ("getPreview", "(Ljava/lang/String;ILnet/eldarel/android/ApiCommunicator$PreviewSize;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetPreview_Ljava_lang_String_ILnet_eldarel_android_ApiCommunicator_PreviewSize_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetPreview (string documentId, int pageNumber, global::Net.Eldarel.Android.ApiCommunicator.PreviewSize previewSize, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// In the key, "$" in the enum's JNI name marks the nested class; a dot there would not
			// match the Java method.
			const string __id = "getPreview.(Ljava/lang/String;ILnet/eldarel/android/ApiCommunicator$PreviewSize;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Only the identifier needs a new reference; the enum value reuses its wrapper's
			// handle.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_documentId);
				// The page number is passed as given, with no bounds check here.
				__args [1] = new JniArgumentValue (pageNumber);
				// Pass PreviewSize.Big or PreviewSize.Medium, which wrap Java enum constants; null
				// reaches Java as null.
				__args [2] = new JniArgumentValue (previewSize == null ? IntPtr.Zero : ((global::Java.Lang.Object) previewSize).Handle);
				__args [3] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Java Task for the requested preview.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the identifier reference; the enum and session handles stay owned by
				// their wrappers.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for searchDocuments: two strings, two ints and a session.
		/// </summary>
		static Delegate GetSearchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_Handler ()
		{
			// The delegate slots follow the Java parameter order: two references, two ints, one
			// reference.
			if (cb_searchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_ == null)
				cb_searchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int, int, IntPtr, IntPtr>) n_SearchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_);
			return cb_searchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Callback path for searchDocuments; both strings are copied into managed strings, and the
		/// ints pass through as they are.
		/// </summary>
		static IntPtr n_SearchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_searchTerm, IntPtr native_docType, int offset, int limit, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string searchTerm = JNIEnv.GetString (native_searchTerm, JniHandleOwnership.DoNotTransfer);
			// The document-type filter is converted separately, and a Java null arrives as a null
			// managed string.
			string docType = JNIEnv.GetString (native_docType, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// Calls the managed method with the paging values unchanged and returns its Task to
			// Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SearchDocuments (searchTerm, docType, offset, limit, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the searchDocuments callback.
		/// </summary>
		static Delegate cb_searchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='searchDocuments' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='net.eldarel.android.authorization.Session']]"
		[Register ("searchDocuments", "(Ljava/lang/String;Ljava/lang/String;IILnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetSearchDocuments_Ljava_lang_String_Ljava_lang_String_IILnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task SearchDocuments (string searchTerm, string docType, int offset, int limit, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key for searchDocuments: two Strings, two ints, then a Session.
			const string __id = "searchDocuments.(Ljava/lang/String;Ljava/lang/String;IILnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Two string references are created before the try block, and both are released in the
			// finally block.
			IntPtr native_searchTerm = JNIEnv.NewString (searchTerm);
			IntPtr native_docType = JNIEnv.NewString (docType);
			try {
				// Five slots in Java parameter order; the ints must follow the two strings.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_searchTerm);
				__args [1] = new JniArgumentValue (native_docType);
				// Offset and limit go to Java as plain ints, as in GetDocumentList.
				__args [2] = new JniArgumentValue (offset);
				__args [3] = new JniArgumentValue (limit);
				__args [4] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the Task returned by the Java search.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both search strings are freed even if the call throws.
				JNIEnv.DeleteLocalRef (native_searchTerm);
				JNIEnv.DeleteLocalRef (native_docType);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for sendFeedback, which takes an org.json JSONObject as its payload.
		/// </summary>
		static Delegate GetSendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Delegate with identifier, JSON object and session pointers.
			if (cb_sendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_ == null)
				cb_sendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_);
			return cb_sendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Callback for sendFeedback; the JSON object arrives as a Java reference, not as text.
		/// </summary>
		static IntPtr n_SendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId, IntPtr native_extractions, IntPtr native_session)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java JSONObject as a managed peer without copying it, so an override that
			// changes it changes the caller's Java object.
			global::Org.Json.JSONObject extractions = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_extractions, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			// Returns the override's Task to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SendFeedback (documentId, extractions, session));
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the sendFeedback callback.
		/// </summary>
		static Delegate cb_sendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='sendFeedback' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='net.eldarel.android.authorization.Session']]"
		[Register ("sendFeedback", "(Ljava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetSendFeedback_Ljava_lang_String_Lorg_json_JSONObject_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task SendFeedback (string documentId, global::Org.Json.JSONObject extractions, global::Net.Eldarel.Android.Authorization.Session session)
		{
			// Key for sendFeedback with String, JSONObject and Session parameters.
			const string __id = "sendFeedback.(Ljava/lang/String;Lorg/json/JSONObject;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Only the identifier needs a new reference; the JSON object is passed by its existing
			// handle.
			IntPtr native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_documentId);
				// The Java method receives the same JSONObject instance, not a copy, and a null
				// becomes a Java null.
				__args [1] = new JniArgumentValue (extractions == null ? IntPtr.Zero : ((global::Java.Lang.Object) extractions).Handle);
				__args [2] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the Task returned by the feedback call.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the identifier reference.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Handler for uploadDocument, the only callback here that takes an array, so it needs
		/// extra copying.
		/// </summary>
		static Delegate GetUploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_Handler ()
		{
			// Delegate with six argument pointers after the environment and `this`.
			if (cb_uploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_ == null)
				cb_uploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_UploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_);
			return cb_uploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_;
		}

		/// <summary>
		/// Callback for uploadDocument: converts the byte array, three strings, the session and the
		/// metadata before calling the managed method.
		/// </summary>
		static IntPtr n_UploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentData, IntPtr native_contentType, IntPtr native_documentName, IntPtr native_docTypeHint, IntPtr native_session, IntPtr native_documentMetadata)
		{
			global::Net.Eldarel.Android.ApiCommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.ApiCommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray makes a managed copy of the Java byte array, so changes made by the managed
			// method stay local until copied back below.
			byte[] documentData = (byte[]) JNIEnv.GetArray (native_documentData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			string contentType = JNIEnv.GetString (native_contentType, JniHandleOwnership.DoNotTransfer);
			string documentName = JNIEnv.GetString (native_documentName, JniHandleOwnership.DoNotTransfer);
			string docTypeHint = JNIEnv.GetString (native_docTypeHint, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session session = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentMetadata documentMetadata = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentMetadata> (native_documentMetadata, JniHandleOwnership.DoNotTransfer);
			// Calls the managed override with the copied bytes; the Task result is returned to
			// Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UploadDocument (documentData, contentType, documentName, docTypeHint, session, documentMetadata));
			// Writes any changes the override made to the managed copy back into the caller's Java
			// array, so Java sees the same bytes the override left.
			if (documentData != null)
				JNIEnv.CopyArray (documentData, native_documentData);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the uploadDocument callback.
		/// </summary>
		static Delegate cb_uploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='ApiCommunicator']/method[@name='uploadDocument' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='net.eldarel.android.authorization.Session'] and parameter[6][@type='net.eldarel.android.DocumentMetadata']]"
		[Register ("uploadDocument", "([BLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;", "GetUploadDocument_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Lnet_eldarel_android_DocumentMetadata_Handler")]
		public virtual unsafe global::Bolts.Task UploadDocument (byte[] documentData, string contentType, string documentName, string docTypeHint, global::Net.Eldarel.Android.Authorization.Session session, global::Net.Eldarel.Android.DocumentMetadata documentMetadata)
		{
			// In the key, "[B" is the JNI form of byte[], the first parameter.
			const string __id = "uploadDocument.([BLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;";
			// NewArray copies the managed bytes into a new Java array; a large document is held
			// once in each heap for the length of the call.
			IntPtr native_documentData = JNIEnv.NewArray (documentData);
			IntPtr native_contentType = JNIEnv.NewString (contentType);
			IntPtr native_documentName = JNIEnv.NewString (documentName);
			IntPtr native_docTypeHint = JNIEnv.NewString (docTypeHint);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_documentData);
				__args [1] = new JniArgumentValue (native_contentType);
				__args [2] = new JniArgumentValue (native_documentName);
				__args [3] = new JniArgumentValue (native_docTypeHint);
				__args [4] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				__args [5] = new JniArgumentValue (documentMetadata == null ? IntPtr.Zero : ((global::Java.Lang.Object) documentMetadata).Handle);
				// The Java method receives the Java copy of the bytes, never the managed array
				// itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// With a null array nothing is copied back or released here.
				if (documentData != null) {
					// Copies the Java array back into the managed array, so changes Java made to
					// the bytes during the call show up in the caller's buffer.
					JNIEnv.CopyArray (native_documentData, documentData);
					JNIEnv.DeleteLocalRef (native_documentData);
				}
				// The three string references are released whether or not the array was null.
				JNIEnv.DeleteLocalRef (native_contentType);
				JNIEnv.DeleteLocalRef (native_documentName);
				JNIEnv.DeleteLocalRef (native_docTypeHint);
			}
		}

	}
}
