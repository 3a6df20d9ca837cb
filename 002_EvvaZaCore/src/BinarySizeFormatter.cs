using System.Globalization;

namespace EvvaZa.Core;

/// <summary>
/// Formats byte counts with binary (1024-based) units, e.g. 1536 bytes as "1.5 KiB".
/// </summary>
public static class BinarySizeFormatter
{
    private static readonly string[] Units = { "B", "KiB", "MiB", "GiB", "TiB", "PiB" };

    public static string FormatBytes(double bytes, string numberFormat)
    {
        var (value, unit) = Scale(bytes);
        return value.ToString(numberFormat, CultureInfo.InvariantCulture) + " " + unit;
    }

    /// <summary>
    /// "done / total", both in the unit that fits the total, e.g. "5.0 / 20.0 MiB".
    /// </summary>
    public static string FormatBytePair(double bytes, double totalBytes, string numberFormat)
    {
        var (total, unit) = Scale(totalBytes);
        var factor = totalBytes == 0 ? 1 : totalBytes / total;
        var done = bytes / factor;
        return done.ToString(numberFormat, CultureInfo.InvariantCulture) + " / " + total.ToString(numberFormat, CultureInfo.InvariantCulture) + " " + unit;
    }

    public static string FormatBytesPerHour(double bytesPerHour, string numberFormat) => FormatBytes(bytesPerHour, numberFormat) + "/h";

    private static (double Value, string Unit) Scale(double bytes)
    {
        var index = 0;
        var value = bytes;
        while (Math.Abs(value) >= 1024 && index < Units.Length - 1)
        {
            value /= 1024;
            index++;
        }

        return (value, Units[index]);
    }
}
