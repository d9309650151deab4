using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Base of the app object. <see cref="Initialize"/> registers the app start that <see cref="CreateAppStart"/>
    /// creates when it is first resolved. The platform reports the app's lifecycle through
    /// <see cref="AppFinishedLaunching"/>, <see cref="AppWillEnterForeground"/> and <see cref="AppDidEnterBackground"/>;
    /// entering the foreground or the background is also published as a message.
    /// </summary>
    public abstract class NMApp : MvxApplication
    {
        public override void Initialize()
        {
            base.Initialize();

            // Resolved lazily: the app start depends on services the app registers after this call.
            Mvx.RegisterSingleton<IMvxAppStart>(CreateAppStart);
        }

        protected abstract IMvxAppStart CreateAppStart();

        public void AppFinishedLaunching()
        {
            OnAppFinishedLaunching();
        }

        public void AppWillEnterForeground()
        {
            OnAppWillEnterForeground();
        }

        public void AppDidEnterBackground()
        {
            OnAppDidEnterBackground();
        }

        protected virtual void OnAppFinishedLaunching()
        {
        }

        protected virtual void OnAppWillEnterForeground()
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new NMAppWillEnterForegroundMessage(this));
        }

        protected virtual void OnAppDidEnterBackground()
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new NMAppDidEnterBackgroundMessage(this));
        }
    }
}
