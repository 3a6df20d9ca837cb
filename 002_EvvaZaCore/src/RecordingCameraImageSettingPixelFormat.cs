/*
 * Holds the pixel format chosen for recording, starting at Auto. It translates that choice into an
 * FFmpeg pixel-format name and a bytes-per-pixel figure. Here the string OnPropertyChanged raises
 * only PropertyChanged. SettingsHaveBeenChanged comes from the PixelFormat setter, and only when
 * the value actually changes.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class RecordingCameraImageSettingPixelFormat : ICameraImageSetting, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A fixed English label, not a resource string.
    /// </summary>
    [JsonIgnore]
    public string Name => "Pixel Format";

    public event EventHandler? SettingsHaveBeenChanged;

    private PixelFormatType _pixelFormat = PixelFormatType.Auto;
    public PixelFormatType PixelFormat
    {
        get => _pixelFormat;
        set
        {
            if (_pixelFormat != value)
            {
                _pixelFormat = value;
                OnPropertyChanged(nameof(PixelFormat));
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Maps to FFmpeg pixel-format names. Auto and any unlisted member give "auto".
    /// </summary>
    public string GetFFmpegPixelFormat() => PixelFormat switch
    {
        PixelFormatType.RGB24 => "rgb24",
        PixelFormatType.RGBA32 => "rgba",
        PixelFormatType.BGR24 => "bgr24",
        PixelFormatType.BGRA32 => "bgra",
        PixelFormatType.YUV420P => "yuv420p",
        PixelFormatType.YUVJ420P => "yuvj420p",
        _ => "auto"
    };

    /// <summary>
    /// Returns a new array holding every enum member on each read.
    /// </summary>
    public static PixelFormatType[] PixelFormatTypes => Enum.GetValues<PixelFormatType>();
    
    /// <summary>
    /// Packed three-channel formats give 3 and four-channel formats give 4. Both YUV 4:2:0 formats
    /// are also given 3.
    /// </summary>
    public int GetBytesPerPixel() => PixelFormat switch
    {
        PixelFormatType.RGB24 => 3,
        PixelFormatType.BGR24 => 3,
        PixelFormatType.RGBA32 => 4,
        PixelFormatType.BGRA32 => 4,
        PixelFormatType.YUV420P => 3,
        PixelFormatType.YUVJ420P => 3,
        _ => 4  // Default to 4 when Auto
    };
}
