using System;
using System.Threading.Tasks;
using Xunit;

namespace NormeTo.Core.Tests
{
    public class QrCodeParseServiceTests
    {
        /// <summary>
        /// The SEPA character check is the real service, so the transliterated names the tests
        /// expect, such as "Mueller" for "Müller", depend on it.
        /// </summary>
        readonly QrCodeParseService _parser = new QrCodeParseService(new SepaCharacterCheckService(), new WebUtilityDouble(), null, null);

        [Fact]
        public void EpcGiroCodeIsReadFieldByField()
        {
            // The lines are, in order: service tag, version, encoding, identification, BIC, name,
            // IBAN, currency with amount, purpose, structured reference, free remittance text and
            // user hint. Here both the purpose and the structured reference are empty.
            var code = _parser.ParseQrCodePayload(
                "BCD\n002\n1\nSCT\nCOBADEFFXXX\nMüller GmbH\nDE89370400440532013000\nEUR12.3\n\n\nRechnung 4711\nDanke");

            // The umlaut in the name comes back as "ue", so the recipient holds only SEPA-allowed
            // letters.
            Assert.Equal("Mueller GmbH", code.Recipient);
            Assert.Equal("DE89370400440532013000", code.IBan);
            Assert.Equal("COBADEFFXXX", code.Bic);
            // "EUR12.3" splits into the three-letter currency and the decimal amount 12.3.
            Assert.Equal(12.3m, code.Amount);
            Assert.Equal("EUR", code.Currency.Abbreviation);
            Assert.Equal("Rechnung 4711", code.IntendedUse);
            Assert.Equal("Danke", code.UserHelpText);

            // a structured reference wins over the free text
            Assert.Equal("RF18", _parser.ParseQrCodePayload(
                "BCD\n001\n1\nSCT\n\nX\nDE89370400440532013000\nEUR1\n\nRF18\nfree").IntendedUse);
            // a code that ends with its reference keeps it
            Assert.Equal("RF18", _parser.ParseQrCodePayload(
                "BCD\n001\n1\nSCT\n\nX\nDE89370400440532013000\nEUR1\n\nRF18").IntendedUse);
            // versions above 2 are not understood
            Assert.Throws<InvalidQrCodeException>(() => _parser.ParseQrCodePayload(
                "BCD\n003\n1\nSCT\n\nX\nDE89370400440532013000"));
        }

        [Fact]
        public void BankSchemaLinksGiveSingleAndPeriodicPayments()
        {
            // The name is percent-encoded, and the amount uses a decimal comma. The execution date
            // is Unix seconds: 1767225600 / 86400 = 20454 days after 1970-01-01, which is
            // 2026-01-01.
            var single = _parser.ParseQrCodePayload(
                "bank://singlepaymentsepa?name=Hans%20M%FCller&iban=DE89370400440532013000&bic=COBADEFFXXX" +
                "&amount=12,50&reason=Miete%20Mai&executiondate=1767225600");

            Assert.Equal("Hans Mueller", single.Recipient);
            Assert.Equal("DE89370400440532013000", single.IBan);
            Assert.Equal("COBADEFFXXX", single.Bic);
            Assert.Equal(12.5m, single.Amount);
            // The link carries no currency parameter, and EUR is expected anyway.
            Assert.Equal("EUR", single.Currency.Abbreviation);
            Assert.Equal("Miete Mai", single.IntendedUse);
            Assert.Equal(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc), single.ExecutionDate);
            Assert.Null(single.StandingOrderCycle);

            // The periodic link gives the time unit as a letter and the rotation as a count, and
            // it writes the first and last dates as ddMMyyyy without separators.
            var periodic = _parser.ParseQrCodePayload(
                "bank://periodicsinglepaymentsepa?name=Verein&iban=DE89370400440532013000&amount=5&currency=CHF" +
                "&periodictimeunit=M&periodictimeunitrotation=3&periodicfirstexecutiondate=01022027&periodiclastexecutiondate=01022028");

            // "M" with rotation 3 becomes a cycle of every 3 months, and "01022027" is read as 1
            // February 2027.
            Assert.Equal(new StandingOrderCycle(StandingOrderTimeUnit.Month, 3), periodic.StandingOrderCycle);
            Assert.Equal("CHF", periodic.Currency.Abbreviation);
            Assert.Equal(new DateTime(2027, 2, 1), periodic.StandingOrderFirstExecutionDate);
            Assert.Equal(new DateTime(2028, 2, 1), periodic.StandingOrderLastExecutionDate);

            // The host part of the link picks the payment type, and a host that is not known
            // throws.
            Assert.Throws<InvalidQrCodeException>(() => _parser.ParseQrCodePayload("bank://unknownhost?name=x"));
        }

        [Fact]
        public async Task EasySetupCodesCarryTypeVersionAndBankData()
        {
            // The fields are read in order: type letter, three-digit version, bank code, user id,
            // key data and user name.
            var initial = await _parser.ParseEasySetupQrCode("I+001+37040044+user1+ABCDEFGHIJKL+Max Muster");

            Assert.Equal(EasySetupQrCodeType.InitialCode, initial.CodeType);
            Assert.Equal(1, initial.Version);
            Assert.Equal("37040044", initial.BankCode);
            Assert.Equal("user1", initial.UserId);
            Assert.Equal("ABCDEFGHIJKL", initial.KeyData);
            Assert.Equal("Max Muster", initial.UserName);

            // An activation code carries only the type, the version and the bank code, and version
            // 3 is accepted for it.
            var activation = await _parser.ParseEasySetupQrCode("A+003+37040044");
            Assert.Equal(EasySetupQrCodeType.ActivationCode, activation.CodeType);
            Assert.Equal(3, activation.Version);

            // In order, these are rejected: an initial code with version 2, an unknown type
            // letter, a bank code with a letter in it, key data shorter than the twelve characters
            // above, and twelve-character key data that holds a non-ASCII letter.
            await Assert.ThrowsAsync<InvalidQrCodeException>(() => _parser.ParseEasySetupQrCode("I+002+37040044"));
            await Assert.ThrowsAsync<InvalidQrCodeException>(() => _parser.ParseEasySetupQrCode("X+001+37040044"));
            await Assert.ThrowsAsync<InvalidQrCodeException>(() => _parser.ParseEasySetupQrCode("I+001+3704004A"));
            await Assert.ThrowsAsync<InvalidQrCodeException>(() => _parser.ParseEasySetupQrCode("I+001+37040044+u+SHORT"));
            await Assert.ThrowsAsync<InvalidQrCodeException>(() => _parser.ParseEasySetupQrCode("I+001+37040044+u+ÄBCDEFGHIJKL"));
        }

        [Fact]
        public void BrokenPayloadsThrowInvalidQrCodeException()
        {
            // These are plain text, an EPC code cut off after three lines, and an amount that is
            // not a number.
            Assert.Throws<InvalidQrCodeException>(() => _parser.ParseQrCodePayload("hello world"));
            Assert.Throws<InvalidQrCodeException>(() => _parser.ParseQrCodePayload("BCD\n001\n1"));
            Assert.Throws<InvalidQrCodeException>(() => _parser.ParseQrCodePayload("bank://singlepaymentsepa?amount=zwölf"));
        }
    }
}
