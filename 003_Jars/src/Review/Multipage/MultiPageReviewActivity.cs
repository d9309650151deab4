/*
 * Exposes a Java activity class that extends AppCompatActivity and implements the multi-page
 * review listener. Managed calls to its three callbacks go to Java through the virtual invocation
 * helpers of _members. The static n_ handlers, named as connectors in the Register attributes,
 * carry Java calls back to the managed object, so C# subclasses can override the callbacks.
 * CreateIntent forwards a context to the Java static createIntent and wraps the Intent it returns.
 */
using System;

using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review.Multipage {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage']/class[@name='MultiPageReviewActivity']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/review/multipage/MultiPageReviewActivity", DoNotGenerateAcw=true)]
	public class MultiPageReviewActivity : global::Android.Support.V7.App.AppCompatActivity, global::Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListener {
		/// <summary>
		/// Java class handle for this type; new hides the class_ref inherited from the base
		/// activity.
		/// </summary>
		internal new static IntPtr class_ref {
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
		/// Used when the runtime wraps a Java activity that already exists. The handle is taken
		/// under the given ownership and nothing new is created.
		/// </summary>
		protected MultiPageReviewActivity (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage']/class[@name='MultiPageReviewActivity']/constructor[@name='MultiPageReviewActivity' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe MultiPageReviewActivity () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object already backs this instance, so no second one
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than this class's own type lets a managed subclass create
			// an instance of its own Java class. The local reference goes to SetHandle before
			// FinishCreateInstance runs the Java constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage']/class[@name='MultiPageReviewActivity']/method[@name='createIntent' and count(parameter)=1 and parameter[1][@type='android.content.Context']][@return-type='android.content.Intent']"
		[global::Android.Runtime.Register ("createIntent", "(Landroid/content/Context;)Landroid/content/Intent;", "")]
		public static unsafe global::Android.Content.Intent? CreateIntent (global::Android.Content.Context? context)
		{
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null context is sent as a null Java reference.
			__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// The returned local reference is transferred to the managed Intent, which then owns
			// it; a null Java result gives null.
			return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (_members.StaticMethods.InvokeObjectMethod ("createIntent.(Landroid/content/Context;)Landroid/content/Intent;", __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		static Delegate? cb_onImportedDocumentReviewCancelled;
		static Delegate GetOnImportedDocumentReviewCancelledHandler ()
		{
			// Created on the first request and cached. The Register attribute on
			// OnImportedDocumentReviewCancelled names this method as its connector.
			if (cb_onImportedDocumentReviewCancelled == null)
				cb_onImportedDocumentReviewCancelled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnImportedDocumentReviewCancelled);
			return cb_onImportedDocumentReviewCancelled;
		}

		static void n_OnImportedDocumentReviewCancelled (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer for the Java this without taking ownership, then
			// dispatches virtually, so an override in a C# subclass runs.
			Net.Eldarel.Android.Vision.Review.Multipage.MultiPageReviewActivity __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.MultiPageReviewActivity> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnImportedDocumentReviewCancelled ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath interface implementation
		[global::Android.Runtime.Register ("onImportedDocumentReviewCancelled", "()V", "GetOnImportedDocumentReviewCancelledHandler")]
		public unsafe virtual void OnImportedDocumentReviewCancelled ()
		{
			// The method takes no arguments, so null is passed in place of an argument pointer.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onImportedDocumentReviewCancelled.()V", this, null);
		}

#pragma warning disable 0169
		static Delegate? cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
		static Delegate GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler ()
		{
			if (cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ == null)
				cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_);
			return cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
		}

		static void n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_multiPageDocument)
		{
			Net.Eldarel.Android.Vision.Review.Multipage.MultiPageReviewActivity __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.MultiPageReviewActivity> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Java keeps ownership of the document reference, and a null document arrives as null
			// despite the ! operator.
			Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument multiPageDocument = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (native_multiPageDocument, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnProceedToAnalysisScreen (multiPageDocument);
		}
#pragma warning restore 0169

		// Metadata.xml XPath interface implementation
		[global::Android.Runtime.Register ("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler")]
		public unsafe virtual void OnProceedToAnalysisScreen (global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument? multiPageDocument)
		{
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null document is forwarded as a null Java reference.
			__args [0] = new global::Java.Interop.JniArgumentValue ((multiPageDocument == null) ? IntPtr.Zero : multiPageDocument.Handle);
			// The member key combines the Java method name with its JNI signature. It must match
			// the Java method exactly, as in the Register attribute above, or the lookup fails.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onProceedToAnalysisScreen.(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V", this, __args);
		}

#pragma warning disable 0169
		static Delegate? cb_onReturnToCameraScreen;
		static Delegate GetOnReturnToCameraScreenHandler ()
		{
			if (cb_onReturnToCameraScreen == null)
				cb_onReturnToCameraScreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnReturnToCameraScreen);
			// Later requests return this same cached delegate.
			return cb_onReturnToCameraScreen;
		}

		static void n_OnReturnToCameraScreen (IntPtr jnienv, IntPtr native__this)
		{
			// The Java this is resolved without taking ownership, and the virtual call lets a C#
			// override handle the return to the camera screen.
			Net.Eldarel.Android.Vision.Review.Multipage.MultiPageReviewActivity __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.MultiPageReviewActivity> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnReturnToCameraScreen ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath interface implementation
		[global::Android.Runtime.Register ("onReturnToCameraScreen", "()V", "GetOnReturnToCameraScreenHandler")]
		public unsafe virtual void OnReturnToCameraScreen ()
		{
			// Like the other callbacks, this is invoked through _members with the
			// name-and-signature key of the Java method.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onReturnToCameraScreen.()V", this, null);
		}

		/// <summary>
		/// Declared last, but as a static initializer it is set before any member of this class
		/// runs, including the class_ref getter.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/review/multipage/MultiPageReviewActivity", typeof (MultiPageReviewActivity));
	}
}
