namespace SecureMessaging.Crypto
{
    /// <summary>
    /// The elliptic curves of <see cref="EllipticCurveCrypto"/>.
    /// </summary>
    public enum CurveId
    {
        /// <summary>
        /// Each value selects both the X and the Ed variant of its curve.
        /// </summary>
        CURVE25519,
        CURVE448
    }
}
