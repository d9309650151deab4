using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// A password key derivation function (e.g. PBKDF2, BCrypt) with its ASN1-encodable parameters.
    /// </summary>
    internal interface IPKDFAlgorithm
    {
        byte[] Derive(byte[] data, byte[] context, IPKDFParameters parameters);

        IPKDFParameters CreateParameters(SecureRandom secureRandom);

        Asn1Encodable EncodeParameters(IPKDFParameters parameters);

        IPKDFParameters DecodeParameters(Asn1Encodable parameters);
    }
}
