/*
 * Gives managed code access to the DefaultPagesTablet Java enum through JNI. It follows the same
 * pattern as the phone set but adds a fourth constant, LIGHTING. The constant properties, Values
 * and ValueOf go through the shared _members table: they read static fields or call static methods
 * on the Java class, and wrap each returned local reference in a managed peer that takes ownership
 * of it. AsArrayList returns OnboardingPage objects rather than the enum constants. Instances only
 * come from the Java side, and the internal constructor attaches a peer to an existing Java
 * constant.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Onboarding
{
    // Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='DefaultPagesTablet']"
    [global::Android.Runtime.Register("net/eldarel/android/vision/onboarding/DefaultPagesTablet", DoNotGenerateAcw = true)]
    public sealed class DefaultPagesTablet : global::Java.Lang.Enum
    {
        /// <summary>
        /// Each read fetches the static field ALIGN by a key made of the field name, a dot and its
        /// JNI type signature. TransferLocalRef passes the returned local reference to the peer, so
        /// nothing is left to free.
        /// </summary>
        [global::Android.Runtime.Register("ALIGN")]
        public static global::Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet Align
        {
            get
            {
                return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet>(_members.StaticFields.GetObjectValue("ALIGN.Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same lookup and ownership rule as Align, for the FLAT field.
        /// </summary>
        [global::Android.Runtime.Register("FLAT")]
        public static global::Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet Flat
        {
            get
            {
                return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet>(_members.StaticFields.GetObjectValue("FLAT.Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same lookup and ownership rule as Align, for LIGHTING, the constant the phone set lacks.
        /// </summary>
        [global::Android.Runtime.Register("LIGHTING")]
        public static global::Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet Lighting
        {
            get
            {
                return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet>(_members.StaticFields.GetObjectValue("LIGHTING.Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same lookup and ownership rule as Align, for the PARALLEL field.
        /// </summary>
        [global::Android.Runtime.Register("PARALLEL")]
        public static global::Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet Parallel
        {
            get
            {
                return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet>(_members.StaticFields.GetObjectValue("PARALLEL.Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Returns the Java class handle that _members holds, and hides the inherited member of the
        /// same name.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returning the shared table makes base-class field and method lookups resolve against
        /// this Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
        /// which managed type belong to this wrapper. Both are read from _members, so the two
        /// always agree.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Attaches a peer to an existing Java constant. With TransferLocalRef the peer takes over
        /// javaReference; with DoNotTransfer the reference stays with the caller.
        /// </summary>
        internal DefaultPagesTablet(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Created once for the type and shared by every member here. All lookups are keyed on this
        /// JNI class name, so it must match the Java class exactly.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("net/eldarel/android/vision/onboarding/DefaultPagesTablet", typeof(DefaultPagesTablet));

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='DefaultPagesTablet']/method[@name='asArrayList' and count(parameter)=0]"
        [global::Android.Runtime.Register("asArrayList", "()Ljava/util/ArrayList;", "")]
        public static unsafe global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> AsArrayList()
        {
            // The key joins the method name to its JNI signature: no arguments, returning
            // java.util.ArrayList.
            const string __id = "asArrayList.()Ljava/util/ArrayList;";

            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // The ArrayList handle is wrapped as an IList of OnboardingPage, and the wrapper takes
            // ownership of the local reference.
            return global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='DefaultPagesTablet']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet ValueOf(string name)
        {
            const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;";
            // The managed name becomes a new Java string local reference. The finally block always
            // deletes it, even if valueOf throws.
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                // A single stack slot carries the string handle into the static valueOf call.
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // Java's enum valueOf matches names exactly, case included. "LIGHTING" yields the
                // Lighting constant, while "Lighting" matches nothing and makes the Java side
                // throw.
                return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='DefaultPagesTablet']/method[@name='values' and count(parameter)=0]"
        [global::Android.Runtime.Register("values", "()[Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet[] Values()
        {
            const string __id = "values.()[Lnet/eldarel/android/vision/onboarding/DefaultPagesTablet;";

            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // The Java array returned by values becomes a managed DefaultPagesTablet array with
            // one peer per constant, in Java declaration order. The array's local reference is
            // released by the conversion.
            return (Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(Net.Eldarel.Android.Vision.Onboarding.DefaultPagesTablet));
        }

    }
}
