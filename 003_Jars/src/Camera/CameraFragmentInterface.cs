/*
 * Lets C# code and Java code call each other through a Java camera-fragment interface, in both
 * directions over JNI. Each `Register` attribute on the interface ties a method to a Java name, a
 * JNI signature and the name of a static handler getter. For calls from C# into Java,
 * `ICameraFragmentInterfaceInvoker` wraps a Java object: each method looks up a method ID on that
 * object's class once, caches it, then calls `JNIEnv.CallVoidMethod`. For calls from Java into C#,
 * each handler getter returns a cached delegate to an `n_` method, which finds the managed object
 * for the Java reference and forwards the call. The constructor must set `class_ref` before any
 * method lookup can work, and `Dispose` releases it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Camera
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']"
	[global::Android.Runtime.Register("net/eldarel/android/vision/camera/CameraFragmentInterface", DoNotGenerateAcw=true)]
	public interface ICameraFragmentInterface : global::Java.Lang.IObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='hideActivityIndicatorAndEnableInteraction' and count(parameter)=0]"
		[global::Android.Runtime.Register("hideActivityIndicatorAndEnableInteraction", "()V", "GetHideActivityIndicatorAndEnableInteractionHandler")]
		void HideActivityIndicatorAndEnableInteraction();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='hideCameraTriggerButton' and count(parameter)=0]"
		[Obsolete]
		[global::Android.Runtime.Register("hideCameraTriggerButton", "()V", "GetHideCameraTriggerButtonHandler")]
		void HideCameraTriggerButton();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='hideDocumentCornerGuides' and count(parameter)=0]"
		[Obsolete]
		[global::Android.Runtime.Register("hideDocumentCornerGuides", "()V", "GetHideDocumentCornerGuidesHandler")]
		void HideDocumentCornerGuides();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='hideInterface' and count(parameter)=0]"
		[global::Android.Runtime.Register("hideInterface", "()V", "GetHideInterfaceHandler")]
		void HideInterface();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.camera.CameraFragmentListener']]"
		[global::Android.Runtime.Register("setListener", "(Lnet/eldarel/android/vision/camera/CameraFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_Handler")]
		void SetListener(Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='showActivityIndicatorAndDisableInteraction' and count(parameter)=0]"
		[global::Android.Runtime.Register("showActivityIndicatorAndDisableInteraction", "()V", "GetShowActivityIndicatorAndDisableInteractionHandler")]
		void ShowActivityIndicatorAndDisableInteraction();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='showCameraTriggerButton' and count(parameter)=0]"
		[Obsolete]
		[global::Android.Runtime.Register("showCameraTriggerButton", "()V", "GetShowCameraTriggerButtonHandler")]
		void ShowCameraTriggerButton();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='showDocumentCornerGuides' and count(parameter)=0]"
		[Obsolete]
		[global::Android.Runtime.Register("showDocumentCornerGuides", "()V", "GetShowDocumentCornerGuidesHandler")]
		void ShowDocumentCornerGuides();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='showError' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register("showError", "(Ljava/lang/String;I)V", "GetShowError_Ljava_lang_String_IHandler")]
		void ShowError(string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentInterface']/method[@name='showInterface' and count(parameter)=0]"
		[global::Android.Runtime.Register("showInterface", "()V", "GetShowInterfaceHandler")]
		void ShowInterface();

	}

	[global::Android.Runtime.Register ("net/eldarel/android/vision/camera/CameraFragmentInterface", DoNotGenerateAcw=true)]
	internal class ICameraFragmentInterfaceInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface {
		/// <summary>
		/// Global JNI reference to the runtime class of the wrapped object, not to the declared
		/// interface, so method IDs resolve against the concrete class. The constructor sets it and
		/// `Dispose` frees it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Declared Java type of the interface, taken from the shared `_members` table. Only
		/// `Validate` uses it, for the instance check, so it differs from the per-object
		/// `class_ref`.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hides the base `GetObject` with `new`, so callers get the result already typed as
		/// `ICameraFragmentInterface`. `transfer` decides who owns `handle` afterwards.
		/// </summary>
		public static new ICameraFragmentInterface GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ICameraFragmentInterface> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor initializer before the base constructor. A handle whose Java
		/// object does not implement the interface therefore throws before any wrapper exists, and
		/// the message names the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.camera.CameraFragmentInterface"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and then zeroes it, so a second `Dispose` call skips
		/// the delete instead of freeing the same reference twice. Base cleanup runs last.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ICameraFragmentInterfaceInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// `GetObjectClass` returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global reference so it can outlive this call, and the
			// local copy is deleted at once so it does not occupy a slot in the local-reference
			// table.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// One table per Java type, shared by every instance. It keys on the Java interface name
		/// and supplies both `java_class_ref` and `ManagedPeerType`.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/camera/CameraFragmentInterface", typeof (ICameraFragmentInterfaceInvoker));
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the `Java.Lang.Object` base the runtime class of this particular wrapped object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		/// <summary>
		/// Gives the base the managed peer type recorded in `_members`, which is this invoker type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# direction. The getter below is the one named in the
		/// interface's `Register` attribute. It wraps `n_HideActivityIndicatorAndEnableInteraction`
		/// on the first request and returns the same delegate after that.
		/// </summary>
		private static Delegate cb_hideActivityIndicatorAndEnableInteraction;
		static Delegate GetHideActivityIndicatorAndEnableInteractionHandler ()
		{
			if (cb_hideActivityIndicatorAndEnableInteraction == null)
				cb_hideActivityIndicatorAndEnableInteraction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideActivityIndicatorAndEnableInteraction);
			return cb_hideActivityIndicatorAndEnableInteraction;
		}

		/// <summary>
		/// Entry point when Java calls the method. `DoNotTransfer` leaves ownership of
		/// `native__this` with the Java caller. The call then dispatches to whichever managed type
		/// implements the interface.
		/// </summary>
		static void n_HideActivityIndicatorAndEnableInteraction (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.HideActivityIndicatorAndEnableInteraction ();
		}

		/// <summary>
		/// Per-instance method ID cache; zero means the lookup has not happened yet.
		/// </summary>
		IntPtr id_hideActivityIndicatorAndEnableInteraction;
		public unsafe void HideActivityIndicatorAndEnableInteraction ()
		{
			// The lookup goes against `class_ref` using the JNI signature "()V" (no arguments,
			// void return), so only the first call pays for `GetMethodID`.
			if (id_hideActivityIndicatorAndEnableInteraction == IntPtr.Zero)
				id_hideActivityIndicatorAndEnableInteraction = JNIEnv.GetMethodID (class_ref, "hideActivityIndicatorAndEnableInteraction", "()V");
			// Invokes the method on the wrapped Java object through `Handle`, with no arguments.
			JNIEnv.CallVoidMethod  (Handle, id_hideActivityIndicatorAndEnableInteraction);
		}

		/// <summary>
		/// Same cached-delegate pattern as above, for the trigger-button hide call.
		/// </summary>
		private static Delegate cb_hideCameraTriggerButton;
		[Obsolete]
		static Delegate GetHideCameraTriggerButtonHandler ()
		{
			if (cb_hideCameraTriggerButton == null)
				cb_hideCameraTriggerButton = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideCameraTriggerButton);
			return cb_hideCameraTriggerButton;
		}

		[Obsolete]
		static void n_HideCameraTriggerButton (IntPtr jnienv, IntPtr native__this)
		{
			// Turns the Java `this` into its managed peer without taking ownership, then forwards
			// the call.
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.HideCameraTriggerButton ();
		}

		IntPtr id_hideCameraTriggerButton;
		public unsafe void HideCameraTriggerButton ()
		{
			// Resolves the method ID once per wrapper and reuses it on later calls.
			if (id_hideCameraTriggerButton == IntPtr.Zero)
				id_hideCameraTriggerButton = JNIEnv.GetMethodID (class_ref, "hideCameraTriggerButton", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_hideCameraTriggerButton);
		}

		/// <summary>
		/// Cached delegate for the Java-to-C# direction of the corner-guide hide call.
		/// </summary>
		private static Delegate cb_hideDocumentCornerGuides;
		[Obsolete]
		static Delegate GetHideDocumentCornerGuidesHandler ()
		{
			if (cb_hideDocumentCornerGuides == null)
				cb_hideDocumentCornerGuides = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideDocumentCornerGuides);
			return cb_hideDocumentCornerGuides;
		}

		[Obsolete]
		static void n_HideDocumentCornerGuides (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.HideDocumentCornerGuides ();
		}

		IntPtr id_hideDocumentCornerGuides;
		public unsafe void HideDocumentCornerGuides ()
		{
			// Lazy method ID lookup against the concrete class; later calls skip it.
			if (id_hideDocumentCornerGuides == IntPtr.Zero)
				id_hideDocumentCornerGuides = JNIEnv.GetMethodID (class_ref, "hideDocumentCornerGuides", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_hideDocumentCornerGuides);
		}

		/// <summary>
		/// Cached delegate for `hideInterface` calls coming from Java.
		/// </summary>
		private static Delegate cb_hideInterface;
		static Delegate GetHideInterfaceHandler ()
		{
			if (cb_hideInterface == null)
				cb_hideInterface = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideInterface);
			return cb_hideInterface;
		}

		static void n_HideInterface (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer for the Java caller and forwards the call to it.
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.HideInterface ();
		}

		IntPtr id_hideInterface;
		public unsafe void HideInterface ()
		{
			// First call caches the method ID; every later call on this wrapper reuses it.
			if (id_hideInterface == IntPtr.Zero)
				id_hideInterface = JNIEnv.GetMethodID (class_ref, "hideInterface", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_hideInterface);
		}

		/// <summary>
		/// Delegate cache for `setListener` calls from Java. The delegate type has three `IntPtr`
		/// parameters because the listener arrives as a raw JNI reference.
		/// </summary>
		private static Delegate cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_;
		static Delegate GetSetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_;
		}

		static void n_SetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Converts the Java listener reference into its managed wrapper without taking
			// ownership, so the Java caller keeps its reference.
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SetListener (p0);
		}

		IntPtr id_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_;
		public unsafe void SetListener (global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener p0)
		{
			// The signature names the listener's Java type, so the lookup matches only the
			// single-argument `setListener` overload.
			if (id_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ == IntPtr.Zero)
				id_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ = JNIEnv.GetMethodID (class_ref, "setListener", "(Lnet/eldarel/android/vision/camera/CameraFragmentListener;)V");
			// One `JValue` on the stack holds the single argument; the stack memory is released
			// when the method returns.
			JValue* __args = stackalloc JValue [1];
			// A null listener is passed to Java as a null reference. Otherwise the cast to
			// `Java.Lang.Object` provides the JNI handle, and it throws `InvalidCastException` if
			// the implementation does not derive from that class.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Passes the argument array to the call.
			JNIEnv.CallVoidMethod  (Handle, id_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_, __args);
		}

		/// <summary>
		/// Delegate cache for the show-indicator call arriving from Java.
		/// </summary>
		private static Delegate cb_showActivityIndicatorAndDisableInteraction;
		static Delegate GetShowActivityIndicatorAndDisableInteractionHandler ()
		{
			if (cb_showActivityIndicatorAndDisableInteraction == null)
				cb_showActivityIndicatorAndDisableInteraction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowActivityIndicatorAndDisableInteraction);
			return cb_showActivityIndicatorAndDisableInteraction;
		}

		static void n_ShowActivityIndicatorAndDisableInteraction (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed object behind the Java `this` and forwards the call.
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ShowActivityIndicatorAndDisableInteraction ();
		}

		IntPtr id_showActivityIndicatorAndDisableInteraction;
		public unsafe void ShowActivityIndicatorAndDisableInteraction ()
		{
			// Method ID looked up on first use, then reused.
			if (id_showActivityIndicatorAndDisableInteraction == IntPtr.Zero)
				id_showActivityIndicatorAndDisableInteraction = JNIEnv.GetMethodID (class_ref, "showActivityIndicatorAndDisableInteraction", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_showActivityIndicatorAndDisableInteraction);
		}

		/// <summary>
		/// Cached delegate for trigger-button show calls from Java.
		/// </summary>
		private static Delegate cb_showCameraTriggerButton;
		[Obsolete]
		static Delegate GetShowCameraTriggerButtonHandler ()
		{
			if (cb_showCameraTriggerButton == null)
				cb_showCameraTriggerButton = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowCameraTriggerButton);
			return cb_showCameraTriggerButton;
		}

		[Obsolete]
		static void n_ShowCameraTriggerButton (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ShowCameraTriggerButton ();
		}

		IntPtr id_showCameraTriggerButton;
		public unsafe void ShowCameraTriggerButton ()
		{
			// One `GetMethodID` per wrapper; the result is kept in the field.
			if (id_showCameraTriggerButton == IntPtr.Zero)
				id_showCameraTriggerButton = JNIEnv.GetMethodID (class_ref, "showCameraTriggerButton", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_showCameraTriggerButton);
		}

		/// <summary>
		/// Cached delegate for corner-guide show calls from Java.
		/// </summary>
		private static Delegate cb_showDocumentCornerGuides;
		[Obsolete]
		static Delegate GetShowDocumentCornerGuidesHandler ()
		{
			if (cb_showDocumentCornerGuides == null)
				cb_showDocumentCornerGuides = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowDocumentCornerGuides);
			return cb_showDocumentCornerGuides;
		}

		[Obsolete]
		static void n_ShowDocumentCornerGuides (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ShowDocumentCornerGuides ();
		}

		IntPtr id_showDocumentCornerGuides;
		public unsafe void ShowDocumentCornerGuides ()
		{
			// Same one-time lookup, signature "()V".
			if (id_showDocumentCornerGuides == IntPtr.Zero)
				id_showDocumentCornerGuides = JNIEnv.GetMethodID (class_ref, "showDocumentCornerGuides", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_showDocumentCornerGuides);
		}

		/// <summary>
		/// Delegate for `showError` calls from Java. Its parameters (`IntPtr`, `IntPtr`, `IntPtr`,
		/// `int`) match the JNI environment, `this`, the Java string reference and the int.
		/// </summary>
		private static Delegate cb_showError_Ljava_lang_String_I;
		static Delegate GetShowError_Ljava_lang_String_IHandler ()
		{
			if (cb_showError_Ljava_lang_String_I == null)
				cb_showError_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_ShowError_Ljava_lang_String_I);
			return cb_showError_Ljava_lang_String_I;
		}

		static void n_ShowError_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a .NET string; `DoNotTransfer` leaves the Java reference
			// with the caller.
			string p0 = JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ShowError (p0, p1);
		}

		IntPtr id_showError_Ljava_lang_String_I;
		public unsafe void ShowError (string p0, int p1)
		{
			// The signature "(Ljava/lang/String;I)V" picks the overload that takes a string and an
			// int.
			if (id_showError_Ljava_lang_String_I == IntPtr.Zero)
				id_showError_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "showError", "(Ljava/lang/String;I)V");
			// Creates a new Java string as a local reference, which this method owns and must
			// free.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Two stack slots: slot 0 holds the string reference and slot 1 the int. For example,
			// `ShowError("x", 3)` fills them with the new string's handle and 3.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_showError_Ljava_lang_String_I, __args);
			// Frees the local string reference after the call; deleting it before `CallVoidMethod`
			// would pass Java a freed reference.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Cached delegate for `showInterface` calls from Java.
		/// </summary>
		private static Delegate cb_showInterface;
		static Delegate GetShowInterfaceHandler ()
		{
			if (cb_showInterface == null)
				cb_showInterface = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowInterface);
			return cb_showInterface;
		}

		static void n_ShowInterface (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer for the Java caller and forwards the call.
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ShowInterface ();
		}

		IntPtr id_showInterface;
		public unsafe void ShowInterface ()
		{
			// One-time method ID lookup, reused on every later call.
			if (id_showInterface == IntPtr.Zero)
				id_showInterface = JNIEnv.GetMethodID (class_ref, "showInterface", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_showInterface);
		}

	}
}
