/*
 * Builds the FFmpeg drawtext filter that stamps the local time onto camera images, plus a matching
 * preview string. BuildDrawtextFilter does three things: it picks a font file that exists on this
 * machine or else a generic font name, it escapes the strftime-style time format for the filter
 * syntax, and it turns a hex color into drawtext's 0xRRGGBB@alpha form through NormalizeColorHex.
 * Positions are percentages of the free space left beside the text.
 */
using System.Globalization;

namespace EvvaZa.Core;

internal static class TimestampOverlayHelper
{
    internal static string BuildDrawtextFilter(CameraImageSettingTimestamp timestamp)
    {
        // TimeFormat must also be non-null, since the escape helper calls Replace on it.
        ArgumentNullException.ThrowIfNull(timestamp);

        string fontArgument = ResolveFontArgument(timestamp.SerializedFontFamily);
        string timeFormat = EscapeLocaltimeFormatArgument(timestamp.TimeFormat);
        string fontColor = BuildFontColor(timestamp.ColorHex);
        // PositionX 0 puts the text at the left edge, 100 puts it flush right, and 50 gives
        // (w-text_w)*0.5, which centres it; PositionY works the same way vertically.
        return $"drawtext={fontArgument}:text='%{{localtime\\:{timeFormat}}}':fontsize={timestamp.FontSize.ToString(CultureInfo.InvariantCulture)}:fontcolor={fontColor}:x=(w-text_w)*{(timestamp.PositionX / 100d).ToString(CultureInfo.InvariantCulture)}:y=(h-text_h)*{(timestamp.PositionY / 100d).ToString(CultureInfo.InvariantCulture)}";
    }

    internal static string GetPreviewText(string timeFormat)
    {
        // A blank format falls back to a year-month-day hour:minute:second pattern.
        string preferredFormat = string.IsNullOrWhiteSpace(timeFormat) ? "%Y-%m-%d %H:%M:%S" : timeFormat;
        DateTime now = DateTime.Now;
        // "%%" is swapped for a NUL placeholder first, so "%%Y" comes out as a literal "%Y"
        // instead of the year. Directives other than %T, %Y, %m, %d, %H, %M and %S are left
        // untouched.
        return preferredFormat
            .Replace("%%", "\0", StringComparison.Ordinal)
            .Replace("%T", now.ToString("HH:mm:ss", CultureInfo.InvariantCulture), StringComparison.Ordinal)
            .Replace("%Y", now.ToString("yyyy", CultureInfo.InvariantCulture), StringComparison.Ordinal)
            .Replace("%m", now.ToString("MM", CultureInfo.InvariantCulture), StringComparison.Ordinal)
            .Replace("%d", now.ToString("dd", CultureInfo.InvariantCulture), StringComparison.Ordinal)
            .Replace("%H", now.ToString("HH", CultureInfo.InvariantCulture), StringComparison.Ordinal)
            .Replace("%M", now.ToString("mm", CultureInfo.InvariantCulture), StringComparison.Ordinal)
            .Replace("%S", now.ToString("ss", CultureInfo.InvariantCulture), StringComparison.Ordinal)
            .Replace("\0", "%", StringComparison.Ordinal);
    }

    /// <summary>
    /// Accepts RRGGBB or AARRGGBB, with or without '#', and upper-cases the result. Six digits get
    /// full alpha, so "ff0000" becomes "#FFFF0000"; any other input, blank included, yields opaque
    /// white.
    /// </summary>
    internal static string NormalizeColorHex(string colorHex)
    {
        if (string.IsNullOrWhiteSpace(colorHex))
            return "#FFFFFFFF";

        string normalized = colorHex.Trim();
        if (!normalized.StartsWith('#'))
            normalized = "#" + normalized;

        if (normalized.Length == 7 &&
            TryParseHexByte(normalized.AsSpan(1, 2), out _) &&
            TryParseHexByte(normalized.AsSpan(3, 2), out _) &&
            TryParseHexByte(normalized.AsSpan(5, 2), out _))
        {
            return ("#FF" + normalized[1..]).ToUpperInvariant();
        }

        if (normalized.Length == 9 &&
            TryParseHexByte(normalized.AsSpan(1, 2), out _) &&
            TryParseHexByte(normalized.AsSpan(3, 2), out _) &&
            TryParseHexByte(normalized.AsSpan(5, 2), out _) &&
            TryParseHexByte(normalized.AsSpan(7, 2), out _))
        {
            return normalized.ToUpperInvariant();
        }

        return "#FFFFFFFF";
    }

    private static string ResolveFontArgument(CameraImageSettingTimestamp.TimestampFontFamilyType fontFamily)
    {
        foreach (string fontFile in GetFontFileCandidates(fontFamily))
        {
            // The first candidate that exists wins, so list order is the order of preference.
            if (File.Exists(fontFile))
                return $"fontfile='{EscapePath(fontFile)}'";
        }

        string fontName = fontFamily switch
        {
            CameraImageSettingTimestamp.TimestampFontFamilyType.Serif => "Serif",
            CameraImageSettingTimestamp.TimestampFontFamilyType.Monospace => "Monospace",
            _ => "Sans",
        };

        // With no font file found, drawtext resolves the family name through fontconfig.
        return $"font='{EscapeFilterValue(fontName)}'";
    }

    private static IEnumerable<string> GetFontFileCandidates(CameraImageSettingTimestamp.TimestampFontFamilyType fontFamily)
    {
        // Candidates run from the Windows fonts folder, to two common Linux DejaVu locations, to
        // macOS system fonts.
        string windowsFonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
        return fontFamily switch
        {
            CameraImageSettingTimestamp.TimestampFontFamilyType.Serif =>
            [
                Path.Combine(windowsFonts, "times.ttf"),
                Path.Combine(windowsFonts, "timesbd.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSerif.ttf",
                "/usr/share/fonts/dejavu/DejaVuSerif.ttf",
                "/System/Library/Fonts/Supplemental/Times New Roman.ttf",
                "/System/Library/Fonts/Times.ttc",
            ],
            CameraImageSettingTimestamp.TimestampFontFamilyType.Monospace =>
            [
                Path.Combine(windowsFonts, "consola.ttf"),
                Path.Combine(windowsFonts, "cour.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSansMono.ttf",
                "/usr/share/fonts/dejavu/DejaVuSansMono.ttf",
                "/System/Library/Fonts/Menlo.ttc",
                "/System/Library/Fonts/Supplemental/Courier New.ttf",
            ],
            _ =>
            [
                Path.Combine(windowsFonts, "segoeui.ttf"),
                Path.Combine(windowsFonts, "arial.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
                "/usr/share/fonts/dejavu/DejaVuSans.ttf",
                "/System/Library/Fonts/Supplemental/Arial.ttf",
                "/System/Library/Fonts/Helvetica.ttc",
            ],
        };
    }

    private static string BuildFontColor(string colorHex)
    {
        string normalized = NormalizeColorHex(colorHex);
        // NormalizeColorHex guarantees eight hex digits after '#', read in the order alpha, red,
        // green, blue.
        byte alpha = ParseHexByte(normalized.AsSpan(1, 2));
        byte red = ParseHexByte(normalized.AsSpan(3, 2));
        byte green = ParseHexByte(normalized.AsSpan(5, 2));
        byte blue = ParseHexByte(normalized.AsSpan(7, 2));
        string alphaValue = (alpha / 255d).ToString("0.###", CultureInfo.InvariantCulture);
        return $"0x{red:X2}{green:X2}{blue:X2}@{alphaValue}";
    }

    /// <summary>
    /// Colons are escaped because ':' separates drawtext options, and backslashes become forward
    /// slashes, so C:\Windows\Fonts\arial.ttf becomes C\:/Windows/Fonts/arial.ttf.
    /// </summary>
    private static string EscapePath(string value) =>
        value.Replace("\\", "/", StringComparison.Ordinal)
             .Replace(":", "\\:", StringComparison.Ordinal)
             .Replace("'", "\\'", StringComparison.Ordinal);

    private static string EscapeFilterValue(string value) =>
        value.Replace("\\", "\\\\", StringComparison.Ordinal)
             .Replace(":", "\\:", StringComparison.Ordinal)
             .Replace("'", "\\'", StringComparison.Ordinal);

    /// <summary>
    /// A colon gets three backslashes because the format sits inside %{localtime:...} within quoted
    /// text and must survive two rounds of unescaping, so "%H:%M" becomes "%H\\\:%M".
    /// </summary>
    private static string EscapeLocaltimeFormatArgument(string value) =>
        value.Replace("\\", "\\\\", StringComparison.Ordinal)
             .Replace(":", new string('\\', 3) + ":", StringComparison.Ordinal)
             .Replace("'", "\\'", StringComparison.Ordinal);

    private static bool TryParseHexByte(ReadOnlySpan<char> span, out byte value) =>
        byte.TryParse(span, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);

    /// <summary>
    /// The 255 fallback applies only to invalid digits, which normalized colors never contain.
    /// </summary>
    private static byte ParseHexByte(ReadOnlySpan<char> span) =>
        TryParseHexByte(span, out byte value) ? value : (byte)255;
}
