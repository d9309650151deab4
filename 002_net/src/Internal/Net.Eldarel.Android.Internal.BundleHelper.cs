/*
 * Exposes static Java helpers that convert between Android Bundles and Java maps, one at a time
 * and as lists. Each method turns its managed arguments into Java references, calls the static
 * Java method by name and JNI signature through the shared peer members, and wraps the returned
 * object as a managed list, dictionary or Bundle that owns the returned reference. Lists and maps
 * built for a call are local references deleted in a finally block, while Bundle and ClassLoader
 * arguments are only borrowed. The conversions are all static, so no instance is needed to use
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Internal {

	[global::Android.Runtime.Register ("net/eldarel/android/internal/BundleHelper", DoNotGenerateAcw=true)]
	public class BundleHelper : global::Java.Lang.Object {


		/// <summary>
		/// Peer members for the Java helper class; the conversions below resolve their static
		/// method ids through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/internal/BundleHelper", typeof (BundleHelper));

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
		/// Wraps an existing Java instance; the transfer mode decides ownership of the given
		/// reference.
		/// </summary>
		protected BundleHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.internal']/class[@name='BundleHelper']/constructor[@name='BundleHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BundleHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A bound handle means the Java object already exists, so construction is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The no-argument constructor passes null for the argument array, since there is
				// nothing to marshal.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.internal']/class[@name='BundleHelper']/method[@name='bundleListToMapList' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;android.os.Bundle&gt;'] and parameter[2][@type='java.lang.ClassLoader']]"
		[Register ("bundleListToMapList", "(Ljava/util/List;Ljava/lang/ClassLoader;)Ljava/util/List;", "")]
		[global::Java.Interop.JavaTypeParameters (new string[] {"V extends android.os.Parcelable"})]
		public static unsafe IList<IDictionary> BundleListToMapList (IList<global::Android.OS.Bundle> bundleList, global::Java.Lang.ClassLoader classLoader)
		{
			// JavaList.ToLocalJniHandle yields a local reference to a Java list for bundleList,
			// which may be a new Java list filled from it. In that case changes the Java method
			// makes to the list do not reach the caller's managed list.
			IntPtr native_bundleList = global::Android.Runtime.JavaList<global::Android.OS.Bundle>.ToLocalJniHandle (bundleList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_bundleList);
				// A null classLoader is sent as Java null; the Java method decides how to handle
				// it.
				__args [1] = new JniArgumentValue ((classLoader == null) ? IntPtr.Zero : ((global::Java.Lang.Object) classLoader).Handle);
				// A static call, so only the method name and signature select the target.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("bundleListToMapList.(Ljava/util/List;Ljava/lang/ClassLoader;)Ljava/util/List;", __args);
				// The result wraps the returned Java list without copying it; each element is
				// exposed through the non-generic IDictionary interface.
				return global::Android.Runtime.JavaList<IDictionary>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleted whether the call succeeds or throws, so the temporary list reference
				// does not accumulate in the JNI frame.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bundleList);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.internal']/class[@name='BundleHelper']/method[@name='bundleToMap' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("bundleToMap", "(Landroid/os/Bundle;)Ljava/util/HashMap;", "")]
		[global::Java.Interop.JavaTypeParameters (new string[] {"V extends android.os.Parcelable"})]
		public static unsafe IDictionary BundleToMap (global::Android.OS.Bundle bundle)
		{
			// No temporary reference is made here, unlike the list overloads: the Bundle handle is
			// borrowed, so nothing needs deleting afterwards.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((bundle == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("bundleToMap.(Landroid/os/Bundle;)Ljava/util/HashMap;", __args);
			// The returned Java HashMap is wrapped as a JavaDictionary and exposed through
			// IDictionary; the wrapper takes over the local reference.
			return global::Android.Runtime.JavaDictionary.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.internal']/class[@name='BundleHelper']/method[@name='bundleToMap' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='java.lang.ClassLoader']]"
		[Register ("bundleToMap", "(Landroid/os/Bundle;Ljava/lang/ClassLoader;)Ljava/util/HashMap;", "")]
		[global::Java.Interop.JavaTypeParameters (new string[] {"V extends android.os.Parcelable"})]
		public static unsafe IDictionary BundleToMap (global::Android.OS.Bundle bundle, global::Java.Lang.ClassLoader classLoader)
		{
			// Same conversion as the one-argument overload, with a class loader passed to the Java
			// method alongside the Bundle.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((bundle == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
			__args [1] = new JniArgumentValue ((classLoader == null) ? IntPtr.Zero : ((global::Java.Lang.Object) classLoader).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("bundleToMap.(Landroid/os/Bundle;Ljava/lang/ClassLoader;)Ljava/util/HashMap;", __args);
			// Ownership of the returned map reference passes to the dictionary wrapper, as in the
			// other overload.
			return global::Android.Runtime.JavaDictionary.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.internal']/class[@name='BundleHelper']/method[@name='mapListToBundleList' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.util.Map&gt;']]"
		[Register ("mapListToBundleList", "(Ljava/util/List;)Ljava/util/List;", "")]
		[global::Java.Interop.JavaTypeParameters (new string[] {"V extends android.os.Parcelable"})]
		public static unsafe IList<global::Android.OS.Bundle> MapListToBundleList (IList<IDictionary> mapList)
		{
			// Converts mapList into a Java list, marshalling each IDictionary as a Java map; the
			// local list reference is freed in the finally block.
			IntPtr native_mapList = global::Android.Runtime.JavaList<IDictionary>.ToLocalJniHandle (mapList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mapList);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("mapListToBundleList.(Ljava/util/List;)Ljava/util/List;", __args);
				// The returned Java list of Bundles is wrapped without copying, and the wrapper
				// owns its reference.
				return global::Android.Runtime.JavaList<global::Android.OS.Bundle>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the temporary list reference even if the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mapList);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.internal']/class[@name='BundleHelper']/method[@name='mapToBundle' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
		[Register ("mapToBundle", "(Ljava/util/Map;)Landroid/os/Bundle;", "")]
		[global::Java.Interop.JavaTypeParameters (new string[] {"V extends android.os.Parcelable"})]
		public static unsafe global::Android.OS.Bundle MapToBundle (IDictionary map)
		{
			// A dictionary that is not already Java-backed may be copied into a new Java map for
			// the call, so changes the Java method makes to it do not reach the caller's
			// dictionary.
			IntPtr native_map = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (map);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_map);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("mapToBundle.(Ljava/util/Map;)Landroid/os/Bundle;", __args);
				// GetObject takes over the returned Bundle's local reference; a Java null result
				// comes back as null.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary map reference whether or not the conversion succeeded.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_map);
			}
		}

	}
}
