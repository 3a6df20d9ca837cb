using System.Globalization;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core;

/// <summary>
/// Culture-independent text for numbers and dates, so logs, file names and settings read the same
/// on every locale.
/// </summary>
public static class InvariantStringExtensions
{
    public static string ToStringInvariant(this int value) => value.ToString(CultureInfo.InvariantCulture);

    public static string ToStringInvariant(this long value) => value.ToString(CultureInfo.InvariantCulture);

    public static string ToStringInvariant(this float value) => value.ToString(CultureInfo.InvariantCulture);

    public static string ToStringInvariant(this double value) => value.ToString(CultureInfo.InvariantCulture);

    public static string ToStringInvariant(this DateTime value) => value.ToString(CultureInfo.InvariantCulture);

    public static string ToStringInvariant(this DateTime value, string format) => value.ToString(format, CultureInfo.InvariantCulture);

    /// <summary>
    /// Writes the exception to the debug log with the caller's position.
    /// </summary>
    public static void Debug(this Exception exception,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        Logging.Debug(exception, memberName, sourceFilePath, sourceLineNumber);
    }
}
