/*
 * Shows a short toast message given as a string.
 */
namespace NormeTo.Core
{
    public interface IToastService
    {
        void ShowToast(string message);
    }
}
