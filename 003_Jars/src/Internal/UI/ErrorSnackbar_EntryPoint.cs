/*
 * Exposes a Java RelativeLayout subclass to managed code, including three int constants, three
 * instance actions, two static factories and a nested Java enum for placement. Calls from managed
 * code go out through the shared _members table, using ids that combine a method name with its JNI
 * signature. Calls coming back from Java into Hide, Show or ShowWithoutAnimation reach managed
 * overrides through a connector method named in each Register attribute. That connector lazily
 * builds a delegate, caches it in a static field, and points it at an n_ method that finds the
 * managed peer for the Java handle. The factories turn strings into Java strings, call Java, and
 * wrap the returned object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.UI
{
    [global::Android.Runtime.Register("net/eldarel/android/vision/internal/ui/ErrorSnackbar", DoNotGenerateAcw = true)]
    public class ErrorSnackbar : global::Android.Widget.RelativeLayout
    {
        /// <summary>
        /// The value is int.MaxValue, 2147483647, the largest value an int can hold.
        /// </summary>
        [global::Android.Runtime.Register("LENGTH_INDEFINITE")]
        public const int LengthIndefinite = (int)2147483647;

        /// <summary>
        /// The Register attributes on these constants map each one to the Java field of the same
        /// upper-case name.
        /// </summary>
        [global::Android.Runtime.Register("LENGTH_LONG")]
        public const int LengthLong = (int)4000;

        [global::Android.Runtime.Register("LENGTH_SHORT")]
        public const int LengthShort = (int)2000;

        /// <summary>
        /// Handle of the Java class found through _members; `new` hides RelativeLayout's member of
        /// the same name.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Cached delegate for Java-to-managed calls of hide; stays null until GetHideHandler first
        /// runs.
        /// </summary>
        static global::System.Delegate cb_hide;

        /// <summary>
        /// Gives the base class this type's member table, so the method ids used below resolve
        /// against this Java class.
        /// </summary>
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

        /// <summary>
        /// Adopts an existing Java object; the static factories and the n_ callbacks receive peers
        /// through this route when they wrap a handle.
        /// </summary>
        protected ErrorSnackbar(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe ErrorSnackbar(global::Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a Java instance already bound this peer during activation, a second one must not
            // be created, so the constructor returns early.
            if (((global::Java.Lang.Object)(this)).Handle != IntPtr.Zero)
                return;

            // Null context becomes a zero handle, which Java receives as null.
            var __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(context)).Handle);
            // StartCreateInstance allocates the Java object for the actual managed type, SetHandle
            // takes over the local reference, and FinishCreateInstance then runs the Java
            // constructor; binding must come before the constructor runs.
            var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __args);
        }

        [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe ErrorSnackbar(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (((global::Java.Lang.Object)(this)).Handle != IntPtr.Zero)
                return;

            // Arguments must follow the JNI signature's order: context first, then attrs.
            var __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(context)).Handle);
            __args[1] = new JniArgumentValue((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(attrs)).Handle);
            var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
        }

        [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe ErrorSnackbar(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (((global::Java.Lang.Object)(this)).Handle != IntPtr.Zero)
                return;

            // defStyleAttr is sent as a plain int in the third slot; the two references before it
            // follow the same null-to-zero rule.
            var __args = stackalloc JniArgumentValue[3];
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(context)).Handle);
            __args[1] = new JniArgumentValue((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(attrs)).Handle);
            __args[2] = new JniArgumentValue(defStyleAttr);
            var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
        }

        /// <summary>
        /// Connector named in Hide's Register attribute; the runtime calls it to get the delegate
        /// that Java uses for hide when a managed subclass overrides Hide. The first call builds
        /// the delegate and later calls reuse the cached one.
        /// </summary>
        private static global::System.Delegate GetHideHandler()
        {
            if (cb_hide == null)
                cb_hide = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Hide);
            return cb_hide;
        }

        /// <summary>
        /// Entry from Java: looks up the managed peer for native__this without taking ownership of
        /// a reference Java still holds, then calls Hide virtually so a managed override runs.
        /// </summary>
        private static void n_Hide(IntPtr jnienv, IntPtr native__this)
        {
            global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Hide();
        }

        /// <summary>
        /// Lazily filled cache, same pattern as cb_hide, used by GetShowWithoutAnimationHandler.
        /// </summary>
        static Delegate cb_showWithoutAnimation;

        static Delegate cb_show;

        /// <summary>
        /// The third Register argument names the connector that routes Java calls back to managed
        /// overrides.
        /// </summary>
        [global::Android.Runtime.Register("hide", "()V", "GetHideHandler")]
        public virtual unsafe void Hide()
        {
            // The id string is the Java method name, a dot, and the JNI signature; null means
            // there are no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod("hide.()V", this, null);
        }

        /// <summary>
        /// Static Java call that takes the layout to act on; a null parentView is sent as a zero
        /// handle.
        /// </summary>
        [global::Android.Runtime.Register("hideExisting", "(Landroid/widget/RelativeLayout;)V", "")]
        public static unsafe void HideExisting(global::Android.Widget.RelativeLayout parentView)
        {
            var __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((parentView == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(parentView)).Handle);
            _members.StaticMethods.InvokeVoidMethod("hideExisting.(Landroid/widget/RelativeLayout;)V", __args);
        }

        [global::Android.Runtime.Register("make", "(Landroid/content/Context;Landroid/widget/RelativeLayout;Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;I)Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar Make(global::Android.Content.Context context, global::Android.Widget.RelativeLayout parentView, string message, string buttonTitle, global::Android.Views.View.IOnClickListener onClickListener, int duration)
        {
            // The id must match the Register signature exactly: six parameters, returning the Java
            // ErrorSnackbar type.
            const string __id = "make.(Landroid/content/Context;Landroid/widget/RelativeLayout;Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;I)Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar;";
            // Both strings become Java local references that must be freed; the finally block
            // below deletes them whether the call returns or throws.
            IntPtr native_message = JNIEnv.NewString(message);
            IntPtr native_buttonTitle = JNIEnv.NewString(buttonTitle);
            try
            {
                // Slot order matches the signature: context, parentView, message, buttonTitle,
                // onClickListener, duration; each object reference is a handle, with null sent as
                // zero.
                var __args = stackalloc JniArgumentValue[6];
                __args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) (context)).Handle);
                __args [1] = new JniArgumentValue (parentView == null ? IntPtr.Zero : ((global::Java.Lang.Object) (parentView)).Handle);
                __args [2] = new JniArgumentValue (native_message);
                __args [3] = new JniArgumentValue (native_buttonTitle);
                __args [4] = new JniArgumentValue (onClickListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) (onClickListener)).Handle);
                __args [5] = new JniArgumentValue (duration);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                // The Java result arrives as a local reference; TransferLocalRef lets the returned
                // wrapper take it over, so no separate delete is needed.
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_message);
                JNIEnv.DeleteLocalRef(native_buttonTitle);
            }
        }

        /// <summary>
        /// Same as the other Make, with a Position inserted after parentView.
        /// </summary>
        [global::Android.Runtime.Register("make", "(Landroid/content/Context;Landroid/widget/RelativeLayout;Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;I)Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar Make(global::Android.Content.Context context, global::Android.Widget.RelativeLayout parentView, global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position position, string message, string buttonTitle, global::Android.Views.View.IOnClickListener onClickListener, int duration)
        {
            const string __id = "make.(Landroid/content/Context;Landroid/widget/RelativeLayout;Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;I)Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar;";
            IntPtr native_message = JNIEnv.NewString(message);
            IntPtr native_buttonTitle = JNIEnv.NewString(buttonTitle);
            try
            {
                // Seven slots: position sits at index 2, so message, buttonTitle, onClickListener
                // and duration each move up one from the six-argument overload.
                var __args = stackalloc JniArgumentValue[7];
                __args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) (context)).Handle);
                __args [1] = new JniArgumentValue (parentView == null ? IntPtr.Zero : ((global::Java.Lang.Object) (parentView)).Handle);
                // Position is a Java enum object and goes over as its handle; null becomes zero.
                __args [2] = new JniArgumentValue (position == null ? IntPtr.Zero : ((global::Java.Lang.Object) (position)).Handle);
                __args [3] = new JniArgumentValue (native_message);
                __args [4] = new JniArgumentValue (native_buttonTitle);
                __args [5] = new JniArgumentValue (onClickListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) (onClickListener)).Handle);
                __args [6] = new JniArgumentValue (duration);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Frees only the two strings made here; references owned by the caller's objects
                // are left alone.
                JNIEnv.DeleteLocalRef(native_message);
                JNIEnv.DeleteLocalRef(native_buttonTitle);
            }
        }

        /// <summary>
        /// Connector named in Show's Register attribute; builds the delegate on first use and
        /// caches it in cb_show.
        /// </summary>
        private static global::System.Delegate GetShowHandler()
        {
            if (cb_show == null)
                cb_show = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Show);
            return cb_show;
        }

        /// <summary>
        /// Java-side calls of show land here; the peer is looked up without ownership and Show is
        /// invoked virtually.
        /// </summary>
        private static void n_Show(IntPtr jnienv, IntPtr native__this)
        {
            global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Show();
        }

        /// <summary>
        /// Connector for ShowWithoutAnimation; the same lazy cache pattern fills
        /// cb_showWithoutAnimation.
        /// </summary>
        private static global::System.Delegate GetShowWithoutAnimationHandler()
        {
            if (cb_showWithoutAnimation == null)
                cb_showWithoutAnimation = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ShowWithoutAnimation);
            return cb_showWithoutAnimation;
        }

        /// <summary>
        /// Resolves the managed peer for the Java object and calls its ShowWithoutAnimation,
        /// reaching any managed override.
        /// </summary>
        private static void n_ShowWithoutAnimation(IntPtr jnienv, IntPtr native__this)
        {
            global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowWithoutAnimation();
        }

        [global::Android.Runtime.Register("show", "()V", "GetShowHandler")]
        public virtual unsafe void Show()
        {
            // Virtual call into Java through the cached member table; no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod("show.()V", this, null);
        }

        [global::Android.Runtime.Register("showWithoutAnimation", "()V", "GetShowWithoutAnimationHandler")]
        public virtual unsafe void ShowWithoutAnimation()
        {
            // Same dispatch as Show, but with the showWithoutAnimation method id.
            _members.InstanceMethods.InvokeVirtualVoidMethod("showWithoutAnimation.()V", this, null);
        }

        /// <summary>
        /// Built once per type from the Java class name and the managed type, and shared by every
        /// member of ErrorSnackbar except the nested Position.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/internal/ui/ErrorSnackbar", typeof(ErrorSnackbar));

        /// <summary>
        /// Nested Java enum wrapper used as the position argument of the seven-argument Make; it
        /// has its own member table.
        /// </summary>
        [global::Android.Runtime.Register("net/eldarel/android/vision/internal/ui/ErrorSnackbar$Position", DoNotGenerateAcw = true)]
        public sealed class Position : global::Java.Lang.Enum
        {
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::Android.Runtime.Register("BOTTOM")]
            public static global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position Bottom
            {
                get
                {
                    // Each read fetches the Java static field again and wraps the returned local
                    // reference, which the wrapper takes over.
                    return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position>(_members.StaticFields.GetObjectValue("BOTTOM.Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register("TOP")]
            public static global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position Top
            {
                get
                {
                    // Same lookup as Bottom, with the TOP field id.
                    return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position>(_members.StaticFields.GetObjectValue("TOP.Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Points the base class at the enum's own Java class instead of the outer
            /// ErrorSnackbar's.
            /// </summary>
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal because instances come only from Java's fixed enum constants, wrapped
            /// through this constructor.
            /// </summary>
            internal Position(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;", "")]
            public static unsafe global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position ValueOf(string name)
            {
                const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;";
                // The name becomes a Java local string, deleted in finally once the call returns
                // or throws.
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    var __args = stackalloc JniArgumentValue[1];
                    __args [0] = new JniArgumentValue (native_name);
                    // Java's Enum.valueOf throws IllegalArgumentException when no constant has
                    // that exact name.
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            [global::Android.Runtime.Register("values", "()[Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;", "")]
            public static unsafe global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position[] Values()
            {
                const string __id = "values.()[Lnet/eldarel/android/vision/internal/ui/ErrorSnackbar$Position;";
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                // GetArray copies the returned Java array into a managed Position array and takes
                // over the local reference to it.
                return (global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Net.Eldarel.Android.Vision.Internal.UI.ErrorSnackbar.Position));
            }

            /// <summary>
            /// Separate table for the nested Java class; its name uses the `$` that JNI uses for
            /// inner classes.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/internal/ui/ErrorSnackbar$Position", typeof(Position));
        }
    }
}
