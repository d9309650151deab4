/*
 * Binds the Java class EldarelVisionBox, a Parcelable that holds a page number and a rectangle
 * given by left, top, width and height, to a managed class. Constructing it from managed code
 * creates the Java instance through its (IDDDD)V constructor, and each getter then reads its value
 * with a virtual call on that instance. Java can also call back into managed overrides: each
 * Register attribute names a Get...Handler that lazily builds and caches the delegate for the
 * matching static n_ method. That n_ method finds the managed object from its handle and calls the
 * property or method. DescribeContents and WriteToParcel serve Android's Parcelable contract, and
 * Creator exposes the Java class's static CREATOR.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;

namespace Net.Eldarel.Android.Vision.Network.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']"
	[global::Android.Runtime.Register("net/eldarel/android/vision/network/model/EldarelVisionBox", DoNotGenerateAcw = true)]
	public class EldarelVisionBox : global::Java.Lang.Object, global::Android.OS.IParcelable
	{
		/// <summary>
		/// Resolves the Java class and caches its constructor, method and static field IDs;
		/// class_ref, both thresholds and every call below go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/network/model/EldarelVisionBox", typeof(EldarelVisionBox));

		/// <summary>
		/// Reads the static CREATOR field on each access and wraps the returned local reference,
		/// taking ownership of it; Android uses this object to rebuild boxes from a Parcel.
		/// </summary>
		[global::Android.Runtime.Register("CREATOR")]
		public static IParcelableCreator Creator
		{
			get
			{
				const string __id = "CREATOR.Landroid/os/Parcelable$Creator;";
				return global::Java.Lang.Object.GetObject<IParcelableCreator>(_members.StaticFields.GetObjectValue(__id).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The new modifier hides the base class_ref; this one is the Java class of the binding
		/// itself, not the runtime class of an instance.
		/// </summary>
		internal static new IntPtr class_ref
		{
			get
			{
				return _members.JniPeerType.PeerReference.Handle;
			}
		}


		public override global::Java.Interop.JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// Both thresholds point at this binding's own Java class and managed type, which the base
		/// class compares against each instance's runtime type when it dispatches calls.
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
		/// Used when the runtime wraps an existing Java box; transfer decides whether the wrapper
		/// owns javaReference.
		/// </summary>
		protected EldarelVisionBox(IntPtr javaReference, JniHandleOwnership transfer) : base(
			javaReference, transfer)
		{
		}

		/// <summary>
		/// The signature (IDDDD)V is one int followed by four doubles, so the argument slots below
		/// must stay in exactly this order.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "(IDDDD)V", "")]
		public unsafe EldarelVisionBox(int pageNumber, double left, double top, double width, double height) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the runtime is activating this managed object for an
			// existing Java instance, and then no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;
			const string __id = "(IDDDD)V";
			// For example, new EldarelVisionBox(2, 10.0, 20.0, 100.0, 50.0) fills slots 0 to 4
			// with 2, 10.0, 20.0, 100.0 and 50.0, and the Java constructor receives them in that
			// order.
			var __args = stackalloc Java.Interop.JniArgumentValue[5];
			__args[0] = new Java.Interop.JniArgumentValue(pageNumber);
			__args[1] = new Java.Interop.JniArgumentValue(left);
			__args[2] = new Java.Interop.JniArgumentValue(top);
			__args[3] = new Java.Interop.JniArgumentValue(width);
			__args[4] = new Java.Interop.JniArgumentValue(height);
			// StartCreateInstance and FinishCreateInstance work as a pair: the first yields the
			// Java object, whose local reference SetHandle takes over, and the second completes
			// construction with the same signature and arguments.
			SetHandle(_members.InstanceMethods.StartCreateInstance(__id, GetType(), __args).Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(__id, this, __args);
		}

		/// <summary>
		/// Each getter below has the same three parts: a cached delegate, a handler that builds it
		/// once, and an n_ method that Java calls to reach a managed override.
		/// </summary>
		static Delegate cb_getHeight;
#pragma warning disable 0169
		static Delegate GetGetHeightHandler()
		{
			if (cb_getHeight == null)
				cb_getHeight = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, double>)n_GetHeight);
			return cb_getHeight;
		}

		/// <summary>
		/// Looks up the managed box for the Java this without taking its reference and returns
		/// Height, so a managed subclass that overrides Height answers Java's getHeight.
		/// </summary>
		static double n_GetHeight(IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionBox __this = Java.Lang.Object.GetObject<EldarelVisionBox>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Height;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']/method[@name='getHeight' and count(parameter)=0]"
		public virtual unsafe double Height
		{
			// The third argument names GetGetHeightHandler, which links Java's getHeight to
			// n_GetHeight; renaming that method breaks the link.
			[global::Android.Runtime.Register("getHeight", "()D", "GetGetHeightHandler")]
			get
			{
				const string __id = "getHeight.()D";
				// A virtual call, so a Java subclass override of getHeight is what runs; null
				// means no arguments.
				return _members.InstanceMethods.InvokeVirtualDoubleMethod(__id, this, null);
			}
		}

		static Delegate cb_getLeft;
#pragma warning disable 0169
		static Delegate GetGetLeftHandler()
		{
			if (cb_getLeft == null)
				cb_getLeft = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, double>)n_GetLeft);
			return cb_getLeft;
		}

		static double n_GetLeft(IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionBox __this = Java.Lang.Object.GetObject<EldarelVisionBox>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Left;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']/method[@name='getLeft' and count(parameter)=0]"
		public virtual unsafe double Left
		{
			[global::Android.Runtime.Register("getLeft", "()D", "GetGetLeftHandler")]
			get
			{
				const string __id = "getLeft.()D";
				// Same pattern as Height: a virtual call to getLeft with no arguments, returning
				// the double unchanged.
				return _members.InstanceMethods.InvokeVirtualDoubleMethod(__id, this, null);
			}
		}

		static Delegate cb_getPageNumber;
#pragma warning disable 0169
		static Delegate GetGetPageNumberHandler()
		{
			if (cb_getPageNumber == null)
				cb_getPageNumber = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetPageNumber);
			return cb_getPageNumber;
		}

		static int n_GetPageNumber(IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionBox __this = Java.Lang.Object.GetObject<EldarelVisionBox>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PageNumber;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']/method[@name='getPageNumber' and count(parameter)=0]"
		public virtual unsafe int PageNumber
		{
			[global::Android.Runtime.Register("getPageNumber", "()I", "GetGetPageNumberHandler")]
			get
			{
				const string __id = "getPageNumber.()I";
				// Uses the Int32 variant because the Java getter returns int.
				return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
			}
		}

		static Delegate cb_getTop;
#pragma warning disable 0169
		static Delegate GetGetTopHandler()
		{
			if (cb_getTop == null)
				cb_getTop = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, double>)n_GetTop);
			return cb_getTop;
		}

		static double n_GetTop(IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionBox __this = Java.Lang.Object.GetObject<EldarelVisionBox>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Top;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']/method[@name='getTop' and count(parameter)=0]"
		public virtual unsafe double Top
		{
			[global::Android.Runtime.Register("getTop", "()D", "GetGetTopHandler")]
			get
			{
				const string __id = "getTop.()D";
				// Virtual call to getTop, with no arguments.
				return _members.InstanceMethods.InvokeVirtualDoubleMethod(__id, this, null);
			}
		}

		static Delegate cb_getWidth;
#pragma warning disable 0169
		static Delegate GetGetWidthHandler()
		{
			if (cb_getWidth == null)
				cb_getWidth = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, double>)n_GetWidth);
			return cb_getWidth;
		}

		static double n_GetWidth(IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionBox __this = Java.Lang.Object.GetObject<EldarelVisionBox>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Width;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']/method[@name='getWidth' and count(parameter)=0]"
		public virtual unsafe double Width
		{
			[global::Android.Runtime.Register("getWidth", "()D", "GetGetWidthHandler")]
			get
			{
				const string __id = "getWidth.()D";
				// Virtual call to getWidth, with no arguments.
				return _members.InstanceMethods.InvokeVirtualDoubleMethod(__id, this, null);
			}
		}

		static Delegate cb_describeContents;
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// Lets a managed override of DescribeContents answer Java's describeContents.
		/// </summary>
		static int n_DescribeContents(IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionBox __this = Java.Lang.Object.GetObject<EldarelVisionBox>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DescribeContents();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents()
		{
			const string __id = "describeContents.()I";
			try
			{
				// Returns the value from the Java describeContents unchanged, a bit mask under the
				// Parcelable contract.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
				return __rm;
			}
			finally
			{
			}
		}

		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int>)n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// The flags arrive as a plain int and are cast to ParcelableWriteFlags before the managed
		/// WriteToParcel is called; the Parcel is borrowed, not owned.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I(IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
		{
			EldarelVisionBox __this = Java.Lang.Object.GetObject<EldarelVisionBox>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Parcel dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel>(native_dest, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.ParcelableWriteFlags flags = (global::Android.OS.ParcelableWriteFlags)native_flags;
			__this.WriteToParcel(dest, flags);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionBox']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel(global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try
			{
				var __args = stackalloc JniArgumentValue[2];
				// A null dest becomes a null Java reference, and the flags are cast back to int to
				// match the (Landroid/os/Parcel;I)V signature.
				__args[0] = new JniArgumentValue((dest == null) ? IntPtr.Zero : ((global::Java.Lang.Object)dest).Handle);
				__args[1] = new JniArgumentValue((int)flags);
				// The Java writeToParcel decides what goes into the Parcel; this wrapper only
				// forwards the call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
			}
		}
	}
}
