/*
 * Bridges a Java runtime-permission helper and its listener interfaces to managed code.
 * RuntimePermissions wraps the Java helper: it sends permission requests and results into Java,
 * and its registered connectors let Java calls reach managed overrides. The two invoker classes
 * let managed code call Java objects that implement the listener and rationale-response
 * interfaces, caching each object's class and method IDs per instance. The implementor works the
 * other way round: it is a Java object whose listener callbacks raise managed EventHandler
 * delegates with a stored sender. Its rationale callback hands the response object to handlers
 * through ShouldShowRequestPermissionRationaleEventArgs.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Permission
{
	/// <summary>
	/// Wraps a Java object that implements the rationale-response interface so managed code can
	/// call requestPermission on it. The handle is type-checked before the base constructor stores
	/// it.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/permission/PermissionRequestListener$RationaleResponse", DoNotGenerateAcw=true)]
	internal class IPermissionRequestListenerRationaleResponseInvoker : global::Java.Lang.Object, IPermissionRequestListenerRationaleResponse {

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/permission/PermissionRequestListener$RationaleResponse", typeof (IPermissionRequestListenerRationaleResponseInvoker));

		/// <summary>
		/// Global reference to the wrapped object's own runtime class. It is set in the constructor
		/// and released in Dispose, method IDs are looked up against it, and ThresholdClass reports
		/// it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// The interface's Java class, used only by Validate for the instance-of check.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new IPermissionRequestListenerRationaleResponse GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			// Wraps a raw JNI handle as the interface type; transfer states whether the returned
			// wrapper takes ownership of the reference.
			return global::Java.Lang.Object.GetObject<IPermissionRequestListenerRationaleResponse> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the constructor's base call, so a handle of the wrong Java type throws
			// InvalidCastException before any wrapper exists. The message names the object's
			// actual Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.internal.permission.PermissionRequestListener.RationaleResponse"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the global class reference. Zeroing it afterwards makes a second Dispose
			// skip the delete instead of freeing the reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPermissionRequestListenerRationaleResponseInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields only a local reference, so it is promoted to a global one that
			// outlives this call, and the local reference is freed straight away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_requestPermission;
		static Delegate GetRequestPermissionHandler ()
		{
			// Creates the marshalling delegate once and keeps it in a static field, so it stays
			// reachable for as long as Java may call through it.
			return cb_requestPermission ?? (cb_requestPermission = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RequestPermission));
		}
		static void n_RequestPermission (IntPtr jnienv, IntPtr native__this)
		{
			// Java keeps ownership of the this reference, hence DoNotTransfer. The call is routed
			// to whichever managed object backs the handle.
			global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RequestPermission ();
		}

		IntPtr id_requestPermission;
		public void RequestPermission ()
		{
			// The method ID is looked up lazily on the first call and cached per instance. The
			// lookup uses the object's runtime class rather than the interface class.
			if (id_requestPermission == IntPtr.Zero)
				id_requestPermission = JNIEnv.GetMethodID (class_ref, "requestPermission", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_requestPermission);
		}
	}
	
	/// <summary>
	/// Same wrapping scheme as the rationale-response invoker, applied to the listener interface
	/// with its three callbacks.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/permission/PermissionRequestListener", DoNotGenerateAcw=true)]
	internal class IPermissionRequestListenerInvoker : global::Java.Lang.Object, IPermissionRequestListener {

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/permission/PermissionRequestListener", typeof (IPermissionRequestListenerInvoker));

		IntPtr class_ref;

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new IPermissionRequestListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPermissionRequestListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.internal.permission.PermissionRequestListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPermissionRequestListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_permissionDenied;
		static Delegate GetPermissionDeniedHandler ()
		{
			return cb_permissionDenied ?? (cb_permissionDenied = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PermissionDenied));
		}
		static void n_PermissionDenied (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).PermissionDenied ();
		}

		IntPtr id_permissionDenied;
		/// <summary>
		/// Each listener method caches its own ID, so the first call to each one pays a single
		/// lookup and later calls reuse it.
		/// </summary>
		public void PermissionDenied ()
		{
			if (id_permissionDenied == IntPtr.Zero)
				id_permissionDenied = JNIEnv.GetMethodID (class_ref, "permissionDenied", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_permissionDenied);
		}

		static Delegate cb_permissionGranted;
		static Delegate GetPermissionGrantedHandler ()
		{
			return cb_permissionGranted ?? (cb_permissionGranted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PermissionGranted));
		}
		static void n_PermissionGranted (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).PermissionGranted ();
		}

		IntPtr id_permissionGranted;
		public void PermissionGranted ()
		{
			if (id_permissionGranted == IntPtr.Zero)
				id_permissionGranted = JNIEnv.GetMethodID (class_ref, "permissionGranted", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_permissionGranted);
		}

		static Delegate cb_shouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_;
		static Delegate GetShouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_Handler ()
		{
			return cb_shouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_ ?? (cb_shouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ShouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_));
		}

		static void n_ShouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The response argument is wrapped without taking ownership, since Java still holds
			// that reference for the duration of the callback.
			global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse p0 = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ShouldShowRequestPermissionRationale (p0);
		}

		IntPtr id_shouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_;
		public unsafe void ShouldShowRequestPermissionRationale (global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse p0)
		{
			if (id_shouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_ == IntPtr.Zero)
				id_shouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_ = JNIEnv.GetMethodID (class_ref, "shouldShowRequestPermissionRationale", "(Lnet/eldarel/android/vision/internal/permission/PermissionRequestListener$RationaleResponse;)V");
			// The response is passed by its Java handle; null becomes a zero handle.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_shouldShowRequestPermissionRationale_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_RationaleResponse_, __args);
		}

	}

	/// <summary>
	/// Carries the rationale-response object that Java passed to the listener, so
	/// ShouldShowRequestPermissionRationaleHandler subscribers receive it.
	/// </summary>
	public class ShouldShowRequestPermissionRationaleEventArgs : global::System.EventArgs {

		global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse p0;

		public ShouldShowRequestPermissionRationaleEventArgs (global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse p0)
		{
			this.p0 = p0;
		}

		public global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse P0 {
			get { return p0; }
		}
	}
	
	/// <summary>
	/// Java-side object, registered under its own Java class name, whose listener callbacks become
	/// managed events. This lets managed code supply plain delegates where Java expects a listener
	/// object.
	/// </summary>
	[global::Android.Runtime.Register ("mono/net/eldarel/android/vision/internal/permission/PermissionRequestListenerImplementor")]
	internal sealed class IPermissionRequestListenerImplementor : global::Java.Lang.Object, IPermissionRequestListener {
		
		/// <summary>
		/// Object passed as the sender of every raised event; it is fixed at construction.
		/// </summary>
		object sender;
		public EventHandler PermissionDeniedHandler;
		public EventHandler PermissionGrantedHandler;
		public EventHandler<Net.Eldarel.Android.Vision.Internal.Permission.ShouldShowRequestPermissionRationaleEventArgs> ShouldShowRequestPermissionRationaleHandler;

		public IPermissionRequestListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/net/eldarel/android/vision/internal/permission/PermissionRequestListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Completes the Java instance begun in the base-constructor call by running its
			// no-argument constructor on the now-known handle.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void PermissionDenied ()
		{
			// The delegate is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a null invocation. With no subscriber, the Java callback
			// simply does nothing.
			EventHandler __h = PermissionDeniedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void PermissionGranted ()
		{
			EventHandler __h = PermissionGrantedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void ShouldShowRequestPermissionRationale (global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListenerRationaleResponse p0)
		{
			EventHandler<global::Net.Eldarel.Android.Vision.Internal.Permission.ShouldShowRequestPermissionRationaleEventArgs> __h = ShouldShowRequestPermissionRationaleHandler;
			// Same copy-then-check pattern; the response object is wrapped in event args before
			// the subscribers are invoked.
			if (__h != null)
				__h (sender, new global::Net.Eldarel.Android.Vision.Internal.Permission.ShouldShowRequestPermissionRationaleEventArgs (p0));
		}

		internal static bool __IsEmpty (IPermissionRequestListenerImplementor value)
		{
			// True only when all three handlers are null, for example after every subscriber has
			// been removed.
			return value.PermissionDeniedHandler == null && value.PermissionGrantedHandler == null && value.ShouldShowRequestPermissionRationaleHandler == null;
		}
	}

	/// <summary>
	/// Managed peer of the Java permission helper. Its request and result methods are virtual and
	/// registered with connector handlers, so a managed subclass can override them, and Java calls
	/// on that subclass reach the overrides.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/permission/RuntimePermissions", DoNotGenerateAcw=true)]
	public class RuntimePermissions : global::Java.Lang.Object {

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/permission/RuntimePermissions", typeof (RuntimePermissions));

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
		
		protected RuntimePermissions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RuntimePermissions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object already exists and this
			// constructor only attaches to it, so no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() creates the Java class that matches the runtime type, so a managed
			// subclass gets its own Java peer rather than one of the base class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI;
#pragma warning disable 0169
		static Delegate GetOnRequestPermissionsResult_IarrayLjava_lang_String_arrayIHandler ()
		{
			// Connector named in the Register attribute below; Java reaches the managed method
			// through this delegate.
			return cb_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI ?? (cb_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, bool>) n_OnRequestPermissionsResult_IarrayLjava_lang_String_arrayI));
		}

		static bool n_OnRequestPermissionsResult_IarrayLjava_lang_String_arrayI (IntPtr jnienv, IntPtr native__this, int requestCode, IntPtr native_permissions, IntPtr native_grantResults)
		{
			global::Net.Eldarel.Android.Vision.Internal.Permission.RuntimePermissions __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.RuntimePermissions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java arrays are copied into new managed arrays that the possibly overridden
			// method works on.
			string[] permissions = (string[]) JNIEnv.GetArray (native_permissions, JniHandleOwnership.DoNotTransfer, typeof (string));
			int[] grantResults = (int[]) JNIEnv.GetArray (native_grantResults, JniHandleOwnership.DoNotTransfer, typeof (int));
			bool __ret = __this.OnRequestPermissionsResult (requestCode, permissions, grantResults);
			// Once the method returns, any changes it made to the managed copies are written back
			// into the Java arrays so the Java caller sees them. A null array is skipped.
			if (permissions != null)
				JNIEnv.CopyArray (permissions, native_permissions);
			if (grantResults != null)
				JNIEnv.CopyArray (grantResults, native_grantResults);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onRequestPermissionsResult", "(I[Ljava/lang/String;[I)Z", "GetOnRequestPermissionsResult_IarrayLjava_lang_String_arrayIHandler")]
		public virtual unsafe bool OnRequestPermissionsResult (int requestCode, string[] permissions, int[] grantResults)
		{
			// The managed arrays are copied into fresh Java arrays before the call. For example,
			// requestCode 7, one permission string and grantResults {0} become a Java String[1]
			// and int[1] next to the int argument.
			IntPtr native_permissions = JNIEnv.NewArray (permissions);
			IntPtr native_grantResults = JNIEnv.NewArray (grantResults);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue (native_permissions);
				__args [2] = new JniArgumentValue (native_grantResults);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("onRequestPermissionsResult.(I[Ljava/lang/String;[I)Z", this, __args);
			} finally {
				// Runs even if the Java call throws. Values Java wrote into the arrays are copied
				// back into the caller's managed arrays, then the local references are freed; this
				// is done only for arrays that were non-null.
				if (permissions != null) {
					JNIEnv.CopyArray (native_permissions, permissions);
					JNIEnv.DeleteLocalRef (native_permissions);
				}
				if (grantResults != null) {
					JNIEnv.CopyArray (native_grantResults, grantResults);
					JNIEnv.DeleteLocalRef (native_grantResults);
				}
			}
		}

		static Delegate cb_requestPermission_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_;
#pragma warning disable 0169
		static Delegate GetRequestPermission_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_Handler ()
		{
			return cb_requestPermission_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_ ?? (cb_requestPermission_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestPermission_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_));
		}

		static void n_RequestPermission_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, IntPtr native_permission, IntPtr native_listener)
		{
			// Wraps the Java this, activity and listener without taking ownership, and copies the
			// permission into a managed string, before calling the possibly overridden
			// RequestPermission.
			global::Net.Eldarel.Android.Vision.Internal.Permission.RuntimePermissions __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.RuntimePermissions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			string permission = JNIEnv.GetString (native_permission, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener listener = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.RequestPermission (activity, permission, listener);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("requestPermission", "(Landroid/app/Activity;Ljava/lang/String;Lnet/eldarel/android/vision/internal/permission/PermissionRequestListener;)V", "GetRequestPermission_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_Handler")]
		public virtual unsafe void RequestPermission (global::Android.App.Activity activity, string permission, global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener listener)
		{
			// The permission is copied into a new Java string. Its local reference is freed in
			// finally, even when the Java call throws.
			IntPtr native_permission = JNIEnv.NewString (permission);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (activity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue (native_permission);
				// A null activity or listener is passed as a zero handle. The listener must be
				// Java-backed, such as the implementor above, because it is cast to
				// Java.Lang.Object.
				__args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("requestPermission.(Landroid/app/Activity;Ljava/lang/String;Lnet/eldarel/android/vision/internal/permission/PermissionRequestListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_permission);
			}
		}

		static Delegate cb_requestPermissionWithoutRationale_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_;
#pragma warning disable 0169
		static Delegate GetRequestPermissionWithoutRationale_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_Handler ()
		{
			return cb_requestPermissionWithoutRationale_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_ ?? (cb_requestPermissionWithoutRationale_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestPermissionWithoutRationale_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_));
		}

		static void n_RequestPermissionWithoutRationale_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, IntPtr native_permission, IntPtr native_listener)
		{
			global::Net.Eldarel.Android.Vision.Internal.Permission.RuntimePermissions __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.RuntimePermissions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			string permission = JNIEnv.GetString (native_permission, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener listener = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.RequestPermissionWithoutRationale (activity, permission, listener);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("requestPermissionWithoutRationale", "(Landroid/app/Activity;Ljava/lang/String;Lnet/eldarel/android/vision/internal/permission/PermissionRequestListener;)V", "GetRequestPermissionWithoutRationale_Landroid_app_Activity_Ljava_lang_String_Lnet_eldarel_android_vision_internal_permission_PermissionRequestListener_Handler")]
		public virtual unsafe void RequestPermissionWithoutRationale (global::Android.App.Activity activity, string permission, global::Net.Eldarel.Android.Vision.Internal.Permission.IPermissionRequestListener listener)
		{
			// Same marshalling and cleanup as RequestPermission; only the Java method that is
			// invoked differs.
			IntPtr native_permission = JNIEnv.NewString (permission);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (activity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue (native_permission);
				__args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("requestPermissionWithoutRationale.(Landroid/app/Activity;Ljava/lang/String;Lnet/eldarel/android/vision/internal/permission/PermissionRequestListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_permission);
			}
		}

	}
}
