/*
 * Binds the Java enum that labels each requirement check, exposing six constants as static
 * properties plus valueOf and values. Each property read fetches the static field over JNI and
 * wraps it. The wrapper then owns the returned local reference. All lookups go through the single
 * static _members table, keyed by strings that join a member name with its JNI type descriptor.
 * Wrappers reach managed code through these properties or through the (IntPtr, JniHandleOwnership)
 * constructor, which the runtime uses for references coming from Java, such as the RequirementId
 * of a RequirementReport.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Requirements
{
    /// <summary>
    /// <para>Abstraction that represents the different <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementId" /></c> that will be checked. It is assigned to every <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementReport" /></c> to represent each check performed.</para>
    /// </summary>
    /// <java-name>
    /// net/eldarel/android/vision/requirements/RequirementId
    /// </java-name>
    [global::Android.Runtime.Register("net/eldarel/android/vision/requirements/RequirementId", DoNotGenerateAcw=true)]
    public sealed class RequirementId : global::Java.Lang.Enum
    {

        /// <summary>
        /// The attribute ties this property to the Java static field CAMERA, so the binding
        /// resolves the field by that exact name.
        /// </summary>
        [global::Android.Runtime.Register("CAMERA")]
        public static global::Net.Eldarel.Android.Vision.Requirements.RequirementId Camera {
            get {
                const string __id = "CAMERA.Lnet/eldarel/android/vision/requirements/RequirementId;";
                // The read goes through JNI on each call; the key's descriptor must match the
                // field's declared type, or the field lookup fails.
                var __v = _members.StaticFields.GetObjectValue(__id);
                // GetObject turns the local reference into a RequirementId wrapper, and
                // TransferLocalRef lets the wrapper release that reference.
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// CAMERA_FLASH is read the same way as Camera, differing only in the field name inside the
        /// key.
        /// </summary>
        [global::Android.Runtime.Register("CAMERA_FLASH")]
        public static global::Net.Eldarel.Android.Vision.Requirements.RequirementId CameraFlash {
            get {
                const string __id = "CAMERA_FLASH.Lnet/eldarel/android/vision/requirements/RequirementId;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// CAMERA_FOCUS is read the same way as the other constants.
        /// </summary>
        [global::Android.Runtime.Register("CAMERA_FOCUS")]
        public static global::Net.Eldarel.Android.Vision.Requirements.RequirementId CameraFocus {
            get {
                const string __id = "CAMERA_FOCUS.Lnet/eldarel/android/vision/requirements/RequirementId;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// CAMERA_PERMISSION is read the same way as the other constants.
        /// </summary>
        [global::Android.Runtime.Register("CAMERA_PERMISSION")]
        public static global::Net.Eldarel.Android.Vision.Requirements.RequirementId CameraPermission {
            get {
                const string __id = "CAMERA_PERMISSION.Lnet/eldarel/android/vision/requirements/RequirementId;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// CAMERA_RESOLUTION is read the same way as the other constants.
        /// </summary>
        [global::Android.Runtime.Register("CAMERA_RESOLUTION")]
        public static global::Net.Eldarel.Android.Vision.Requirements.RequirementId CameraResolution {
            get {
                const string __id = "CAMERA_RESOLUTION.Lnet/eldarel/android/vision/requirements/RequirementId;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// DEVICE_MEMORY is the only constant here whose Java name does not begin with CAMERA.
        /// </summary>
        [global::Android.Runtime.Register("DEVICE_MEMORY")]
        public static global::Net.Eldarel.Android.Vision.Requirements.RequirementId DeviceMemory {
            get {
                const string __id = "DEVICE_MEMORY.Lnet/eldarel/android/vision/requirements/RequirementId;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
        /// <summary>
        /// This is the raw JNI handle of the Java enum class, taken from the class reference held
        /// by _members.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Java.Lang.Object compares the object's type with these two values to choose between
        /// virtual and non-virtual Java calls. On this sealed class they always match.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The runtime calls this when a Java RequirementId reaches managed code, for example from
        /// RequirementReport.RequirementId.
        /// </summary>
        internal RequirementId(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// <para>Returns an enumeration that represents the <c> <see cref="P:Net.Eldarel.Android.Vision.Requirements.RequirementId.Name" /></c> value provided..</para>
        /// </summary>
        /// <returns>
        /// <para><c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementId" /></c> enumeration value.</para>
        /// </returns>
        /// <java-name>
        /// valueOf
        /// </java-name>
        [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/requirements/RequirementId;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Requirements.RequirementId ValueOf(string name)
        {
            // The Java-side match is case-sensitive and uses the declared constant name. For
            // example, ValueOf("CAMERA_FLASH") yields the same constant as CameraFlash, while
            // ValueOf("CameraFlash") makes Java throw.
            IntPtr native_name = JNIEnv.NewString(name);
            try {
                const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/requirements/RequirementId;";
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Requirements.RequirementId>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // This runs on both success and failure, so the temporary Java string never
                // outlives the call.
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        /// <summary>
        /// <para>Returns an array with the <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementId" /></c> enum values.</para>
        /// </summary>
        /// <returns>
        /// <para><c>RequirementId[]</c> with the <c> <see cref="T:Net.Eldarel.Android.Vision.Requirements.RequirementId" /></c> enum values.</para>
        /// </returns>
        /// <java-name>
        /// values
        /// </java-name>
        [global::Android.Runtime.Register("values", "()[Lnet/eldarel/android/vision/requirements/RequirementId;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Requirements.RequirementId[] Values()
        {
            const string __id = "values.()[Lnet/eldarel/android/vision/requirements/RequirementId;";
            // Java's values() returns a new array on each call, so changes to one result do not
            // show up in later results.
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // Each element comes back as a RequirementId wrapper, and the array keeps Java's
            // declaration order.
            return (global::Net.Eldarel.Android.Vision.Requirements.RequirementId[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Net.Eldarel.Android.Vision.Requirements.RequirementId));
        }

        /// <summary>
        /// Binds the Java class name to this type for every field and method lookup above.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/requirements/RequirementId", typeof(RequirementId));
    }
}
