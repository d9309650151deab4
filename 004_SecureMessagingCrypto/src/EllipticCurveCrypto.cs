using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.EdEC;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Security;
using System;
using System.IO;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Stateless helpers for X25519, Ed25519, X448 and Ed448. Key arguments and generated keys are
    /// DER: secret keys as PKCS#8 PrivateKeyInfo and public keys as X.509 SubjectPublicKeyInfo. The
    /// curve and the X or Ed kind are taken from the algorithm OID, never from key length.
    /// </summary>
    public static class EllipticCurveCrypto
    {
        #region Public methods
        /// <summary>
        /// Generates cryptographically strong random X25519 key pair.
        /// </summary>
        /// <param name="secureRandom">The cryptographically strong random number generator.</param>
        /// <returns>Random X25519 key pair.</returns>
        /// <exception cref="CryptoException">Failed to create X25519 key pair.</exception>
        public static KeyPair GenerateX25519KeyPair
        (
            SecureRandom secureRandom = null
        )
        {
            // Generate the secret key.
            byte[] secretKey = Curve25519.GenerateXSK(secureRandom ?? new SecureRandom());

            // Compute the public key.
            byte[] publicKey = Curve25519.ComputeXPK(secretKey);

            // GetEncoded can throw IOException, which is rethrown as CryptoException. Key
            // generation sits above the try, so its failures are not wrapped.
            try
            {
                // Encode the secret key.
                AlgorithmIdentifier x25519 = new AlgorithmIdentifier(EdECObjectIdentifiers.id_X25519);
                // The raw key gets its own DerOctetString because PrivateKeyInfo puts the encoding
                // of its key argument inside a further OCTET STRING. Every reader in this class
                // unwraps both layers. Passing the public key also fills the optional public key
                // field.
                PrivateKeyInfo privateKeyInfo = new PrivateKeyInfo(x25519, new DerOctetString(secretKey), null, publicKey);

                // Encode the public key.
                SubjectPublicKeyInfo publicKeyInfo = new SubjectPublicKeyInfo(x25519, publicKey);

                // Wrap.
                return new KeyPair(privateKeyInfo.GetEncoded("DER"), publicKeyInfo.GetEncoded("DER"));
            }
            catch (IOException ex)
            {
                throw new CryptoException("Failed to encode X25519 key pair.", ex);
            }
        }

        /// <summary>
        /// Generates cryptographically strong random Ed25519 key pair.
        /// </summary>
        /// <param name="secureRandom">The cryptographically strong random number generator.</param>
        /// <returns>Random Ed25519 key pair.</returns>
        /// <exception cref="CryptoException">Failed to create Ed25519 key pair.</exception>
        public static KeyPair GenerateEd25519KeyPair
        (
            SecureRandom secureRandom = null
        )
        {
            // Set the RNG if not ones is provided.
            if (secureRandom == null)
            {
                // Without a caller RNG, each call creates a fresh SecureRandom.
                secureRandom = new SecureRandom();
            }

            // Generate the secret key.
            byte[] secretKey = Curve25519.GenerateEdSd(secureRandom);

            // Compute the public key.
            byte[] publicKey = Curve25519.ComputeEdPK(secretKey);

            try
            {
                // Encode the secret key.
                AlgorithmIdentifier ed25519 = new AlgorithmIdentifier(EdECObjectIdentifiers.id_Ed25519);
                // The layout is the same as the X25519 pair, and only the OID differs. That OID is
                // what the Is* checks, CalculateAgreement, Sign and Verify dispatch on.
                PrivateKeyInfo privateKeyInfo = new PrivateKeyInfo(ed25519, new DerOctetString(secretKey), null, publicKey);

                // Encode the public key.
                SubjectPublicKeyInfo publicKeyInfo = new SubjectPublicKeyInfo(ed25519, publicKey);

                // Wrap.
                return new KeyPair(privateKeyInfo.GetEncoded("DER"), publicKeyInfo.GetEncoded("DER"));
            }
            catch (IOException ex)
            {
                throw new CryptoException("Failed to encode Ed25519 key pair.", ex);
            }
        }

        /// <summary>
        /// Generates cryptographically strong random X448 key pair.
        /// </summary>
        /// <param name="secureRandom">The cryptographically strong random number generator.</param>
        /// <returns>Random X448 key pair.</returns>
        /// <exception cref="CryptoException">Failed to create X448 key pair.</exception>
        public static KeyPair GenerateX448KeyPair
        (
            SecureRandom secureRandom = null
        )
        {
            // Generate the secret key.
            byte[] secretKey = Curve448.GenerateXSK(secureRandom ?? new SecureRandom());

            // Compute the public key.
            byte[] publicKey = Curve448.ComputeXPK(secretKey);

            try
            {
                // Encode the secret key.
                AlgorithmIdentifier x448 = new AlgorithmIdentifier(EdECObjectIdentifiers.id_X448);
                // Same layout again, under the X448 OID.
                PrivateKeyInfo privateKeyInfo = new PrivateKeyInfo(x448, new DerOctetString(secretKey), null, publicKey);

                // Encode the public key.
                SubjectPublicKeyInfo publicKeyInfo = new SubjectPublicKeyInfo(x448, publicKey);

                // Wrap.
                return new KeyPair(privateKeyInfo.GetEncoded("DER"), publicKeyInfo.GetEncoded("DER"));
            }
            catch (IOException ex)
            {
                throw new CryptoException("Failed to encode X448 key pair.", ex);
            }
        }

        /// <summary>
        /// Generates cryptographically strong random Ed448 key pair.
        /// </summary>
        /// <param name="secureRandom">The cryptographically strong random number generator.</param>
        /// <returns>Random Ed448 key pair.</returns>
        /// <exception cref="CryptoException">Failed to create Ed448 key pair.</exception>
        public static KeyPair GenerateEd448KeyPair
        (
            SecureRandom secureRandom = null
        )
        {
            // Set the RNG if not ones is provided.
            if (secureRandom == null)
            {
                secureRandom = new SecureRandom();
            }
            
            // Generate the secret key.
            byte[] secretKey = Curve448.GenerateEdSd(secureRandom);

            // Compute the public key.
            byte[] publicKey = Curve448.ComputeEdPK(secretKey);

            try
            {
                // Encode the secret key.
                AlgorithmIdentifier ed448 = new AlgorithmIdentifier(EdECObjectIdentifiers.id_Ed448);
                // Same layout again, under the Ed448 OID.
                PrivateKeyInfo privateKeyInfo = new PrivateKeyInfo(ed448, new DerOctetString(secretKey), null, publicKey);

                // Encode the public key.
                SubjectPublicKeyInfo publicKeyInfo = new SubjectPublicKeyInfo(ed448, publicKey);

                // Wrap.
                return new KeyPair(privateKeyInfo.GetEncoded("DER"), publicKeyInfo.GetEncoded("DER"));
            }
            catch (IOException ex)
            {
                throw new CryptoException("Failed to encode Ed448 key pair.", ex);
            }
        }

        /// <summary>
        /// Generates cryptographically strong random key pair.
        /// </summary>
        /// <param name="curveId">The underlying curve.</param>
        /// <param name="secureRandom">The cryptographically strong RNG.</param>
        /// <returns>Random key pair.</returns>
        /// <exception cref="CryptoException">An error has occurred.</exception>
        public static KeyPair GenerateXKeyPair
        (
            CurveId curveId,
            SecureRandom secureRandom = null
        )
        {
            // Check the parameter.
            switch (curveId)
            {
                // Generate ECDH key pair.
                case CurveId.CURVE25519: return GenerateX25519KeyPair(secureRandom);
                // The default branch below catches any integer cast to CurveId outside the two
                // defined members.
                case CurveId.CURVE448: return GenerateX448KeyPair(secureRandom);

                // Unknown curve - error.
                default: throw new CryptoException("Failed to create ECDH key pair: Unknown CurveId.");
            }
        }

        /// <summary>
        /// Generates cryptographically strong random key pair.
        /// </summary>
        /// <param name="curveId">The underlying curve.</param>
        /// <param name="secureRandom">The cryptographically strong RNG.</param>
        /// <returns>Random key pair.</returns>
        /// <exception cref="CryptoException">An error has occurred.</exception>
        public static KeyPair GenerateEdKeyPair
        (
            CurveId curveId,
            SecureRandom secureRandom = null
        )
        {
            // Check the parameter.
            switch (curveId)
            {
                // Generate edDSA key pair.
                case CurveId.CURVE25519: return GenerateEd25519KeyPair(secureRandom);
                // As in GenerateXKeyPair, an undefined CurveId value reaches the throwing default
                // branch.
                case CurveId.CURVE448: return GenerateEd448KeyPair(secureRandom);

                // Unknown curve - error.
                default: throw new CryptoException("Failed to create edDSA key pair: Unknown CurveId.");
            }
        }
        #endregion
        
        #region Key classification methods
        /// <summary>
        /// Checks if the specified secret key is X25519 secret key.
        /// </summary>
        /// <param name="secretKey">The secret key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsX25519PrivateKey
        (
            byte[] secretKey
        )
        {
            // Check parameter.
            if (secretKey == null)
            {
                return false;
            }

            // Any decoding failure is caught below and yields false, so this check does not throw
            // on malformed input. That includes a wrong element type in a cast and a null left by
            // an as-cast.
            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(secretKey) is Asn1Sequence seqInfo) || seqInfo.Count < 3)
                {
                    // A PKCS#8 key needs at least a version, an algorithm and a key. Fewer than
                    // three elements cannot be one, and the check also keeps index 2 in range.
                    return false; // No.
                }

                // Index 1 is the AlgorithmIdentifier, and its element 0 is the OID. A non-sequence
                // at index 1 throws InvalidCastException, which the catch turns into false.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                // The OID decides the key type first. Only then are the doubly unwrapped key bytes
                // passed to Curve25519.IsXSK for the final answer.
                if (!EdECObjectIdentifiers.id_X25519.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve25519.IsXSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not X25519 private key.
            return false;
        }

        /// <summary>
        /// Checks if the specified public key is X25519 public key.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsX25519PublicKey
        (
            byte[] publicKey
        )
        {
            // Check parameter.
            if (publicKey == null)
            {
                return false;
            }

            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(publicKey) is Asn1Sequence seqInfo) || seqInfo.Count < 2)
                {
                    // A SubjectPublicKeyInfo needs two elements: the AlgorithmIdentifier at index
                    // 0 and the key BIT STRING at index 1.
                    return false; // No.
                }

                // If element 1 is not a DerBitString, the as-cast gives null. The exception from
                // using it is caught and gives false.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                if (!EdECObjectIdentifiers.id_X25519.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve25519.IsXPK((seqInfo[1] as DerBitString).GetBytes());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not X25519 public key.
            return false;
        }

        /// <summary>
        /// Checks if the specified secret key is Ed25519 secret key.
        /// </summary>
        /// <param name="secretKey">The secret key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsEd25519PrivateKey
        (
            byte[] secretKey
        )
        {
            // Check parameter.
            if (secretKey == null)
            {
                return false;
            }

            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(secretKey) is Asn1Sequence seqInfo) || seqInfo.Count < 3)
                {
                    return false; // No.
                }

                // The layout is the same as in IsX25519PrivateKey; only the expected OID is
                // id_Ed25519.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                if (!EdECObjectIdentifiers.id_Ed25519.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve25519.IsEdSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not Ed25519 private key.
            return false;
        }

        /// <summary>
        /// Checks if the specified public key is Ed25519 public key.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsEd25519PublicKey
        (
            byte[] publicKey
        )
        {
            // Check parameter.
            if (publicKey == null)
            {
                return false;
            }

            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(publicKey) is Asn1Sequence seqInfo) || seqInfo.Count < 2)
                {
                    return false; // No.
                }

                // The layout is the same as in IsX25519PublicKey; only the expected OID is
                // id_Ed25519.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                if (!EdECObjectIdentifiers.id_Ed25519.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve25519.IsEdPK((seqInfo[1] as DerBitString).GetBytes());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not Ed25519 public key.
            return false;
        }

        /// <summary>
        /// Checks if the specified message signature is Ed25519 message signature.
        /// </summary>
        /// <param name="signature">The message signature.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsEd25519Signature
        (
            byte[] signature
        )
        {
            // Check if not null and correct length.
            return signature != null && signature.Length == 64;
        }

        /// <summary>
        /// Checks if the specified secret key is X448 secret key.
        /// </summary>
        /// <param name="secretKey">The secret key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsX448PrivateKey
        (
            byte[] secretKey
        )
        {
            // Check parameter.
            if (secretKey == null)
            {
                return false;
            }
            
            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(secretKey) is Asn1Sequence seqInfo) || seqInfo.Count < 3)
                {
                    return false; // No.
                }

                // The layout is the same as in IsX25519PrivateKey, with the X448 OID and
                // Curve448.IsXSK.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                if (!EdECObjectIdentifiers.id_X448.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve448.IsXSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not X448 private key.
            return false;
        }

        /// <summary>
        /// Checks if the specified public key is X448 public key.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsX448PublicKey
        (
            byte[] publicKey
        )
        {
            // Check parameter.
            if (publicKey == null)
            {
                return false;
            }

            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(publicKey) is Asn1Sequence seqInfo) || seqInfo.Count < 2)
                {
                    return false; // No.
                }

                // The layout is the same as in IsX25519PublicKey, with the X448 OID and
                // Curve448.IsXPK.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                if (!EdECObjectIdentifiers.id_X448.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve448.IsXPK((seqInfo[1] as DerBitString).GetBytes());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not X448 public key.
            return false;
        }

        /// <summary>
        /// Checks if the specified secret key is Ed448 secret key.
        /// </summary>
        /// <param name="secretKey">The secret key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsEd448PrivateKey
        (
            byte[] secretKey
        )
        {
            // Check parameter.
            if (secretKey == null)
            {
                return false;
            }

            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(secretKey) is Asn1Sequence seqInfo) || seqInfo.Count < 3)
                {
                    return false; // No.
                }

                // The layout is the same as in IsX25519PrivateKey, with the Ed448 OID and
                // Curve448.IsEdSK.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                if (!EdECObjectIdentifiers.id_Ed448.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve448.IsEdSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not Ed448 private key.
            return false;
        }

        /// <summary>
        /// Checks if the specified public key is Ed448 public key.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsEd448PublicKey
        (
            byte[] publicKey
        )
        {
            // Check parameter.
            if (publicKey == null)
            {
                return false;
            }

            try
            {
                // DER encoded?
                if (!(Asn1Object.FromByteArray(publicKey) is Asn1Sequence seqInfo) || seqInfo.Count < 2)
                {
                    return false; // No.
                }

                // The layout is the same as in IsX25519PublicKey, with the Ed448 OID and
                // Curve448.IsEdPK.
                DerObjectIdentifier seqInfoAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                if (!EdECObjectIdentifiers.id_Ed448.Equals(seqInfoAlgId))
                {
                    return false; // No.
                }

                // Maybe.
                return Curve448.IsEdPK((seqInfo[1] as DerBitString).GetBytes());
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not Ed448 public key.
            return false;
        }

        /// <summary>
        /// Checks if the specified message signature is Ed448 message signature.
        /// </summary>
        /// <param name="signature">The message signature.</param>
        /// <returns>Boolean value.</returns>
        public static bool IsEd448Signature
        (
            byte[] signature
        )
        {
            // Check if not null and correct length.
            return signature != null && signature.Length == 114;
        }

        /// <summary>
        /// Checks if the specified secret key is X secret key.
        /// </summary>
        /// <param name="secretKey">The secret key.</param>
        /// <returns>Curve identifier or null.</returns>
        public static CurveId? IsXPrivateKey
        (
            byte[] secretKey
        )
        {
            // Check parameter.
            if (secretKey == null)
            {
                return null;
            }

            Asn1Sequence seqInfo;
            DerObjectIdentifier seqInfoAlgId;

            try
            {
                // DER encoded?
                seqInfo = Asn1Object.FromByteArray(secretKey) as Asn1Sequence;
                // Null here means not an X secret key of either curve, and the same null is
                // returned on any decoding failure.
                if (seqInfo == null || seqInfo.Count < 3)
                {
                    return null;
                }

                // Maybe.
                seqInfoAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                // Only the X25519 and X448 OIDs are recognised, so an Ed secret key yields null
                // even though CalculateAgreement accepts Ed secret keys.
                if (EdECObjectIdentifiers.id_X25519.Equals(seqInfoAlgId))
                {
                    // A known OID whose key bytes IsXSK rejects gives null, never the other curve.
                    return Curve25519.IsXSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets()) ? CurveId.CURVE25519 : null;
                }
                else if (EdECObjectIdentifiers.id_X448.Equals(seqInfoAlgId))
                {
                    return Curve448.IsXSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets()) ? CurveId.CURVE448 : null;
                }

                // A recognised structure with an unknown OID ends here.
                return null;
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not X private key.
            return null;
        }

        /// <summary>
        /// Checks if the specified public key is X public key.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <returns>Curve identifier or null.</returns>
        public static CurveId? IsXPublicKey
        (
            byte[] publicKey
        )
        {
            // Check parameter.
            if (publicKey == null)
            {
                return null;
            }

            Asn1Sequence seqInfo;
            DerObjectIdentifier seqInfoAlgId;

            try
            {
                // DER encoded?
                seqInfo = Asn1Object.FromByteArray(publicKey) as Asn1Sequence;
                // Two elements are required so that index 1 is in range below.
                if (seqInfo == null || seqInfo.Count < 2)
                {
                    return null;
                }

                // Maybe.
                seqInfoAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                // Only X OIDs are recognised here; Ed public keys yield null.
                if (EdECObjectIdentifiers.id_X25519.Equals(seqInfoAlgId))
                {
                    return Curve25519.IsXPK((seqInfo[1] as DerBitString).GetBytes()) ? CurveId.CURVE25519 : null;
                }
                else if (EdECObjectIdentifiers.id_X448.Equals(seqInfoAlgId))
                {
                    return Curve448.IsXPK((seqInfo[1] as DerBitString).GetBytes()) ? CurveId.CURVE448 : null;
                }

                return null;
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not X public key.
            return null;
        }

        /// <summary>
        /// Checks if the specified secret key is ed secret key.
        /// </summary>
        /// <param name="secretKey">The secret key.</param>
        /// <returns>Curve identifier or null.</returns>
        public static CurveId? IsEdPrivateKey
        (
            byte[] secretKey
        )
        {
            // Check parameter.
            if (secretKey == null)
            {
                return null;
            }

            Asn1Sequence seqInfo;
            DerObjectIdentifier seqInfoAlgId;

            try
            {
                // DER encoded?
                seqInfo = Asn1Object.FromByteArray(secretKey) as Asn1Sequence;
                // Three elements are required so that index 2 is in range below.
                if (seqInfo == null || seqInfo.Count < 3)
                {
                    return null;
                }

                // Maybe.
                seqInfoAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                // Only Ed OIDs are recognised, so an X secret key yields null even though Sign
                // accepts X25519 secret keys.
                if (EdECObjectIdentifiers.id_Ed25519.Equals(seqInfoAlgId))
                {
                    return Curve25519.IsEdSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets()) ? CurveId.CURVE25519 : null;
                }
                else if (EdECObjectIdentifiers.id_Ed448.Equals(seqInfoAlgId))
                {
                    return Curve448.IsEdSK((Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets()) ? CurveId.CURVE448 : null;
                }

                return null;
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not ed private key.
            return null;
        }

        /// <summary>
        /// Checks if the specified public key is ed public key.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <returns>Curve identifier or null.</returns>
        public static CurveId? IsEdPublicKey
        (
            byte[] publicKey
        )
        {
            // Check parameter.
            if (publicKey == null)
            {
                return null;
            }

            Asn1Sequence seqInfo;
            DerObjectIdentifier seqInfoAlgId;

            try
            {
                // DER encoded?
                seqInfo = Asn1Object.FromByteArray(publicKey) as Asn1Sequence;
                if (seqInfo == null || seqInfo.Count < 2)
                {
                    return null;
                }

                // Maybe.
                seqInfoAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                // Only Ed OIDs are recognised, so an X public key yields null even though Verify
                // accepts X25519 public keys.
                if (EdECObjectIdentifiers.id_Ed25519.Equals(seqInfoAlgId))
                {
                    return Curve25519.IsEdPK((seqInfo[1] as DerBitString).GetBytes()) ? CurveId.CURVE25519 : null;
                }
                else if (EdECObjectIdentifiers.id_Ed448.Equals(seqInfoAlgId))
                {
                    return Curve448.IsEdPK((seqInfo[1] as DerBitString).GetBytes()) ? CurveId.CURVE448 : null;
                }

                return null;
            }
            catch (Exception)
            {

            }

            // Could not decode, definitely not ed public key.
            return null;
        }

        /// <summary>
        /// Checks if the specified signature is ed signature.
        /// </summary>
        /// <param name="signature">The signature.</param>
        /// <returns>Curve identifier or null.</returns>
        public static CurveId? IsEdSignature
        (
            byte[] signature
        )
        {
            // Check parameter.
            if (signature == null)
            {
                return null;
            }

            // Algo-specific check.
            if (signature.Length == 64)
            {
                return CurveId.CURVE25519; // Probably ed 25519 signature.
            }
            else if (signature.Length == 114)
            {
                return CurveId.CURVE448; // Probably ed448 signature.
            }

            // Any other length, including zero, gives null.
            return null;
        }
        #endregion

        #region Public cryptographic methods
        /// <summary>
        /// Calculates X/X, X/ed or ed/X key agreement.
        /// </summary>
        /// <param name="secretKey">Our secret key to use.</param>
        /// <param name="publicKey">Peer's public key to use.</param>
        /// <returns>Key agreement.</returns>
        /// <exception cref="CryptoException">An error has occurred.</exception>
        public static byte[] CalculateAgreement
        (
            byte[] secretKey,
            byte[] publicKey
        )
        {
            // Decode our secret key.
            byte[] mySecretKey;

            DerObjectIdentifier mySecretKeyAlgId;
            try
            {
                Asn1Sequence seqInfo = Asn1Object.FromByteArray(secretKey) as Asn1Sequence;
                mySecretKeyAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                // A PKCS#8 key is nested twice. seqInfo[2] is an OCTET STRING whose content is
                // itself a DER OCTET STRING holding the raw key, so it is decoded a second time.
                // seqInfo[0] is the version, and seqInfo[1] is the AlgorithmIdentifier whose
                // element 0 is the OID.
                mySecretKey = (Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets();
            }
            catch (IOException e)
            {
                // Callers must pass a well-formed PKCS#8 structure. Only an IOException from
                // parsing becomes a CryptoException; other exception types from the casts escape
                // as they are.
                throw new CryptoException("Failed to decode private key.", e);
            }

            // Decode peer's public key.
            byte[] peersPublicKey;

            DerObjectIdentifier peersPublicKeyAlgId;
            try
            {
                Asn1Sequence seqInfo = Asn1Object.FromByteArray(publicKey) as Asn1Sequence;
                peersPublicKeyAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                // A SubjectPublicKeyInfo holds the AlgorithmIdentifier at index 0 and the raw key
                // as a BIT STRING at index 1, with no inner wrapping.
                peersPublicKey = (seqInfo[1] as DerBitString).GetBytes();
            }
            catch (IOException e)
            {
                // As with the secret key, only IOException is wrapped; other decoding exceptions
                // pass through.
                throw new CryptoException("Failed to decode public key.", e);
            }

            // Ed25519?
            if (EdECObjectIdentifiers.id_Ed25519.Equals(mySecretKeyAlgId))
            {
                // Convert it to X.
                mySecretKey = Curve25519.ComputeEdSK(mySecretKey);
                // Rewriting the algorithm id hands the converted key to the X25519 block below.
                // This Ed25519 block must therefore stay ahead of that one, or an Ed25519 secret
                // key would fall through to the final throw.
                mySecretKeyAlgId = EdECObjectIdentifiers.id_X25519;
            }

            // X25519?
            if (EdECObjectIdentifiers.id_X25519.Equals(mySecretKeyAlgId))
            {
                // Agreement.
                if (EdECObjectIdentifiers.id_X25519.Equals(peersPublicKeyAlgId))
                {
                    // X25519 agreement.
                    return Curve25519.X25519(mySecretKey, peersPublicKey);
                }
                else if (EdECObjectIdentifiers.id_Ed25519.Equals(peersPublicKeyAlgId))
                {
                    // X25519/Ed25519 agreement.
                    return Curve25519.EdX25519(mySecretKey, peersPublicKey);
                }
                else
                {
                    // What the heck?
                    throw new CryptoException("Unknown public key algorithm.");
                }
            }

            // Ed448?
            if (EdECObjectIdentifiers.id_Ed448.Equals(mySecretKeyAlgId))
            {
                // Convert it to X.
                mySecretKey = Curve448.ComputeEdSK(mySecretKey);
                // The same routing applies for 448: the reassigned id sends the converted key into
                // the X448 block below. A 25519 secret key never gets this far, because it either
                // returns or throws above. If the secret key and the peer key are on different
                // curves, the call ends in the "Unknown public key algorithm" throw.
                mySecretKeyAlgId = EdECObjectIdentifiers.id_X448;
            }

            // X448?
            if (EdECObjectIdentifiers.id_X448.Equals(mySecretKeyAlgId))
            {
                // Agreement.
                if (EdECObjectIdentifiers.id_X448.Equals(peersPublicKeyAlgId))
                {
                    // X448 agreement.
                    return Curve448.X448(mySecretKey, peersPublicKey);
                }
                else if (EdECObjectIdentifiers.id_Ed448.Equals(peersPublicKeyAlgId))
                {
                    // X448/Ed448 agreement.
                    return Curve448.Edx448(mySecretKey, peersPublicKey);
                }
                else
                {
                    // What the heck?
                    throw new CryptoException("Unknown public key algorithm.");
                }
            }

            // Unknown private key?
            throw new CryptoException("Unknown private key algorithm.");
        }

        /// <summary>
        /// Signs a message with our X/ed secret key.
        /// </summary>
        /// <param name="secretKey">Our secret key.</param>
        /// <param name="data">The data to sign.</param>
        /// <param name="secureRandom">The cryptographically strong RNG.</param>
        /// <returns>The message signature - 64/114 bytes - Ed25519/Ed448 digital signature.</returns>
        /// <exception cref="CryptoException">An error has occurred.</exception>
        public static byte[] Sign
        (
            byte[] secretKey,
            byte[] data,
            SecureRandom secureRandom = null
        )
        {
            // Decode our secret key.
            byte[] mySecretKey;

            // Signing accepts Ed25519, X25519 and Ed448 secret keys, and an X448 secret key
            // reaches the final throw. secureRandom is used only on the X25519 path, since
            // Ed25519Sign and Ed448Sign take no RNG.
            DerObjectIdentifier mySecretKeyAlgId;
            try
            {
                Asn1Sequence seqInfo = Asn1Object.FromByteArray(secretKey) as Asn1Sequence;
                mySecretKeyAlgId = ((Asn1Sequence)seqInfo[1])[0] as DerObjectIdentifier;
                mySecretKey = (Asn1OctetString.FromByteArray(((Asn1OctetString)seqInfo[2]).GetOctets()) as Asn1OctetString).GetOctets();
            }
            catch (IOException e)
            {
                throw new CryptoException("Failed to decode private key.", e);
            }

            // Ed25519?
            if (EdECObjectIdentifiers.id_Ed25519.Equals(mySecretKeyAlgId))
            {
                // Sign.
                return Curve25519.Ed25519Sign(mySecretKey, data);
            }

            // X25519?
            if (EdECObjectIdentifiers.id_X25519.Equals(mySecretKeyAlgId))
            {
                // Sign.
                return Curve25519.XEd25519Sign(mySecretKey, data, secureRandom ?? new SecureRandom());
            }

            // Ed448?
            if (EdECObjectIdentifiers.id_Ed448.Equals(mySecretKeyAlgId))
            {
                // Sign.
                return Curve448.Ed448Sign(mySecretKey, data);
            }

            // Unknown private key?
            throw new CryptoException("Unknown private key algorithm.");
        }

        /// <summary>
        /// Verifies a message signature from peer's public key.
        /// </summary>
        /// <param name="publicKey">Peer's public key.</param>
        /// <param name="data">The message.</param>
        /// <param name="signature">The 64/114 bytes - Ed25519/Ed448 digital signature.</param>
        /// <exception cref="CryptoException">An error has occurred.</exception>
        public static bool Verify
        (
            byte[] publicKey,
            byte[] data,
            byte[] signature
        )
        {
            // Decode peer's public key.
            byte[] peersPublicKey;

            // The signature length is not checked here; IsEdSignature does that separately. An
            // X25519 public key is accepted and goes to XEd25519Verify. There is no X448 branch,
            // so an X448 public key throws.
            DerObjectIdentifier peersPublicKeyAlgId;
            try
            {
                Asn1Sequence seqInfo = Asn1Object.FromByteArray(publicKey) as Asn1Sequence;
                peersPublicKeyAlgId = ((Asn1Sequence)seqInfo[0])[0] as DerObjectIdentifier;
                peersPublicKey = (seqInfo[1] as DerBitString).GetBytes();
            }
            catch (IOException e)
            {
                throw new CryptoException("Failed to decode public key.", e);
            }

            // Ed25519 or X25519?
            if (EdECObjectIdentifiers.id_Ed25519.Equals(peersPublicKeyAlgId))
            {
                // Verify.
                return Curve25519.Ed25519Verify(peersPublicKey, data, signature);
            }
            else if (EdECObjectIdentifiers.id_X25519.Equals(peersPublicKeyAlgId))
            {
                // Verify.
                return Curve25519.XEd25519Verify(peersPublicKey, data, signature);
            }

            // Ed448?
            if (EdECObjectIdentifiers.id_Ed448.Equals(peersPublicKeyAlgId))
            {
                // Verify.
                return Curve448.Ed448Verify(peersPublicKey, data, signature);
            }

            // Unknown peer's public key?
            throw new CryptoException("Unknown public key algorithm.");
        }
        #endregion
    }
}
