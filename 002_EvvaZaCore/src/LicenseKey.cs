/*
 * Validates and holds a license key made of four dash-separated segments of uppercase letters and
 * digits, all of one length (2 or 4), followed by a positive user count. The constructor throws on
 * any other shape, and the static helpers reuse the same TryParse.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace EvvaZa.Core;

public class LicenseKey
{
    public LicenseKey(string key)
    {
        if (!TryParse(key, out var normalizedKey, out _))
        {
            throw new LicenseKeyStructureIsWrongException();
        }

        KeyString = normalizedKey;
    }

    public string KeyString { get; }

    public static bool HasValidKeyStructure(string key)
    {
        Logging.Step();

        return TryParse(key, out _, out var maxConcurrentlyUsers) && maxConcurrentlyUsers > 0;
    }

    public static int GetMaxConcurrentlyUsers(string key)
    {
        Logging.Step();

        if (TryParse(key, out _, out var maxConcurrentlyUsers) && maxConcurrentlyUsers > 0)
        {
            return maxConcurrentlyUsers;
        }

        throw new LicenseKeyStructureIsWrongException();
    }

    // Supported formats:
    // - XXXX-XXXX-XXXX-XXXX-C
    // - legacy: XX-XX-XX-XX-C
    // where C is a positive integer (max concurrently users).
    private static bool TryParse(string key, out string normalizedKey, out int maxConcurrentlyUsers)
    {
        normalizedKey = string.Empty;
        maxConcurrentlyUsers = 0;

        if (string.IsNullOrWhiteSpace(key))
        {
            return false;
        }

        // Only the whole key is trimmed. Spaces inside it, such as after a dash, make a segment or
        // the count fail.
        var trimmedKey = key.Trim();
        var parts = trimmedKey.Split('-');
        if (parts.Length != SegmentCount + 1)
        {
            return false;
        }

        // The first segment sets the length every other segment must match. So ABCD-EF-1234-5678-2
        // is rejected even though each length is allowed on its own.
        var expectedSegmentLength = parts[0].Length;
        if (expectedSegmentLength != LegacySegmentLength && expectedSegmentLength != ExpandedSegmentLength)
        {
            return false;
        }

        for (var i = 0; i < SegmentCount; i++)
        {
            var segment = parts[i];
            if (segment.Length != expectedSegmentLength || !KeySegmentRegex.IsMatch(segment))
            {
                return false;
            }
        }

        // NumberStyles.None rejects signs, spaces and separators, so +3 fails while 3 gives
        // maxConcurrentlyUsers 3. A failed parse leaves the value at 0.
        if (!int.TryParse(parts[SegmentCount], NumberStyles.None, CultureInfo.InvariantCulture,
                out maxConcurrentlyUsers))
        {
            return false;
        }

        if (maxConcurrentlyUsers <= 0)
        {
            return false;
        }

        normalizedKey = trimmedKey;
        return true;
    }

    private const int SegmentCount = 4;
    private const int LegacySegmentLength = 2;
    private const int ExpandedSegmentLength = 4;

    /// <summary>
    /// The pattern accepts uppercase only, so lowercase keys such as abcd-1234-abcd-1234-2 fail.
    /// </summary>
    private static readonly Regex KeySegmentRegex =
        new("^[A-Z0-9]+$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
}
