/*
 * Exercises the curve helpers on Curve25519 and Curve448 through encoded keys. It covers agreement
 * from both sides, including an X key against an Ed key, and agreement against a fixed X448
 * vector. It also covers signatures from Ed keys and from an X25519 key, and the refusal to sign
 * with an X448 key.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.EdEC;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Xunit;

namespace SecureMessaging.Crypto.Tests
{
    public class EllipticCurveTests
    {
        /// <summary>
        /// The two messages differ in one letter.
        /// </summary>
        private static readonly byte[] Message = Hex.Ascii("hello Bob");
        private static readonly byte[] ChangedMessage = Hex.Ascii("hello Bop");

        [Theory]
        [InlineData(CurveId.CURVE25519)]
        [InlineData(CurveId.CURVE448)]
        public void BothSidesOfAKeyAgreementReachOneSecret(CurveId curve)
        {
            var alice = EllipticCurveCrypto.GenerateXKeyPair(curve);
            var bob = EllipticCurveCrypto.GenerateXKeyPair(curve);
            var edBob = EllipticCurveCrypto.GenerateEdKeyPair(curve);

            // Swapping whose private key and whose public key are used must give the same secret.
            Assert.Equal(EllipticCurveCrypto.CalculateAgreement(alice.PrivateKey, bob.PublicKey), EllipticCurveCrypto.CalculateAgreement(bob.PrivateKey, alice.PublicKey));
            // X key with an Ed key on the other side
            Assert.Equal(EllipticCurveCrypto.CalculateAgreement(alice.PrivateKey, edBob.PublicKey), EllipticCurveCrypto.CalculateAgreement(edBob.PrivateKey, alice.PublicKey));
            // The type checks return the curve of the key.
            Assert.Equal(curve, EllipticCurveCrypto.IsXPublicKey(alice.PublicKey));
            Assert.Equal(curve, EllipticCurveCrypto.IsEdPrivateKey(edBob.PrivateKey));
        }

        [Fact]
        public void X448AgreementMatchesRfc7748()
        {
            var x448 = new AlgorithmIdentifier(EdECObjectIdentifiers.id_X448);
            // The 56-byte raw keys are wrapped in PKCS#8 and SubjectPublicKeyInfo structures under
            // the X448 algorithm id and DER-encoded, the form that CalculateAgreement takes.
            var alicePrivate = new PrivateKeyInfo(x448, new DerOctetString(Hex.Bytes("9a8f4272b98a4738d58237e3b63c95fa2de7ec66e52e3979f0de474760fede1b620df01935bc4bfdf9fb8a06da4ceb84644869a03bb64213"))).GetEncoded("DER");
            var bobPublic = new SubjectPublicKeyInfo(x448, Hex.Bytes("3eb7a829b0cd20f5bcfc0b599b6feccf6da4627107bdb0d4f345b43027d8b972fc3e34fb4232a13ca706dcb57aec3dae07bdc1c67bf33609")).GetEncoded("DER");

            var secret = EllipticCurveCrypto.CalculateAgreement(alicePrivate, bobPublic);

            // The shared secret is 56 bytes, written as lowercase hex.
            Assert.Equal("07fff4e5957020e882500083f932f1ddde717ba7360e8d3f5ac1a59de029bb8f17df1028f72be0b79fea340ce27383b90df73df2cf9b90a0", Hex.Of(secret));
        }

        [Theory]
        [InlineData(CurveId.CURVE25519, false, 64)]
        [InlineData(CurveId.CURVE448, false, 114)]
        [InlineData(CurveId.CURVE25519, true, 64)] // XEdDSA: signing with an X25519 key
        public void SignatureVerifiesAndFailsOnChangedMessage(CurveId curve, bool xKey, int signatureLength)
        {
            // The same signing path is used for both Ed keys and X keys.
            var keyPair = xKey ? EllipticCurveCrypto.GenerateXKeyPair(curve) : EllipticCurveCrypto.GenerateEdKeyPair(curve);

            var signature = EllipticCurveCrypto.Sign(keyPair.PrivateKey, Message);

            // Ed25519 and X25519 signatures are 64 bytes, and Ed448 signatures are 114 bytes.
            Assert.Equal(signatureLength, signature.Length);
            Assert.Equal(curve, EllipticCurveCrypto.IsEdSignature(signature));
            Assert.True(EllipticCurveCrypto.Verify(keyPair.PublicKey, Message, signature));
            Assert.False(EllipticCurveCrypto.Verify(keyPair.PublicKey, ChangedMessage, signature));
        }

        [Fact]
        public void SigningWithAnX448KeyIsRefused()
        {
            // An X448 key can be generated, but Sign throws CryptoException for it.
            var keyPair = EllipticCurveCrypto.GenerateX448KeyPair();

            Assert.Throws<CryptoException>(() => EllipticCurveCrypto.Sign(keyPair.PrivateKey, Message));
        }
    }
}
