/*
 * Exposes one read-only flag telling whether the device is an iPhone X.
 */
namespace NormeTo.Core
{
    public interface INoTimeToUpdateQuasaDexNowService
    {
        bool DeviceIsIphoneX { get; }
    }
}
