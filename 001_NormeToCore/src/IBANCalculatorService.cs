using System;

namespace NormeTo.Core
{
	public class IBANCalculatorService: IIBANCalculatorService
	{
		/// <summary>
		/// Folds one character into a running remainder mod 97: a digit appends one decimal digit,
		/// while a letter counts as 10 to 35 and appends two. Lowercase letters are uppercased
		/// through the ref parameter, so the caller writes the uppercase form.
		/// </summary>
		private int UpdateChecksum (int checksum, ref char character)
		{
			if ('0' <= character && character <= '9') {
				return (checksum * 10 + (character - 48)) % 97;
			}
			if ('A' <= character && character <= 'Z') {
				return (checksum * 100 + (character - 65 + 10)) % 97;
			}
			if ('a' <= character && character <= 'z') {
				character = (char)(character - 32);
				return (checksum * 100 + (character - 65 + 10)) % 97;
			}
			throw new ArgumentException ("Invalid character in bank code.");
		}

		private const int IbanBufferLength = 24;

		public string ConvertToStandardGermanIban (string bankCode, string accountNumber)
		{
			if (string.IsNullOrEmpty (bankCode)) {
				throw new ArgumentException ("Invalid bank code.");
			}
			if (bankCode.Length > 8) {
				throw new ArgumentException ("Invalid bank code.");
			}
			if (string.IsNullOrEmpty (accountNumber)) {
				throw new ArgumentException ("Invalid account number.");
			}
			if (accountNumber.Length > 10) {
				throw new ArgumentException ("Invalid account number.");
			}

			char[] iban = new char[IbanBufferLength];
			iban [0] = 'D';
			iban [1] = 'E';
			int checksum = 0;
			int position = 4;

			// Writes 8 minus the length of the bank code in leading zeros, e.g. three for five
			// characters. The checksum is left alone because it is still 0 here.
			int bankCodePadding = 7 - bankCode.Length;
			while (bankCodePadding >= 0) {
				iban [position++] = '0';
				bankCodePadding--;
			}

			for (int bankCodeIndex = 0; bankCodeIndex < bankCode.Length; bankCodeIndex++) {
				char bankCodeCharacter = bankCode [bankCodeIndex];
				checksum = UpdateChecksum (checksum, ref bankCodeCharacter);
				iban [position++] = bankCodeCharacter;
			}

			// The checksum is usually nonzero by now, so each padding zero must shift it by one
			// decimal digit.
			int accountNumberPadding = 9 - accountNumber.Length;
			while (accountNumberPadding >= 0) {
				checksum = (checksum * 10) % 97;
				iban [position++] = '0';
				accountNumberPadding--;
			}

			for (int accountNumberIndex = 0; accountNumberIndex < accountNumber.Length; accountNumberIndex++) {
				char accountNumberCharacter = accountNumber [accountNumberIndex];
				checksum = UpdateChecksum (checksum, ref accountNumberCharacter);
				iban [position++] = accountNumberCharacter;
			}

			// Appends "DE00" as the number 131400 (D=13, E=14) after shifting six digits. 98 minus
			// the remainder gives check digits from 1 to 98.
			checksum = 98 - (1000000 * checksum + 131400) % 97;
			if (checksum >= 10) {
				iban [2] = (char)(48 + checksum / 10);
				iban [3] = (char)(48 + checksum % 10);
			} else {
				iban [2] = '0';
				iban [3] = (char)(48 + checksum);
			}

			// Four prefix characters, 8 bank-code characters and 10 account characters give 22
			// characters.
			return new string (iban, 0, position);
		}
	}
}
