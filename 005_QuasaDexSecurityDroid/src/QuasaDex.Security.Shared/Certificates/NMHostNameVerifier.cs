/*
 * Compares a host name with a certificate name case-insensitively, and treats a pattern starting
 * with "*." as matching everything after the host's first dot.
 */
using System;
using QuasaDex.Security.Core.Certificates;

namespace QuasaDex.Security.Shared.Certificates
{
    /// <summary>
    /// Matches a host name against a certificate name; a leading "*." stands for exactly one label.
    /// </summary>
    public class NMHostNameVerifier : INMHostNameVerifier
    {
        private const string WildcardPrefix = "*.";

        public bool MatchHostnameToPattern(string hostname, string pattern)
        {
            if (string.IsNullOrEmpty(hostname) || string.IsNullOrEmpty(pattern))
            {
                return false;
            }

            // The prefix test is ordinal, so a pattern with '*' anywhere else is compared
            // literally.
            if (!pattern.StartsWith(WildcardPrefix, StringComparison.Ordinal))
            {
                return string.Equals(hostname, pattern, StringComparison.OrdinalIgnoreCase);
            }

            var firstDotIndex = hostname.IndexOf('.');
            // A host with no dot, or one starting with a dot, fails; "a.b.com" against "*.b.com"
            // compares "b.com" and matches, while "b.com" compares "com" and does not.
            if (firstDotIndex <= 0)
            {
                return false;
            }

            return string.Equals(hostname.Substring(firstDotIndex + 1), pattern.Substring(WildcardPrefix.Length), StringComparison.OrdinalIgnoreCase);
        }
    }
}
