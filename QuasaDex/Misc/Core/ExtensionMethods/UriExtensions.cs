using System;
using System.Collections.Generic;

namespace QuasaDex.Misc.Core.ExtensionMethods
{
    public static class UriExtensions
    {
        /// <summary>
        /// Gets the parameters of the query string, with their values as they stand in the URI (still escaped).
        /// Returns <c>null</c> when the URI has no query.
        /// </summary>
        public static IDictionary<string, string> GetParameters(this Uri uri)
        {
            var query = uri.Query;
            if (string.IsNullOrEmpty(query) || query == "?")
            {
                return null;
            }

            var parameters = new Dictionary<string, string>();

            foreach (var parameter in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var separatorIndex = parameter.IndexOf('=');
                if (separatorIndex == -1)
                {
                    parameters[parameter] = string.Empty;
                }
                else
                {
                    parameters[parameter.Substring(0, separatorIndex)] = parameter.Substring(separatorIndex + 1);
                }
            }

            return parameters;
        }

        /// <summary>
        /// Gets the unescaped segments of the path, without empty ones.
        /// </summary>
        public static IEnumerable<string> GetPaths(this Uri uri)
        {
            var paths = new List<string>();

            foreach (var segment in uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                paths.Add(Uri.UnescapeDataString(segment));
            }

            return paths;
        }
    }
}
