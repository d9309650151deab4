// Stands in for MvvmCross 5 (MvvmCross.Platform.Platform.IMvxBootstrapAction): a class the platform start
// finds and runs once (the plugin bootstrap classes are such actions).
namespace MvvmCross.Platform.Platform
{
    public interface IMvxBootstrapAction
    {
        void Run();
    }
}
