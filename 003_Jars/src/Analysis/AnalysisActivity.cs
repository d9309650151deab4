/*
 * Exposes a Java analysis activity class to C#, so managed code can call its methods or subclass
 * it, and Java can reach managed overrides. Each bound Java method comes as a set of four members:
 * a cached static delegate, a handler getter that creates that delegate on first use, a static n_
 * callback that resolves the managed peer from raw JNI handles and calls the virtual method, and
 * the public virtual method that forwards to Java. All calls share the static _members table,
 * which caches the class and method IDs. Any JNI local references made here are freed in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Analysis {
	/// <summary>
	/// DoNotGenerateAcw tells the build to emit no Java callable wrapper for this type, because the
	/// Java class named in the attribute already exists. Managed subclasses still get wrappers of
	/// their own. The type both offers the fragment-facing operations and receives the fragment's
	/// listener callbacks.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/analysis/AnalysisActivity", DoNotGenerateAcw=true)]
	public class AnalysisActivity : global::Android.Support.V7.App.AppCompatActivity, global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface, global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener {
		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']"
		[global::Android.Runtime.RegisterAttribute ("EXTRA_IN_DOCUMENT")]
		public const string ExtraInDocument = (string) "GV_EXTRA_IN_DOCUMENT";
		/// <summary>
		/// Register maps each constant to the Java field it names. The string value, which carries
		/// a prefix the field name lacks, is the key that actually appears in an intent. Code that
		/// reads or writes these extras must use the value, not the field name.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("EXTRA_IN_DOCUMENT_ANALYSIS_ERROR_MESSAGE")]
		public const string ExtraInDocumentAnalysisErrorMessage = (string) "GV_EXTRA_IN_DOCUMENT_ANALYSIS_ERROR_MESSAGE";
		[global::Android.Runtime.RegisterAttribute ("EXTRA_OUT_ERROR")]
		public const string ExtraOutError = (string) "GV_EXTRA_OUT_ERROR";
		/// <summary>
		/// Result codes 2 and 3 stay clear of Android's RESULT_OK (-1), RESULT_CANCELED (0) and
		/// RESULT_FIRST_USER (1). A caller's onActivityResult can therefore tell them apart from a
		/// plain success or cancel.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("RESULT_ERROR")]
		public const int ResultError = (int) 2;
		[global::Android.Runtime.RegisterAttribute ("RESULT_NO_EXTRACTIONS")]
		public const int ResultNoExtractions = (int) 3;

		/// <summary>
		/// Single per-type table that resolves the Java class and caches its method IDs. Every
		/// instance method below looks up its ID by the "name.signature" key in its __id constant.
		/// That key must match the Java method exactly, or the lookup fails at call time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/analysis/AnalysisActivity", typeof (AnalysisActivity));

		/// <summary>
		/// Returning the shared table makes the runtime and the base classes route calls for this
		/// type through the same cached IDs.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Raw JNI handle of the Java class, for binding code elsewhere in the assembly that needs
		/// the class reference directly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime where virtual dispatch stops. For a
		/// managed subclass, calls to these members go to this Java class non-virtually. An
		/// override that calls the base method then reaches Java instead of re-entering itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. transfer says whether the
		/// wrapper takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected AnalysisActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/constructor[@name='AnalysisActivity' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AnalysisActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java side created the object first and the runtime
			// is now activating its managed peer. Creating a second Java object here would leave
			// the first without a peer.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() instead of this class allocates the object as the Java wrapper
			// class of a managed subclass, when there is one. Java dispatch then reaches the
			// subclass's overrides.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle has to be bound before the Java constructor runs, because that
			// constructor may call overridden methods back into managed code. Those callbacks find
			// the peer through this handle. TransferLocalRef hands the local reference over to the
			// peer to manage.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the no-argument Java constructor on the object allocated above, completing the
			// three-step create sequence.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The delegate is held in a static field so it stays reachable for as long as Java holds
		/// the native function pointer made from it. A collected delegate would leave Java calling
		/// freed code.
		/// </summary>
		static Delegate cb_hideError;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute below. The runtime asks for it when a managed subclass
		/// overrides HideError, so that Java calls are routed to managed code. The null check
		/// builds the delegate once and then reuses it.
		/// </summary>
		static Delegate GetHideErrorHandler ()
		{
			// JNINativeWrapper wraps the callback so that a managed exception is caught at the JNI
			// boundary instead of unwinding through Java frames.
			if (cb_hideError == null)
				cb_hideError = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideError);
			return cb_hideError;
		}

		/// <summary>
		/// Entry point for calls from Java. jnienv and native__this arrive as raw JNI values, and
		/// the call goes through the virtual method so a managed override runs.
		/// </summary>
		static void n_HideError (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the calling Java frame. The
			// lookup finds or creates the managed peer for the handle without taking ownership of
			// it.
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideError ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java hideError. The null argument pointer on the call means the method
		/// takes no arguments.
		/// </summary>
		[global::Android.Runtime.Register ("hideError", "()V", "GetHideErrorHandler")]
		public virtual unsafe void HideError ()
		{
			// The key is the Java method name and its JNI signature joined by a dot. _members
			// caches the resolved method ID under this key, so later calls skip the lookup.
			const string __id = "hideError.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Every method group below repeats the HideError pattern of cached delegate, handler
		/// getter, native callback and forwarder. Only what differs is noted from here on.
		/// </summary>
		static Delegate cb_onAddDataToResult_Landroid_content_Intent_;
#pragma warning disable 0169
		[global::System.Obsolete ("deprecated")]
		static Delegate GetOnAddDataToResult_Landroid_content_Intent_Handler ()
		{
			if (cb_onAddDataToResult_Landroid_content_Intent_ == null)
				cb_onAddDataToResult_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAddDataToResult_Landroid_content_Intent_);
			return cb_onAddDataToResult_Landroid_content_Intent_;
		}

		[global::System.Obsolete ("deprecated")]
		static void n_OnAddDataToResult_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Intent arrives as its own JNI handle and gets a separate peer lookup. A zero
			// handle from Java yields a null result.
			global::Android.Content.Intent result = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_result, JniHandleOwnership.DoNotTransfer);
			__this.OnAddDataToResult (result);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='onAddDataToResult' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("onAddDataToResult", "(Landroid/content/Intent;)V", "GetOnAddDataToResult_Landroid_content_Intent_Handler")]
		public virtual unsafe void OnAddDataToResult (global::Android.Content.Intent? result)
		{
			const string __id = "onAddDataToResult.(Landroid/content/Intent;)V";
			try {
				// The argument array lives on the stack, sized to the single parameter, and is
				// gone once the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Intent is sent as a zero handle, which Java sees as null. Otherwise the
				// peer's existing handle is passed, so no new reference is created and nothing
				// needs freeing afterwards.
				__args [0] = new JniArgumentValue ((result == null) ? IntPtr.Zero : ((global::Java.Lang.Object) result).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
#pragma warning disable 0169
		[global::System.Obsolete ("deprecated")]
		static Delegate GetOnAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler ()
		{
			if (cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_ == null)
				cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAnalyzeDocument_Lnet_eldarel_android_vision_Document_);
			return cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
		}

		[global::System.Obsolete ("deprecated")]
		static void n_OnAnalyzeDocument_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The document handle is resolved to the IDocument binding, so the override receives
			// the interface and not a concrete class.
			global::Net.Eldarel.Android.Vision.IDocument document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_document, JniHandleOwnership.DoNotTransfer);
			__this.OnAnalyzeDocument (document);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='onAnalyzeDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.Document']]"
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("onAnalyzeDocument", "(Lnet/eldarel/android/vision/Document;)V", "GetOnAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler")]
		public virtual unsafe void OnAnalyzeDocument (global::Net.Eldarel.Android.Vision.IDocument? document)
		{
			const string __id = "onAnalyzeDocument.(Lnet/eldarel/android/vision/Document;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast reaches the object's JNI handle. An IDocument that is not a
				// Java.Lang.Object makes this cast throw InvalidCastException before any Java call
				// is made.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_onDefaultPDFAppAlertDialogCancelled;
#pragma warning disable 0169
		static Delegate GetOnDefaultPDFAppAlertDialogCancelledHandler ()
		{
			if (cb_onDefaultPDFAppAlertDialogCancelled == null)
				cb_onDefaultPDFAppAlertDialogCancelled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDefaultPDFAppAlertDialogCancelled);
			return cb_onDefaultPDFAppAlertDialogCancelled;
		}

		static void n_OnDefaultPDFAppAlertDialogCancelled (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// No arguments cross the boundary here. The callback only resolves the peer and
			// dispatches, as HideError does.
			__this.OnDefaultPDFAppAlertDialogCancelled ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onDefaultPDFAppAlertDialogCancelled", "()V", "GetOnDefaultPDFAppAlertDialogCancelledHandler")]
		public virtual unsafe void OnDefaultPDFAppAlertDialogCancelled ()
		{
			// Same no-argument forwarding as HideError. This member is not marked obsolete, unlike
			// several of its neighbours.
			const string __id = "onDefaultPDFAppAlertDialogCancelled.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_onDocumentAnalyzed;
#pragma warning disable 0169
		[global::System.Obsolete ("deprecated")]
		static Delegate GetOnDocumentAnalyzedHandler ()
		{
			if (cb_onDocumentAnalyzed == null)
				cb_onDocumentAnalyzed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDocumentAnalyzed);
			return cb_onDocumentAnalyzed;
		}

		[global::System.Obsolete ("deprecated")]
		static void n_OnDocumentAnalyzed (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual method, so a managed subclass overriding
			// OnDocumentAnalyzed receives the Java callback.
			__this.OnDocumentAnalyzed ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='onDocumentAnalyzed' and count(parameter)=0]"
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("onDocumentAnalyzed", "()V", "GetOnDocumentAnalyzedHandler")]
		public virtual unsafe void OnDocumentAnalyzed ()
		{
			const string __id = "onDocumentAnalyzed.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
#pragma warning disable 0169
		static Delegate GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler ()
		{
			if (cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == null)
				cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_);
			return cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		}

		static void n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The error handle is resolved to its bound class. A zero handle gives a null error.
			global::Net.Eldarel.Android.Vision.EldarelVisionError error = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVisionError> (native_error, JniHandleOwnership.DoNotTransfer);
			__this.OnError (error);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVisionError']]"
		[global::Android.Runtime.Register ("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler")]
		public virtual unsafe void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError? error)
		{
			const string __id = "onError.(Lnet/eldarel/android/vision/EldarelVisionError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null error goes to Java as a zero handle, following the same null rule as the
				// other object parameters.
				__args [0] = new JniArgumentValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_onExtractionsAvailable_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetOnExtractionsAvailable_Ljava_util_Map_Handler ()
		{
			if (cb_onExtractionsAvailable_Ljava_util_Map_ == null)
				cb_onExtractionsAvailable_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnExtractionsAvailable_Ljava_util_Map_);
			return cb_onExtractionsAvailable_Ljava_util_Map_;
		}

		static void n_OnExtractionsAvailable_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_extractions)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java Map is wrapped as a JavaDictionary, so the override sees an IDictionary
			// keyed by string. The trailing ! affects only compile-time nullability checks, not
			// the value passed on.
			global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction?>? extractions = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction?>.FromJniHandle (native_extractions, JniHandleOwnership.DoNotTransfer)!;
			__this.OnExtractionsAvailable (extractions);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='onExtractionsAvailable' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
		[global::Android.Runtime.Register ("onExtractionsAvailable", "(Ljava/util/Map;)V", "GetOnExtractionsAvailable_Ljava_util_Map_Handler")]
		public virtual unsafe void OnExtractionsAvailable (System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction?>? extractions)
		{
			const string __id = "onExtractionsAvailable.(Ljava/util/Map;)V";
			// Converts the dictionary into a Java Map local reference before the try, so the
			// finally block can release it. Together with the two ShowError overloads, this is one
			// of the three forwarders that create references they must free.
			IntPtr native_extractions = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction?>.ToLocalJniHandle (extractions);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_extractions);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The reference is freed even if the Java method throws. Local references
				// accumulate in the current JNI frame until it returns, and that frame can hold
				// only a limited number of them.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_extractions);
			}
		}

		static Delegate cb_onNoExtractionsFound;
#pragma warning disable 0169
		[global::System.Obsolete ("deprecated")]
		static Delegate GetOnNoExtractionsFoundHandler ()
		{
			if (cb_onNoExtractionsFound == null)
				cb_onNoExtractionsFound = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoExtractionsFound);
			return cb_onNoExtractionsFound;
		}

		[global::System.Obsolete ("deprecated")]
		static void n_OnNoExtractionsFound (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches with no arguments, as the other parameterless callbacks do.
			__this.OnNoExtractionsFound ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='onNoExtractionsFound' and count(parameter)=0]"
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("onNoExtractionsFound", "()V", "GetOnNoExtractionsFoundHandler")]
		public virtual unsafe void OnNoExtractionsFound ()
		{
			const string __id = "onNoExtractionsFound.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
#pragma warning disable 0169
		static Delegate GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler ()
		{
			if (cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ == null)
				cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_);
			return cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
		}

		static void n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The document is resolved in the same way as in OnAnalyzeDocument.
			global::Net.Eldarel.Android.Vision.IDocument document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_document, JniHandleOwnership.DoNotTransfer);
			__this.OnProceedToNoExtractionsScreen (document);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='onProceedToNoExtractionsScreen' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.Document']]"
		[global::Android.Runtime.Register ("onProceedToNoExtractionsScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler")]
		public virtual unsafe void OnProceedToNoExtractionsScreen (global::Net.Eldarel.Android.Vision.IDocument? document)
		{
			const string __id = "onProceedToNoExtractionsScreen.(Lnet/eldarel/android/vision/Document;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null and cast rules as OnAnalyzeDocument: null becomes a zero handle, and a
				// non-Java IDocument throws at the cast.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_;
#pragma warning disable 0169
		static Delegate GetSetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_;
		}

		static void n_SetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener handle is resolved to the IAnalysisFragmentListener binding before
			// SetListener is called.
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener listener = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetListener (listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.analysis.AnalysisFragmentListener']]"
		[global::Android.Runtime.Register ("setListener", "(Lnet/eldarel/android/vision/analysis/AnalysisFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_Handler")]
		public virtual unsafe void SetListener (global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener? listener)
		{
			const string __id = "setListener.(Lnet/eldarel/android/vision/analysis/AnalysisFragmentListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passing null sends a Java null as the listener.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_showError_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetShowError_Ljava_lang_String_IHandler ()
		{
			if (cb_showError_Ljava_lang_String_I == null)
				cb_showError_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_ShowError_Ljava_lang_String_I);
			return cb_showError_Ljava_lang_String_I;
		}

		/// <summary>
		/// duration crosses JNI as a plain int and needs no conversion. Only the string has to be
		/// unwrapped.
		/// </summary>
		static void n_ShowError_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_message, int duration)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString turns the Java string into a managed one. DoNotTransfer leaves the
			// caller's reference alone, and the ! on the next line changes no runtime value.
			string? message = global::Android.Runtime.JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			__this.ShowError (message!, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='showError' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("showError", "(Ljava/lang/String;I)V", "GetShowError_Ljava_lang_String_IHandler")]
		public virtual unsafe void ShowError (string? message, int duration)
		{
			const string __id = "showError.(Ljava/lang/String;I)V";
			// Makes a Java string as a local reference before the try, so the finally block below
			// always releases it after the call.
			IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				// JniArgumentValue slots must follow the order of the JNI signature (String, then
				// int). Swapping them would send mismatched types to Java.
				__args [1] = new JniArgumentValue (duration);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

		static Delegate cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_;
#pragma warning disable 0169
		static Delegate GetShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_Handler ()
		{
			if (cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ == null)
				cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_);
			return cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_;
		}

		static void n_ShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message, IntPtr native_buttonTitle, IntPtr native_onClickListener)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both strings and the click listener arrive as separate handles and are converted one
			// at a time, in signature order.
			string? message = global::Android.Runtime.JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			string? buttonTitle = global::Android.Runtime.JNIEnv.GetString (native_buttonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View.IOnClickListener onClickListener = global::Java.Lang.Object.GetObject<global::Android.Views.View.IOnClickListener> (native_onClickListener, JniHandleOwnership.DoNotTransfer);
			__this.ShowError (message!, buttonTitle!, onClickListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='showError' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("showError", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;)V", "GetShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_Handler")]
		public virtual unsafe void ShowError (string? message, string? buttonTitle, global::Android.Views.View.IOnClickListener? onClickListener)
		{
			const string __id = "showError.(Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;)V";
			// Both Java strings are created up front and are freed together in the finally block
			// once the call returns or throws.
			IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
			IntPtr native_buttonTitle = global::Android.Runtime.JNIEnv.NewString (buttonTitle);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue (native_buttonTitle);
				// The click listener is passed by its existing handle, or as zero for null. It is
				// not freed, because no new reference was made for it.
				__args [2] = new JniArgumentValue (onClickListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onClickListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both string references are released here, in the order they were created. The
				// listener handle is left untouched.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_buttonTitle);
			}
		}

		static Delegate cb_startScanAnimation;
#pragma warning disable 0169
		[global::System.Obsolete ("deprecated")]
		static Delegate GetStartScanAnimationHandler ()
		{
			if (cb_startScanAnimation == null)
				cb_startScanAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartScanAnimation);
			return cb_startScanAnimation;
		}

		[global::System.Obsolete ("deprecated")]
		static void n_StartScanAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartScanAnimation ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='startScanAnimation' and count(parameter)=0]"
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("startScanAnimation", "()V", "GetStartScanAnimationHandler")]
		public virtual unsafe void StartScanAnimation ()
		{
			// Parameterless forwarder like HideError, marked obsolete together with its native
			// callback and handler getter.
			const string __id = "startScanAnimation.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_stopScanAnimation;
#pragma warning disable 0169
		[global::System.Obsolete ("deprecated")]
		static Delegate GetStopScanAnimationHandler ()
		{
			if (cb_stopScanAnimation == null)
				cb_stopScanAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopScanAnimation);
			return cb_stopScanAnimation;
		}

		[global::System.Obsolete ("deprecated")]
		static void n_StopScanAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopScanAnimation ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisActivity']/method[@name='stopScanAnimation' and count(parameter)=0]"
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("stopScanAnimation", "()V", "GetStopScanAnimationHandler")]
		public virtual unsafe void StopScanAnimation ()
		{
			// Same parameterless pattern as StartScanAnimation. The two are independent Java calls
			// with no shared state on the managed side.
			const string __id = "stopScanAnimation.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Builds the listener interface's implementor object, passing this activity to its
		/// constructor.
		/// </summary>
		private IAnalysisFragmentListenerImplementor? __CreateIAnalysisFragmentListenerImplementor ()
		{
			return new IAnalysisFragmentListenerImplementor (this);
		}
	}
}
