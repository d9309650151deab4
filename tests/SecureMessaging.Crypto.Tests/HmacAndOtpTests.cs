/*
 * Checks HMAC-SHA256 and the counter-based and time-based one-time password generators against
 * fixed test vectors. It also checks that verification accepts only the expected codes and time
 * steps.
 */
using Xunit;

namespace SecureMessaging.Crypto.Tests
{
    public class HmacAndOtpTests
    {
        // RFC 4226 / RFC 6238 (SHA1) shared secret
        private static readonly byte[] Secret = Hex.Ascii("12345678901234567890");

        [Fact]
        public void HmacSha256MatchesRfc4231TestCase1()
        {
            // Twenty bytes of 0x0b form the HMAC key that the expected digest belongs to.
            var key = new byte[20];
            for (int i = 0; i < key.Length; ++i) key[i] = 0x0b;

            var mac = HMacUtil.HmacWithSha256(key, Hex.Ascii("Hi There"));

            Assert.Equal("b0344c61d8db38535ca8afceaf0bf12b881dc200c9833da726e9376c2e32cff7", Hex.Of(mac));
        }

        [Fact]
        public void HotpMatchesRfc4226AndVerifyRefusesWrongCode()
        {
            // The generators return the code as ASCII digit bytes, so GetString turns them into
            // text that can be compared.
            Assert.Equal("755224", System.Text.Encoding.ASCII.GetString(HOTPCrypto.CreateSHA1HOTP(Secret, 0, 6)));
            Assert.Equal("287082", System.Text.Encoding.ASCII.GetString(HOTPCrypto.CreateSHA1HOTP(Secret, 1, 6)));

            Assert.True(HOTPCrypto.VerifySHA1HOTP(Hex.Ascii("287082"), Secret, 1, 6));
            // The code for counter 0 is refused when verifying at counter 1, so verification does
            // not accept a neighbouring counter.
            Assert.False(HOTPCrypto.VerifySHA1HOTP(Hex.Ascii("755224"), Secret, 1, 6));
            // A code one digit shorter than the requested length throws CryptoException instead of
            // returning false.
            Assert.Throws<CryptoException>(() => HOTPCrypto.VerifySHA1HOTP(Hex.Ascii("28708"), Secret, 1, 6));
        }

        [Fact]
        public void TotpMatchesRfc6238AndExpiresAtEndOfStep()
        {
            // A time of 59000 ms with a 30000 ms step gives step 1. The eight-digit code ends in
            // the six-digit counter-1 code above, and the step ends at 60000 ms, which is one
            // minute.
            var totp = TOTPCrypto.CreateSHA1TOTP(Secret, 30000, 59000, 0, 8);

            Assert.Equal("94287082", System.Text.Encoding.ASCII.GetString(totp.Value));
            Assert.Equal(new System.DateTime(1970, 1, 1, 0, 1, 0, System.DateTimeKind.Utc), totp.ExpirationDate);
            Assert.Equal("07081804", System.Text.Encoding.ASCII.GetString(TOTPCrypto.CreateSHA1TOTP(Secret, 30000, 1111111109000, 0, 8).Value));
        }

        [Fact]
        public void TotpVerifyAcceptsCurrentAndPreviousStepOnly()
        {
            // 1111111109000 / 30000 = 37037036.97, so now lies in step 37037036; the codes at now
            // - 30000 and now + 30000 fall in steps 37037035 and 37037037.
            const long now = 1111111109000;
            var current = TOTPCrypto.CreateSHA1TOTP(Secret, 30000, now, 0, 6).Value;
            var previous = TOTPCrypto.CreateSHA1TOTP(Secret, 30000, now - 30000, 0, 6).Value;
            var next = TOTPCrypto.CreateSHA1TOTP(Secret, 30000, now + 30000, 0, 6).Value;

            Assert.True(TOTPCrypto.VerifySHA1TOTP(current, Secret, 30000, now, 0));
            Assert.True(TOTPCrypto.VerifySHA1TOTP(previous, Secret, 30000, now, 0));
            // The following step is refused, so the window reaches only one step back.
            Assert.False(TOTPCrypto.VerifySHA1TOTP(next, Secret, 30000, now, 0));
            Assert.False(TOTPCrypto.VerifySHA1TOTP(Hex.Ascii("000000"), Secret, 30000, now, 0));
        }

        [Fact]
        public void TotpWithCurrentTimeVerifies()
        {
            var totp = TOTPCrypto.CreateSHA1TOTP(Secret);

            Assert.True(TOTPCrypto.VerifySHA1TOTP(totp.Value, Secret));
            Assert.True(totp.ExpirationDate > System.DateTime.UtcNow.AddSeconds(-1));
        }
    }
}
