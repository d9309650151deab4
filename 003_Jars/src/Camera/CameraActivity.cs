/*
 * Gives managed code a handle on a Java camera activity and lets managed subclasses override its
 * Java methods. Each instance method forwards to the Java object through JNI by looking the method
 * up in the shared `_members` table with a "name.signature" key. For the other direction, each
 * instance method has a Get…Handler named in its RegisterAttribute. That handler hands the Java
 * side a cached delegate wrapping a static n_ method. The n_ method finds the managed peer for the
 * incoming handle and calls the virtual method, so a subclass override runs. The two static
 * methods have no handler and only call into Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Camera
{
	/// <summary>
	/// DoNotGenerateAcw = true binds this type to the existing Java class of that name instead of
	/// producing a new Java class for it. The JNI name here must match the one passed to `_members`
	/// below.
	/// </summary>
	[global::Android.Runtime.Register("net/eldarel/android/vision/camera/CameraActivity", DoNotGenerateAcw = true)]
	public class CameraActivity : global::Android.Support.V7.App.AppCompatActivity, ICameraFragmentInterface, ICameraFragmentListener
	{
		/// <summary>
		/// Intent extra keys. Each Register attribute ties the constant to the Java static field it
		/// names. Because these are `const`, their values are copied into callers when those are
		/// compiled. Editing a value here therefore changes neither the Java field nor
		/// already-built callers.
		/// </summary>
		[global::Android.Runtime.Register("EXTRA_IN_ANALYSIS_ACTIVITY")]
		[global::System.Obsolete("deprecated")]
		public const string ExtraInAnalysisActivity = "GV_EXTRA_IN_ANALYSIS_ACTIVITY";

		[global::Android.Runtime.Register("EXTRA_IN_BACK_BUTTON_SHOULD_CLOSE_LIBRARY")]
		[global::System.Obsolete("deprecated")]
		public const string ExtraInBackButtonShouldCloseLibrary = "GV_EXTRA_IN_BACK_BUTTON_SHOULD_CLOSE_LIBRARY";

		[global::Android.Runtime.Register("EXTRA_IN_ELDAREL_VISION_FEATURE_CONFIGURATION")]
		[global::System.Obsolete("deprecated")]
		public const string ExtraInEldarelVisionFeatureConfiguration = "GV_EXTRA_IN_ELDAREL_VISION_FEATURE_CONFIGURATION";

		[global::Android.Runtime.Register("EXTRA_IN_ONBOARDING_PAGES")]
		[global::System.Obsolete("deprecated")]
		public const string ExtraInOnboardingPages = "GV_EXTRA_IN_ONBOARDING_PAGES";

		[global::Android.Runtime.Register("EXTRA_IN_REVIEW_ACTIVITY")]
		[global::System.Obsolete("deprecated")]
		public const string ExtraInReviewActivity = "GV_EXTRA_IN_REVIEW_ACTIVITY";

		[global::Android.Runtime.Register("EXTRA_IN_SHOW_ONBOARDING")]
		[global::System.Obsolete("deprecated")]
		public const string ExtraInShowOnboarding = "GV_EXTRA_IN_SHOW_ONBOARDING";

		[global::Android.Runtime.Register("EXTRA_IN_SHOW_ONBOARDING_AT_FIRST_RUN")]
		[global::System.Obsolete("deprecated")]
		public const string ExtraInShowOnboardingAtFirstRun = "GV_EXTRA_IN_SHOW_ONBOARDING_AT_FIRST_RUN";

		/// <summary>
		/// The output keys, unlike the input keys above, carry no Obsolete attribute.
		/// </summary>
		[global::Android.Runtime.Register("EXTRA_OUT_ERROR")]
		public const string ExtraOutError = "GV_EXTRA_OUT_ERROR";

		[global::Android.Runtime.Register("EXTRA_OUT_EXTRACTIONS")]
		public const string ExtraOutExtractions = "GV_EXTRA_OUT_EXTRACTIONS";

		/// <summary>
		/// Bound to the Java field RESULT_ERROR. As a `const` it is inlined into callers, so the
		/// value here and the Java field must stay equal by hand.
		/// </summary>
		[global::Android.Runtime.Register("RESULT_ERROR")]
		public const int ResultError = 2;

		/// <summary>
		/// One lookup table for the whole type, shared by every instance and by the static methods.
		/// It holds the Java class reference and caches method IDs by their "name.signature" keys.
		/// Passing `typeof(CameraActivity)` makes it the declared managed peer type used when
		/// choosing virtual or nonvirtual calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/camera/CameraActivity", typeof(CameraActivity));

		/// <summary>
		/// Raw JNI reference to the Java class, read from the shared member table rather than
		/// looked up again.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returning this type's table makes the base-class invocation machinery resolve methods
		/// against this Java class instead of the base activity's class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Threshold class and type tell the runtime which Java class and managed type mark the
		/// boundary between this binding and managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists. `transfer` states whether
		/// this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected CameraActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Starts with no Java object (IntPtr.Zero, DoNotTransfer), then creates one below unless a
		/// handle is already attached.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe CameraActivity() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// The handle is already set when this managed peer is being built for a Java object
			// that already exists. Creating a second Java instance then would leave the wrapper
			// pointing at the wrong object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing the runtime type rather than CameraActivity means a managed subclass gets an
			// instance of its own Java class, not of the base Java class. The empty-argument "()V"
			// signature selects the no-argument Java constructor.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// TransferLocalRef lets the wrapper take over the local reference returned by
			// creation, so it is neither leaked nor released twice.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes the two-step creation begun by StartCreateInstance and must use the same
			// `__id`. Splitting the steps lets the handle be registered before construction
			// finishes.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Wraps this activity in a new ICameraFragmentListenerImplementor on every call. No
		/// instance is cached.
		/// </summary>
		ICameraFragmentListenerImplementor __CreateICameraFragmentListenerImplementor()
		{
			return new ICameraFragmentListenerImplementor(this);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of
		/// hideActivityIndicatorAndEnableInteraction. It stays null until the handler below is
		/// first asked for it.
		/// </summary>
		static Delegate cb_hideActivityIndicatorAndEnableInteraction;

		/// <summary>
		/// The RegisterAttribute on the method names this handler, so renaming it breaks the link
		/// from Java. It builds the delegate once and then returns the cached one.
		/// </summary>
		static Delegate GetHideActivityIndicatorAndEnableInteractionHandler()
		{
			if (cb_hideActivityIndicatorAndEnableInteraction == null)
				cb_hideActivityIndicatorAndEnableInteraction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideActivityIndicatorAndEnableInteraction);
			return cb_hideActivityIndicatorAndEnableInteraction;
		}

		/// <summary>
		/// Entry point called from Java with the JNI environment and the Java `this`. GetObject
		/// finds or creates the managed peer, and DoNotTransfer leaves the reference owned by the
		/// Java caller. The virtual call then reaches any managed override.
		/// </summary>
		static void n_HideActivityIndicatorAndEnableInteraction(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideActivityIndicatorAndEnableInteraction ();
		}

		/// <summary>
		/// The three strings are the Java method name, its JNI signature and the handler name. Each
		/// must match exactly, or the Java method will not bind to this member.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute("hideActivityIndicatorAndEnableInteraction", "()V", "GetHideActivityIndicatorAndEnableInteractionHandler")]
		public virtual unsafe void HideActivityIndicatorAndEnableInteraction()
		{
			// InvokeVirtualVoidMethod makes an ordinary virtual Java call when the instance's type
			// is exactly CameraActivity. For a managed subclass it calls this class's Java
			// implementation nonvirtually, so an override that calls base reaches Java instead of
			// looping back into itself. A null argument array fits the empty "()V" signature.
			_members.InstanceMethods.InvokeVirtualVoidMethod("hideActivityIndicatorAndEnableInteraction.()V", this, null);
		}

		/// <summary>
		/// Same lazily filled cache as the other `cb_` fields, for hideCameraTriggerButton.
		/// </summary>
		static Delegate cb_hideCameraTriggerButton;

		static Delegate GetHideCameraTriggerButtonHandler()
		{
			if (cb_hideCameraTriggerButton == null)
				cb_hideCameraTriggerButton = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideCameraTriggerButton);
			return cb_hideCameraTriggerButton;
		}

		/// <summary>
		/// Resolves the peer and dispatches virtually, so a subclass can react when Java calls
		/// hideCameraTriggerButton.
		/// </summary>
		static void n_HideCameraTriggerButton(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideCameraTriggerButton ();
		}

		[global::Android.Runtime.RegisterAttribute("hideCameraTriggerButton", "()V", "GetHideCameraTriggerButtonHandler")]
		public virtual unsafe void HideCameraTriggerButton()
		{
			// The key joins the Java name and signature with a dot. A typo here fails only at run
			// time, when the method lookup is made.
			_members.InstanceMethods.InvokeVirtualVoidMethod("hideCameraTriggerButton.()V", this, null);
		}

		static Delegate cb_hideDocumentCornerGuides;

		static Delegate GetHideDocumentCornerGuidesHandler()
		{
			if (cb_hideDocumentCornerGuides == null)
				cb_hideDocumentCornerGuides = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideDocumentCornerGuides);
			return cb_hideDocumentCornerGuides;
		}

		/// <summary>
		/// Java-to-managed path for hideDocumentCornerGuides, following the same
		/// resolve-then-dispatch steps as the callbacks above.
		/// </summary>
		static void n_HideDocumentCornerGuides(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideDocumentCornerGuides ();
		}

		[global::Android.Runtime.RegisterAttribute("hideDocumentCornerGuides", "()V", "GetHideDocumentCornerGuidesHandler")]
		public virtual unsafe void HideDocumentCornerGuides()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod("hideDocumentCornerGuides.()V", this, null);
		}

		/// <summary>
		/// Cache for the hideInterface callback. It is static, so every instance shares one
		/// delegate.
		/// </summary>
		static Delegate cb_hideInterface;

		static Delegate GetHideInterfaceHandler()
		{
			if (cb_hideInterface == null)
				cb_hideInterface = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideInterface);
			return cb_hideInterface;
		}

		static void n_HideInterface(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideInterface ();
		}

		[global::Android.Runtime.RegisterAttribute("hideInterface", "()V", "GetHideInterfaceHandler")]
		public virtual unsafe void HideInterface()
		{
			// No arguments, so no argument array is allocated.
			_members.InstanceMethods.InvokeVirtualVoidMethod("hideInterface.()V", this, null);
		}

		static Delegate cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the four-parameter delegate (environment, `this`, document, callback) that
		/// matches the two-argument Java signature.
		/// </summary>
		static Delegate GetOnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_Handler()
		{
			if (cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_ == null)
				cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_);
			return cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_;
		}

		/// <summary>
		/// Both arguments arrive as raw handles and are wrapped with DoNotTransfer, because the
		/// Java caller still owns those references. The casts turn the wrapped objects into the
		/// managed interface types the override expects.
		/// </summary>
		static void n_OnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var document = (global::Net.Eldarel.Android.Vision.IDocument)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_document, JniHandleOwnership.DoNotTransfer);
			var callback = (global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.OnCheckImportedDocument (document, callback);
		}
#pragma warning restore 0169

		#pragma warning disable 1591
		[global::Android.Runtime.RegisterAttribute("onCheckImportedDocument", "(Lnet/eldarel/android/vision/Document;Lnet/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback;)V", "GetOnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_Handler")]
		public virtual unsafe void OnCheckImportedDocument(global::Net.Eldarel.Android.Vision.IDocument document, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback callback)
		{
			const string __id = "onCheckImportedDocument.(Lnet/eldarel/android/vision/Document;Lnet/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback;)V";
			// Room for exactly two JNI arguments on the stack. Their order must follow the
			// signature: document first, then callback.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null managed argument becomes IntPtr.Zero, which Java sees as null. Otherwise the
			// interface value is cast to Java.Lang.Object to read its handle, so the implementing
			// object must derive from it.
			__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
			__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		#pragma warning restore 1591

		static Delegate cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_;

		static Delegate GetOnDocumentAvailable_Lnet_eldarel_android_vision_Document_Handler()
		{
			if (cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_ == null)
				cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDocumentAvailable_Lnet_eldarel_android_vision_Document_);
			return cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_;
		}

		/// <summary>
		/// Wraps the incoming Java document handle as the managed interface type before dispatching
		/// to OnDocumentAvailable.
		/// </summary>
		static void n_OnDocumentAvailable_Lnet_eldarel_android_vision_Document_(IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var document = (global::Net.Eldarel.Android.Vision.IDocument)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_document, JniHandleOwnership.DoNotTransfer);
			__this.OnDocumentAvailable (document);
		}

		[global::Android.Runtime.RegisterAttribute("onDocumentAvailable", "(Lnet/eldarel/android/vision/Document;)V", "GetOnDocumentAvailable_Lnet_eldarel_android_vision_Document_Handler")]
		public virtual unsafe void OnDocumentAvailable(global::Net.Eldarel.Android.Vision.IDocument document)
		{
			const string __id = "onDocumentAvailable.(Lnet/eldarel/android/vision/Document;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The same null-to-zero mapping as OnCheckImportedDocument, with one argument.
			__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;

		static Delegate GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler()
		{
			if (cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == null)
				cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_);
			return cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		}

		static void n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_(IntPtr jnienv, IntPtr native__this, IntPtr native_error)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// EldarelVisionError is a class, so the wrapped object needs no interface cast, unlike
			// the document callbacks.
			var error = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVisionError> (native_error, JniHandleOwnership.DoNotTransfer);
			__this.OnError (error);
		}

		[global::Android.Runtime.RegisterAttribute("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler")]
		public virtual unsafe void OnError(global::Net.Eldarel.Android.Vision.EldarelVisionError error)
		{
			const string __id = "onError.(Lnet/eldarel/android/vision/EldarelVisionError;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The handle is read straight from the error object, since its type is already a
			// Java.Lang.Object subclass.
			__args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : error.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_onExtractionsAvailable_Ljava_util_Map_;

		static Delegate GetOnExtractionsAvailable_Ljava_util_Map_Handler()
		{
			if (cb_onExtractionsAvailable_Ljava_util_Map_ == null)
				cb_onExtractionsAvailable_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnExtractionsAvailable_Ljava_util_Map_);
			return cb_onExtractionsAvailable_Ljava_util_Map_;
		}

		static void n_OnExtractionsAvailable_Ljava_util_Map_(IntPtr jnienv, IntPtr native__this, IntPtr native_extractions)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle presents the incoming Java Map as a managed dictionary with string
			// keys and EldarelVisionSpecificExtraction values.
			var extractions = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.FromJniHandle (native_extractions, JniHandleOwnership.DoNotTransfer);
			__this.OnExtractionsAvailable (extractions);
		}

		[global::Android.Runtime.RegisterAttribute("onExtractionsAvailable", "(Ljava/util/Map;)V", "GetOnExtractionsAvailable_Ljava_util_Map_Handler")]
		public virtual unsafe void OnExtractionsAvailable(global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> extractions)
		{
			const string __id = "onExtractionsAvailable.(Ljava/util/Map;)V";
			// ToLocalJniHandle turns the managed dictionary into a Java Map local reference. That
			// reference is owned here and must be freed after the call.
			IntPtr native_extractions = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.ToLocalJniHandle (extractions);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_extractions);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Freed in `finally` so the local reference is released even when the Java call
				// throws. JNI local reference slots are limited per native frame.
				JNIEnv.DeleteLocalRef (native_extractions);
			}
		}

		static Delegate cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;

		static Delegate GetOnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler()
		{
			if (cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ == null)
				cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_);
			return cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
		}

		/// <summary>
		/// Wraps the multi-page document handle without taking ownership, then calls the virtual
		/// method.
		/// </summary>
		static void n_OnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_(IntPtr jnienv, IntPtr native__this, IntPtr native_multiPageDocument)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var multiPageDocument = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (native_multiPageDocument, JniHandleOwnership.DoNotTransfer);
			__this.OnProceedToMultiPageReviewScreen (multiPageDocument);
		}

		#pragma warning disable 1591
		[global::Android.Runtime.RegisterAttribute("onProceedToMultiPageReviewScreen", "(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V", "GetOnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler")]
		public virtual unsafe void OnProceedToMultiPageReviewScreen(global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument multiPageDocument)
		{
			const string __id = "onProceedToMultiPageReviewScreen.(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The multi-page document is cast to Java.Lang.Object for its handle, and null is
			// passed as a Java null.
			__args [0] = new JniArgumentValue ((multiPageDocument == null) ? IntPtr.Zero : ((global::Java.Lang.Object) multiPageDocument).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		#pragma warning restore 1591

		static Delegate cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_;

		static Delegate GetOnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_Handler()
		{
			if (cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_ == null)
				cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_);
			return cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_;
		}

		/// <summary>
		/// Same Java-to-managed dispatch for the QR code document, resolving the peer and argument
		/// with DoNotTransfer.
		/// </summary>
		static void n_OnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_(IntPtr jnienv, IntPtr native__this, IntPtr native_qrCodeDocument)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var qrCodeDocument = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.QRCodeDocument> (native_qrCodeDocument, JniHandleOwnership.DoNotTransfer);
			__this.OnQRCodeAvailable (qrCodeDocument);
		}

		#pragma warning disable 1591
		[global::Android.Runtime.RegisterAttribute("onQRCodeAvailable", "(Lnet/eldarel/android/vision/document/QRCodeDocument;)V", "GetOnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_Handler")]
		public virtual unsafe void OnQRCodeAvailable(global::Net.Eldarel.Android.Vision.Document.QRCodeDocument qrCodeDocument)
		{
			const string __id = "onQRCodeAvailable.(Lnet/eldarel/android/vision/document/QRCodeDocument;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Converts the QR code document to its JNI handle, with null becoming IntPtr.Zero.
			__args [0] = new JniArgumentValue ((qrCodeDocument == null) ? IntPtr.Zero : ((global::Java.Lang.Object) qrCodeDocument).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		#pragma warning restore 1591

		#pragma warning disable 1591
		/// <summary>
		/// Static Java helper with an empty handler name, so managed code cannot override it. The
		/// JavaTypeParameters attribute records the Java bound on the class argument. The managed
		/// parameter is a plain Java.Lang.Class, so that bound is not checked before the call.
		/// </summary>
		[global::System.Obsolete("deprecated")]
		[global::Android.Runtime.RegisterAttribute("setAnalysisActivityExtra", "(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/Class;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends net.eldarel.android.vision.analysis.AnalysisActivity"})]
		public static unsafe void SetAnalysisActivityExtra(global::Android.Content.Intent target, global::Android.Content.Context context, global::Java.Lang.Class analysisActivityClass)
		{
			const string __id = "setAnalysisActivityExtra.(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/Class;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// Arguments go in signature order (Intent, Context, Class). Each one falls back to
			// IntPtr.Zero when null.
			__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
			__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [2] = new JniArgumentValue ((analysisActivityClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) analysisActivityClass).Handle);
			// StaticMethods invokes through the class reference in `_members`; no instance is
			// involved.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}
		#pragma warning restore 1591

		static Delegate cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_;

		static Delegate GetSetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_Handler()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_;
		}

		/// <summary>
		/// Lets Java route setListener through a managed override. The listener handle is wrapped
		/// and cast to the managed listener interface.
		/// </summary>
		static void n_SetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = (global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetListener (listener);
		}

		#pragma warning disable 1591
		[global::Android.Runtime.RegisterAttribute("setListener", "(Lnet/eldarel/android/vision/camera/CameraFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_Handler")]
		public virtual unsafe void SetListener(global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener listener)
		{
			const string __id = "setListener.(Lnet/eldarel/android/vision/camera/CameraFragmentListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The listener must be a Java.Lang.Object-derived implementation, because its handle
			// is taken through that cast.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		#pragma warning restore 1591

		#pragma warning disable 1591
		/// <summary>
		/// Same pattern as SetAnalysisActivityExtra, but with a type bound naming the review
		/// activity class. It is likewise static and cannot be overridden.
		/// </summary>
		[global::System.Obsolete("deprecated")]
		[global::Android.Runtime.RegisterAttribute("setReviewActivityExtra", "(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/Class;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends net.eldarel.android.vision.review.ReviewActivity"})]
		public static unsafe void SetReviewActivityExtra(global::Android.Content.Intent target, global::Android.Content.Context context, global::Java.Lang.Class reviewActivityClass)
		{
			const string __id = "setReviewActivityExtra.(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/Class;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
			__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [2] = new JniArgumentValue ((reviewActivityClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reviewActivityClass).Handle);
			// Static Java call with the three handles built above.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}
		#pragma warning restore 1591

		static Delegate cb_showActivityIndicatorAndDisableInteraction;

		static Delegate GetShowActivityIndicatorAndDisableInteractionHandler()
		{
			if (cb_showActivityIndicatorAndDisableInteraction == null)
				cb_showActivityIndicatorAndDisableInteraction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowActivityIndicatorAndDisableInteraction);
			return cb_showActivityIndicatorAndDisableInteraction;
		}

		/// <summary>
		/// Java-to-managed path for showActivityIndicatorAndDisableInteraction, the counterpart of
		/// the hide callback near the top of the class.
		/// </summary>
		static void n_ShowActivityIndicatorAndDisableInteraction(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowActivityIndicatorAndDisableInteraction ();
		}

		[global::Android.Runtime.RegisterAttribute("showActivityIndicatorAndDisableInteraction", "()V", "GetShowActivityIndicatorAndDisableInteractionHandler")]
		public virtual unsafe void ShowActivityIndicatorAndDisableInteraction()
		{
			// Calls the Java method by its name and "()V" signature with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod("showActivityIndicatorAndDisableInteraction.()V", this, null);
		}

		static Delegate cb_showCameraTriggerButton;

		static Delegate GetShowCameraTriggerButtonHandler()
		{
			if (cb_showCameraTriggerButton == null)
				cb_showCameraTriggerButton = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowCameraTriggerButton);
			return cb_showCameraTriggerButton;
		}

		/// <summary>
		/// Resolves the managed peer and calls ShowCameraTriggerButton, so overrides see calls made
		/// from Java.
		/// </summary>
		static void n_ShowCameraTriggerButton(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowCameraTriggerButton ();
		}

		[global::Android.Runtime.RegisterAttribute("showCameraTriggerButton", "()V", "GetShowCameraTriggerButtonHandler")]
		public virtual unsafe void ShowCameraTriggerButton()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod("showCameraTriggerButton.()V", this, null);
		}

		static Delegate cb_showDocumentCornerGuides;

		static Delegate GetShowDocumentCornerGuidesHandler()
		{
			if (cb_showDocumentCornerGuides == null)
				cb_showDocumentCornerGuides = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowDocumentCornerGuides);
			return cb_showDocumentCornerGuides;
		}

		/// <summary>
		/// Same dispatch for showDocumentCornerGuides.
		/// </summary>
		static void n_ShowDocumentCornerGuides(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowDocumentCornerGuides ();
		}

		[global::Android.Runtime.RegisterAttribute("showDocumentCornerGuides", "()V", "GetShowDocumentCornerGuidesHandler")]
		public virtual unsafe void ShowDocumentCornerGuides()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod("showDocumentCornerGuides.()V", this, null);
		}

		static Delegate cb_showError_Ljava_lang_String_I;

		static Delegate GetShowError_Ljava_lang_String_IHandler()
		{
			// The delegate type ends in `int` because the Java signature's second parameter is a
			// primitive int, passed by value rather than as a handle.
			if (cb_showError_Ljava_lang_String_I == null)
				cb_showError_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_ShowError_Ljava_lang_String_I);
			return cb_showError_Ljava_lang_String_I;
		}

		/// <summary>
		/// GetString copies the Java string into a managed string, and DoNotTransfer leaves the
		/// Java reference with the caller. The duration int is passed on unchanged.
		/// </summary>
		static void n_ShowError_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_message, int duration)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			__this.ShowError (message, duration);
		}

		[global::Android.Runtime.RegisterAttribute("showError", "(Ljava/lang/String;I)V", "GetShowError_Ljava_lang_String_IHandler")]
		public virtual unsafe void ShowError(string message, int duration)
		{
			const string __id = "showError.(Ljava/lang/String;I)V";
			// NewString creates a Java string local reference owned by this method. It is released
			// in the `finally` below.
			IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				// The duration goes to Java as a plain int. Its meaning is left to the Java
				// implementation.
				__args [1] = new JniArgumentValue (duration);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deleting the string reference in `finally` keeps it from leaking when the Java
				// call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

		static Delegate cb_showInterface;

		static Delegate GetShowInterfaceHandler()
		{
			if (cb_showInterface == null)
				cb_showInterface = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowInterface);
			return cb_showInterface;
		}

		/// <summary>
		/// Last of the callbacks: resolves the peer for showInterface and dispatches to the virtual
		/// method.
		/// </summary>
		static void n_ShowInterface(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowInterface ();
		}

		[global::Android.Runtime.RegisterAttribute("showInterface", "()V", "GetShowInterfaceHandler")]
		public virtual unsafe void ShowInterface()
		{
			// Mirrors HideInterface with the showInterface name; both take no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod("showInterface.()V", this, null);
		}
	}
}
