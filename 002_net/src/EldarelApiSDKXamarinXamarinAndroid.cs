/*
 * Exposes four Java classes of an Android library to C# through JNI: a holder of a document task
 * manager and a credentials store, an enum of API types with a base URL and media type strings, a
 * set of media type constants with one helper, and a request completion source that receives
 * Volley callbacks and exposes a Bolts task. Each class keeps one static JniPeerMembers that finds
 * its Java class and resolves methods from "name.signature" strings. Each member call packs its
 * arguments into JNI values, invokes the Java method and wraps the returned local reference.
 * Overridable members pair a lazily cached delegate with a static n_ entry point, so Java calls
 * reach managed overrides.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='Eldarel']"
	[global::Android.Runtime.Register ("net/eldarel/android/Eldarel", DoNotGenerateAcw=true)]
	public class Eldarel : global::Java.Lang.Object {
		/// <summary>
		/// Shared by every instance: it resolves the Java class once and caches method IDs keyed by
		/// the "name.signature" strings used below, so each id string must match the Java signature
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/Eldarel", typeof (Eldarel));

		/// <summary>
		/// Raw JNI handle of the Java class, for code in this assembly that needs the jclass
		/// directly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared _members is what ties the InstanceMethods and StaticMethods calls
		/// below to this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The threshold class and type together report which Java class and managed type this
		/// binding maps, so the runtime can tell a plain wrapper from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; `transfer` says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		protected Eldarel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android']/class[@name='Eldarel']/constructor[@name='Eldarel' and count(parameter)=2 and parameter[1][@type='net.eldarel.android.DocumentTaskManager'] and parameter[2][@type='net.eldarel.android.authorization.CredentialsStore']]"
		[global::Android.Runtime.Register (".ctor", "(Lnet/eldarel/android/DocumentTaskManager;Lnet/eldarel/android/authorization/CredentialsStore;)V", "")]
		protected unsafe Eldarel (global::Net.Eldarel.Android.DocumentTaskManager documentTaskManager, global::Net.Eldarel.Android.Authorization.ICredentialsStore credentialsStore) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means a Java object was already bound to this instance before
			// the constructor body ran, so creating a second one would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lnet/eldarel/android/DocumentTaskManager;Lnet/eldarel/android/authorization/CredentialsStore;)V";
			// StartCreateInstance gets this.GetType() so a managed subclass gets its own Java peer
			// class instead of the base one; the local reference it returns is adopted by
			// SetHandle before FinishCreateInstance runs the Java constructor with the same
			// arguments.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument is passed as IntPtr.Zero, which Java receives as null; otherwise
				// the wrapper's existing handle is passed with no new reference.
				__args [0] = new JniArgumentValue ((((object) documentTaskManager) == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentTaskManager).Handle);
				__args [1] = new JniArgumentValue ((((object) credentialsStore) == null) ? IntPtr.Zero : ((global::Java.Lang.Object) credentialsStore).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Created on first use by the handler method below and reused after that; it stays null
		/// until a managed subclass overriding CredentialsStore is registered with Java.
		/// </summary>
		static Delegate cb_getCredentialsStore;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CredentialsStore names this method, which is how the runtime
		/// finds the delegate to bind to the Java getter of a managed subclass.
		/// </summary>
		static Delegate GetGetCredentialsStoreHandler ()
		{
			if (cb_getCredentialsStore == null)
				cb_getCredentialsStore = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCredentialsStore);
			return cb_getCredentialsStore;
		}

		/// <summary>
		/// Entry point when Java calls getCredentialsStore on a managed subclass: the receiver is
		/// wrapped without taking ownership, because JNI owns the incoming reference.
		/// </summary>
		static IntPtr n_GetCredentialsStore (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Eldarel __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Eldarel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calling the virtual property reaches the managed override; the result goes back to
			// Java as a new local reference, or zero for null.
			return JNIEnv.ToLocalJniHandle (__this.CredentialsStore);
		}
#pragma warning restore 0169

		public virtual unsafe global::Net.Eldarel.Android.Authorization.ICredentialsStore CredentialsStore {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='Eldarel']/method[@name='getCredentialsStore' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCredentialsStore", "()Lnet/eldarel/android/authorization/CredentialsStore;", "GetGetCredentialsStoreHandler")]
			get {
				const string __id = "getCredentialsStore.()Lnet/eldarel/android/authorization/CredentialsStore;";
				try {
					// Virtual invocation lets Java dispatch to an overriding Java class; the call
					// is keyed by the id string above.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// frees it, so the handle must not be used again here.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.ICredentialsStore> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same lazy delegate cache as cb_getCredentialsStore, here for the task manager getter.
		/// </summary>
		static Delegate cb_getDocumentTaskManager;
#pragma warning disable 0169
		static Delegate GetGetDocumentTaskManagerHandler ()
		{
			if (cb_getDocumentTaskManager == null)
				cb_getDocumentTaskManager = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDocumentTaskManager);
			return cb_getDocumentTaskManager;
		}

		/// <summary>
		/// Java-to-managed entry for getDocumentTaskManager; ownership rules match
		/// n_GetCredentialsStore.
		/// </summary>
		static IntPtr n_GetDocumentTaskManager (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Eldarel __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Eldarel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DocumentTaskManager);
		}
#pragma warning restore 0169

		public virtual unsafe global::Net.Eldarel.Android.DocumentTaskManager DocumentTaskManager {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='Eldarel']/method[@name='getDocumentTaskManager' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDocumentTaskManager", "()Lnet/eldarel/android/DocumentTaskManager;", "GetGetDocumentTaskManagerHandler")]
			get {
				const string __id = "getDocumentTaskManager.()Lnet/eldarel/android/DocumentTaskManager;";
				try {
					// Result handling matches CredentialsStore: a virtual call by id, then the
					// local reference is adopted by the returned wrapper.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
namespace Net.Eldarel.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']"
	[global::Android.Runtime.Register ("net/eldarel/android/EldarelApiType", DoNotGenerateAcw=true)]
	public sealed class EldarelApiType : global::Java.Lang.Enum {
		/// <summary>
		/// EldarelApiType binds a Java enum, so instances come only from Java: the two static
		/// properties, ValueOf or Values.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/EldarelApiType", typeof (EldarelApiType));

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/field[@name='ACCOUNTING']"
		[global::Android.Runtime.Register ("ACCOUNTING")]
		public static global::Net.Eldarel.Android.EldarelApiType Accounting {
			// Each read fetches the static ACCOUNTING field from Java again rather than caching a
			// wrapper in a C# field.
			get {
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.EldarelApiType> (_members.StaticFields.GetObjectValue ("ACCOUNTING.Lnet/eldarel/android/EldarelApiType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/field[@name='DEFAULT']"
		[global::Android.Runtime.Register ("DEFAULT")]
		public static global::Net.Eldarel.Android.EldarelApiType Default {
			// Reads the DEFAULT constant the same way as Accounting, with a fresh JNI field read
			// on every access.
			get {
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.EldarelApiType> (_members.StaticFields.GetObjectValue ("DEFAULT.Lnet/eldarel/android/EldarelApiType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// JNI class handle of the enum, resolved through _members.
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
		/// Internal, so C# code outside this assembly cannot wrap an arbitrary handle as an enum
		/// value.
		/// </summary>
		internal EldarelApiType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The four string getters call abstract Java methods, so each enum constant supplies its
		/// own value and the call is always dispatched on the actual constant.
		/// </summary>
		public unsafe string BaseUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/method[@name='getBaseUrl' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBaseUrl", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getBaseUrl.()Ljava/lang/String;";
				try {
					// InvokeAbstractObjectMethod always dispatches virtually, since the Java
					// method has no body on the enum type itself.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// GetString turns the returned Java string into a .NET string and frees the
					// local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Media type string for composite JSON; whatever the Java enum constant returns is passed
		/// through unchanged.
		/// </summary>
		public unsafe string EldarelCompositeJsonMediaType {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/method[@name='getEldarelCompositeJsonMediaType' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getEldarelCompositeJsonMediaType", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getEldarelCompositeJsonMediaType.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Media type for plain JSON, resolved per enum constant like BaseUrl.
		/// </summary>
		public unsafe string EldarelJsonMediaType {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/method[@name='getEldarelJsonMediaType' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getEldarelJsonMediaType", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getEldarelJsonMediaType.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Partial media type of this API type; MediaTypes.ForPartialDocument accepts a partial
		/// media type as its first argument.
		/// </summary>
		public unsafe string EldarelPartialMediaType {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/method[@name='getEldarelPartialMediaType' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getEldarelPartialMediaType", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getEldarelPartialMediaType.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/EldarelApiType;", "")]
		public static unsafe global::Net.Eldarel.Android.EldarelApiType ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/EldarelApiType;";
			// The Java string made here is a local reference that this method owns, so the finally
			// block frees it even if the call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's Enum.valueOf matches the exact constant name and throws
				// IllegalArgumentException for an unknown one, which reaches C# as a Java
				// exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.EldarelApiType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='EldarelApiType']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lnet/eldarel/android/EldarelApiType;", "")]
		public static unsafe global::Net.Eldarel.Android.EldarelApiType[] Values ()
		{
			// Java's values() returns a new array on each call, so callers may change the result
			// without affecting later calls.
			const string __id = "values.()[Lnet/eldarel/android/EldarelApiType;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray copies the Java array into a managed array whose elements are
				// EldarelApiType wrappers, then frees the array reference.
				return (global::Net.Eldarel.Android.EldarelApiType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.EldarelApiType));
			} finally {
			}
		}
	}
}
namespace Net.Eldarel.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']"
	[global::Android.Runtime.Register ("net/eldarel/android/MediaTypes", DoNotGenerateAcw=true)]
	public class MediaTypes : global::Java.Lang.Object {
		/// <summary>
		/// The string fields of MediaTypes are C# consts, so their values are copied into calling
		/// code at build time and never read from Java; _members is needed only for
		/// ForPartialDocument.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/MediaTypes", typeof (MediaTypes));

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='APPLICATION_FORM_URLENCODED']"
		[global::Android.Runtime.Register ("APPLICATION_FORM_URLENCODED")]
		public const string ApplicationFormUrlencoded = (string) "application/x-www-form-urlencoded";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='APPLICATION_JSON']"
		[global::Android.Runtime.Register ("APPLICATION_JSON")]
		public const string ApplicationJson = (string) "application/json";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='ELDAREL_DOCUMENT_JSON_V2']"
		[global::Android.Runtime.Register ("ELDAREL_DOCUMENT_JSON_V2")]
		public const string EldarelDocumentJsonV2 = (string) "application/vnd.eldarel.v2.composite+json";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='ELDAREL_JSON_INCUBATOR']"
		[global::Android.Runtime.Register ("ELDAREL_JSON_INCUBATOR")]
		public const string EldarelJsonIncubator = (string) "application/vnd.eldarel.incubator+json";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='ELDAREL_JSON_V1']"
		[global::Android.Runtime.Register ("ELDAREL_JSON_V1")]
		public const string EldarelJsonV1 = (string) "application/vnd.eldarel.v1+json";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='ELDAREL_JSON_V2']"
		[global::Android.Runtime.Register ("ELDAREL_JSON_V2")]
		public const string EldarelJsonV2 = (string) "application/vnd.eldarel.v2+json";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='ELDAREL_PARTIAL']"
		[global::Android.Runtime.Register ("ELDAREL_PARTIAL")]
		public const string EldarelPartial = (string) "application/vnd.eldarel.v2.partial";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/field[@name='IMAGE_JPEG']"
		[global::Android.Runtime.Register ("IMAGE_JPEG")]
		public const string ImageJpeg = (string) "image/jpeg";
		/// <summary>
		/// JNI handle of the MediaTypes Java class.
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
		/// The only constructor wraps an existing handle; C# code works with the constants and the
		/// static helper instead of creating instances.
		/// </summary>
		protected MediaTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='MediaTypes']/method[@name='forPartialDocument' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("forPartialDocument", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ForPartialDocument (string partialMediaType, string mediaType)
		{
			// ForPartialDocument passes both strings to a Java static method and returns the
			// string it builds.
			const string __id = "forPartialDocument.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_partialMediaType = JNIEnv.NewString (partialMediaType);
			// Both Java strings are local references created before the try block; each is freed
			// in the finally block whether the call returns or throws.
			IntPtr native_mediaType = JNIEnv.NewString (mediaType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_partialMediaType);
				__args [1] = new JniArgumentValue (native_mediaType);
				// Static call: no instance is involved, only the arguments and the resolved method
				// id.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_partialMediaType);
				JNIEnv.DeleteLocalRef (native_mediaType);
			}
		}
	}
}
namespace Net.Eldarel.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='RequestTaskCompletionSource']"
	[global::Android.Runtime.Register ("net/eldarel/android/RequestTaskCompletionSource", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public class RequestTaskCompletionSource : global::Java.Lang.Object, global::Volley.Response.IErrorListener, global::Volley.Response.IListener {
		// The Java type parameter T is erased here, so responses arrive as Java.Lang.Object and
		// the task result is untyped.
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/RequestTaskCompletionSource", typeof (RequestTaskCompletionSource));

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

		protected RequestTaskCompletionSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Lazy delegate for Java calls to getTask on a managed subclass.
		static Delegate cb_getTask;
#pragma warning disable 0169
		static Delegate GetGetTaskHandler ()
		{
			if (cb_getTask == null)
				cb_getTask = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTask);
			return cb_getTask;
		}

		// Java-to-managed bridge for getTask; the receiver is borrowed, not owned.
		static IntPtr n_GetTask (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.RequestTaskCompletionSource __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.RequestTaskCompletionSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null Task becomes a zero handle; otherwise Java gets a new local reference to the
			// task.
			return JNIEnv.ToLocalJniHandle (__this.Task);
		}
#pragma warning restore 0169

		// The Bolts task exposed to callers; it ends by way of OnResponse or OnErrorResponse from
		// Volley.
		public virtual unsafe global::Bolts.Task Task {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='RequestTaskCompletionSource']/method[@name='getTask' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getTask", "()Lbolts/Task;", "GetGetTaskHandler")]
			get {
				const string __id = "getTask.()Lbolts/Task;";
				try {
					// A virtual call, so a Java subclass's getTask is honoured.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='RequestTaskCompletionSource']/method[@name='newCompletionSource' and count(parameter)=0]"
		[global::Android.Runtime.Register ("newCompletionSource", "()Lnet/eldarel/android/RequestTaskCompletionSource;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Net.Eldarel.Android.RequestTaskCompletionSource NewCompletionSource ()
		{
			// Static factory: instances are built on the Java side and wrapped here, as the
			// binding offers no public constructor.
			const string __id = "newCompletionSource.()Lnet/eldarel/android/RequestTaskCompletionSource;";
			try {
				// No arguments are passed, so the argument pointer is null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.RequestTaskCompletionSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate for Java calls into a managed override of onErrorResponse; its name carries the
		// JNI parameter type to stay distinct from other overloads.
		static Delegate cb_onErrorResponse_Lcom_android_volley_VolleyError_;
#pragma warning disable 0169
		static Delegate GetOnErrorResponse_Lcom_android_volley_VolleyError_Handler ()
		{
			if (cb_onErrorResponse_Lcom_android_volley_VolleyError_ == null)
				cb_onErrorResponse_Lcom_android_volley_VolleyError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnErrorResponse_Lcom_android_volley_VolleyError_);
			return cb_onErrorResponse_Lcom_android_volley_VolleyError_;
		}

		// Called by Volley through Java when a request fails; both the receiver and the error are
		// borrowed, hence DoNotTransfer.
		static void n_OnErrorResponse_Lcom_android_volley_VolleyError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
		{
			global::Net.Eldarel.Android.RequestTaskCompletionSource __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.RequestTaskCompletionSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Volley.VolleyError error = global::Java.Lang.Object.GetObject<global::Volley.VolleyError> (native_error, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual C# method, which reaches the Java implementation unless a
			// managed subclass overrides it.
			__this.OnErrorResponse (error);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='RequestTaskCompletionSource']/method[@name='onErrorResponse' and count(parameter)=1 and parameter[1][@type='com.android.volley.VolleyError']]"
		[global::Android.Runtime.Register ("onErrorResponse", "(Lcom/android/volley/VolleyError;)V", "GetOnErrorResponse_Lcom_android_volley_VolleyError_Handler")]
		public virtual unsafe void OnErrorResponse (global::Volley.VolleyError error)
		{
			const string __id = "onErrorResponse.(Lcom/android/volley/VolleyError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// VolleyError is a Java Throwable, so its handle is read through the Throwable
				// wrapper; a null error is sent as zero.
				__args [0] = new JniArgumentValue ((((object) error) == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) error).Handle);
				// The error goes to the Java onErrorResponse, whose effect on the task is decided
				// on the Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_onResponse_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetOnResponse_Ljava_lang_Object_Handler ()
		{
			if (cb_onResponse_Ljava_lang_Object_ == null)
				cb_onResponse_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnResponse_Ljava_lang_Object_);
			return cb_onResponse_Ljava_lang_Object_;
		}

		// Called by Volley through Java with a successful response; the response may be any Java
		// object because T is erased.
		static void n_OnResponse_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response)
		{
			global::Net.Eldarel.Android.RequestTaskCompletionSource __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.RequestTaskCompletionSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wrapped as a general Java object; callers cast it to the type they expect.
			global::Java.Lang.Object response = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_response, JniHandleOwnership.DoNotTransfer);
			__this.OnResponse (response);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='RequestTaskCompletionSource']/method[@name='onResponse' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("onResponse", "(Ljava/lang/Object;)V", "GetOnResponse_Ljava_lang_Object_Handler")]
		public virtual unsafe void OnResponse (global::Java.Lang.Object response)
		{
			const string __id = "onResponse.(Ljava/lang/Object;)V";
			// ToLocalJniHandle makes a new local reference for the response, unlike
			// OnErrorResponse, which passes the existing handle.
			IntPtr native_response = JNIEnv.ToLocalJniHandle (response);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_response);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// That extra local reference is freed here, after the Java call returns or throws.
				JNIEnv.DeleteLocalRef (native_response);
			}
		}
	}
}
