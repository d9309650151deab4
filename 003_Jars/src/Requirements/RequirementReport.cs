/*
 * Wraps a Java object that reports one requirement check: its details text, whether it passed, and
 * which RequirementId it concerns. The class is not sealed and has a protected handle constructor,
 * so managed code may subclass it. Each getter is registered with a handler name. When Java calls
 * the getter on a managed subclass, the runtime asks the matching Get...Handler for a delegate to
 * the static n_ method. That method finds the managed peer and reads its virtual property, which a
 * subclass may override. Calls from managed code go the other way, through _members into the Java
 * method.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Requirements
{
    /// <summary>
    /// <para> A RequirementReport representing the result of checking a framework requirement.</para>
    /// </summary>
    /// <java-name>
    /// net/eldarel/android/vision/requirements/RequirementReport
    /// </java-name>
    [global::Android.Runtime.Register("net/eldarel/android/vision/requirements/RequirementReport", DoNotGenerateAcw=true)]
    public class RequirementReport : global::Java.Lang.Object
    {
        /// <summary>
        /// These three fields hold the callback delegates, each created at most once by its
        /// Get...Handler method and reused on later calls.
        /// </summary>
        static Delegate cb_getDetails;
        static Delegate cb_isFulfilled;
        static Delegate cb_getRequirementId;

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
        /// The runtime calls this to wrap an existing Java report; subclasses must pass the same
        /// two arguments through to it.
        /// </summary>
        protected RequirementReport(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

#pragma warning disable 0169
        /// <summary>
        /// The runtime calls this by the name given in the Register attribute on Details, when it
        /// needs the delegate that Java will call.
        /// </summary>
        static Delegate GetGetDetailsHandler()
        {
            if (cb_getDetails == null)
                cb_getDetails = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetDetails);
            return cb_getDetails;
        }

        /// <summary>
        /// DoNotTransfer leaves the `this` reference with Java. The managed Details string goes
        /// back as a new Java string, and a null string comes back as Java null.
        /// </summary>
        static IntPtr n_GetDetails(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewString(global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Requirements.RequirementReport>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Details);
        }
#pragma warning restore 0169

        /// <summary>
        /// <para>Returns the details of the requirement.</para>
        /// </summary>
        /// <returns>
        /// <para> A string with details of the requirement. May be <c>null</c>.</para>
        /// </returns>
        /// <java-name>
        /// getDetails
        /// </java-name>
        public virtual unsafe string Details
        {
            [global::Android.Runtime.Register("getDetails", "()Ljava/lang/String;", "GetGetDetailsHandler")]
            get
            {
                const string __id = "getDetails.()Ljava/lang/String;";
                // InvokeVirtualObjectMethod makes a virtual Java call only when this object's type
                // is exactly RequirementReport. For a subclass it calls this class's Java method
                // non-virtually, so an override that calls base does not loop back into itself.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // GetString copies the Java string into a managed string and releases the local
                // reference; per the doc comment, the result may be null.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Returns the delegate that Java calls for isFulfilled on managed subclasses, creating it
        /// the first time it is needed.
        /// </summary>
        static Delegate GetIsFulfilledHandler()
        {
            if (cb_isFulfilled == null)
                cb_isFulfilled = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>) n_IsFulfilled);
            return cb_isFulfilled;
        }

        /// <summary>
        /// The Java boolean is passed through unchanged from the managed IsFulfilled property of
        /// the peer.
        /// </summary>
        static bool n_IsFulfilled(IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Requirements.RequirementReport>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsFulfilled;
        }
#pragma warning restore 0169

        /// <summary>
        /// <para>Returns the presence or fulfillment of the requirement.</para>
        /// </summary>
        /// <returns>
        /// <para> <c>true</c> when the requirement is fulfilled.</para>
        /// </returns>
        /// <java-name>
        /// isFulfilled
        /// </java-name>
        public virtual unsafe bool IsFulfilled
        {
            [global::Android.Runtime.Register("isFulfilled", "()Z", "GetIsFulfilledHandler")]
            get
            {
                const string __id = "isFulfilled.()Z";
                // "()Z" is the JNI form of a method with no arguments that returns a boolean, so
                // the result needs no handle conversion.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
        }

#pragma warning disable 0169
        static Delegate GetGetRequirementIdHandler()
        {
            if (cb_getRequirementId == null)
                cb_getRequirementId = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetRequirementId);
            return cb_getRequirementId;
        }

        /// <summary>
        /// ToLocalJniHandle gives Java a fresh local reference to the enum constant, or Java null
        /// if the property returns null.
        /// </summary>
        static IntPtr n_GetRequirementId(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Requirements.RequirementReport>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).RequirementId);
        }
#pragma warning restore 0169

        /// <summary>
        /// <para>Returns the <c><see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementId" /></c> for this report.</para>
        /// </summary>
        /// <returns>
        /// <para> a <c><see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementId" /></c>. May be <c>null</c>.</para>
        /// </returns>
        /// <java-name>
        /// getRequirementId
        /// </java-name>
        public virtual unsafe global::Net.Eldarel.Android.Vision.Requirements.RequirementId RequirementId
        {
            [global::Android.Runtime.Register("getRequirementId", "()Lnet/eldarel/android/vision/requirements/RequirementId;", "GetGetRequirementIdHandler")]
            get
            {
                const string __id = "getRequirementId.()Lnet/eldarel/android/vision/requirements/RequirementId;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // The Java constant is wrapped as a RequirementId; per the doc comment, the result
                // may be null.
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This is the lookup table for this class; subclasses reach the Java methods through it
        /// because of the threshold checks above.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/requirements/RequirementReport", typeof(RequirementReport));
    }
}
