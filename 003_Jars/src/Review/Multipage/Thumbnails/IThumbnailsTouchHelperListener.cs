/*
 * Connects a Java listener interface for drag reordering to .NET, in both directions. It has
 * onDragFinished, and onItemMove, which receives two ViewHolder/int pairs and returns a boolean.
 * IThumbnailsTouchHelperListenerInvoker wraps a Java object implementing the interface and
 * forwards managed calls over JNI, using method IDs looked up on that object's class. Its static
 * n_ methods are where Java calls arrive, converting handles to managed peers before calling the
 * managed method. IThumbnailsTouchHelperListenerImplementor instead raises .NET handlers.
 * ItemMoveEventArgs carries onItemMove's arguments plus a Handled flag, which becomes the boolean
 * returned to Java.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Java.Interop;
using System;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails
{

	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/interface[@name='ThumbnailsTouchHelperListener']"
	[Register ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListenerInvoker")]
	public interface IThumbnailsTouchHelperListener : IJavaObject, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/interface[@name='ThumbnailsTouchHelperListener']/method[@name='onDragFinished' and count(parameter)=0]"
		[Register ("onDragFinished", "()V", "GetOnDragFinishedHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDragFinished ();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/interface[@name='ThumbnailsTouchHelperListener']/method[@name='onItemMove' and count(parameter)=4 and parameter[1][@type='android.support.v7.widget.RecyclerView.ViewHolder'] and parameter[2][@type='int'] and parameter[3][@type='android.support.v7.widget.RecyclerView.ViewHolder'] and parameter[4][@type='int']]"
		[Register ("onItemMove", "(Landroid/support/v7/widget/RecyclerView$ViewHolder;ILandroid/support/v7/widget/RecyclerView$ViewHolder;I)Z", "GetOnItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_IHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListenerInvoker, Net.Eldarel.Android.Vision")]
		bool OnItemMove (RecyclerView.ViewHolder? p0, int p1, RecyclerView.ViewHolder? p2, int p3);

	}

	/// <summary>
	/// Wraps a Java object that already implements the listener; no Java class is produced for this
	/// type. It keeps a global reference to the object's class so that method IDs can be looked up
	/// lazily, one per method.
	/// </summary>
	[Register ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListener", DoNotGenerateAcw=true)]
	internal class IThumbnailsTouchHelperListenerInvoker : Java.Lang.Object, IThumbnailsTouchHelperListener {

		/// <summary>
		/// Member cache keyed by the interface's JNI name. java_class_ref reads the interface class
		/// from it for Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListener", typeof (IThumbnailsTouchHelperListenerInvoker));

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the wrapped object's concrete class stored in class_ref, not the interface class
		/// from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static IThumbnailsTouchHelperListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IThumbnailsTouchHelperListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor stores the handle. A Java object that does not
			// implement the interface causes an InvalidCastException naming its real class, so no
			// wrapper is ever built around it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				            JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.review.multipage.thumbnails.ThumbnailsTouchHelperListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the class global reference once and zeroes the field, so a second Dispose
			// skips the deletion. base.Dispose then handles the object reference.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IThumbnailsTouchHelperListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference from GetObjectClass is local to the current JNI frame. It is
			// turned into a global reference for later GetMethodID calls, and the local one is
			// freed immediately.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}


		/// <summary>
		/// Static field that keeps the onDragFinished delegate reachable for as long as Java may
		/// call it. It is created on the first request by GetOnDragFinishedHandler.
		/// </summary>
		static Delegate? cb_onDragFinished;
#pragma warning disable 0169
		static Delegate GetOnDragFinishedHandler ()
		{
			if (cb_onDragFinished == null)
				cb_onDragFinished = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDragFinished);
			return cb_onDragFinished;
		}

		static void n_OnDragFinished (IntPtr jnienv, IntPtr native__this)
		{
			// The receiver is mapped with DoNotTransfer because the reference belongs to the Java
			// caller, and the null-forgiving operator assumes a peer is always found or made.
			var __this = Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnDragFinished ();
		}
#pragma warning restore 0169

		IntPtr id_onDragFinished;
		public void OnDragFinished ()
		{
			// Looks up the method ID on class_ref on the first call only, then reuses it for every
			// later call on this instance.
			if (id_onDragFinished == IntPtr.Zero)
				id_onDragFinished = JNIEnv.GetMethodID (class_ref, "onDragFinished", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onDragFinished);
		}

		static Delegate? cb_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I;
#pragma warning disable 0169
		static Delegate GetOnItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_IHandler ()
		{
			if (cb_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I == null)
				cb_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, int, bool>) n_OnItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I);
			return cb_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I;
		}

		/// <summary>
		/// Maps both ViewHolder handles with DoNotTransfer because those references belong to the
		/// Java caller. The ints arrive unchanged, and the managed bool is returned directly as the
		/// Java boolean.
		/// </summary>
		static bool n_OnItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, int p3)
		{
			var __this = Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView.ViewHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p2 = Java.Lang.Object.GetObject<global::Android.Support.V7.Widget.RecyclerView.ViewHolder> (native_p2, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnItemMove (p0, p1, p2, p3);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I;
		public unsafe bool OnItemMove (RecyclerView.ViewHolder? p0, int p1, RecyclerView.ViewHolder? p2, int p3)
		{
			// The JNI signature here must match the one in the interface's Register attribute,
			// otherwise GetMethodID does not find onItemMove.
			if (id_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I == IntPtr.Zero)
				id_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I = JNIEnv.GetMethodID (class_ref, "onItemMove", "(Landroid/support/v7/widget/RecyclerView$ViewHolder;ILandroid/support/v7/widget/RecyclerView$ViewHolder;I)Z");
			// Four arguments are packed in signature order (ViewHolder, int, ViewHolder, int).
			// Changing the order or the count would no longer match the signature given to
			// GetMethodID.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			// Returns the boolean from the Java implementation unchanged.
			var __rm = JNIEnv.CallBooleanMethod (Handle, id_onItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_I, __args);
			return __rm;
		}

	}

	/// <summary>
	/// Event data for onItemMove. Handled is the only writable member, and the implementor returns
	/// whatever value it holds after the handlers run.
	/// </summary>
	public class ItemMoveEventArgs : global::System.EventArgs {
		public ItemMoveEventArgs (bool handled, RecyclerView.ViewHolder? p0, int p1, RecyclerView.ViewHolder? p2, int p3)
		{
			this.handled = handled;
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
			this.p3 = p3;
		}

		bool handled;

		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}

		global::Android.Support.V7.Widget.RecyclerView.ViewHolder? p0;
		public global::Android.Support.V7.Widget.RecyclerView.ViewHolder? P0 {
			get { return p0; }
		}

		int p1;
		public int P1 {
			get { return p1; }
		}

		global::Android.Support.V7.Widget.RecyclerView.ViewHolder? p2;
		public global::Android.Support.V7.Widget.RecyclerView.ViewHolder? P2 {
			get { return p2; }
		}

		int p3;
		public int P3 {
			get { return p3; }
		}
	}

	/// <summary>
	/// Java-visible listener registered under a mono/ class name. Each Java callback becomes a call
	/// to a handler field, with the sender fixed at construction.
	/// </summary>
	[global::Android.Runtime.Register ("mono/net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListenerImplementor")]
	internal sealed class IThumbnailsTouchHelperListenerImplementor : Java.Lang.Object, IThumbnailsTouchHelperListener {
		object sender;

		/// <summary>
		/// Allocates the Java object via its no-argument constructor and takes over the local
		/// reference. FinishCreateInstance runs that constructor only after Handle is set here.
		/// </summary>
		public IThumbnailsTouchHelperListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}


#pragma warning disable 0169
		public System.EventHandler OnDragFinishedHandler;
		public void OnDragFinished ()
		{
			// Reads the handler into a local once, so a concurrent unsubscribe cannot null it
			// between the check and the call. With no handler, the drag-finished callback is
			// ignored.
			var __h = OnDragFinishedHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler<ItemMoveEventArgs> OnItemMoveHandler;
		public bool OnItemMove (global::Android.Support.V7.Widget.RecyclerView.ViewHolder? p0, int p1, global::Android.Support.V7.Widget.RecyclerView.ViewHolder? p2, int p3)
		{
			// With no handler, returns false without building event args, so Java is told the move
			// was not handled.
			var __h = OnItemMoveHandler;
			if (__h == null)
				return false;

			// Handled starts as true, so a handler that never touches it makes onItemMove return
			// true, while one that sets it to false makes it return false. Every handler in a
			// multicast delegate receives this same object in turn, so Java gets the value the
			// last handler leaves.
			var __e = new ItemMoveEventArgs (true, p0, p1, p2, p3);
			__h (sender, __e);

			return __e.Handled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns true only when both handler fields are null. Either field being set makes it
		/// return false.
		/// </summary>
		internal static bool __IsEmpty (IThumbnailsTouchHelperListenerImplementor value)
		{
			return value.OnDragFinishedHandler == null && value.OnItemMoveHandler == null;
		}
	}
}
