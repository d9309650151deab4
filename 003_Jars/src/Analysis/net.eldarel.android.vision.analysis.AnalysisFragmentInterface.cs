/*
 * Lets managed code call methods on a Java object that implements the analysis fragment interface,
 * and lets Java calls reach managed implementations of that interface. The constructor checks the
 * handle against the interface class, then keeps a global reference to the object's concrete
 * class. Every outgoing method looks up its Java method ID on that class on first use, caches it
 * per instance, and calls it through JNI with no return value. The static n_ methods run the other
 * way: the handler getters give Java a cached delegate, and that delegate finds the managed peer
 * and forwards the call. Dispose releases the class reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Analysis {
	/// <summary>
	/// Binds this type to the named Java interface, and DoNotGenerateAcw keeps a Java callable
	/// wrapper from being produced for it, since it only wraps objects that already exist on the
	/// Java side.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/analysis/AnalysisFragmentInterface", DoNotGenerateAcw=true)]
	internal class IAnalysisFragmentInterfaceInvoker : global::Java.Lang.Object, IAnalysisFragmentInterface {

		/// <summary>
		/// Peer metadata for the Java interface type itself, shared by all instances;
		/// java_class_ref below reads the interface class from it, and Validate tests handles
		/// against that class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/analysis/AnalysisFragmentInterface", typeof (IAnalysisFragmentInterfaceInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reported to the runtime as the peer's class: it is the instance's concrete class from
		/// class_ref, not the interface class held in _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's own class, created in the constructor and freed
		/// in Dispose; every method ID lookup below uses it, so it must be set before any call.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer for a JNI handle, reusing an existing one or creating one;
		/// transfer states whether the caller's ownership of the handle passes to the peer.
		/// </summary>
		public static new IAnalysisFragmentInterface GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAnalysisFragmentInterface> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base constructor's argument, so a handle whose object does not implement the
		/// Java interface is rejected before any peer exists; the exception message names the
		/// object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.analysis.AnalysisFragmentInterface"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The guard plus the reset to zero make a repeated Dispose skip the release instead of
			// deleting the same global reference twice; the base class is disposed last.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAnalysisFragmentInterfaceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference valid only in the current JNI frame, so it
			// is promoted to a global one for the object's lifetime, and the local copy is deleted
			// at once to keep the local reference table from filling.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate Java invokes for hideError, built on first request and then reused; holding it
		/// in a static field keeps it reachable so the native side never calls a collected
		/// delegate.
		/// </summary>
		static Delegate cb_hideError;
		static Delegate GetHideErrorHandler ()
		{
			if (cb_hideError == null)
				cb_hideError = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideError);
			return cb_hideError;
		}

		/// <summary>
		/// Entry point from Java: finds the managed object behind native__this without taking
		/// ownership of the caller's reference, then forwards to its HideError.
		/// </summary>
		static void n_HideError (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideError ();
		}

		/// <summary>
		/// Method ID cached per instance on the first call; the "()V" signature means no parameters
		/// and a void result.
		/// </summary>
		IntPtr id_hideError;
		public void HideError ()
		{
			if (id_hideError == IntPtr.Zero)
				id_hideError = JNIEnv.GetMethodID (class_ref, "hideError", "()V");
			JNIEnv.CallVoidMethod (Handle, id_hideError);
		}

		/// <summary>
		/// Same lazy, cached delegate pattern as cb_hideError; this handler and its callback carry
		/// the Obsolete attribute.
		/// </summary>
		static Delegate cb_onDocumentAnalyzed;
		[global::System.Obsolete]
		static Delegate GetOnDocumentAnalyzedHandler ()
		{
			if (cb_onDocumentAnalyzed == null)
				cb_onDocumentAnalyzed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDocumentAnalyzed);
			return cb_onDocumentAnalyzed;
		}

		[global::System.Obsolete]
		static void n_OnDocumentAnalyzed (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDocumentAnalyzed ();
		}

		IntPtr id_onDocumentAnalyzed;
		/// <summary>
		/// Resolves onDocumentAnalyzed on the concrete class the first time, then invokes it on the
		/// wrapped object.
		/// </summary>
		public void OnDocumentAnalyzed ()
		{
			if (id_onDocumentAnalyzed == IntPtr.Zero)
				id_onDocumentAnalyzed = JNIEnv.GetMethodID (class_ref, "onDocumentAnalyzed", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onDocumentAnalyzed);
		}

		static Delegate cb_onNoExtractionsFound;
		[global::System.Obsolete]
		static Delegate GetOnNoExtractionsFoundHandler ()
		{
			if (cb_onNoExtractionsFound == null)
				cb_onNoExtractionsFound = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoExtractionsFound);
			return cb_onNoExtractionsFound;
		}

		[global::System.Obsolete]
		static void n_OnNoExtractionsFound (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNoExtractionsFound ();
		}

		IntPtr id_onNoExtractionsFound;
		public void OnNoExtractionsFound ()
		{
			if (id_onNoExtractionsFound == IntPtr.Zero)
				id_onNoExtractionsFound = JNIEnv.GetMethodID (class_ref, "onNoExtractionsFound", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onNoExtractionsFound);
		}

		/// <summary>
		/// Delegate for setListener; its native signature carries one extra pointer for the
		/// listener argument.
		/// </summary>
		static Delegate cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_;
		static Delegate GetSetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_;
		}

		static void n_SetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener arrives as a JNI reference still owned by the caller; a null reference
			// yields a null listener, which is passed straight through.
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetListener (p0);
		}

		IntPtr id_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_;
		public unsafe void SetListener (global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener p0)
		{
			if (id_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ == IntPtr.Zero)
				id_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ = JNIEnv.GetMethodID (class_ref, "setListener", "(Lnet/eldarel/android/vision/analysis/AnalysisFragmentListener;)V");
			// One JValue slot on the stack holds the argument; a null listener becomes a null Java
			// reference rather than a read of Handle.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_, __args);
		}

		static Delegate cb_showError_Ljava_lang_String_I;
		static Delegate GetShowError_Ljava_lang_String_IHandler ()
		{
			if (cb_showError_Ljava_lang_String_I == null)
				cb_showError_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_ShowError_Ljava_lang_String_I);
			return cb_showError_Ljava_lang_String_I;
		}

		static void n_ShowError_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string into a managed string; the int argument arrives as a plain
			// value and needs no conversion.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ShowError (p0, p1);
		}

		IntPtr id_showError_Ljava_lang_String_I;
		/// <summary>
		/// First of two showError overloads; each keeps its own method ID because their JNI
		/// signatures differ, and here they are a String and an int.
		/// </summary>
		public unsafe void ShowError (string p0, int p1)
		{
			if (id_showError_Ljava_lang_String_I == IntPtr.Zero)
				id_showError_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "showError", "(Ljava/lang/String;I)V");
			// NewString creates a local reference that the call only borrows; it is deleted after
			// CallVoidMethod returns, because deleting it earlier would pass Java a dead
			// reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_showError_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate for the three-argument showError, kept separate from the String/int overload's
		/// delegate.
		/// </summary>
		static Delegate cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_;
		static Delegate GetShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_Handler ()
		{
			if (cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ == null)
				cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_);
			return cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_;
		}

		static void n_ShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Both strings become managed strings and the click listener becomes its managed peer,
			// all without taking ownership of the caller's references.
			global::Android.Views.View.IOnClickListener p2 = global::Java.Lang.Object.GetObject<global::Android.Views.View.IOnClickListener> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.ShowError (p0, p1, p2);
		}

		IntPtr id_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_;
		/// <summary>
		/// Overload taking two strings and a click listener, matched on the Java side by the full
		/// signature ending in View$OnClickListener.
		/// </summary>
		public unsafe void ShowError (string p0, string p1, global::Android.Views.View.IOnClickListener p2)
		{
			if (id_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ == IntPtr.Zero)
				id_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ = JNIEnv.GetMethodID (class_ref, "showError", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			// Only the listener slot is null-checked here; the two strings both go through
			// NewString.
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			JNIEnv.CallVoidMethod (Handle, id_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_, __args);
			// Both string references are released after the call, once Java no longer needs them.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate cb_startScanAnimation;
		[global::System.Obsolete]
		static Delegate GetStartScanAnimationHandler ()
		{
			if (cb_startScanAnimation == null)
				cb_startScanAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartScanAnimation);
			return cb_startScanAnimation;
		}

		[global::System.Obsolete]
		static void n_StartScanAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartScanAnimation ();
		}

		IntPtr id_startScanAnimation;
		/// <summary>
		/// Starts the scan animation on the wrapped object; StopScanAnimation below mirrors it with
		/// its own cached method ID.
		/// </summary>
		public void StartScanAnimation ()
		{
			if (id_startScanAnimation == IntPtr.Zero)
				id_startScanAnimation = JNIEnv.GetMethodID (class_ref, "startScanAnimation", "()V");
			JNIEnv.CallVoidMethod (Handle, id_startScanAnimation);
		}

		static Delegate cb_stopScanAnimation;
		[global::System.Obsolete]
		static Delegate GetStopScanAnimationHandler ()
		{
			if (cb_stopScanAnimation == null)
				cb_stopScanAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopScanAnimation);
			return cb_stopScanAnimation;
		}

		[global::System.Obsolete]
		static void n_StopScanAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopScanAnimation ();
		}

		IntPtr id_stopScanAnimation;
		public void StopScanAnimation ()
		{
			if (id_stopScanAnimation == IntPtr.Zero)
				id_stopScanAnimation = JNIEnv.GetMethodID (class_ref, "stopScanAnimation", "()V");
			JNIEnv.CallVoidMethod (Handle, id_stopScanAnimation);
		}

	}
}
