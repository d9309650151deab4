/*
 * Wraps a Java fragment class so C# code can create it, call its display methods and override
 * them. Each public method packs its arguments into JNI values and forwards the call to the Java
 * method named in its id string, using the shared _members table. Each overridable method also has
 * a cached delegate and a static n_ method. Java reaches a C# override through that pair: the n_
 * method finds the C# wrapper for the Java object and calls the public method. Strings made for a
 * call are local JNI references, and a finally block frees them once the call returns or throws.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Analysis
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/analysis/AnalysisFragmentStandard", DoNotGenerateAcw=true)]
	public class AnalysisFragmentStandard : global::Android.App.Fragment, global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterface, global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback {

		/// <summary>
		/// Handle of the Java class this wrapper binds to, resolved from the class name given to
		/// _members. It hides the base fragment's member of the same name, so lookups here use this
		/// class rather than the fragment base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the runtime this class's member table, so method lookups made through the base
		/// type still resolve against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType together pair this wrapper's Java class with its C#
		/// type for the runtime; both must name the same class that _members was built for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AnalysisFragmentStandard); }
		}

		/// <summary>
		/// Used when a Java object already exists and the runtime needs a C# wrapper for it;
		/// transfer says whether the wrapper takes over the given reference or only borrows it.
		/// </summary>
		protected AnalysisFragmentStandard (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/constructor[@name='AnalysisFragmentStandard' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AnalysisFragmentStandard () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the runtime is binding this wrapper to an existing Java
			// object; returning keeps the constructor from making a second Java object for the
			// same wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Starts Java-side construction with the no-argument signature. Passing GetType()
				// lets a C# subclass be created as its own Java counterpart instead of as the
				// plain base class.
				var __v = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// SetHandle takes ownership of the new local reference. It has to run before
				// FinishCreateInstance, because that call targets this object through its handle.
				SetHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction; the signature string must match the one given to
				// StartCreateInstance, or the two halves refer to different constructors.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='createInstance' and count(parameter)=2 and parameter[1][@type='net.eldarel.android.vision.Document'] and parameter[2][@type='java.lang.String']]"
		[Register ("createInstance", "(Lnet/eldarel/android/vision/Document;Ljava/lang/String;)Lnet/eldarel/android/vision/analysis/AnalysisFragmentStandard;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard CreateInstance (global::Net.Eldarel.Android.Vision.IDocument document, string? documentAnalysisErrorMessage)
		{
			// The id is the Java method name, a dot, then its JNI signature; it must match the
			// Java method exactly, or the lookup fails when the call is made.
			const string __id = "createInstance.(Lnet/eldarel/android/vision/Document;Ljava/lang/String;)Lnet/eldarel/android/vision/analysis/AnalysisFragmentStandard;";

			// A null message becomes a null Java reference. The local reference made here is
			// deleted in the finally block even when the call throws.
			IntPtr native_documentAnalysisErrorMessage = JNIEnv.NewString (documentAnalysisErrorMessage);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The document is cast to Java.Lang.Object to reach its handle, so an IDocument
				// implementation that is not a Java-backed object fails here with an invalid cast.
				// A null document goes to Java as a null reference.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				__args [1] = new JniArgumentValue (native_documentAnalysisErrorMessage);
				// Calls the static Java factory with both arguments. A Java exception thrown there
				// surfaces in C#, and the finally block still frees the string.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);

				// GetObject takes over the returned local reference and maps it to a C# wrapper,
				// reusing a wrapper already registered for that Java object. If Java returns null,
				// the result is null despite the non-nullable return type.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_documentAnalysisErrorMessage);
			}
		}

		/// <summary>
		/// Shared by all instances. It stays null until the runtime first asks for the hideError
		/// connector.
		/// </summary>
		static Delegate cb_hideError;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in HideError's Register attribute. The runtime calls it when registering
		/// a C# subclass that overrides HideError; the delegate is built once and then reused.
		/// </summary>
		static Delegate GetHideErrorHandler ()
		{
			if (cb_hideError == null)
				cb_hideError = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideError);
			return cb_hideError;
		}

		/// <summary>
		/// Entry point Java calls for hideError on an object whose C# type overrides it; jnienv and
		/// native__this are supplied by JNI.
		/// </summary>
		static void n_HideError (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because native__this belongs to the Java caller and must not
			// be deleted by the wrapper. The call that follows dispatches to the most derived C#
			// override.
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.HideError ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='hideError' and count(parameter)=0]"
		[Register ("hideError", "()V", "GetHideErrorHandler")]
		public virtual unsafe void HideError ()
		{
			const string __id = "hideError.()V";

			try {
				// Sends no arguments, hence null. When this is a C# subclass, the call reaches the
				// Java implementation nonvirtually instead of coming back into the override, so an
				// override can call base.HideError() without looping.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for onDocumentAnalyzed, created lazily in the same way as cb_hideError.
		/// </summary>
		static Delegate cb_onDocumentAnalyzed;
#pragma warning disable 0169
		static Delegate GetOnDocumentAnalyzedHandler ()
		{
			if (cb_onDocumentAnalyzed == null)
				cb_onDocumentAnalyzed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDocumentAnalyzed);
			return cb_onDocumentAnalyzed;
		}

		/// <summary>
		/// Routes a Java call of onDocumentAnalyzed on this object to the C# override, if a
		/// subclass defines one.
		/// </summary>
		static void n_OnDocumentAnalyzed (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnDocumentAnalyzed ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='onDocumentAnalyzed' and count(parameter)=0]"
		[Register ("onDocumentAnalyzed", "()V", "GetOnDocumentAnalyzedHandler")]
		public virtual unsafe void OnDocumentAnalyzed ()
		{
			const string __id = "onDocumentAnalyzed.()V";

			try {
				// Same virtual-or-nonvirtual routing as HideError, with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for onNoExtractionsFound, built on the first request for its connector.
		/// </summary>
		static Delegate cb_onNoExtractionsFound;
#pragma warning disable 0169
		static Delegate GetOnNoExtractionsFoundHandler ()
		{
			if (cb_onNoExtractionsFound == null)
				cb_onNoExtractionsFound = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoExtractionsFound);
			return cb_onNoExtractionsFound;
		}

		/// <summary>
		/// Resolves the borrowed Java reference to its C# wrapper and runs the overridable
		/// OnNoExtractionsFound.
		/// </summary>
		static void n_OnNoExtractionsFound (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnNoExtractionsFound ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='onNoExtractionsFound' and count(parameter)=0]"
		[Register ("onNoExtractionsFound", "()V", "GetOnNoExtractionsFoundHandler")]
		public virtual unsafe void OnNoExtractionsFound ()
		{
			const string __id = "onNoExtractionsFound.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for setListener; the suffix in the field name encodes the parameter type
		/// from the JNI signature.
		/// </summary>
		static Delegate cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_;
#pragma warning disable 0169
		static Delegate GetSetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_;
		}

		/// <summary>
		/// native_listener is mapped to an IAnalysisFragmentListener wrapper without taking its
		/// reference. A null Java listener arrives as null; the ! does not change that.
		/// </summary>
		static void n_SetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener listener = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
			__this.SetListener (listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.analysis.AnalysisFragmentListener']]"
		[Register ("setListener", "(Lnet/eldarel/android/vision/analysis/AnalysisFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_Handler")]
		public virtual unsafe void SetListener (global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener? listener)
		{
			const string __id = "setListener.(Lnet/eldarel/android/vision/analysis/AnalysisFragmentListener;)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener is cast to Java.Lang.Object for its handle, so it must be a
				// Java-backed object. A null listener is sent as a null Java reference.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the six-argument showAlertDialog. Its Action type takes eight IntPtr
		/// values: the JNI environment, this, and one per Java argument.
		/// </summary>
		static Delegate cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
#pragma warning disable 0169
		static Delegate GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler ()
		{
			if (cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == null)
				cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_);
			return cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
		}

		/// <summary>
		/// Unpacks each JNI argument. The three strings become C# strings and the three listeners
		/// become wrappers, and none of them takes over the caller's references.
		/// </summary>
		static void n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message, IntPtr native_positiveButtonTitle, IntPtr native_positiveButtonClickListener, IntPtr native_negativeButtonTitle, IntPtr native_negativeButtonClickListener, IntPtr native_cancelListener)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			string? positiveButtonTitle = JNIEnv.GetString (native_positiveButtonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener? positiveButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_positiveButtonClickListener, JniHandleOwnership.DoNotTransfer);
			string? negativeButtonTitle = JNIEnv.GetString (native_negativeButtonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener? negativeButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_negativeButtonClickListener, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnCancelListener? cancelListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnCancelListener> (native_cancelListener, JniHandleOwnership.DoNotTransfer);
			// The ! marks only silence nullable warnings. A null string from Java is still passed
			// on as null.
			__this.ShowAlertDialog (message!, positiveButtonTitle!, positiveButtonClickListener, negativeButtonTitle!, negativeButtonClickListener, cancelListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='showAlertDialog' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.DialogInterface.OnClickListener'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='android.content.DialogInterface.OnClickListener'] and parameter[6][@type='android.content.DialogInterface.OnCancelListener']]"
		[Register ("showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler")]
		public virtual unsafe void ShowAlertDialog (string? message, string? positiveButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener? positiveButtonClickListener, string? negativeButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener? negativeButtonClickListener, global::Android.Content.IDialogInterfaceOnCancelListener? cancelListener)
		{
			// Nested Java types appear with $ in the signature, such as
			// DialogInterface$OnClickListener, because that is how JNI names them.
			const string __id = "showAlertDialog.(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V";

			// All three local string references are made before the try block, and all three are
			// deleted in the finally block.
			IntPtr native_message = JNIEnv.NewString (message);
			IntPtr native_positiveButtonTitle = JNIEnv.NewString (positiveButtonTitle);
			IntPtr native_negativeButtonTitle = JNIEnv.NewString (negativeButtonTitle);
			try {
				// Slots follow the Java parameter order: message, positive title and listener,
				// negative title and listener, then the cancel listener.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue (native_positiveButtonTitle);
				// Each listener argument is zero when null; otherwise it must be a Java-backed
				// object for the cast to succeed.
				__args [2] = new JniArgumentValue ((positiveButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) positiveButtonClickListener).Handle);
				__args [3] = new JniArgumentValue (native_negativeButtonTitle);
				__args [4] = new JniArgumentValue ((negativeButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) negativeButtonClickListener).Handle);
				__args [5] = new JniArgumentValue ((cancelListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cancelListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
				JNIEnv.DeleteLocalRef (native_positiveButtonTitle);
				JNIEnv.DeleteLocalRef (native_negativeButtonTitle);
			}
		}

		/// <summary>
		/// Delegate for the (String, int) overload of showError. The name suffix keeps it apart
		/// from the three-argument overload's delegate.
		/// </summary>
		static Delegate cb_showError_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetShowError_Ljava_lang_String_IHandler ()
		{
			if (cb_showError_Ljava_lang_String_I == null)
				cb_showError_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_ShowError_Ljava_lang_String_I);
			return cb_showError_Ljava_lang_String_I;
		}

		/// <summary>
		/// duration arrives as a plain int and needs no conversion; only the message is turned into
		/// a C# string.
		/// </summary>
		static void n_ShowError_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_message, int duration)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			__this.ShowError (message!, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='showError' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("showError", "(Ljava/lang/String;I)V", "GetShowError_Ljava_lang_String_IHandler")]
		public virtual unsafe void ShowError (string? message, int duration)
		{
			const string __id = "showError.(Ljava/lang/String;I)V";

			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				// An int goes into a JniArgumentValue directly, with no local reference to free;
				// only the string needs cleanup.
				__args [1] = new JniArgumentValue (duration);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		/// <summary>
		/// Delegate for the (String, String, View.OnClickListener) overload of showError.
		/// </summary>
		static Delegate cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_;
#pragma warning disable 0169
		static Delegate GetShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_Handler ()
		{
			if (cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ == null)
				cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_);
			return cb_showError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_;
		}

		/// <summary>
		/// Converts both strings and wraps the click listener, borrowing each reference from the
		/// Java caller.
		/// </summary>
		static void n_ShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message, IntPtr native_buttonTitle, IntPtr native_onClickListener)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			string? buttonTitle = JNIEnv.GetString (native_buttonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View.IOnClickListener? onClickListener = global::Java.Lang.Object.GetObject<global::Android.Views.View.IOnClickListener> (native_onClickListener, JniHandleOwnership.DoNotTransfer);
			__this.ShowError (message!, buttonTitle!, onClickListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='showError' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.view.View.OnClickListener']]"
		[Register ("showError", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;)V", "GetShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_Handler")]
		public virtual unsafe void ShowError (string? message, string? buttonTitle, global::Android.Views.View.IOnClickListener? onClickListener)
		{
			// C# picks this overload by its parameters, and the id selects the matching Java
			// overload by its full signature.
			const string __id = "showError.(Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;)V";

			IntPtr native_message = JNIEnv.NewString (message);
			IntPtr native_buttonTitle = JNIEnv.NewString (buttonTitle);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue (native_buttonTitle);
				__args [2] = new JniArgumentValue ((onClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) onClickListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both local string references are freed here, after the Java call returns or
				// throws.
				JNIEnv.DeleteLocalRef (native_message);
				JNIEnv.DeleteLocalRef (native_buttonTitle);
			}
		}

		/// <summary>
		/// Cached delegate for startScanAnimation, created the first time its connector is
		/// requested.
		/// </summary>
		static Delegate cb_startScanAnimation;
#pragma warning disable 0169
		static Delegate GetStartScanAnimationHandler ()
		{
			if (cb_startScanAnimation == null)
				cb_startScanAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartScanAnimation);
			return cb_startScanAnimation;
		}

		static void n_StartScanAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StartScanAnimation ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='startScanAnimation' and count(parameter)=0]"
		[Register ("startScanAnimation", "()V", "GetStartScanAnimationHandler")]
		public virtual unsafe void StartScanAnimation ()
		{
			const string __id = "startScanAnimation.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for stopScanAnimation, following the same lazy pattern.
		/// </summary>
		static Delegate cb_stopScanAnimation;
#pragma warning disable 0169
		static Delegate GetStopScanAnimationHandler ()
		{
			if (cb_stopScanAnimation == null)
				cb_stopScanAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopScanAnimation);
			return cb_stopScanAnimation;
		}

		static void n_StopScanAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopScanAnimation ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisFragmentStandard']/method[@name='stopScanAnimation' and count(parameter)=0]"
		[Register ("stopScanAnimation", "()V", "GetStopScanAnimationHandler")]
		public virtual unsafe void StopScanAnimation ()
		{
			const string __id = "stopScanAnimation.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Builds the helper that carries IAnalysisFragmentListener callbacks, passing this
		/// fragment to it.
		/// </summary>
		global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerImplementor? __CreateIAnalysisFragmentListenerImplementor ()
		{
			return new global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerImplementor (this);
		}

		/// <summary>
		/// Member table keyed by the Java class name. Every class_ref lookup and method call in
		/// this class goes through it, so the name must match the Java class.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/analysis/AnalysisFragmentStandard", typeof (AnalysisFragmentStandard));
		/// <summary>
		/// Explicit implementation for IFragmentImplCallback; it returns base.Activity, so code
		/// reading the activity through the interface gets the fragment's own activity.
		/// </summary>
		global::Android.App.Activity global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback.Activity {
			get {
				return base.Activity;
			}
		}
	}
}
#pragma warning restore 1591
