namespace QuasaDex.Misc.Core
{
    /// <summary>
    /// The platform the app runs on, as reported by <see cref="Device.INMDeviceInfoService.Platform"/>.
    /// </summary>
    public enum NMPlatform
    {
        Android,
        iOS,
        Web
    }
}
