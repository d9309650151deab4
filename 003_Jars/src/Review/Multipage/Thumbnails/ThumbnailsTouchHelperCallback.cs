/*
 * Binds a Java ItemTouchHelper.Callback subclass that is built with a drag listener, so .NET code
 * can create it, call its three callbacks, or subclass it and override them. The constructor
 * creates the Java object and passes it the listener's handle. GetMovementFlags, OnMove and
 * OnSwiped forward managed calls to the Java methods through _members, identified by name and JNI
 * signature. In the other direction, the static Get…Handler methods named in the Register
 * attributes supply delegates for the n_ entry points. Each entry point maps Java handles back to
 * managed objects and calls the virtual method, so an override in a managed subclass is what runs.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Java.Interop;
using System;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails
{

	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/class[@name='ThumbnailsTouchHelperCallback']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperCallback", DoNotGenerateAcw=true)]
	public class ThumbnailsTouchHelperCallback : global::Android.Support.V7.Widget.Helper.ItemTouchHelper.Callback {

		/// <summary>
		/// Member cache for this Java class. class_ref, ThresholdClass and every instance call
		/// below go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperCallback", typeof (ThumbnailsTouchHelperCallback));

		/// <summary>
		/// The new modifier hides the inherited static class_ref, so code in this class gets this
		/// Java class instead of the base callback class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Unlike the listener invokers, ThresholdClass here is the declared Java class from
		/// _members, not the runtime class of the wrapped object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object without checking its type. transfer decides whether this
		/// wrapper takes over the reference.
		/// </summary>
		protected ThumbnailsTouchHelperCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Keeps the getMovementFlags delegate reachable once it is created. The handler method
		/// below builds it lazily on the first request and then returns the same instance.
		/// </summary>
		static Delegate? cb_getMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_;
#pragma warning disable 0169
		static Delegate GetGetMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Handler ()
		{
			if (cb_getMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_ == null)
				cb_getMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_GetMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_);
			return cb_getMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_;
		}

		/// <summary>
		/// Entry point for Java's getMovementFlags. Both handles are mapped with DoNotTransfer and
		/// the virtual GetMovementFlags is called, so a managed override's int is what Java
		/// receives as the flags.
		/// </summary>
		static int n_GetMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_recyclerView, IntPtr native_viewHolder)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.ThumbnailsTouchHelperCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var recyclerView = global::Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView> (native_recyclerView, JniHandleOwnership.DoNotTransfer);
			var viewHolder = global::Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView.ViewHolder> (native_viewHolder, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetMovementFlags (recyclerView, viewHolder);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/class[@name='ThumbnailsTouchHelperCallback']/constructor[@name='ThumbnailsTouchHelperCallback' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.review.multipage.thumbnails.ThumbnailsTouchHelperListener']]"
		[Register (".ctor", "(Lnet/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListener;)V", "")]
		public unsafe ThumbnailsTouchHelperCallback (global::Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListener listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor gets IntPtr.Zero, so no Java object is bound yet. If Handle is
			// already non-zero, one is bound to this instance, and returning here avoids creating
			// a second one.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null listener is passed to Java as a null reference (IntPtr.Zero) rather than
			// failing here.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			// Passing the runtime type instead of this class lets a managed subclass have its own
			// Java class instantiated with the same constructor signature.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListener;)V", ((object) this).GetType (), __args);
			// Handle is set, taking ownership of the local reference, before FinishCreateInstance
			// runs the Java constructor. This managed object is therefore already linked to its
			// Java object while that constructor executes.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListener;)V", this, __args);
		}

		static Delegate? cb_onMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_;
#pragma warning disable 0169
		static Delegate GetOnMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_Handler ()
		{
			if (cb_onMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_ == null)
				cb_onMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_);
			return cb_onMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_;
		}

		/// <summary>
		/// Entry point for Java's onMove. The recycler view and both view holders are mapped with
		/// DoNotTransfer, and the managed result is returned as the Java boolean.
		/// </summary>
		static bool n_OnMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_recyclerView, IntPtr native_viewHolder, IntPtr native_target)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.ThumbnailsTouchHelperCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var recyclerView = global::Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView> (native_recyclerView, JniHandleOwnership.DoNotTransfer);
			var viewHolder = global::Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView.ViewHolder> (native_viewHolder, JniHandleOwnership.DoNotTransfer);
			var target = global::Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView.ViewHolder> (native_target, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnMove (recyclerView, viewHolder, target);
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_onSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
#pragma warning disable 0169
		static Delegate GetOnSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler ()
		{
			if (cb_onSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_I == null)
				cb_onSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_I);
			return cb_onSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
		}

		/// <summary>
		/// Entry point for Java's onSwiped. The view holder is mapped to its peer and direction is
		/// passed on as the same int.
		/// </summary>
		static void n_OnSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_I (IntPtr jnienv, IntPtr native__this, IntPtr native_viewHolder, int direction)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.ThumbnailsTouchHelperCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var viewHolder = global::Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView.ViewHolder> (native_viewHolder, JniHandleOwnership.DoNotTransfer);
			__this.OnSwiped (viewHolder, direction);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/class[@name='ThumbnailsTouchHelperCallback']/method[@name='getMovementFlags' and count(parameter)=2 and parameter[1][@type='android.support.v7.widget.RecyclerView'] and parameter[2][@type='android.support.v7.widget.RecyclerView.ViewHolder']]"
		[Register ("getMovementFlags", "(Landroid/support/v7/widget/RecyclerView;Landroid/support/v7/widget/RecyclerView$ViewHolder;)I", "GetGetMovementFlags_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Handler")]
		public override unsafe int GetMovementFlags (global::Android.Support.V7.Widget.RecyclerView recyclerView, global::Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder)
		{
			// __id joins the Java method name and its JNI signature with a dot. It selects the
			// Java method InstanceMethods invokes, and its signature must match the Register
			// attribute above.
			const string __id = "getMovementFlags.(Landroid/support/v7/widget/RecyclerView;Landroid/support/v7/widget/RecyclerView$ViewHolder;)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null argument becomes IntPtr.Zero, which reaches Java as a null reference;
			// otherwise the peer's handle is passed.
			__args [0] = new JniArgumentValue ((recyclerView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) recyclerView).Handle);
			__args [1] = new JniArgumentValue ((viewHolder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewHolder).Handle);
			// The Java int result is returned unchanged as the movement flags.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/class[@name='ThumbnailsTouchHelperCallback']/method[@name='onMove' and count(parameter)=3 and parameter[1][@type='android.support.v7.widget.RecyclerView'] and parameter[2][@type='android.support.v7.widget.RecyclerView.ViewHolder'] and parameter[3][@type='android.support.v7.widget.RecyclerView.ViewHolder']]"
		[Register ("onMove", "(Landroid/support/v7/widget/RecyclerView;Landroid/support/v7/widget/RecyclerView$ViewHolder;Landroid/support/v7/widget/RecyclerView$ViewHolder;)Z", "GetOnMove_Landroid_support_v7_widget_RecyclerView_Landroid_support_v7_widget_RecyclerView_ViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_Handler")]
		public override unsafe bool OnMove (global::Android.Support.V7.Widget.RecyclerView recyclerView, global::Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder, global::Android.Support.V7.Widget.RecyclerView.ViewHolder target)
		{
			// Same naming rule as in GetMovementFlags. Here the three reference arguments are a
			// recycler view and two view holders, in that order.
			const string __id = "onMove.(Landroid/support/v7/widget/RecyclerView;Landroid/support/v7/widget/RecyclerView$ViewHolder;Landroid/support/v7/widget/RecyclerView$ViewHolder;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((recyclerView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) recyclerView).Handle);
			__args [1] = new JniArgumentValue ((viewHolder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewHolder).Handle);
			__args [2] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
			// Returns Java's boolean result from onMove unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/class[@name='ThumbnailsTouchHelperCallback']/method[@name='onSwiped' and count(parameter)=2 and parameter[1][@type='android.support.v7.widget.RecyclerView.ViewHolder'] and parameter[2][@type='int']]"
		[Register ("onSwiped", "(Landroid/support/v7/widget/RecyclerView$ViewHolder;I)V", "GetOnSwiped_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler")]
		public override unsafe void OnSwiped (global::Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder, int direction)
		{
			const string __id = "onSwiped.(Landroid/support/v7/widget/RecyclerView$ViewHolder;I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((viewHolder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewHolder).Handle);
			// direction is passed to Java exactly as received. Only viewHolder needs converting to
			// a handle.
			__args [1] = new JniArgumentValue (direction);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}
}
