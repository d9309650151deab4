/*
 * Gets the common name out of a certificate subject string. The constructor hands the subject to
 * GetAttribute. GetAttribute uses SplitDistinguishedName to break the subject into relative names
 * at commas or semicolons that are not inside double quotes. It then returns the trimmed value of
 * the first part whose attribute is "CN", with quotes removed. A null subject, or one with no CN
 * part, leaves CommonName null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuasaDex.Misc.Core.Certificates
{
    /// <summary>
    /// What a certificate's subject (a distinguished name such as "CN=host, O=Org, C=DE") says.
    /// </summary>
    public class CertificateInfo
    {
        private const string CommonNameAttribute = "CN";

        public CertificateInfo(string subject)
        {
            CommonName = GetAttribute(subject, CommonNameAttribute);
        }

        public string CommonName { get; private set; }

        private static string GetAttribute(string subject, string attributeName)
        {
            if (subject == null)
            {
                return null;
            }

            foreach (var relativeName in SplitDistinguishedName(subject))
            {
                var separatorIndex = relativeName.IndexOf('=');
                if (separatorIndex == -1)
                {
                    continue;
                }

                // The attribute name is trimmed and compared ignoring case, so " cn = host"
                // matches. The first CN wins when there are several.
                if (string.Equals(relativeName.Substring(0, separatorIndex).Trim(), attributeName, StringComparison.OrdinalIgnoreCase))
                {
                    return relativeName.Substring(separatorIndex + 1).Trim().Trim('"');
                }
            }

            return null;
        }

        private static IEnumerable<string> SplitDistinguishedName(string distinguishedName)
        {
            var relativeNames = new List<string>();
            var current = new StringBuilder();
            var inQuotes = false;

            foreach (var character in distinguishedName)
            {
                if (character == '"')
                {
                    // The quote character itself is still appended, so `CN="a,b", O=x` splits into
                    // `CN="a,b"` and ` O=x`.
                    inQuotes = !inQuotes;
                }

                if ((character == ',' || character == ';') && !inQuotes)
                {
                    relativeNames.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(character);
                }
            }

            // The last part is always added, even when empty after a trailing comma; GetAttribute
            // skips it because it has no '='.
            relativeNames.Add(current.ToString());

            return relativeNames;
        }
    }
}
