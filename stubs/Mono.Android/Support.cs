// Stands in for the Xamarin.Android host's support libraries (Android.Support.V4 / V7): the classes
// the bindings and the QuasaDex security plugin use. No framework stands behind them: fragments get
// no lifecycle or view of their own, and the fingerprint hardware reports absent.
using System;
using Android.Runtime;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/Fragment", DoNotGenerateAcw = true)]
	public class Fragment : Java.Lang.Object
	{
		public Fragment ()
		{
		}

		protected Fragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Set by the framework after OnCreateView; without it there is none.
		public Android.Views.View View => null;

		/// <summary>
		/// Only stored here; on Android, setting it keeps the fragment instance across
		/// configuration changes such as rotation.
		/// </summary>
		public bool RetainInstance { get; set; }

		public virtual void OnCreate (Android.OS.Bundle savedInstanceState)
		{
		}

		public virtual Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState) => null;
	}

	[Register ("android/support/v4/app/DialogFragment", DoNotGenerateAcw = true)]
	public class DialogFragment : Fragment
	{
		public DialogFragment ()
		{
		}

		protected DialogFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Without a window nothing is shown.
		public void Show (FragmentManager manager, string tag)
		{
		}

		// Dismissing ends in the dismiss callback, as the framework does.
		public void Dismiss ()
		{
			OnDismiss (null);
		}

		public virtual void OnDismiss (Android.Content.IDialogInterface dialog)
		{
		}
	}

	[Register ("android/support/v4/app/FragmentManager", DoNotGenerateAcw = true)]
	public abstract class FragmentManager : Java.Lang.Object
	{
		protected FragmentManager ()
		{
		}

		protected FragmentManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// No transaction is ever pending without the framework.
		public bool ExecutePendingTransactions () => false;
	}

	sealed class SupportFragmentManagerImpl : FragmentManager
	{
	}

	[Register ("android/support/v4/app/FragmentActivity", DoNotGenerateAcw = true)]
	public class FragmentActivity : Android.App.Activity
	{
		public FragmentActivity ()
		{
		}

		protected FragmentActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		FragmentManager supportFragmentManager;

		public FragmentManager SupportFragmentManager => supportFragmentManager ?? (supportFragmentManager = new SupportFragmentManagerImpl ());
	}

	[Register ("android/support/v4/app/FragmentStatePagerAdapter", DoNotGenerateAcw = true)]
	public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
	{
		protected FragmentStatePagerAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public abstract Fragment GetItem (int position);
	}
}

namespace Android.Support.V4.View
{
	[Register ("android/support/v4/view/PagerAdapter", DoNotGenerateAcw = true)]
	public abstract class PagerAdapter : Java.Lang.Object
	{
		protected PagerAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public abstract int Count { get; }
	}

	[Register ("android/support/v4/view/ViewPager", DoNotGenerateAcw = true)]
	public class ViewPager : Android.Views.ViewGroup
	{
		[Register ("android/support/v4/view/ViewPager$OnPageChangeListener", "", "Android.Support.V4.View.ViewPager/IOnPageChangeListenerInvoker")]
		public interface IOnPageChangeListener : IJavaObject
		{
			void OnPageScrollStateChanged (int state);

			void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels);

			void OnPageSelected (int position);
		}

		protected ViewPager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.Support.V4.Hardware.Fingerprint
{
	[Register ("android/support/v4/hardware/fingerprint/FingerprintManagerCompat", DoNotGenerateAcw = true)]
	public sealed class FingerprintManagerCompat : Java.Lang.Object
	{
		[Register ("android/support/v4/hardware/fingerprint/FingerprintManagerCompat$CryptoObject", DoNotGenerateAcw = true)]
		public class CryptoObject : Java.Lang.Object
		{
			public CryptoObject (Javax.Crypto.Cipher cipher)
			{
				Cipher = cipher;
			}

			public Javax.Crypto.Cipher Cipher { get; }
		}

		[Register ("android/support/v4/hardware/fingerprint/FingerprintManagerCompat$AuthenticationResult", DoNotGenerateAcw = true)]
		public class AuthenticationResult : Java.Lang.Object
		{
			protected AuthenticationResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[Register ("android/support/v4/hardware/fingerprint/FingerprintManagerCompat$AuthenticationCallback", DoNotGenerateAcw = true)]
		public abstract class AuthenticationCallback : Java.Lang.Object
		{
			public AuthenticationCallback ()
			{
			}

			public virtual void OnAuthenticationSucceeded (AuthenticationResult result)
			{
			}

			public virtual void OnAuthenticationFailed ()
			{
			}

			public virtual void OnAuthenticationError (int errMsgId, Java.Lang.ICharSequence errString)
			{
			}
		}

		FingerprintManagerCompat ()
		{
		}

		/// <summary>
		/// The context is ignored here, while Android's FingerprintManagerCompat.from keeps it to
		/// reach the system fingerprint service.
		/// </summary>
		public static FingerprintManagerCompat From (Android.Content.Context context) => new FingerprintManagerCompat ();

		// This machine has no fingerprint sensor.
		public bool IsHardwareDetected => false;

		/// <summary>
		/// Fixed at false as well; on Android this reports whether at least one fingerprint is
		/// enrolled on the device.
		/// </summary>
		public bool HasEnrolledFingerprints => false;

		// Without a sensor nothing is listened for and the callback is never called, as on such devices.
		public void Authenticate (CryptoObject crypto, int flags, Android.Support.V4.OS.CancellationSignal cancel, AuthenticationCallback callback, Android.OS.Handler handler)
		{
		}
	}
}

namespace Android.Support.V4.OS
{
	[Register ("android/support/v4/os/CancellationSignal", DoNotGenerateAcw = true)]
	public sealed class CancellationSignal : Java.Lang.Object
	{
		public CancellationSignal ()
		{
		}

		// Nothing listens that could be stopped.
		public void Cancel ()
		{
		}
	}
}

namespace Android.Support.V7.App
{
	[Register ("android/support/v7/app/AppCompatActivity", DoNotGenerateAcw = true)]
	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		public AppCompatActivity ()
		{
		}

		protected AppCompatActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.Support.V7.Widget
{
	[Register ("android/support/v7/widget/AppCompatTextView", DoNotGenerateAcw = true)]
	public class AppCompatTextView : Android.Widget.TextView
	{
		protected AppCompatTextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/support/v7/widget/RecyclerView", DoNotGenerateAcw = true)]
	public class RecyclerView : Android.Views.ViewGroup
	{
		[Register ("android/support/v7/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		protected RecyclerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.Support.V7.Widget.Helper
{
	[Register ("android/support/v7/widget/helper/ItemTouchHelper", DoNotGenerateAcw = true)]
	public class ItemTouchHelper : Java.Lang.Object
	{
		[Register ("android/support/v7/widget/helper/ItemTouchHelper$Callback", DoNotGenerateAcw = true)]
		public abstract class Callback : Java.Lang.Object
		{
			protected Callback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			public abstract int GetMovementFlags (Android.Support.V7.Widget.RecyclerView recyclerView, Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder);

			public abstract bool OnMove (Android.Support.V7.Widget.RecyclerView recyclerView, Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder, Android.Support.V7.Widget.RecyclerView.ViewHolder target);

			public abstract void OnSwiped (Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder, int direction);
		}

		protected ItemTouchHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
