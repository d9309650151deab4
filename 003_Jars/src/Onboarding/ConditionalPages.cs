/*
 * Exposes a Java enum to managed code: one constant, the usual valueOf and values lookups, and a
 * static call that returns a list of onboarding pages. Each member finds its JNI field or method
 * through the shared static _members table, using a "name.signature" key. Each returned local
 * reference is wrapped in a managed object that takes it over. No member keeps per-instance state,
 * so the calls may be made in any order.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System.Collections.Generic;

namespace Net.Eldarel.Android.Vision.Onboarding
{
    /// <summary>
    /// Maps this type onto the existing Java class named here, so no new Java class is produced for
    /// it.
    /// </summary>
    [global::Android.Runtime.Register("net/eldarel/android/vision/onboarding/ConditionalPages", DoNotGenerateAcw=true)]
    public sealed class ConditionalPages : global::Java.Lang.Enum
    {

        [global::Android.Runtime.Register("MULTI_PAGE")]
        public static global::Net.Eldarel.Android.Vision.Onboarding.ConditionalPages MultiPage {
            get {
                // The key joins the Java field name and its type descriptor, and _members uses it
                // to find the JNI field id.
                const string __id = "MULTI_PAGE.Lnet/eldarel/android/vision/onboarding/ConditionalPages;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                // TransferLocalRef hands the local reference from the field read to the returned
                // wrapper. Each read goes back to Java rather than keeping the constant in a
                // managed field.
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.ConditionalPages>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.Register("asArrayList", "()Ljava/util/ArrayList;", "")]
        public static unsafe global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> AsArrayList()
        {
            const string __id = "asArrayList.()Ljava/util/ArrayList;";
            // A null argument pointer is passed because the Java method takes no parameters.
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // FromJniHandle wraps the returned Java ArrayList as an IList, so element access goes
            // through JNI to that Java list.
            return global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }
        internal static IntPtr class_ref {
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
        /// The runtime calls this to wrap an existing Java constant; the transfer flag says whether
        /// the wrapper takes over the reference it is given.
        /// </summary>
        internal ConditionalPages(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/onboarding/ConditionalPages;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Onboarding.ConditionalPages ValueOf(string name)
        {
            // The name becomes a Java string local reference, which the finally block deletes even
            // when valueOf throws. Java's Enum.valueOf throws for a name that matches no constant
            // exactly.
            IntPtr native_name = JNIEnv.NewString(name);
            try {
                const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/onboarding/ConditionalPages;";
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.ConditionalPages>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        [global::Android.Runtime.Register("values", "()[Lnet/eldarel/android/vision/onboarding/ConditionalPages;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Onboarding.ConditionalPages[] Values()
        {
            const string __id = "values.()[Lnet/eldarel/android/vision/onboarding/ConditionalPages;";
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // GetArray builds a managed array of wrappers from the Java array, and
            // TransferLocalRef releases the array reference afterwards.
            return (global::Net.Eldarel.Android.Vision.Onboarding.ConditionalPages[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Net.Eldarel.Android.Vision.Onboarding.ConditionalPages));
        }

        /// <summary>
        /// Every member in this class uses this table, which binds the Java class name to this
        /// managed type and looks up field and method ids by key.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/onboarding/ConditionalPages", typeof(ConditionalPages));
    }
}
