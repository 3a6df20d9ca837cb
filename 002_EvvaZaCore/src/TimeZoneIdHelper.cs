using System;
using System.Globalization;

namespace EvvaZa.Core;

/// <summary>
/// Helpers to resolve and normalise configured time zone identifiers.
/// </summary>
public static class TimeZoneIdHelper
{
    /// <summary>
    /// Canonical default time zone id used by EvvaZa.
    /// </summary>
    public const string DefaultTimeZoneId = "Europe/Berlin";

    /// <summary>
    /// Resolves a time zone from either a Windows id or an IANA id.
    /// Falls back to local time zone when the configured id cannot be resolved.
    /// </summary>
    public static TimeZoneInfo Resolve(string? timeZoneId)
    {
        // Null, empty or whitespace input falls back to the default IANA id, not to local time.
        var candidate = string.IsNullOrWhiteSpace(timeZoneId)
            ? DefaultTimeZoneId
            : timeZoneId;

        if (TryFind(candidate, out var timeZoneInfo))
        {
            return timeZoneInfo;
        }

        // On hosts whose time zone database only knows the other naming system, converting and
        // retrying lets either form of id resolve.
        if (TimeZoneInfo.TryConvertIanaIdToWindowsId(candidate, out var windowsId) &&
            TryFind(windowsId, out timeZoneInfo))
        {
            return timeZoneInfo;
        }

        if (TimeZoneInfo.TryConvertWindowsIdToIanaId(candidate, out var ianaId) &&
            TryFind(ianaId, out timeZoneInfo))
        {
            return timeZoneInfo;
        }

        Logging.Warning(
            string.Format(
                CultureInfo.InvariantCulture,
                "[TimeZone] Unknown time zone id '{0}'. Falling back to local time zone.",
                candidate));

        // Unresolvable ids never throw; callers silently get the host zone after the warning.
        return TimeZoneInfo.Local;
    }

    /// <summary>
    /// Converts a legacy Windows time zone id into the canonical IANA id when possible.
    /// Keeps IANA ids unchanged and falls back to the default id for null/empty values.
    /// </summary>
    public static string NormalizeToIanaOrDefault(string? timeZoneId)
    {
        if (string.IsNullOrWhiteSpace(timeZoneId))
        {
            return DefaultTimeZoneId;
        }

        // Ids that are already IANA fail this conversion and are returned unchanged, including
        // unknown ones.
        if (TimeZoneInfo.TryConvertWindowsIdToIanaId(timeZoneId, out var ianaId))
        {
            return ianaId;
        }

        return timeZoneId;
    }

    private static bool TryFind(string? timeZoneId, out TimeZoneInfo timeZoneInfo)
    {
        try
        {
            timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId!);
            return true;
        }
        catch (Exception error)
        {
            Logging.Debug(error);
            // The out value must be assigned on failure; callers ignore it when the result is
            // false.
            timeZoneInfo = TimeZoneInfo.Local;
            return false;
        }
    }
}
