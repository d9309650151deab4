using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Android.Content;

namespace Net.Eldarel.Android.Vision.Requirements
{
    /// <summary>
    /// <para> Defines the requirements for using Eldarel Vision Library that have to be fulfilled in order to function properly. They are checked in the <c><see cref="M:Net.Eldarel.Android.Vision.Requirements.EldarelVisionRequirements.CheckRequirements(Android.Content.Context)" /></c> method.</para>
    /// </summary>
    /// <java-name>
    /// net/eldarel/android/vision/requirements/EldarelVisionRequirements
    /// </java-name>
    [global::Android.Runtime.Register("net/eldarel/android/vision/requirements/EldarelVisionRequirements", DoNotGenerateAcw=true)]
    public sealed class EldarelVisionRequirements : global::Java.Lang.Object
    {
        /// <summary>
        /// Exposes the JNI class handle to other wrapper types. The handle belongs to _members and
        /// must not be released by callers.
        /// </summary>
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
        /// Used by the runtime to wrap an instance that already exists in Java. No public
        /// constructor is shown, so managed code cannot create one itself.
        /// </summary>
        internal EldarelVisionRequirements(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// <para>Returns a report for each Eldarel Vision Library requirement.</para>
        /// </summary>
        /// <returns>
        /// <para><c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementsReport" /></c> object containing a list of <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementReport" /></c> objects - one for each requirement.</para>
        /// </returns>
        /// <java-name>
        /// checkRequirements
        /// </java-name>
        [global::Android.Runtime.Register("checkRequirements", "(Landroid/content/Context;)Lnet/eldarel/android/vision/requirements/RequirementsReport;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Requirements.RequirementsReport CheckRequirements(global::Android.Content.Context context)
        {
            const string __id = "checkRequirements.(Landroid/content/Context;)Lnet/eldarel/android/vision/requirements/RequirementsReport;";
            var __args = stackalloc JniArgumentValue[1];
            // A null context is sent to Java as a null reference; the cast assumes any non-null
            // Context is a Java.Lang.Object.
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
            // The returned reference is owned by the wrapper. A null result from Java comes back
            // as null.
            return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementsReport>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/requirements/EldarelVisionRequirements", typeof(EldarelVisionRequirements));
    }
}
