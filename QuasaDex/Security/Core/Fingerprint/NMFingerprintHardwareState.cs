namespace QuasaDex.Security.Core.Fingerprint
{
    /// <summary>
    /// Only AvailableAndUsable allows a fingerprint request; the other two rule it out.
    /// </summary>
    public enum NMFingerprintHardwareState
    {
        /// <summary>The device has no fingerprint hardware.</summary>
        NotAvailable,

        /// <summary>The device has fingerprint hardware, but no secure lock screen or no enrolled fingerprint.</summary>
        AvailableButNotUsable,

        /// <summary>Fingerprints can be used.</summary>
        AvailableAndUsable
    }
}
