/*
 * Checks the SHA-1 digest of "abc" against its well-known value, written as 40 lowercase hex
 * digits with no separators.
 */
using QuasaDex.Security.Shared.Hashes;
using Xunit;

namespace QuasaDex.Security.Droid.Tests
{
    public class CryptoHashServiceTests
    {
        [Fact]
        public void GenerateSHA1Hash_GivesTheKnownLowercaseDigest()
        {
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", new NMCryptoHashService().GenerateSHA1Hash("abc"));
        }
    }
}
