namespace SecureMessaging.Crypto
{
    /// <summary>
    /// The parameters of a password key derivation function, see <see cref="IPKDFAlgorithm"/>.
    /// </summary>
    public interface IPKDFParameters
    {
    }
}
