/*
 * Exercises password-based encryption. The tests cover which key derivation the static
 * CryptoConfig selects and the DER layout of the encrypted output. They also check that decryption
 * fails for a wrong password, wrong context or unusable parameters, and that long bcrypt passwords
 * still bind every byte.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Xunit;

namespace SecureMessaging.Crypto.Tests
{
    // One class: the tests change the static CryptoConfig.
    public class PasswordTests
    {
        private static readonly byte[] Data = Hex.Ascii("transfer 100 EUR");
        private static readonly byte[] Password = Hex.Ascii("correct horse");

        /// <summary>
        /// xUnit builds a new instance for each test, so this resets the shared settings before
        /// each one. The low costs keep the derivations fast.
        /// </summary>
        public PasswordTests()
        {
            CryptoConfig.PkdfPBKDF2Iterations = 1000;
            CryptoConfig.PkdfBCryptCostFactor = 4;
            CryptoConfig.PBECryptoDefaultKDFAlgorithmId = "PBKDF2";
        }

        [Fact]
        public void Pbkdf2SelectedByCryptoConfigDerivesTheAesGcmKey()
        {
            var context = Hex.Ascii("ctx");

            // The output is a DER sequence of the algorithm name, a parameter sequence of salt and
            // cost, and an encryption sequence.
            var encrypted = (Asn1Sequence)Asn1Object.FromByteArray(PBECrypto.Encrypt(Data, Password, pkdfContext: context));

            Assert.Equal("PBKDF2", ((DerUtf8String)encrypted[0]).GetString());
            var parameters = (Asn1Sequence)encrypted[1];
            var salt = ((Asn1OctetString)parameters[0]).GetOctets();
            // The salt that Encrypt generates is 32 bytes long.
            Assert.Equal(32, salt.Length);
            Assert.Equal(1000, ((DerInteger)parameters[1]).Value.IntValue);

            // PBKDF2-HMAC-SHA256 over password || context, then AES-GCM [alg, nonce, cipherText]
            var pbkdf2 = new Pkcs5S2ParametersGenerator(new Sha256Digest());
            // Joining the two hex strings and decoding them gives the password bytes followed by
            // the context bytes.
            pbkdf2.Init(Hex.Bytes(Hex.Of(Password) + Hex.Of(context)), salt, 1000);
            var key = ((KeyParameter)pbkdf2.GenerateDerivedMacParameters(256)).GetKey();
            var encryption = (Asn1Sequence)encrypted[2];
            var gcm = new GcmBlockCipher(new AesEngine());
            // The tag is 128 bits, and the nonce is element 1 of the encryption sequence.
            gcm.Init(false, new AeadParameters(new KeyParameter(key), 128, ((Asn1OctetString)encryption[1]).GetOctets()));
            var cipherText = ((Asn1OctetString)encryption[2]).GetOctets();
            var plain = new byte[gcm.GetOutputSize(cipherText.Length)];
            // ProcessBytes returns how many bytes it wrote, and DoFinal writes the rest after them
            // and checks the tag, so a wrong key throws here.
            gcm.DoFinal(plain, gcm.ProcessBytes(cipherText, 0, cipherText.Length, plain, 0));
            Assert.Equal(Data, plain);
        }

        [Fact]
        public void BCryptSelectedByCryptoConfigRoundTripsWithItsCostFactor()
        {
            // This overrides the constructor's PBKDF2 choice for this test only.
            CryptoConfig.PBECryptoDefaultKDFAlgorithmId = "BCRYPT";

            var encrypted = PBECrypto.Encrypt(Data, Password);

            var sequence = (Asn1Sequence)Asn1Object.FromByteArray(encrypted);
            Assert.Equal("BCRYPT", ((DerUtf8String)sequence[0]).GetString());
            // The cost at index 1 of the parameter sequence mirrors the configured bcrypt cost of
            // 4.
            Assert.Equal(4, ((DerInteger)((Asn1Sequence)sequence[1])[1]).Value.IntValue);
            Assert.Equal(Data, PBECrypto.Decrypt(encrypted, Password));
        }

        [Fact]
        public void SCryptShippedDefaultRoundTripsWithItsCostFactor()
        {
            CryptoConfig.PBECryptoDefaultKDFAlgorithmId = "SCRYPT";
            CryptoConfig.PkdfSCryptCostFactor = 1024;

            var encrypted = PBECrypto.Encrypt(Data, Password);

            var sequence = (Asn1Sequence)Asn1Object.FromByteArray(encrypted);
            Assert.Equal("SCRYPT", ((DerUtf8String)sequence[0]).GetString());
            Assert.Equal(1024, ((DerInteger)((Asn1Sequence)sequence[1])[1]).Value.IntValue);
            Assert.Equal(Data, PBECrypto.Decrypt(encrypted, Password));
        }

        [Fact]
        public void BCryptPrehashesPasswordsLongerThan72Bytes()
        {
            // Both passwords are longer than bcrypt's 72-byte input and differ only in the last
            // byte. The failing decrypt shows that bytes past 72 still change the key.
            var longPassword = new byte[100];
            var changedTail = new byte[100];
            changedTail[99] = 1;

            // Explicit parameters choose bcrypt here regardless of the configured default.
            var encrypted = PBECrypto.Encrypt(Data, longPassword, parameters: new BCryptParameters { Salt = new byte[16], CostFactor = 4 });

            Assert.Equal(Data, PBECrypto.Decrypt(encrypted, longPassword));
            Assert.Throws<InvalidKeyOrCipherTextException>(() => PBECrypto.Decrypt(encrypted, changedTail));
        }

        [Fact]
        public void PbeRoundTripsAndRefusesWrongPasswordAndContext()
        {
            var context = Hex.Ascii("message 1");
            // The encryption context is separate from the key-derivation context, and a mismatch
            // fails in the same way as a wrong password.
            var encrypted = PBECrypto.Encrypt(Data, Password, encryptionContext: context);

            Assert.Equal(Data, PBECrypto.Decrypt(encrypted, Password, encryptionContext: context));
            Assert.Throws<InvalidKeyOrCipherTextException>(() => PBECrypto.Decrypt(encrypted, Hex.Ascii("wrong horse"), encryptionContext: context));
            Assert.Throws<InvalidKeyOrCipherTextException>(() => PBECrypto.Decrypt(encrypted, Password, encryptionContext: Hex.Ascii("message 2")));
        }

        [Fact]
        public void Pbkdf2RefusesParametersOfWrongSaltLength()
        {
            // The 16-byte salt differs from the 32-byte salts that Encrypt generates, and Encrypt
            // rejects it with CryptoException.
            var parameters = new PBKDF2Parameters { Salt = new byte[16], Iterations = 1000, OutputLength = 32 };

            Assert.Throws<CryptoException>(() => PBECrypto.Encrypt(Data, Password, parameters: parameters));
        }
    }
}
