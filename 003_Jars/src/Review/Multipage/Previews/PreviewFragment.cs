/*
 * Exposes a Java preview fragment, a support-library Fragment subclass, to managed code. The
 * nested ErrorButtonAction type wraps a Java enum whose DELETE and RETRY constants, valueOf and
 * values are all read through JNI on each access. The outer class offers a no-argument constructor
 * and a CreateInstance factory that takes a document, an error message and an error button action.
 * It also has a virtual RotateImageViewBy that a managed subclass may override, in which case Java
 * calls reach the override through n_RotateImageViewBy_IZ. All Java access goes through the static
 * _members lookup table.
 */
using System;
using Android.Runtime;
using Android.Support.V4.App;
using Java.Interop;
using Net.Eldarel.Android.Vision.Document;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{

    [global::Android.Runtime.RegisterAttribute("net/eldarel/android/vision/review/multipage/previews/PreviewFragment", DoNotGenerateAcw = true)]
    public class PreviewFragment : Fragment
    {
        /// <summary>
        /// Wraps the Java PreviewFragment$ErrorButtonAction enum; its values are read from Java
        /// rather than built in managed code.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("net/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction", DoNotGenerateAcw = true)]
        public sealed class ErrorButtonAction : global::Java.Lang.Enum
        {
            [global::Android.Runtime.RegisterAttribute("DELETE")]
            public static global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction Delete
            {
                get
                {
                    // Each read fetches the DELETE static field by name and type signature and
                    // wraps the returned local reference; nothing is cached on the managed side.
                    global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction>(_members.StaticFields.GetObjectValue("DELETE.Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;").Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.RegisterAttribute("RETRY")]
            public static global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction Retry
            {
                get
                {
                    // Same as Delete, but for the RETRY constant.
                    global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction>(_members.StaticFields.GetObjectValue("RETRY.Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;").Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction", typeof(ErrorButtonAction));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            internal ErrorButtonAction(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [global::Android.Runtime.RegisterAttribute("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;", "")]
            public static unsafe global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction ValueOf(string name)
            {
                // The name is copied into a new Java string whose local reference is released in
                // the finally block. This happens even when valueOf throws, for example for a name
                // that matches no constant.
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_name);
                    var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;", __args);
                    return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            [global::Android.Runtime.RegisterAttribute("values", "()[Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;", "")]
            public static unsafe global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction[] Values()
            {
                // values() returns a fresh Java array, which GetArray converts to a managed
                // ErrorButtonAction array while taking over the local reference.
                return (global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction));
            }

        }

        /// <summary>
        /// Keyed by the Java class name, this member table resolves the constructor, the static
        /// createInstance and the virtual rotateImageViewBy used by this class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/review/multipage/previews/PreviewFragment", typeof(PreviewFragment));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            // Both threshold members report the declared Java class and managed type rather than
            // any subclass.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when wrapping a Java object that already exists; the transfer value decides whether
        /// the wrapper takes over the given reference.
        /// </summary>
        protected PreviewFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static Delegate cb_rotateImageViewBy_IZ;

        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public unsafe PreviewFragment() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means a Java object already exists and is bound to this wrapper, so
            // creating another would produce a second Java instance.
            if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                return ;

            {
                // Passing GetType() lets a managed subclass create its own Java peer class instead
                // of the base PreviewFragment. The handle is set before FinishCreateInstance, so
                // the Java constructor runs on an object this wrapper already owns.
                JniObjectReference __r = _members.InstanceMethods.StartCreateInstance("()V", ((global::Java.Lang.Object)this).GetType(), null);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
        }

        [global::Android.Runtime.RegisterAttribute("createInstance", "(Lnet/eldarel/android/vision/document/ImageDocument;Ljava/lang/String;Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;)Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment CreateInstance(global::Net.Eldarel.Android.Vision.Document.ImageDocument document, string errorMessage, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction errorButtonAction)
        {
            // The message becomes a Java string local reference, which is freed in the finally
            // block whether or not createInstance succeeds.
            IntPtr native_errorMessage = JNIEnv.NewString(errorMessage);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                // A null document or errorButtonAction is sent to Java as a null reference,
                // leaving its handling to the Java factory.
                __args[0] = new JniArgumentValue(document == null ? IntPtr.Zero : ((global::Java.Lang.Object)document).Handle);
                __args[1] = new JniArgumentValue(native_errorMessage);
                __args[2] = new JniArgumentValue(errorButtonAction == null ? IntPtr.Zero : ((global::Java.Lang.Object)errorButtonAction).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("createInstance.(Lnet/eldarel/android/vision/document/ImageDocument;Ljava/lang/String;Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;)Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment;", __args);
                // The factory's result is a local reference, and TransferLocalRef lets the
                // returned wrapper own it.
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_errorMessage);
            }
        }

        /// <summary>
        /// Named in RotateImageViewBy's Register attribute, this returns a cached, wrapped delegate
        /// that Java uses to call into managed code when a managed subclass overrides the method.
        /// </summary>
        static Delegate GetRotateImageViewBy_IZHandler()
        {
            if (cb_rotateImageViewBy_IZ == null)
                cb_rotateImageViewBy_IZ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int, bool>)n_RotateImageViewBy_IZ);
            return cb_rotateImageViewBy_IZ;
        }

        static void n_RotateImageViewBy_IZ(IntPtr jnienv, IntPtr native__this, int degrees, bool animated)
        {
            // Looks up the managed wrapper for the Java receiver without taking its reference,
            // then calls the virtual method so any managed override runs.
            global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RotateImageViewBy(degrees, animated);
        }

        [global::Android.Runtime.RegisterAttribute("rotateImageViewBy", "(IZ)V", "GetRotateImageViewBy_IZHandler")]
        public virtual unsafe void RotateImageViewBy(int degrees, bool animated)
        {
            // degrees and animated are passed to Java unchanged, so a call with 90 and true sends
            // exactly those values.
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(degrees);
            __args[1] = new JniArgumentValue(animated);
            // InvokeVirtualVoidMethod resolves the Java method by name and the (IZ)V signature
            // through the shared member table.
            _members.InstanceMethods.InvokeVirtualVoidMethod("rotateImageViewBy.(IZ)V", this, __args);
        }

    }
}
