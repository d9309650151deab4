/*
 * Wraps the Java object returned by the requirement check. It exposes an overall pass flag and the
 * list of individual RequirementReport objects. As with RequirementReport, each getter works in
 * two directions. Managed callers go through _members into Java. Java calls on a managed subclass
 * come back through a lazily created delegate and a static n_ method, which reads the overridable
 * managed property. The list crosses JNI as a java.util.List in both directions.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Requirements
{
    /// <summary>
    /// <para>Abstraction the represents a collection of <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementReport" /></c> checks.</para>
    /// </summary>
    /// <java-name>
    /// net/eldarel/android/vision/requirements/RequirementsReport
    /// </java-name>
    [global::Android.Runtime.Register("net/eldarel/android/vision/requirements/RequirementsReport", DoNotGenerateAcw=true)]
    public class RequirementsReport : global::Java.Lang.Object
    {
        /// <summary>
        /// Each of these two fields holds one callback delegate, created on first request by its
        /// handler method and then reused.
        /// </summary>
        static Delegate cb_isFulfilled;
        static Delegate cb_getRequirementReports;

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

        protected RequirementsReport(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

#pragma warning disable 0169
        /// <summary>
        /// The runtime asks for this delegate when Java calls isFulfilled on a managed subclass of
        /// this report.
        /// </summary>
        static Delegate GetIsFulfilledHandler()
        {
            if (cb_isFulfilled == null)
                cb_isFulfilled = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>) n_IsFulfilled);
            return cb_isFulfilled;
        }

        /// <summary>
        /// DoNotTransfer leaves the `this` reference with Java, so it stays valid after the lookup
        /// of the managed peer.
        /// </summary>
        static bool n_IsFulfilled(IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Requirements.RequirementsReport>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsFulfilled;
        }
#pragma warning restore 0169

        /// <summary>
        /// <para>Returns the presence or fulfillment of all requirements.</para>
        /// </summary>
        /// <returns>
        /// <para><c>true</c> when all requirements are fulfilled.</para>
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
                // Per the doc comment, the result is true only when every requirement in the
                // collection is fulfilled; the value comes straight from Java.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Returns the delegate behind getRequirementReports for managed subclasses, building it on
        /// the first call.
        /// </summary>
        static Delegate GetGetRequirementReportsHandler()
        {
            if (cb_getRequirementReports == null)
                cb_getRequirementReports = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetRequirementReports);
            return cb_getRequirementReports;
        }

        static IntPtr n_GetRequirementReports(IntPtr jnienv, IntPtr native__this)
        {
            // ToLocalJniHandle turns the managed IList that the subclass returns into a Java list
            // reference that Java can use as a java.util.List.
            return JavaList<Net.Eldarel.Android.Vision.Requirements.RequirementReport>.ToLocalJniHandle(global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Requirements.RequirementsReport>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).RequirementReports);
        }
#pragma warning restore 0169

        /// <summary>
        /// <para>Returns the <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementReport" /></c> of all the requirements.</para>
        /// </summary>
        /// <returns>
        /// <para> a collection of <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementReport" /></c>. May be <c>null</c>.</para>
        /// </returns>
        /// <java-name>
        /// getRequirementReports
        /// </java-name>
        public virtual unsafe global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Requirements.RequirementReport> RequirementReports
        {
            [global::Android.Runtime.Register("getRequirementReports", "()Ljava/util/List;", "GetGetRequirementReportsHandler")]
            get
            {
                const string __id = "getRequirementReports.()Ljava/util/List;";
                // The key's descriptor is the interface java.util.List, so any Java List
                // implementation may come back.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // FromJniHandle wraps the Java list as an IList of RequirementReport, so reading
                // elements goes through JNI. Per the doc comment, the result may be null.
                return global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Vision.Requirements.RequirementReport>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Binds the Java class name to this type for the isFulfilled and getRequirementReports
        /// lookups.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/requirements/RequirementsReport", typeof(RequirementsReport));
    }
}
