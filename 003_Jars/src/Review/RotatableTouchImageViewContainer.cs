/*
 * Binds a Java view container class that extends RotatableImageViewContainer and adds access to
 * its touch image view. The four public constructors mirror the Java ones and differ only in how
 * many arguments they pack. Each returns early when a Java object already backs the instance;
 * otherwise it creates one with the matching JNI signature. The TouchImageView property reads the
 * view from Java through a virtual call, and n_GetTouchImageView serves Java callers from the
 * managed property, so a C# subclass can override it.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review {
	/// <summary>
	/// <para>A container holding a {@link TouchImageView TouchImageView} that is aware of its rotation. </para>
	/// </summary>
	/// <java-name>
	/// net/eldarel/android/vision/review/RotatableTouchImageViewContainer
	/// </java-name>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/review/RotatableTouchImageViewContainer", DoNotGenerateAcw=true)]
	public class RotatableTouchImageViewContainer : global::Net.Eldarel.Android.Vision.Review.RotatableImageViewContainer {
		/// <summary>
		/// new hides the base container's class_ref with this class's own Java handle.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members report this bound Java class and managed type, taken from
		/// _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java container under the given ownership; nothing is created on the
		/// Java side.
		/// </summary>
		protected RotatableTouchImageViewContainer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableTouchImageViewContainer']/constructor[@name='RotatableTouchImageViewContainer' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe RotatableTouchImageViewContainer (global::Android.Content.Context? context) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A Java object already backs this instance, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null context becomes a null Java reference rather than throwing here.
			__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// The signature string selects the one-argument Java constructor and must agree with
			// the single packed value. Passing GetType() lets a managed subclass create its own
			// Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
			// SetHandle takes over the local reference from StartCreateInstance before
			// FinishCreateInstance runs the Java constructor body.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableTouchImageViewContainer']/constructor[@name='RotatableTouchImageViewContainer' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe RotatableTouchImageViewContainer (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The same early return applies here: an instance already bound to Java skips
			// creation.
			if (Handle != IntPtr.Zero)
				return;

			// Two slots, for the Context and the AttributeSet, filled in the order the signature
			// lists them.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// A null attrs value is passed as a null Java AttributeSet.
			__args [1] = new global::Java.Interop.JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			// Selects the two-argument Java constructor; the same argument buffer is reused for
			// the finishing step.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this.GetType (), __args);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableTouchImageViewContainer']/constructor[@name='RotatableTouchImageViewContainer' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe RotatableTouchImageViewContainer (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs, int defStyleAttr) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
			__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			// defStyleAttr is packed as a plain Java int, so a value of 0 is sent as 0.
			__args [2] = new global::Java.Interop.JniArgumentValue (defStyleAttr);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this.GetType (), __args);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// FinishCreateInstance receives the same three values, so both creation steps see
			// identical arguments.
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableTouchImageViewContainer']/constructor[@name='RotatableTouchImageViewContainer' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;II)V", "")]
		public unsafe RotatableTouchImageViewContainer (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Four slots: Context, AttributeSet and the two ints, in signature order.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
			__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			__args [2] = new global::Java.Interop.JniArgumentValue (defStyleAttr);
			__args [3] = new global::Java.Interop.JniArgumentValue (defStyleRes);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", this.GetType (), __args);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Completes creation with the same four values used to start it.
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", this, __args);
		}

		/// <summary>
		/// Cached delegate behind the connector named in the getter's Register attribute.
		/// </summary>
		static Delegate? cb_getTouchImageView;
#pragma warning disable 0169
		static Delegate GetGetTouchImageViewHandler ()
		{
			// Built once on the first request; later requests reuse it.
			if (cb_getTouchImageView == null)
				cb_getTouchImageView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTouchImageView);
			return cb_getTouchImageView;
		}

		static IntPtr n_GetTouchImageView (IntPtr jnienv, IntPtr native__this)
		{
			// A Java call to getTouchImageView reaches the managed property, which may be a C#
			// override. The result becomes a new local reference for Java, and a null view becomes
			// a null reference.
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.RotatableTouchImageViewContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TouchImageView);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='RotatableTouchImageViewContainer']/method[@name='getTouchImageView' and count(parameter)=0][@return-type='com.ortiz.touch.TouchImageView']"
		public virtual unsafe global::Com.Ortiz.Touch.TouchImageView? TouchImageView {
			[global::Android.Runtime.Register ("getTouchImageView", "()Lcom/ortiz/touch/TouchImageView;", "GetGetTouchImageViewHandler")]
			get {
				// Invokes the Java getter virtually. The returned local reference is transferred
				// to the managed wrapper, and a null Java view gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Ortiz.Touch.TouchImageView> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getTouchImageView.()Lcom/ortiz/touch/TouchImageView;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Set by the static initializer before any member of the class uses it, even though it is
		/// declared last.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/review/RotatableTouchImageViewContainer", typeof (RotatableTouchImageViewContainer));
	}
}
