/*
 * Connects a Java listener interface with three thumbnail-strip callbacks (plus button clicked,
 * thumbnail moved, thumbnail selected with an int) to .NET, in both directions.
 * IThumbnailsAdapterListenerInvoker wraps a Java object that implements the interface and forwards
 * managed calls over JNI, using method IDs looked up on that object's class. Its static n_ methods
 * are where calls from Java arrive: each maps the raw receiver handle to its managed peer, then
 * calls the managed method. IThumbnailsAdapterListenerImplementor works the other way: it is a
 * Java-visible object that raises one .NET handler per callback, and ThumbnailSelectedEventArgs
 * carries the selection's int.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails
{

	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/interface[@name='ThumbnailsAdapterListener']"
	[Register ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsAdapterListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker")]
	public interface IThumbnailsAdapterListener : IJavaObject, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/interface[@name='ThumbnailsAdapterListener']/method[@name='onPlusButtonClicked' and count(parameter)=0]"
		[Register ("onPlusButtonClicked", "()V", "GetOnPlusButtonClickedHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnPlusButtonClicked ();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/interface[@name='ThumbnailsAdapterListener']/method[@name='onThumbnailMoved' and count(parameter)=0]"
		[Register ("onThumbnailMoved", "()V", "GetOnThumbnailMovedHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnThumbnailMoved ();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review.multipage.thumbnails']/interface[@name='ThumbnailsAdapterListener']/method[@name='onThumbnailSelected' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onThumbnailSelected", "(I)V", "GetOnThumbnailSelected_IHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnThumbnailSelected (int p0);

	}

	/// <summary>
	/// Managed view of a Java object that already implements the listener. DoNotGenerateAcw keeps
	/// this class from getting a Java class of its own, so it only wraps instances created in Java.
	/// </summary>
	[Register ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsAdapterListener", DoNotGenerateAcw=true)]
	internal class IThumbnailsAdapterListenerInvoker : Java.Lang.Object, IThumbnailsAdapterListener {

		/// <summary>
		/// Member cache keyed by the interface's JNI name. java_class_ref reads the interface class
		/// from it, and Validate checks handles against that class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsAdapterListener", typeof (IThumbnailsAdapterListenerInvoker));

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the wrapped object's concrete class, taken in the constructor, rather than the
		/// interface class held in _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's class. It is set once in the constructor,
		/// released in Dispose, and used for every GetMethodID lookup below.
		/// </summary>
		IntPtr class_ref;

		public static IThumbnailsAdapterListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IThumbnailsAdapterListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor call, before any wrapper exists. A handle whose object
		/// does not implement the Java interface fails here with an InvalidCastException naming its
		/// actual class, instead of producing a wrapper whose calls would fail later.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				            JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.review.multipage.thumbnails.ThumbnailsAdapterListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the class global reference and zeroes the field, so a repeated Dispose does not
		/// delete it twice. The object handle itself is left to base.Dispose.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IThumbnailsAdapterListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to the global reference kept in class_ref, and the local one
			// is deleted at once so it does not hold a local-reference slot.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}


		/// <summary>
		/// Holds the delegate handed to the Java runtime for onPlusButtonClicked. Keeping it in a
		/// static field keeps it reachable, so it is not collected while native code may still call
		/// it.
		/// </summary>
		static Delegate? cb_onPlusButtonClicked;
#pragma warning disable 0169
		/// <summary>
		/// Named in the interface's Register attribute. It builds the wrapped delegate on the first
		/// request and returns the same instance afterwards.
		/// </summary>
		static Delegate GetOnPlusButtonClickedHandler ()
		{
			if (cb_onPlusButtonClicked == null)
				cb_onPlusButtonClicked = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPlusButtonClicked);
			return cb_onPlusButtonClicked;
		}

		static void n_OnPlusButtonClicked (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the receiver reference belongs to the calling Java
			// frame. The null-forgiving operator assumes a managed peer can be found or made for
			// it.
			var __this = Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPlusButtonClicked ();
		}
#pragma warning restore 0169

		IntPtr id_onPlusButtonClicked;
		public void OnPlusButtonClicked ()
		{
			// The method ID is looked up on class_ref on the first call and cached per instance,
			// since a JNI method ID stays valid while its class is loaded.
			if (id_onPlusButtonClicked == IntPtr.Zero)
				id_onPlusButtonClicked = JNIEnv.GetMethodID (class_ref, "onPlusButtonClicked", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onPlusButtonClicked);
		}

		static Delegate? cb_onThumbnailMoved;
#pragma warning disable 0169
		static Delegate GetOnThumbnailMovedHandler ()
		{
			if (cb_onThumbnailMoved == null)
				cb_onThumbnailMoved = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnThumbnailMoved);
			return cb_onThumbnailMoved;
		}

		static void n_OnThumbnailMoved (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnThumbnailMoved ();
		}
#pragma warning restore 0169

		IntPtr id_onThumbnailMoved;
		public void OnThumbnailMoved ()
		{
			if (id_onThumbnailMoved == IntPtr.Zero)
				id_onThumbnailMoved = JNIEnv.GetMethodID (class_ref, "onThumbnailMoved", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onThumbnailMoved);
		}

		static Delegate? cb_onThumbnailSelected_I;
#pragma warning disable 0169
		static Delegate GetOnThumbnailSelected_IHandler ()
		{
			if (cb_onThumbnailSelected_I == null)
				cb_onThumbnailSelected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnThumbnailSelected_I);
			return cb_onThumbnailSelected_I;
		}

		static void n_OnThumbnailSelected_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java int arrives as a C# int, so p0 passes through unchanged: 2 from Java is 2
			// here.
			__this.OnThumbnailSelected ((int) p0);
		}
#pragma warning restore 0169

		IntPtr id_onThumbnailSelected_I;
		public unsafe void OnThumbnailSelected (int p0)
		{
			if (id_onThumbnailSelected_I == IntPtr.Zero)
				id_onThumbnailSelected_I = JNIEnv.GetMethodID (class_ref, "onThumbnailSelected", "(I)V");
			// A single stack-allocated JValue holds p0. It lives until this method returns, which
			// is enough because the JNI call completes before then.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onThumbnailSelected_I, __args);
		}

	}

	/// <summary>
	/// Event data for OnThumbnailSelected: the int received from Java, exposed read-only as P0.
	/// </summary>
	public class ThumbnailSelectedEventArgs : global::System.EventArgs {
		public ThumbnailSelectedEventArgs (int p0)
		{
			this.p0 = p0;
		}

		int p0;
		public int P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Java-visible listener registered under a mono/ class name. When this object is passed to
	/// Java, each callback is routed to the matching handler field below, with sender as the event
	/// source.
	/// </summary>
	[global::Android.Runtime.Register ("mono/net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsAdapterListenerImplementor")]
	internal sealed class IThumbnailsAdapterListenerImplementor : Java.Lang.Object, IThumbnailsAdapterListener {
		object sender;

		/// <summary>
		/// Allocates the Java object through its no-argument constructor and takes ownership of the
		/// returned local reference. FinishCreateInstance then runs that constructor once Handle is
		/// set on this instance.
		/// </summary>
		public IThumbnailsAdapterListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsAdapterListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}


#pragma warning disable 0169
		public System.EventHandler OnPlusButtonClickedHandler;
		public void OnPlusButtonClicked ()
		{
			// Copies the delegate to a local before testing it, so a handler removed on another
			// thread between the test and the call cannot cause a NullReferenceException. With no
			// handler, the callback does nothing.
			var __h = OnPlusButtonClickedHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler OnThumbnailMovedHandler;
		public void OnThumbnailMoved ()
		{
			var __h = OnThumbnailMovedHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler<ThumbnailSelectedEventArgs> OnThumbnailSelectedHandler;
		public void OnThumbnailSelected (int p0)
		{
			var __h = OnThumbnailSelectedHandler;
			if (__h != null)
				__h (sender, new ThumbnailSelectedEventArgs (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns true only when all three handler fields are null, meaning the implementor would
		/// drop every callback. A single subscribed handler makes it return false.
		/// </summary>
		internal static bool __IsEmpty (IThumbnailsAdapterListenerImplementor value)
		{
			return value.OnPlusButtonClickedHandler == null && value.OnThumbnailMovedHandler == null && value.OnThumbnailSelectedHandler == null;
		}
	}
}
