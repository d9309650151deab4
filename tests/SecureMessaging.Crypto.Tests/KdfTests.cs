/*
 * Checks HKDF against a fixed vector. It also checks that the SHA-512 convenience overloads and
 * the ratchet's root-key and chain-key steps are built from the same HKDF and HMAC primitives.
 */
using Org.BouncyCastle.Crypto.Digests;
using Xunit;

namespace SecureMessaging.Crypto.Tests
{
    public class KdfTests
    {
        [Fact]
        public void HkdfMatchesRfc5869TestCase1()
        {
            var ikm = Hex.Bytes("0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b");
            var salt = Hex.Bytes("000102030405060708090a0b0c");
            var info = Hex.Bytes("f0f1f2f3f4f5f6f7f8f9");

            // 42 bytes is more than one 32-byte SHA-256 output, so a second expansion round is
            // exercised.
            var okm = KDFCrypto.Hkdf(new Sha256Digest(), ikm, salt, info, 42);

            Assert.Equal("3cb25f25faacd57a90434f64d0362f2a2d2d0a90cf1a5a4c5db02d56ecc4c5bf34007208d5b887185865", Hex.Of(okm));
        }

        [Fact]
        public void HkdfWithSha512EqualsHkdfOver64BytesAlsoForSplitInput()
        {
            var ikm = Hex.Bytes("00112233445566778899aabbccddeeff");
            var salt = Hex.Bytes("0102030405");
            var info = Hex.Ascii("ratchet");

            var expected = KDFCrypto.Hkdf(new Sha512Digest(), ikm, salt, info, 64);

            Assert.Equal(expected, KDFCrypto.HkdfWithSha512(ikm, salt, info));
            Assert.Equal(expected, KDFCrypto.HkdfWithSha512(salt, info, Hex.Bytes("0011223344556677"), Hex.Bytes("8899aabbccddeeff")));
        }

        [Fact]
        public void RatchetSplitsRootKdfAndDerivesChainAndMessageKeys()
        {
            var rootKey = new byte[32];
            var dhOutput = Hex.Bytes("aabbccddeeff00112233445566778899aabbccddeeff00112233445566778899");
            var info = Hex.Ascii("info");
            // The DH output is the input key material and the old root key is the salt.
            var okm = KDFCrypto.Hkdf(new Sha512Digest(), dhOutput, rootKey, info, 64);

            var rootAndChain = SymmetricRatchetCrypto.KdfRootKey(rootKey, dhOutput, info);
            // The 64 bytes split evenly: the first 32 become the new root key and the last 32 the
            // chain key.
            Assert.Equal(okm[..32], rootAndChain.RootKey);
            Assert.Equal(okm[32..], rootAndChain.ChainKey);

            var chainAndMessage = SymmetricRatchetCrypto.KdfChainKey(rootAndChain.ChainKey);
            // The chain step is HMAC-SHA256 keyed with the chain key, over the single byte 1 for
            // the next chain key and 2 for the message key.
            Assert.Equal(HMacUtil.HmacWithSha256(rootAndChain.ChainKey, new byte[] { 1 }), chainAndMessage.ChainKey);
            Assert.Equal(HMacUtil.HmacWithSha256(rootAndChain.ChainKey, new byte[] { 2 }), chainAndMessage.MessageKey);
        }
    }
}
