// Stands in for the Xamarin.Android host (Android.*): the framework classes the bindings and the
// QuasaDex security plugin name. No device stands behind them: views, fragments and activities get no
// framework lifecycle, calls into the Java side return the default of their type, and device features
// report absent (no secure lock screen).
using System;
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract class Context : Java.Lang.Object
	{
		protected Context ()
		{
		}

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public Android.Content.Res.AssetManager Assets => assets ?? (assets = new Android.Content.Res.AssetManager ());

		Android.Content.Res.AssetManager assets;

		// Of the system services only the keyguard is asked for; this device has no secure lock screen.
		public virtual Java.Lang.Object GetSystemService (string name)
		{
			if (name == "keyguard")
				return new Android.App.KeyguardManager ();
			return null;
		}
	}

	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public class Intent : Java.Lang.Object
	{
		protected Intent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/content/SharedPreferences", "", "Android.Content.ISharedPreferencesInvoker")]
	public interface ISharedPreferences : IJavaObject
	{
	}

	[Register ("android/content/DialogInterface", "", "Android.Content.IDialogInterfaceInvoker")]
	public interface IDialogInterface : IJavaObject
	{
	}

	[Register ("android/content/DialogInterface$OnClickListener", "", "Android.Content.IDialogInterfaceOnClickListenerInvoker")]
	public interface IDialogInterfaceOnClickListener : IJavaObject
	{
	}

	[Register ("android/content/DialogInterface$OnCancelListener", "", "Android.Content.IDialogInterfaceOnCancelListenerInvoker")]
	public interface IDialogInterfaceOnCancelListener : IJavaObject
	{
	}
}

namespace Android.Content.Res
{
	[Register ("android/content/res/Resources", DoNotGenerateAcw = true)]
	public class Resources : Java.Lang.Object
	{
		protected Resources (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// The app's string resources live on the Java side.
		public string GetString (int resId) => null;
	}
}

namespace Android.Content.Res
{
	// The app's assets are the files of the Assets folder beside the program, as an APK packs them.
	[Register ("android/content/res/AssetManager", DoNotGenerateAcw = true)]
	public sealed class AssetManager : Java.Lang.Object
	{
		internal AssetManager ()
		{
		}

		/// <summary>
		/// A missing asset throws the System.IO exceptions of File.OpenRead (FileNotFoundException
		/// or DirectoryNotFoundException), where Android's AssetManager throws a Java IOException.
		/// </summary>
		public System.IO.Stream Open (string fileName)
			=> System.IO.File.OpenRead (System.IO.Path.Combine (AppContext.BaseDirectory, "Assets", fileName));
	}
}

namespace Android.App
{
	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public class Activity : Android.Content.Context
	{
		public Activity ()
		{
		}

		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public class Application : Android.Content.Context
	{
		public Application ()
		{
		}

		protected Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/app/Fragment", DoNotGenerateAcw = true)]
	public class Fragment : Java.Lang.Object
	{
		public Fragment ()
		{
		}

		protected Fragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Not attached to any activity, and no view is made without the framework.
		public Activity Activity => null;

		public Android.Views.View View => null;

		/// <summary>
		/// Starts nothing in this stub; on Android this launches the activity the intent names.
		/// </summary>
		public void StartActivity (Android.Content.Intent intent)
		{
		}

		/// <summary>
		/// Does nothing here, so no result ever comes back to the fragment; Android starts the
		/// activity and later delivers its result with the request code.
		/// </summary>
		public void StartActivityForResult (Android.Content.Intent intent, int requestCode)
		{
		}
	}

	[Register ("android/app/KeyguardManager", DoNotGenerateAcw = true)]
	public class KeyguardManager : Java.Lang.Object
	{
		internal KeyguardManager ()
		{
		}

		protected KeyguardManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public bool IsKeyguardSecure => false;
	}
}

namespace Android.Graphics
{
	[Register ("android/graphics/Bitmap", DoNotGenerateAcw = true)]
	public sealed class Bitmap : Java.Lang.Object
	{
		internal Bitmap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.Net
{
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public abstract class Uri : Java.Lang.Object
	{
		protected Uri (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.OS
{
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed class Bundle : Java.Lang.Object
	{
		internal Bundle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/os/Handler", DoNotGenerateAcw = true)]
	public class Handler : Java.Lang.Object
	{
		protected Handler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/os/Parcel", DoNotGenerateAcw = true)]
	public sealed class Parcel : Java.Lang.Object
	{
		internal Parcel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Flags]
	public enum ParcelableWriteFlags
	{
		None = 0,
		ReturnValue = 1,
	}

	[Register ("android/os/Parcelable", "", "Android.OS.IParcelableInvoker")]
	public interface IParcelable : IJavaObject
	{
		int DescribeContents ();

		void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
	}

	[Register ("android/os/Parcelable$Creator", "", "Android.OS.IParcelableCreatorInvoker")]
	public interface IParcelableCreator : IJavaObject
	{
	}
}

namespace Android.Util
{
	[Register ("android/util/AttributeSet", "", "Android.Util.IAttributeSetInvoker")]
	public interface IAttributeSet : IJavaObject
	{
	}
}

namespace Android.Views
{
	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public class View : Java.Lang.Object
	{
		[Register ("android/view/View$OnClickListener", "", "Android.Views.View/IOnClickListenerInvoker")]
		public interface IOnClickListener : IJavaObject
		{
		}

		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// The view tree lives on the Java side: nothing is found, and clicks come only from there.
		public View FindViewById (int id) => null;

		public T FindViewById<T> (int id) where T : View => null;

		/// <summary>
		/// Null here; on Android a view gives the resources of its context.
		/// </summary>
		public Android.Content.Res.Resources Resources => null;

#pragma warning disable 0067
		public event EventHandler Click;
#pragma warning restore 0067
	}

	[Register ("android/view/ViewGroup", DoNotGenerateAcw = true)]
	public abstract class ViewGroup : View
	{
		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/view/LayoutInflater", DoNotGenerateAcw = true)]
	public abstract class LayoutInflater : Java.Lang.Object
	{
		protected LayoutInflater (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Always null in this stub, whatever the layout; Android builds the view tree of the
		/// layout resource.
		/// </summary>
		public View Inflate (int resource, ViewGroup root, bool attachToRoot) => null;
	}
}

namespace Android.Widget
{
	[Register ("android/widget/TextView", DoNotGenerateAcw = true)]
	public class TextView : Android.Views.View
	{
		protected TextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// A plain managed property in this stub: setting it shows nothing, and getting it returns
		/// only what was set here, where the widget's text lives on the Java side.
		/// </summary>
		public string Text { get; set; }
	}

	[Register ("android/widget/Button", DoNotGenerateAcw = true)]
	public class Button : TextView
	{
		protected Button (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/widget/ImageView", DoNotGenerateAcw = true)]
	public class ImageView : Android.Views.View
	{
		protected ImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/widget/FrameLayout", DoNotGenerateAcw = true)]
	public class FrameLayout : Android.Views.ViewGroup
	{
		protected FrameLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("android/widget/RelativeLayout", DoNotGenerateAcw = true)]
	public class RelativeLayout : Android.Views.ViewGroup
	{
		protected RelativeLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
