using System;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Byte array helpers used by the crypto classes.
    /// </summary>
    internal static class ByteUtilsEx
    {
        /// <summary>
        /// Concatenates two byte arrays into a new one; a null array counts as empty.
        /// </summary>
        public static byte[] SafeConcatenate(byte[] first, byte[] second)
        {
            first = first ?? new byte[0];
            second = second ?? new byte[0];
            var result = new byte[first.Length + second.Length];
            Array.Copy(first, 0, result, 0, first.Length);
            Array.Copy(second, 0, result, first.Length, second.Length);
            return result;
        }

        /// <summary>
        /// Overwrites sensitive data with zeros.
        /// </summary>
        public static void Clear(byte[] data)
        {
            if (data != null)
            {
                Array.Clear(data, 0, data.Length);
            }
        }

        /// <summary>
        /// The 8 bytes of the value, most significant byte first.
        /// </summary>
        public static byte[] ToBytesBE(long value)
        {
            var result = new byte[8];
            for (int i = 7; i >= 0; --i)
            {
                result[i] = (byte)value;
                value >>= 8;
            }
            return result;
        }

        /// <summary>
        /// Reads 4 bytes at the offset, most significant byte first.
        /// </summary>
        public static uint UIntFromBytesBE(byte[] data, int offset)
        {
            return (uint)data[offset] << 24 | (uint)data[offset + 1] << 16 | (uint)data[offset + 2] << 8 | data[offset + 3];
        }

        /// <summary>
        /// Compares two byte arrays in time independent of where they differ.
        /// </summary>
        public static bool Equals(byte[] first, byte[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            if (first.Length != second.Length)
            {
                return false;
            }

            var difference = 0;
            for (int i = 0; i < first.Length; ++i)
            {
                difference |= first[i] ^ second[i];
            }
            return difference == 0;
        }
    }
}
