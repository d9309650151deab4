using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace QuasaDex.Resources.Core
{
    /// <summary>
    /// The app's string table. It is read once, on first use, from every embedded resource whose name ends in
    /// ".Strings.txt" in the loaded assemblies: UTF-8 text, one "key=value" a line (split at the first '='),
    /// empty lines and lines starting with '#' skipped, "\n" in a value standing for a line break and "\\" for a
    /// backslash. A key the table lacks gives the key itself.
    /// </summary>
    public static class NMResources
    {
        private const string StringTableResourceSuffix = ".Strings.txt";

        private static readonly Lazy<IDictionary<string, string>> Strings = new Lazy<IDictionary<string, string>>(LoadStrings);

        public static string GetString(string key)
        {
            string value;
            if (Strings.Value.TryGetValue(key, out value))
            {
                return value;
            }

            return key;
        }

        private static IDictionary<string, string> LoadStrings()
        {
            var strings = new Dictionary<string, string>();

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }

                foreach (var resourceName in assembly.GetManifestResourceNames())
                {
                    if (!resourceName.EndsWith(StringTableResourceSuffix, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName), Encoding.UTF8))
                    {
                        ReadStrings(reader, strings);
                    }
                }
            }

            return strings;
        }

        private static void ReadStrings(TextReader reader, IDictionary<string, string> strings)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }

                var separatorIndex = line.IndexOf('=');
                if (separatorIndex == -1)
                {
                    continue;
                }

                strings[line.Substring(0, separatorIndex).Trim()] = Unescape(line.Substring(separatorIndex + 1));
            }
        }

        private static string Unescape(string value)
        {
            if (value.IndexOf('\\') == -1)
            {
                return value;
            }

            var result = new StringBuilder(value.Length);
            for (var index = 0; index < value.Length; index++)
            {
                if (value[index] == '\\' && index + 1 < value.Length)
                {
                    var next = value[index + 1];
                    if (next == 'n')
                    {
                        result.Append('\n');
                        index++;
                        continue;
                    }

                    if (next == '\\')
                    {
                        result.Append('\\');
                        index++;
                        continue;
                    }
                }

                result.Append(value[index]);
            }

            return result.ToString();
        }
    }
}
