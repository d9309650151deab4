namespace QuasaDex.Misc.Core
{
    /// <summary>
    /// The form factor of the device, as reported by <see cref="Device.INMDeviceInfoService.FormFactor"/>.
    /// </summary>
    public enum NMFormFactor
    {
        Phone,
        Tablet
    }
}
