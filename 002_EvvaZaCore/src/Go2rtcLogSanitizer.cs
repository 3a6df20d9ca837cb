/*
 * Masks credentials in log text: first the user info in URLs, then the values that follow
 * sensitive keys such as password, token or api_key.
 */
using System.Text.RegularExpressions;

namespace EvvaZa.Core
{
    public static partial class Go2rtcLogSanitizer
    {
        public static string Redact(string value)
        {
            // Both null and empty input return an empty string.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var redacted = UrlUserInfoRegex().Replace(value, "$1[REDACTED]@");
            // The key, any quote and the separator are kept and only the value is replaced, so
            // password="abc" becomes password=[REDACTED].
            return SensitiveValueRegex().Replace(redacted, match => $"{match.Groups["prefix"].Value}[REDACTED]");
        }

        [GeneratedRegex(@"(\b[a-z][a-z0-9+.-]*://)[^/@\s]+@", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
        private static partial Regex UrlUserInfoRegex();

        [GeneratedRegex(@"(?<prefix>(?:[""']?)(?:password|passwd|pwd|secret|token|api[_-]?key|access[_-]?token|certificate[_-]?password)(?:[""']?\s*[:=]\s*))(?<value>""[^""]*""|'[^']*'|[^\s,;&}\]]+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
        private static partial Regex SensitiveValueRegex();
    }
}
