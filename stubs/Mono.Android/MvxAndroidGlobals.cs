// Stands in for the Xamarin.Android host side of MvvmCross (MvvmCross.Platform.Droid): the globals an
// Android app registers, of which the QuasaDex security plugin asks for the application context.
namespace MvvmCross.Platform.Droid
{
	public interface IMvxAndroidGlobals
	{
		Android.Content.Context ApplicationContext { get; }
	}
}

namespace MvvmCross.Platform.Droid.Platform
{
	public interface IMvxAndroidCurrentTopActivity
	{
		Android.App.Activity Activity { get; }
	}
}
