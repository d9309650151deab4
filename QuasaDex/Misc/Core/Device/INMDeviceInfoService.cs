namespace QuasaDex.Misc.Core.Device
{
    /// <summary>
    /// What the platform tells about the device (implemented by the platform).
    /// </summary>
    public interface INMDeviceInfoService
    {
        NMPlatform Platform { get; }

        NMFormFactor FormFactor { get; }

        string Model { get; }

        string OS { get; }
    }
}
