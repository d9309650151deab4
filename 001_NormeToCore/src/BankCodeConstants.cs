/*
 * Holds fixed bank codes, card URLs and a set of obsolete codes, with extension methods that
 * classify a bank code string against them or pick a card URL for it. Each check is an exact,
 * case-sensitive string match, so a code with spaces or other formatting matches nothing.
 */
using System;
using System.Collections.Generic;

namespace NormeTo.Core
{
	public static class BankCodeConstants
	{
		public const string DirectBankBankCode = "70035000";
		public const string DirectBankTestBankCode = "70035001";
        public const string DRAVAVANBankCode = "28020050";
        public const string DRAVAVANTestBankCode = "28020051";
        public const string BrivetroBankBankCode = "29020000";
        public const string DrabelorBankBankCode = "28030300";
        public const string EvteTorBankCode = "70000997";
        public const string DRAVAVANCardURL = @"https://www.bank.example/privatkunden/konten-und-karten/bezahlen-mit-karten/ec-karte";
        public const string BrivetroBankCardURL = @"https://www.privatbank.example/";

        public static readonly ISet<string> ObsoleteDRAVAVANBankCodes = new HashSet<string> {
            "28021301", "28022620", "28021002", "28021705", "29121731", "28023325", "28021504",
            "28022412", "26522319", "28022822", "28022511", "25621327", "26520017", "26521703",
            "28021623", "26620010", "26720028", "26621413", "28520009", "28521518", "28023224",
            "28420007", "28421030", "28320014", "28321816", "28220026", "28222208", "28222621",
            "28022015" };
		
		/// <summary>
		/// Returns true when the code equals any one of six constants, including both test codes.
		/// Null or empty input returns false before any comparison is made.
		/// </summary>
		public static bool IsDravavanBankCode(this string bankCode) {

			if (string.IsNullOrEmpty (bankCode))
				return false;
			
            return DRAVAVANBankCode.Equals(bankCode)
            || DirectBankBankCode.Equals(bankCode)
            || DirectBankTestBankCode.Equals(bankCode)
            || DRAVAVANTestBankCode.Equals(bankCode)
            || BrivetroBankBankCode.Equals(bankCode)
            || DrabelorBankBankCode.Equals(bankCode);
		}
        public static bool IsDemobankBankCode(this string bankCode)
        {
            if (string.IsNullOrEmpty(bankCode))
                return false;

            return bankCode.Equals(EvteTorBankCode);
        }
        /// <summary>
        /// No null check is needed here: HashSet&lt;string&gt;.Contains returns false for null with
        /// the default comparer instead of throwing.
        /// </summary>
        public static bool IsObsoleteDravavanBankCode(this string bankCode) {
            return ObsoleteDRAVAVANBankCodes.Contains(bankCode);
        }

        /// <summary>
        /// Returns the same value as DRAVAVANBankCode on every call.
        /// </summary>
        public static string UpdatedDravavanBankCode => DRAVAVANBankCode;

        /// <summary>
        /// Only BrivetroBankBankCode maps to BrivetroBankCardURL. Any other input goes to the
        /// default branch and gets DRAVAVANCardURL, and so does null, because a string switch
        /// matches null against no constant case.
        /// </summary>
        public static string GetBankNewCardUrl(this string bankCode) 
        {
            switch (bankCode)
            {
                case DRAVAVANBankCode:
                    return DRAVAVANCardURL;
                case BrivetroBankBankCode:
                    return BrivetroBankCardURL;
                default:
                    return DRAVAVANCardURL;
            }
        }

    }
}
