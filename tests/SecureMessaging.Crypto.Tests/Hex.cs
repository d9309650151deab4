/*
 * Conversion helpers that let the tests write byte arrays as hex or ASCII text and compare results
 * as lowercase hex.
 */
using System;
using System.Text;

namespace SecureMessaging.Crypto.Tests
{
    internal static class Hex
    {
        public static byte[] Bytes(string hex) => Convert.FromHexString(hex);

        public static string Of(byte[] data) => Convert.ToHexString(data).ToLowerInvariant();

        public static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);
    }
}
