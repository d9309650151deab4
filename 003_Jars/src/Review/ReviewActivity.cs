/*
 * Exposes a Java review activity to C# through JNI, with calls running in two directions. Calls
 * from C# go through public or protected wrappers: each builds a JNI argument array, turns strings
 * and maps into temporary Java local references, invokes the Java method through the shared
 * _members table, and then frees those references. Calls from Java enter through a static n_
 * method. That method finds the C# object for the Java instance, converts each argument and calls
 * the virtual C# method, so a subclass override receives the call. The delegate for each n_ method
 * is created on first request and cached in a static cb_ field. The class also implements the
 * review fragment interface and listener, so it can receive document events and also be handed a
 * listener through SetListener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision;
using Net.Eldarel.Android.Vision.Network.Model;
using AppCompatActivity = Android.Support.V7.App.AppCompatActivity;

namespace Net.Eldarel.Android.Vision.Review
{
    /// <summary>
    /// Ties this class to an existing Java class. DoNotGenerateAcw means no Java wrapper class is
    /// produced for it, so the Java type named here must already exist in the bound library.
    /// </summary>
    [Register("net/eldarel/android/vision/review/ReviewActivity", DoNotGenerateAcw = true)]
    public class ReviewActivity : AppCompatActivity, IReviewFragmentInterface, IReviewFragmentListener
    {
        /// <summary>
        /// Each Register attribute links a constant to the Java static field of that name. C# const
        /// values are copied into every caller when that caller is compiled, so they must equal the
        /// Java values exactly.
        /// </summary>
        [Register("EXTRA_IN_ANALYSIS_ACTIVITY")]
        public const string ExtraInAnalysisActivity = "GV_EXTRA_IN_ANALYSIS_ACTIVITY";
        [Register("EXTRA_IN_BACK_BUTTON_SHOULD_CLOSE_LIBRARY")]
        public const string ExtraInBackButtonShouldCloseLibrary = "GV_EXTRA_IN_BACK_BUTTON_SHOULD_CLOSE_LIBRARY";
        [Register("EXTRA_IN_DOCUMENT")]
        public const string ExtraInDocument = "GV_EXTRA_IN_DOCUMENT";
        [Register("EXTRA_OUT_DOCUMENT")]
        public const string ExtraOutDocument = "GV_EXTRA_OUT_DOCUMENT";
        [Register("EXTRA_OUT_ERROR")]
        public const string ExtraOutError = "GV_EXTRA_OUT_ERROR";
        /// <summary>
        /// The two result codes are different ints (2 and 3), so a receiver can tell an error
        /// result from a no-extractions result by comparing the code.
        /// </summary>
        [Register("RESULT_ERROR")]
        public const int ResultError = 2;
        [Register("RESULT_NO_EXTRACTIONS")]
        public const int ResultNoExtractions = 3;

        /// <summary>
        /// Holds the member lookup for this Java class. Every wrapper below invokes through it,
        /// passing a "name.signature" string such as "onDocumentAnalyzed.()V" to identify the Java
        /// method.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/review/ReviewActivity", typeof(ReviewActivity));

        /// <summary>
        /// Each cb_ field is null until its handler getter runs, and then holds the delegate handed
        /// to the runtime. Keeping the reference in a static field stops the delegate from being
        /// collected while native code can still call it.
        /// </summary>
        private static Delegate cb_onAddDataToResult_Landroid_content_Intent_;
        private static Delegate cb_onDocumentAnalysisError_Ljava_lang_String_;
        private static Delegate cb_onDocumentAnalyzed;
        private static Delegate cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_;
        private static Delegate cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II;
        private static Delegate cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
        private static Delegate cb_onExtractionsAvailable_Ljava_util_Map_;
        private static Delegate cb_onNoExtractionsFound;
        private static Delegate cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_;
        private static Delegate cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_;
        private static Delegate cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
        private static Delegate cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
        private static Delegate cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_;

        /// <summary>
        /// Raw JNI class handle for the Java class. It is read from _members, so it refers to the
        /// same class the wrappers invoke on.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returning the shared _members lets the base types route their own calls through this
        /// class's member lookup.
        /// </summary>
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType give the runtime this class's Java and C# types, so it
        /// can tell an instance of exactly this class from one of a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when the runtime wraps a Java object that already exists. transfer decides whether
        /// this peer takes over javaReference or leaves it to its current owner.
        /// </summary>
        protected ReviewActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe ReviewActivity() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means a Java object is already bound to this instance, for example
            // when Java created the activity, so creating a second one here would be wrong.
            if (Handle != IntPtr.Zero)
            {
                return;
            }
            // Passing GetType() rather than typeof(ReviewActivity) lets a managed subclass get a
            // Java object of its own class.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // TransferLocalRef hands ownership of the local reference from StartCreateInstance to
            // this peer. Storing the handle before FinishCreateInstance means the peer is already
            // bound when the Java constructor runs.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// The runtime finds this getter through the third argument of the Register attribute on
        /// OnAddDataToResult and calls it when a managed subclass overrides that method.
        /// </summary>
        [Obsolete]
        private static Delegate GetOnAddDataToResult_Landroid_content_Intent_Handler()
        {
            if (cb_onAddDataToResult_Landroid_content_Intent_ == null)
            {
                // The Action type lists the native parameters in order: the JNI environment, the
                // Java this, and one object argument. CreateDelegate wraps the call so that a
                // managed exception is handled at the JNI boundary.
                cb_onAddDataToResult_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnAddDataToResult_Landroid_content_Intent_);
            }
            return cb_onAddDataToResult_Landroid_content_Intent_;
        }

        [Obsolete]
        private static void n_OnAddDataToResult_Landroid_content_Intent_(IntPtr jnienv, IntPtr native__this, IntPtr native_result)
        {
            // DoNotTransfer is used because the references passed into a native method belong to
            // the current JNI call frame, so the wrapper must not delete them.
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Intent result = Java.Lang.Object.GetObject<Intent>(native_result, JniHandleOwnership.DoNotTransfer);
            // Calling through the virtual method means a subclass override runs when Java invokes
            // onAddDataToResult.
            activity.OnAddDataToResult(result);
        }

        [Obsolete("deprecated")]
        [Register("onAddDataToResult", "(Landroid/content/Intent;)V", "GetOnAddDataToResult_Landroid_content_Intent_Handler")]
        public virtual unsafe void OnAddDataToResult(Intent result)
        {
            // One stack slot for the single argument. A null Intent is passed as IntPtr.Zero,
            // which Java receives as null.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(result == null ? IntPtr.Zero : result.Handle);
            // On an instance of exactly this class the call is dispatched virtually. On a managed
            // subclass it is made non-virtually, so an override that calls base.OnAddDataToResult
            // reaches the Java code instead of calling itself again.
            _members.InstanceMethods.InvokeVirtualVoidMethod("onAddDataToResult.(Landroid/content/Intent;)V", this, args);
        }

        [Obsolete]
        private static Delegate GetOnDocumentAnalysisError_Ljava_lang_String_Handler()
        {
            if (cb_onDocumentAnalysisError_Ljava_lang_String_ == null)
            {
                cb_onDocumentAnalysisError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnDocumentAnalysisError_Ljava_lang_String_);
            }
            return cb_onDocumentAnalysisError_Ljava_lang_String_;
        }

        [Obsolete]
        private static void n_OnDocumentAnalysisError_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_message)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the Java string into a C# string before the managed method sees it.
            string message = JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            activity.OnDocumentAnalysisError(message);
        }

        /// <summary>
        /// Unlike the other wrappers this one is protected, so only subclasses can call it.
        /// </summary>
        [Obsolete("deprecated")]
        [Register("onDocumentAnalysisError", "(Ljava/lang/String;)V", "GetOnDocumentAnalysisError_Ljava_lang_String_Handler")]
        protected virtual unsafe void OnDocumentAnalysisError(string message)
        {
            // NewString creates a local reference that nothing else frees. The finally block
            // deletes it even when the Java call throws.
            IntPtr nativeMessage = JNIEnv.NewString(message);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeMessage);
                _members.InstanceMethods.InvokeVirtualVoidMethod("onDocumentAnalysisError.(Ljava/lang/String;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMessage);
            }
        }

        [Obsolete]
        private static Delegate GetOnDocumentAnalyzedHandler()
        {
            if (cb_onDocumentAnalyzed == null)
            {
                cb_onDocumentAnalyzed = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnDocumentAnalyzed);
            }
            return cb_onDocumentAnalyzed;
        }

        [Obsolete]
        private static void n_OnDocumentAnalyzed(IntPtr jnienv, IntPtr native__this)
        {
            // Takes no arguments beyond the instance, so the callback has only the environment and
            // this pointers.
            Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnDocumentAnalyzed();
        }

        [Obsolete("deprecated")]
        [Register("onDocumentAnalyzed", "()V", "GetOnDocumentAnalyzedHandler")]
        public virtual unsafe void OnDocumentAnalyzed()
        {
            // null is passed for the argument array because the Java method takes no parameters.
            _members.InstanceMethods.InvokeVirtualVoidMethod("onDocumentAnalyzed.()V", this, null);
        }

        /// <summary>
        /// Built and cached the same way as the other handlers. It is used when a subclass
        /// overrides OnDocumentReviewedAndAnalyzed.
        /// </summary>
        private static Delegate GetOnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_Handler()
        {
            if (cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_ == null)
            {
                cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_);
            }
            return cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_;
        }

        private static void n_OnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_(IntPtr jnienv, IntPtr native__this, IntPtr native_document)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The document arrives as a Java object and is wrapped as the IDocument interface
            // before being passed on.
            IDocument document = Java.Lang.Object.GetObject<IDocument>(native_document, JniHandleOwnership.DoNotTransfer);
            activity.OnDocumentReviewedAndAnalyzed(document);
        }

        [Register("onDocumentReviewedAndAnalyzed", "(Lnet/eldarel/android/vision/Document;)V", "GetOnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_Handler")]
        public virtual unsafe void OnDocumentReviewedAndAnalyzed(IDocument document)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // The cast to Java.Lang.Object is needed to reach Handle. An IDocument implementation
            // that does not derive from Java.Lang.Object makes this cast throw
            // InvalidCastException.
            args[0] = new JniArgumentValue(document == null ? IntPtr.Zero : ((Java.Lang.Object)document).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("onDocumentReviewedAndAnalyzed.(Lnet/eldarel/android/vision/Document;)V", this, args);
        }

        [Obsolete]
        private static Delegate GetOnDocumentWasRotated_Lnet_eldarel_android_vision_Document_IIHandler()
        {
            if (cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II == null)
            {
                // The two int parameters are JNI ints and pass by value without conversion, so the
                // delegate has five parameters: environment, this, document, old rotation and new
                // rotation.
                cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int, int>)n_OnDocumentWasRotated_Lnet_eldarel_android_vision_Document_II);
            }
            return cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II;
        }

        [Obsolete]
        private static void n_OnDocumentWasRotated_Lnet_eldarel_android_vision_Document_II(IntPtr jnienv, IntPtr native__this, IntPtr native_document, int oldRotation, int newRotation)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IDocument document = Java.Lang.Object.GetObject<IDocument>(native_document, JniHandleOwnership.DoNotTransfer);
            activity.OnDocumentWasRotated(document, oldRotation, newRotation);
        }

        [Obsolete("deprecated")]
        [Register("onDocumentWasRotated", "(Lnet/eldarel/android/vision/Document;II)V", "GetOnDocumentWasRotated_Lnet_eldarel_android_vision_Document_IIHandler")]
        public virtual unsafe void OnDocumentWasRotated(IDocument document, int oldRotation, int newRotation)
        {
            // Three slots in the same order as the Java signature (Document, int, int).
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue(document == null ? IntPtr.Zero : ((Java.Lang.Object)document).Handle);
            // The rotation values are passed to Java unchanged. This wrapper does not check their
            // range.
            args[1] = new JniArgumentValue(oldRotation);
            args[2] = new JniArgumentValue(newRotation);
            _members.InstanceMethods.InvokeVirtualVoidMethod("onDocumentWasRotated.(Lnet/eldarel/android/vision/Document;II)V", this, args);
        }

        private static Delegate GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler()
        {
            if (cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == null)
            {
                cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_);
            }
            return cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
        }

        private static void n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_(IntPtr jnienv, IntPtr native__this, IntPtr native_error)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The error object is wrapped as its managed peer class before OnError receives it.
            EldarelVisionError error = Java.Lang.Object.GetObject<EldarelVisionError>(native_error, JniHandleOwnership.DoNotTransfer);
            activity.OnError(error);
        }

        [Register("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler")]
        public virtual unsafe void OnError(EldarelVisionError error)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // A null error reaches Java as null, the same as the other reference arguments.
            args[0] = new JniArgumentValue(error == null ? IntPtr.Zero : error.Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("onError.(Lnet/eldarel/android/vision/EldarelVisionError;)V", this, args);
        }

        private static Delegate GetOnExtractionsAvailable_Ljava_util_Map_Handler()
        {
            if (cb_onExtractionsAvailable_Ljava_util_Map_ == null)
            {
                cb_onExtractionsAvailable_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnExtractionsAvailable_Ljava_util_Map_);
            }
            return cb_onExtractionsAvailable_Ljava_util_Map_;
        }

        private static void n_OnExtractionsAvailable_Ljava_util_Map_(IntPtr jnienv, IntPtr native__this, IntPtr native_extractions)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // FromJniHandle presents the Java Map as an IDictionary with string keys and
            // extraction values, so an override can read it with normal dictionary calls.
            IDictionary<string, EldarelVisionSpecificExtraction> extractions = JavaDictionary<string, EldarelVisionSpecificExtraction>.FromJniHandle(native_extractions, JniHandleOwnership.DoNotTransfer);
            activity.OnExtractionsAvailable(extractions);
        }

        [Register("onExtractionsAvailable", "(Ljava/util/Map;)V", "GetOnExtractionsAvailable_Ljava_util_Map_Handler")]
        public virtual unsafe void OnExtractionsAvailable(IDictionary<string, EldarelVisionSpecificExtraction> extractions)
        {
            // ToLocalJniHandle produces a local reference to a Java Map for the dictionary. The
            // finally block frees it whether or not the call succeeds.
            IntPtr nativeExtractions = JavaDictionary<string, EldarelVisionSpecificExtraction>.ToLocalJniHandle(extractions);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeExtractions);
                _members.InstanceMethods.InvokeVirtualVoidMethod("onExtractionsAvailable.(Ljava/util/Map;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeExtractions);
            }
        }

        [Obsolete]
        private static Delegate GetOnNoExtractionsFoundHandler()
        {
            if (cb_onNoExtractionsFound == null)
            {
                cb_onNoExtractionsFound = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnNoExtractionsFound);
            }
            return cb_onNoExtractionsFound;
        }

        [Obsolete]
        private static void n_OnNoExtractionsFound(IntPtr jnienv, IntPtr native__this)
        {
            // The peer lookup and the virtual call happen in one expression, because there are no
            // arguments to convert.
            Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnNoExtractionsFound();
        }

        [Obsolete("deprecated")]
        [Register("onNoExtractionsFound", "()V", "GetOnNoExtractionsFoundHandler")]
        public virtual unsafe void OnNoExtractionsFound()
        {
            // This deprecated callback sends nothing but the instance to Java.
            _members.InstanceMethods.InvokeVirtualVoidMethod("onNoExtractionsFound.()V", this, null);
        }

        /// <summary>
        /// The two onProceedToAnalysisScreen overloads have different JNI signatures, so each has
        /// its own handler getter, cache field and n_ method. The runtime chooses between them by
        /// the signature given in Register.
        /// </summary>
        private static Delegate GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Handler()
        {
            if (cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_ == null)
            {
                cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_);
            }
            return cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_;
        }

        private static void n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_(IntPtr jnienv, IntPtr native__this, IntPtr native_document)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IDocument document = Java.Lang.Object.GetObject<IDocument>(native_document, JniHandleOwnership.DoNotTransfer);
            activity.OnProceedToAnalysisScreen(document);
        }

        [Register("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Handler")]
        public virtual unsafe void OnProceedToAnalysisScreen(IDocument document)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(document == null ? IntPtr.Zero : ((Java.Lang.Object)document).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("onProceedToAnalysisScreen.(Lnet/eldarel/android/vision/Document;)V", this, args);
        }

        private static Delegate GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_Handler()
        {
            if (cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_ == null)
            {
                cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_);
            }
            return cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_;
        }

        private static void n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_errorMessage)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IDocument document = Java.Lang.Object.GetObject<IDocument>(native_document, JniHandleOwnership.DoNotTransfer);
            // The error message arrives as a second argument and is converted to a C# string
            // alongside the document.
            string errorMessage = JNIEnv.GetString(native_errorMessage, JniHandleOwnership.DoNotTransfer);
            activity.OnProceedToAnalysisScreen(document, errorMessage);
        }

        [Register("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;Ljava/lang/String;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_Handler")]
        public virtual unsafe void OnProceedToAnalysisScreen(IDocument document, string errorMessage)
        {
            IntPtr nativeErrorMessage = JNIEnv.NewString(errorMessage);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(document == null ? IntPtr.Zero : ((Java.Lang.Object)document).Handle);
                args[1] = new JniArgumentValue(nativeErrorMessage);
                _members.InstanceMethods.InvokeVirtualVoidMethod("onProceedToAnalysisScreen.(Lnet/eldarel/android/vision/Document;Ljava/lang/String;)V", this, args);
            }
            finally
            {
                // Deleting the reference here keeps repeated calls from filling the JNI local
                // reference table.
                JNIEnv.DeleteLocalRef(nativeErrorMessage);
            }
        }

        /// <summary>
        /// Follows the same lazy caching pattern for the no-extractions screen callback.
        /// </summary>
        private static Delegate GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler()
        {
            if (cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ == null)
            {
                cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_);
            }
            return cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
        }

        private static void n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_(IntPtr jnienv, IntPtr native__this, IntPtr native_document)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IDocument document = Java.Lang.Object.GetObject<IDocument>(native_document, JniHandleOwnership.DoNotTransfer);
            // Passes the wrapped document to the virtual method, so a subclass can react to the
            // switch to the no-extractions screen.
            activity.OnProceedToNoExtractionsScreen(document);
        }

        [Register("onProceedToNoExtractionsScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler")]
        public virtual unsafe void OnProceedToNoExtractionsScreen(IDocument document)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(document == null ? IntPtr.Zero : ((Java.Lang.Object)document).Handle);
            // The document is the only argument, and null is allowed and reaches Java as null.
            _members.InstanceMethods.InvokeVirtualVoidMethod("onProceedToNoExtractionsScreen.(Lnet/eldarel/android/vision/Document;)V", this, args);
        }

        [Obsolete]
        private static Delegate GetOnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler()
        {
            if (cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_ == null)
            {
                // Cached on first use like every other handler, so later registrations reuse the
                // same delegate.
                cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_);
            }
            return cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
        }

        [Obsolete]
        private static void n_OnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_(IntPtr jnienv, IntPtr native__this, IntPtr native_document)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IDocument document = Java.Lang.Object.GetObject<IDocument>(native_document, JniHandleOwnership.DoNotTransfer);
            // The document is wrapped before the call, so an override receives an IDocument rather
            // than a raw handle.
            activity.OnShouldAnalyzeDocument(document);
        }

        [Obsolete("deprecated")]
        [Register("onShouldAnalyzeDocument", "(Lnet/eldarel/android/vision/Document;)V", "GetOnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler")]
        public virtual unsafe void OnShouldAnalyzeDocument(IDocument document)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(document == null ? IntPtr.Zero : ((Java.Lang.Object)document).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("onShouldAnalyzeDocument.(Lnet/eldarel/android/vision/Document;)V", this, args);
        }

        /// <summary>
        /// Supplies the native callback for setListener when a managed subclass overrides
        /// SetListener.
        /// </summary>
        private static Delegate GetSetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_Handler()
        {
            if (cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ == null)
            {
                cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_);
            }
            return cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_;
        }

        private static void n_SetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            ReviewActivity activity = Java.Lang.Object.GetObject<ReviewActivity>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the Java listener as the IReviewFragmentListener interface, so C# code can
            // call its methods.
            IReviewFragmentListener listener = Java.Lang.Object.GetObject<IReviewFragmentListener>(native_listener, JniHandleOwnership.DoNotTransfer);
            activity.SetListener(listener);
        }

        [Register("setListener", "(Lnet/eldarel/android/vision/review/ReviewFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_Handler")]
        public virtual unsafe void SetListener(IReviewFragmentListener listener)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // The activity can pass itself here, because it both implements
            // IReviewFragmentListener and derives from Java.Lang.Object through AppCompatActivity,
            // so the cast to reach Handle succeeds.
            args[0] = new JniArgumentValue(listener == null ? IntPtr.Zero : ((Java.Lang.Object)listener).Handle);
            // Reaches the Java setListener with the listener handle. A null listener is sent to
            // Java as null.
            _members.InstanceMethods.InvokeVirtualVoidMethod("setListener.(Lnet/eldarel/android/vision/review/ReviewFragmentListener;)V", this, args);
        }
    }
}
