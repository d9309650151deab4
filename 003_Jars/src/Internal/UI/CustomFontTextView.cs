/*
 * Wraps a Java text view class as a managed subclass of AppCompatTextView, linked through JNI.
 * Each public constructor asks the Java side to build a new instance with the matching Java
 * constructor signature and binds the returned handle to this object. The protected constructor
 * instead adopts a Java object that already exists. The static _members table supplies the Java
 * class and the constructor lookups that all of them use.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.UI
{
    [global::Android.Runtime.Register("net/eldarel/android/vision/internal/ui/CustomFontTextView", DoNotGenerateAcw = true)]
    public class CustomFontTextView : global::Android.Support.V7.Widget.AppCompatTextView
    {
        /// <summary>
        /// Handle of the Java class found through _members; `new` hides the parent's member of the
        /// same name, so code in this class gets this Java class and not AppCompatTextView's.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base Java.Lang.Object this class's member table, so JNI lookups made for this
        /// peer resolve against this Java class rather than a parent's.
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
        /// Adopts an existing Java object; transfer tells whether this peer takes over the given
        /// reference or leaves it with the caller.
        /// </summary>
        protected CustomFontTextView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe CustomFontTextView(global::Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The handle is already set when the Java side made the object first and is now
            // activating this peer; creating a second Java instance would leave the first unbound,
            // so the body stops here.
            if (((global::Java.Lang.Object)(this)).Handle != IntPtr.Zero)
                return;

            // Arguments sit in stack memory in the order of the JNI signature; a null context goes
            // over as a zero handle, which Java receives as null.
            var __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(context)).Handle);
            // Creation happens in two steps: StartCreateInstance allocates the Java object, with
            // GetType() letting a managed subclass get its matching Java class. SetHandle binds it
            // and takes over the local reference, and only then does FinishCreateInstance run the
            // Java constructor on an object this peer already owns.
            var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __args);
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe CustomFontTextView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (((global::Java.Lang.Object)(this)).Handle != IntPtr.Zero)
                return;

            var __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(context)).Handle);
            __args[1] = new JniArgumentValue((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(attrs)).Handle);
            // Same steps as the one-argument constructor; the signature string must match the
            // argument count of two.
            var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe CustomFontTextView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (((global::Java.Lang.Object)(this)).Handle != IntPtr.Zero)
                return;

            var __args = stackalloc JniArgumentValue[3];
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(context)).Handle);
            __args[1] = new JniArgumentValue((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object)(attrs)).Handle);
            // defStyleAttr is passed as a plain int, not a handle.
            __args[2] = new JniArgumentValue(defStyleAttr);
            var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
        }

        /// <summary>
        /// Built once for the type from the JNI class name and the managed type, and shared by
        /// every constructor and property above.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/internal/ui/CustomFontTextView", typeof(CustomFontTextView));
    }
}
