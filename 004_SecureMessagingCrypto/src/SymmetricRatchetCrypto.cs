/*
 * Derives keys for a ratchet: KdfRootKey mixes a Diffie-Hellman output into a root key to get a
 * new root key and chain key, and KdfChainKey steps a chain key to its next value plus one message
 * key, each returned in a mutable holder.
 */
using System;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;

namespace SecureMessaging.Crypto
{
    public static class SymmetricRatchetCrypto
    {
        /// <summary>
        /// HKDF-SHA512 takes the Diffie-Hellman output as input keying material and the old root
        /// key as salt; its 64 bytes split into bytes 0–31 for the root key and 32–63 for the chain
        /// key.
        /// </summary>
        public static RootAndChainKey KdfRootKey(byte[] rootKey, byte[] diffieHellmanOutput, byte[] info)
        {
            var keyDerivationOutput = KDFCrypto.HkdfWithSha512(diffieHellmanOutput, rootKey, info);
            var rootKeyOutput = new byte[32];
            var chainKeyOutput = new byte[32];

            Array.Copy(keyDerivationOutput, 0, rootKeyOutput, 0, 32);
            Array.Copy(keyDerivationOutput, 32, chainKeyOutput, 0, 32);

            return new RootAndChainKey(rootKeyOutput, chainKeyOutput);
        }

        /// <summary>
        /// Both outputs are HMAC-SHA256 under the chain key, over the single byte 0x01 for the next
        /// chain key and 0x02 for the message key, so each is 32 bytes.
        /// </summary>
        public static ChainAndMessageKey KdfChainKey(byte[] chainKey)
        {
            var hmac = new HMac(new Sha256Digest());
            var hashLength = hmac.GetMacSize();
            var chainKeyOutput = new byte[hashLength];
            var messageKeyOutput = new byte[hashLength];

            hmac.Init(new KeyParameter(chainKey));
            hmac.Update(0x01);
            hmac.DoFinal(chainKeyOutput, 0);
            // Reset keeps the key, so the second MAC starts fresh under the same chain key.
            hmac.Reset();
            hmac.Update(0x02);
            hmac.DoFinal(messageKeyOutput, 0);

            return new ChainAndMessageKey(chainKeyOutput, messageKeyOutput);
        }
    }

    public class ChainAndMessageKey
    {
        public ChainAndMessageKey() { }
        public ChainAndMessageKey(byte[] chainKey, byte[] messageKey)
        {
            ChainKey = chainKey;
            MessageKey = messageKey;
        }

        public byte[] ChainKey { get; set; }
        public byte[] MessageKey { get; set; }
    }

    public class KeyPair
	{
        public KeyPair() { }
        public KeyPair(byte[] privateKey, byte[] publicKey)
        {
            PrivateKey = privateKey;
            PublicKey = publicKey;
        }
        public byte[] PrivateKey { get; set; }
		public byte[] PublicKey { get; set; }
	}

    public class RootAndChainKey
    {
        public RootAndChainKey() { }
        public RootAndChainKey(byte[] rootKey, byte[] chainKey)
        {
            RootKey = rootKey;
            ChainKey = chainKey;
        }

        public byte[] RootKey { get; set; }
        public byte[] ChainKey { get; set; }
    }
}
