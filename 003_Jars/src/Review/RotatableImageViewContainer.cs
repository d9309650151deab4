/*
 * Wraps a Java FrameLayout subclass for managed code, with four constructors and members that
 * return, create and rotate an ImageView. Each constructor builds the Java object through the
 * shared static member table, unless the runtime has already attached a handle. The ImageView
 * getter, CreateImageView and the two rotate methods forward to Java by signature. Static n_
 * callbacks, with delegates cached on first use, let Java reach managed overrides of the same
 * members. Degrees cross as a Java int and the animation flag as a boolean; the managed code does
 * no range check on either value.
 */
#pragma warning disable 1591

using System;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Review
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']"
	[global::Android.Runtime.Register("net/eldarel/android/vision/review/RotatableImageViewContainer", DoNotGenerateAcw = true)]
	public class RotatableImageViewContainer : global::Android.Widget.FrameLayout
	{
		/// <summary>
		/// Reads the JNI class handle of this Java class from _members; the new modifier hides
		/// FrameLayout's class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Makes signature lookups resolve against this Java class instead of FrameLayout.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Java class against which the runtime compares the real instance type when it chooses
		/// virtual or non-virtual invocation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// For a managed subclass, calls from its base methods go non-virtually to this Java class.
		/// An override that calls base therefore reaches Java instead of recursing.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java view; transfer decides ownership of
		/// javaReference.
		/// </summary>
		protected RotatableImageViewContainer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/constructor[@name='RotatableImageViewContainer' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe RotatableImageViewContainer (global::Android.Content.Context context) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when Java created the view, for example by layout inflation,
			// and the runtime is attaching this peer; no new Java object is made in that case.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Signature of the Java constructor that takes only a Context.
			const string __id = "(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a Java null; what Java does with it is outside this
				// method.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The runtime type is passed so a managed subclass gets its own Java type.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Taking over the local reference before FinishCreateInstance lets callbacks made
				// during Java construction find this peer.
				SetHandle (
						__r.Handle, 
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same packed arguments.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/constructor[@name='RotatableImageViewContainer' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe RotatableImageViewContainer (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same activation check as the single-argument constructor.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The constructor variant that also takes an AttributeSet, as used by inflation from
			// XML.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A null attribute set is sent as a Java null.
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (
						__r.Handle, 
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/constructor[@name='RotatableImageViewContainer' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe RotatableImageViewContainer (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the runtime already holds a Java instance for this peer.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Adds the default style attribute as a Java int; for example, 0 packs into the third
			// slot unchanged.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				__args [2] = new JniArgumentValue (defStyleAttr);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (
						__r.Handle, 
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/constructor[@name='RotatableImageViewContainer' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;II)V", "")]
		public unsafe RotatableImageViewContainer (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a handle is already attached.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The fullest variant: Context, AttributeSet, default style attribute and default
			// style resource.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;II)V";
			try {
				// Four stack slots, in the order of the
				// "(Landroid/content/Context;Landroid/util/AttributeSet;II)V" signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				__args [2] = new JniArgumentValue (defStyleAttr);
				// defStyleRes follows defStyleAttr; swapping the two ints would pass the wrong
				// style values without any error.
				__args [3] = new JniArgumentValue (defStyleRes);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (
						__r.Handle, 
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Null until the runtime first asks for the getImageView handler.
		/// </summary>
		static Delegate cb_getImageView;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the ImageView getter; caching builds the wrapper
		/// delegate once.
		/// </summary>
		static Delegate GetGetImageViewHandler ()
		{
			if (cb_getImageView == null)
				cb_getImageView = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetImageView);
			return cb_getImageView;
		}

		/// <summary>
		/// Returns a pointer, so the delegate type is a Func rather than an Action.
		/// </summary>
		static IntPtr n_GetImageView (IntPtr jnienv, IntPtr native__this)
		{
			// Reads the managed ImageView property, which a subclass may override.
			// ToLocalJniHandle then gives the Java caller a fresh local reference, and a null view
			// becomes a zero handle.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).ImageView);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for createImageView, which takes a Context and returns a view.
		/// </summary>
		static Delegate cb_createImageView_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetCreateImageView_Landroid_content_Context_Handler ()
		{
			if (cb_createImageView_Landroid_content_Context_ == null)
				cb_createImageView_Landroid_content_Context_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateImageView_Landroid_content_Context_);
			return cb_createImageView_Landroid_content_Context_;
		}

		/// <summary>
		/// Lets a managed subclass supply the ImageView when Java asks the container to create one.
		/// </summary>
		static IntPtr n_CreateImageView_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The created view goes back to Java as a new local reference owned by the caller.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateImageView (context));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for rotateImageView; the IZ suffix reflects its int and boolean
		/// parameters.
		/// </summary>
		static Delegate cb_rotateImageView_IZ;
#pragma warning disable 0169
		static Delegate GetRotateImageView_IZHandler ()
		{
			if (cb_rotateImageView_IZ == null)
				cb_rotateImageView_IZ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_RotateImageView_IZ);
			return cb_rotateImageView_IZ;
		}

		/// <summary>
		/// Primitive arguments arrive by value, so only the peer needs resolving before the virtual
		/// call.
		/// </summary>
		static void n_RotateImageView_IZ (IntPtr jnienv, IntPtr native__this, int degrees, bool animated)
		{
			global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.RotateImageView (degrees, animated);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for rotateImageViewBy, which has the same (IZ) shape as rotateImageView.
		/// </summary>
		static Delegate cb_rotateImageViewBy_IZ;
#pragma warning disable 0169
		static Delegate GetRotateImageViewBy_IZHandler ()
		{
			if (cb_rotateImageViewBy_IZ == null)
				cb_rotateImageViewBy_IZ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_RotateImageViewBy_IZ);
			return cb_rotateImageViewBy_IZ;
		}

		/// <summary>
		/// Resolves the peer and forwards degrees and the flag unchanged to RotateImageViewBy.
		/// </summary>
		static void n_RotateImageViewBy_IZ (IntPtr jnienv, IntPtr native__this, int degrees, bool animated)
		{
			global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.RotateImageViewBy (degrees, animated);
		}
#pragma warning restore 0169

		/// <summary>
		/// Property view of the Java getImageView method; it has no setter, so the view can only be
		/// supplied through CreateImageView.
		/// </summary>
		public virtual unsafe global::Android.Widget.ImageView ImageView {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/method[@name='getImageView' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getImageView", "()Landroid/widget/ImageView;", "GetGetImageViewHandler")]
			get {
				const string __id = "getImageView.()Landroid/widget/ImageView;";
				try {
					// Virtual invocation, so a Java subclass override of getImageView is honoured.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Takes ownership of the returned local reference and returns the existing
					// managed peer if one exists; a null Java view becomes null.
					return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/method[@name='createImageView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("createImageView", "(Landroid/content/Context;)Landroid/widget/ImageView;", "GetCreateImageView_Landroid_content_Context_Handler")]
		protected virtual unsafe global::Android.Widget.ImageView CreateImageView (global::Android.Content.Context context)
		{
			// Protected and virtual, so managed subclasses can override it and are reached through
			// n_CreateImageView_Landroid_content_Context_.
			const string __id = "createImageView.(Landroid/content/Context;)Landroid/widget/ImageView;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a Java null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Returns whatever view the Java implementation, or a Java-side override, creates.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/method[@name='rotateImageView' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("rotateImageView", "(IZ)V", "GetRotateImageView_IZHandler")]
		public virtual unsafe void RotateImageView (int degrees, bool animated)
		{
			// (IZ)V is one int, one boolean and no result.
			const string __id = "rotateImageView.(IZ)V";
			try {
				// For example, degrees 90 and animated true fill slot 0 with the int 90 and slot 1
				// with true.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (degrees);
				__args [1] = new JniArgumentValue (animated);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableImageViewContainer']/method[@name='rotateImageViewBy' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("rotateImageViewBy", "(IZ)V", "GetRotateImageViewBy_IZHandler")]
		public virtual unsafe void RotateImageViewBy (int degrees, bool animated)
		{
			// Same argument layout as RotateImageView, for the rotateImageViewBy Java method.
			const string __id = "rotateImageViewBy.(IZ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (degrees);
				__args [1] = new JniArgumentValue (animated);
				// Virtual invocation, so a Java override of rotateImageViewBy takes effect.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Binds the Java class name to this managed type. Every constructor, property and method
		/// above resolves its JNI IDs through this one static instance.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/review/RotatableImageViewContainer", typeof (global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer));
	}
}
#pragma warning restore 1591
