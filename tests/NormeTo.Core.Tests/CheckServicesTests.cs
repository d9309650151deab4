/*
 * Covers the input checks: bank codes, BICs, German IBANs, SEPA and DTA character sets, and e-mail
 * addresses. Where the service has both, CanBecome… accepts an unfinished entry that could still
 * become valid while typing, and Is… accepts only a complete one. The IBAN cases use known inputs,
 * so the check digits are compared exactly.
 */
using System;
using Xunit;

namespace NormeTo.Core.Tests
{
    public class CheckServicesTests
    {
        readonly BankCodeCheckService _bankCodes = new BankCodeCheckService();

        [Fact]
        public void BankCodesHaveEightDigitsNotStartingWithNineOrZero()
        {
            // An empty entry can still become a code; a leading 0 or more than eight digits
            // cannot.
            Assert.True(_bankCodes.CanBecomeFormallyCorrectBlz(""));
            Assert.True(_bankCodes.CanBecomeFormallyCorrectBlz("370"));
            Assert.False(_bankCodes.CanBecomeFormallyCorrectBlz("037"));
            Assert.False(_bankCodes.CanBecomeFormallyCorrectBlz("370400441"));

            // A complete code has exactly eight digits and no leading 9; null is rejected.
            Assert.True(_bankCodes.IsFormallyCorrectBlz("37040044"));
            Assert.False(_bankCodes.IsFormallyCorrectBlz("3704004"));
            Assert.False(_bankCodes.IsFormallyCorrectBlz("97040044"));
            Assert.False(_bankCodes.IsFormallyCorrectBlz(null));
        }

        [Fact]
        public void BicsAreGermanWithEightOrElevenCharacters()
        {
            // Null counts as a valid start. The fifth character must begin DE, so COBAF is already
            // wrong, and twelve characters are too many.
            Assert.True(_bankCodes.CanBecomeFormallyCorrectBic(null));
            Assert.True(_bankCodes.CanBecomeFormallyCorrectBic("COBAD"));
            Assert.False(_bankCodes.CanBecomeFormallyCorrectBic("COBAF"));
            Assert.False(_bankCodes.CanBecomeFormallyCorrectBic("COBADEFFXXXX"));

            // Only 8 or 11 characters with country DE pass; a French code fails.
            Assert.True(_bankCodes.IsFormallyCorrectBic("COBADEFF"));
            Assert.True(_bankCodes.IsFormallyCorrectBic("COBADEFFXXX"));
            Assert.False(_bankCodes.IsFormallyCorrectBic("COBADEFFX"));
            Assert.False(_bankCodes.IsFormallyCorrectBic("BNPAFRPP"));
        }

        [Fact]
        public void GermanIbanIsBuiltFromPaddedBankCodeAndAccountWithCheckDigits()
        {
            var calculator = new IBANCalculatorService();

            // The account is padded to ten digits, 532013000 to 0532013000, after the bank code,
            // and check digits 89 follow DE. Account 11 becomes 0000000011 with check digits 05.
            Assert.Equal("DE89370400440532013000", calculator.ConvertToStandardGermanIban("37040044", "532013000"));
            Assert.Equal("DE05100200300000000011", calculator.ConvertToStandardGermanIban("10020030", "11"));

            // An empty, nine-digit or non-numeric bank code, and an account over ten digits, each
            // throw.
            Assert.Throws<ArgumentException>(() => calculator.ConvertToStandardGermanIban("", "1"));
            Assert.Throws<ArgumentException>(() => calculator.ConvertToStandardGermanIban("370400441", "1"));
            Assert.Throws<ArgumentException>(() => calculator.ConvertToStandardGermanIban("37040044", "12345678901"));
            Assert.Throws<ArgumentException>(() => calculator.ConvertToStandardGermanIban("3704-044", "1"));
        }

        [Fact]
        public void SepaTextsKeepTheSepaCharactersAndTranscribeUmlauts()
        {
            var sepa = new SepaCharacterCheckService();

            // Slash, parentheses, comma, colon, hyphen, plus, apostrophe and question mark are
            // SEPA characters, while % and & are not; null counts as valid.
            Assert.True(sepa.IsValidSepaString("Miete 12/2026 (Whg. 3), Ref: a-b+c'?"));
            Assert.False(sepa.IsValidSepaString("50% & mehr"));
            Assert.True(sepa.IsValidSepaString(null));

            // Umlauts and ß are spelled out, and an underscore becomes a space.
            Assert.Equal("Mueller Strasse", sepa.ReplaceNonSepaCharacters("Müller Stra\u00DFe"));
            Assert.Equal("Ae", sepa.ReplaceNonSepaCharacters("Ä"));
            Assert.Equal("a b", sepa.ReplaceNonSepaCharacters("a_b"));
            // The other two methods either turn non-SEPA characters into spaces or drop them.
            Assert.Equal("a b", sepa.ReplaceNonSepaCharactersWithWhitespace("a*b"));
            Assert.Equal("ab", sepa.RemoveNonSepaCharacters("a[b]"));
        }

        [Fact]
        public void DtaTextsAllowOnlyUpperCaseDigitsUmlautsAndSomeSigns()
        {
            var dta = new DtaCharacterCheckService();

            // DTA allows upper case, digits, umlauts, ß and signs such as & % + * $ / - , . but no
            // lower case.
            Assert.True(dta.IsValidDtaString("ÄRGER & CO. 50% +*$/-,ß"));
            Assert.False(dta.IsValidDtaString("Miete"));
            Assert.False(dta.IsValidDtaCharater('_'));
            // Every character outside the set becomes a space, lower case included: iete_ turns
            // into five spaces.
            Assert.Equal("M     12", dta.ReplaceNonDtaCharactersWithWhitespace("Miete_12"));
        }

        [Fact]
        public void EMailAddressesAreCheckedWhileTypingAndWhenComplete()
        {
            var eMail = new EMailAddressValidationService();

            // A trailing @ can still be completed; a second @, a double dot, a leading dot or a
            // space cannot.
            Assert.True(eMail.CanBecomeFormallyCorrect("max.muster@"));
            Assert.False(eMail.CanBecomeFormallyCorrect("max@muster@"));
            Assert.False(eMail.CanBecomeFormallyCorrect("max..muster"));
            Assert.False(eMail.CanBecomeFormallyCorrect(".max"));
            Assert.False(eMail.CanBecomeFormallyCorrect("max muster"));

            // A complete address needs a domain after the @, and empty input fails.
            Assert.True(eMail.IsFormallyCorrect("max.muster@example.de"));
            Assert.False(eMail.IsFormallyCorrect("max.muster@"));
            Assert.False(eMail.IsFormallyCorrect(""));
        }
    }
}
