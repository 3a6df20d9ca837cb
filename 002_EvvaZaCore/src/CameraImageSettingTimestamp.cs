/*
 * Describes a timestamp overlay for camera images: time format, font family, font size, position
 * in percent and an #AARRGGBB colour. Every setter first normalizes its input by defaulting,
 * trimming or clamping, then compares the result with the stored field. Only when they differ does
 * it store the value and raise PropertyChanged and SettingsHaveBeenChanged. Colour is held only as
 * the ColorHex string. The red, green, blue and opacity properties parse that string on read and
 * rebuild it through the ColorHex setter on write, so each colour change passes one normalization
 * and notification path.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class CameraImageSettingTimestamp : ICameraImageSetting, INotifyPropertyChanged
{
    /// <summary>
    /// These are the fallbacks read while a field is null. DefaultColorHex is opaque white in the
    /// alpha, red, green, blue order that GetColorComponents parses.
    /// </summary>
    public const string DefaultTimeFormat = "%Y-%m-%d %H:%M:%S";
    public const string DefaultColorHex = "#FFFFFFFF";
    public const int DefaultFontSize = 24;
    public const int MinFontSize = 8;
    public const int MaxFontSize = 128;

    /// <summary>
    /// Produces new containers on each enumeration, in enum order.
    /// </summary>
    [JsonIgnore]
    public static IEnumerable<TimestampFontFamilyTypeNamedContainer> FontFamilyValues
    {
        get
        {
            yield return new TimestampFontFamilyTypeNamedContainer(TimestampFontFamilyType.Sans);
            yield return new TimestampFontFamilyTypeNamedContainer(TimestampFontFamilyType.Serif);
            yield return new TimestampFontFamilyTypeNamedContainer(TimestampFontFamilyType.Monospace);
        }
    }

    /// <summary>
    /// Null in any of these means never set, and the getters then return the defaults. Newtonsoft
    /// writes the public properties rather than these private fields, so defaults are saved as
    /// values.
    /// </summary>
    private string? _timeFormat;
    private TimestampFontFamilyTypeNamedContainer? _fontFamily;
    private int? _fontSize;
    private int? _positionX;
    private int? _positionY;
    private string? _colorHex;

    public event PropertyChangedEventHandler? PropertyChanged;

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Raises both events. The EventArgs overload above raises only PropertyChanged; ColorHex uses
    /// it for the derived names.
    /// </summary>
    public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
    }

    [JsonIgnore]
    public string Name => Resources.Timestamp_name;

    public event EventHandler? SettingsHaveBeenChanged;

    public string TimeFormat
    {
        get => _timeFormat ?? DefaultTimeFormat;
        set
        {
            var normalized = NormalizeTimeFormat(value);
            // Compares with the raw field rather than the getter, so a first assignment equal to
            // the default is still stored and announced.
            if (string.Equals(_timeFormat, normalized, StringComparison.Ordinal))
            {
                return;
            }

            _timeFormat = normalized;
            OnPropertyChanged();
            // Uses the string overload, so SettingsHaveBeenChanged fires twice for one format
            // change.
            OnPropertyChanged(nameof(TimeFormatPreview));
        }
    }

    [JsonIgnore]
    public string TimeFormatPreview => TimestampOverlayHelper.GetPreviewText(TimeFormat);

    [JsonIgnore]
    public TimestampFontFamilyTypeNamedContainer FontFamily
    {
        // Unset reads as Monospace, with a new container per read.
        get => _fontFamily ?? new TimestampFontFamilyTypeNamedContainer(TimestampFontFamilyType.Monospace);
        set
        {
            if (_fontFamily == value)
            {
                return;
            }

            _fontFamily = value;
            OnPropertyChanged();
            // Also the string overload, so a font change raises SettingsHaveBeenChanged twice.
            OnPropertyChanged(nameof(SerializedFontFamily));
        }
    }

    [JsonProperty("FontFamily")]
    public TimestampFontFamilyType SerializedFontFamily
    {
        get => FontFamily.EmbeddedEnum;
        set => FontFamily = new TimestampFontFamilyTypeNamedContainer(value);
    }

    public int FontSize
    {
        get => _fontSize ?? DefaultFontSize;
        set
        {
            // Clamped to MinFontSize–MaxFontSize, so 200 becomes 128 and 4 becomes 8.
            var normalized = Math.Max(MinFontSize, Math.Min(MaxFontSize, value));
            if (_fontSize == normalized)
            {
                return;
            }

            _fontSize = normalized;
            OnPropertyChanged();
        }
    }

    public int PositionX
    {
        get => _positionX ?? 50;
        set
        {
            // Position is a percentage clamped to 0–100; for example, -5 is stored as 0.
            var normalized = Math.Max(0, Math.Min(100, value));
            if (_positionX == normalized)
            {
                return;
            }

            _positionX = normalized;
            OnPropertyChanged();
        }
    }

    public int PositionY
    {
        get => _positionY ?? 50;
        set
        {
            var normalized = Math.Max(0, Math.Min(100, value));
            if (_positionY == normalized)
            {
                return;
            }

            _positionY = normalized;
            OnPropertyChanged();
        }
    }

    public string ColorHex
    {
        get => _colorHex ?? DefaultColorHex;
        set
        {
            // After normalization, the stored text must be '#' plus eight hex digits, because
            // GetColorComponents slices positions 1 to 8.
            var normalized = TimestampOverlayHelper.NormalizeColorHex(value);
            if (string.Equals(_colorHex, normalized, StringComparison.Ordinal))
            {
                return;
            }

            _colorHex = normalized;
            OnPropertyChanged();
            // Uses the EventArgs overload, so the component names get PropertyChanged only and one
            // colour change raises SettingsHaveBeenChanged once.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColorRed)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColorGreen)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColorBlue)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColorOpacity)));
        }
    }

    [JsonIgnore]
    public int ColorRed
    {
        get => GetColorComponents(ColorHex).red;
        set => SetColorComponents(red: value);
    }

    [JsonIgnore]
    public int ColorGreen
    {
        get => GetColorComponents(ColorHex).green;
        set => SetColorComponents(green: value);
    }

    [JsonIgnore]
    public int ColorBlue
    {
        get => GetColorComponents(ColorHex).blue;
        set => SetColorComponents(blue: value);
    }

    [JsonIgnore]
    public int ColorOpacity
    {
        // Shown as a 0–100 percentage, so alpha 128 reads as round(50.2) = 50.
        get => ConvertAlphaByteToOpacity(GetColorComponents(ColorHex).alpha);
        set => SetColorComponents(alpha: ConvertOpacityToAlphaByte(value));
    }

    /// <summary>
    /// Null or whitespace falls back to the default. Otherwise the text is trimmed and each CR and
    /// LF becomes a space, so "  %H\r\n%M " becomes "%H  %M" with two spaces.
    /// </summary>
    private static string NormalizeTimeFormat(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return DefaultTimeFormat;
        }

        return value.Trim()
            .Replace("\r", " ", StringComparison.Ordinal)
            .Replace("\n", " ", StringComparison.Ordinal);
    }

    /// <summary>
    /// Replaces only the components passed and keeps the others from the current colour. Each is
    /// clamped to 0–255 and the result is formatted as uppercase #AARRGGBB; for example, green 128
    /// on #FFFFFFFF gives #FFFF80FF. Assigning ColorHex then applies its normalization and events.
    /// </summary>
    private void SetColorComponents(int? alpha = null, int? red = null, int? green = null, int? blue = null)
    {
        var current = GetColorComponents(ColorHex);

        ColorHex = $"#{ClampByte(alpha ?? current.alpha):X2}{ClampByte(red ?? current.red):X2}{ClampByte(green ?? current.green):X2}{ClampByte(blue ?? current.blue):X2}";
    }

    /// <summary>
    /// Reads the four hex pairs after '#' as alpha, red, green and blue.
    /// </summary>
    private static (int alpha, int red, int green, int blue) GetColorComponents(string? colorHex)
    {
        var normalized = TimestampOverlayHelper.NormalizeColorHex(colorHex);

        return (
            ParseHexByte(normalized.AsSpan(1, 2)),
            ParseHexByte(normalized.AsSpan(3, 2)),
            ParseHexByte(normalized.AsSpan(5, 2)),
            ParseHexByte(normalized.AsSpan(7, 2)));
    }

    /// <summary>
    /// Clamps to 0–100, then scales to a byte, rounding halves away from zero: 50 gives 127.5,
    /// stored as 128.
    /// </summary>
    private static int ConvertOpacityToAlphaByte(int opacity)
    {
        var normalized = Math.Max(0, Math.Min(100, opacity));
        return (int)Math.Round(normalized * 255d / 100d, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Performs the inverse scaling: 128 gives 50.2, which reads as 50, so opacity 50 survives a
    /// round trip.
    /// </summary>
    private static int ConvertAlphaByteToOpacity(int alpha)
    {
        var normalized = ClampByte(alpha);
        return (int)Math.Round(normalized * 100d / 255d, MidpointRounding.AwayFromZero);
    }

    private static int ClampByte(int value)
    {
        return Math.Max(0, Math.Min(255, value));
    }

    /// <summary>
    /// A pair that is not valid hex reads as 255 instead of throwing.
    /// </summary>
    private static int ParseHexByte(ReadOnlySpan<char> value)
    {
        return byte.TryParse(value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out var parsedValue)
            ? parsedValue
            : 255;
    }

    public enum TimestampFontFamilyType
    {
        Sans,
        Serif,
        Monospace
    }

    public class TimestampFontFamilyTypeNamedContainer(TimestampFontFamilyType e) : NamedContainerBase<TimestampFontFamilyType>(e)
    {
        /// <summary>
        /// Any value outside the three members throws ArgumentOutOfRangeException.
        /// </summary>
        protected override string GetNameFromResources()
        {
            return EmbeddedEnum switch
            {
                TimestampFontFamilyType.Sans => Resources.Timestamp_font_family_sans,
                TimestampFontFamilyType.Serif => Resources.Timestamp_font_family_serif,
                TimestampFontFamilyType.Monospace => Resources.Timestamp_font_family_monospace,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
