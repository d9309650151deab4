namespace NormeTo.Core
{
    public static class TelephoneBankingConstants
    {
        public const string DTMFCallNumberPrefix = "1";

        /// <summary>
        /// Options are single bits, so they combine by addition or OR. The two below give 3, and
        /// all six bits give 63.
        /// </summary>
        public const int DTMFOptionSchufaConsent = 1;
        public const int DTMFOptionCallRecording = 2;

        /// <summary>
        /// Option containing conventient value to select all possible options
        /// </summary>
        public const int DTMFOptionAllSelected = 63;  // 1 + 2 + 4 + 8 + 16 + 32;

        /// <summary>
        /// The maximum number of times the telephone banking warning will be shown once a
        /// relevant feature or option has benn activated (like the toggle button in
        /// Process.TelephoneBankingRelatedDataService).
        /// </summary>
        public const int MaximumNumberOfTimesWarningShouldBeShown = 5;
    }
}
