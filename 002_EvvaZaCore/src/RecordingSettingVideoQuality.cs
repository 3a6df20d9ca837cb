/*
 * Holds the encoder quality level, compression speed and custom CRF, and turns them into encoder
 * parameters: a CRF number, an x264-style preset string, and a numeric speed for VP9 and for AV1.
 * Quality, CompressionSpeed and CustomCrfValue are the serialized values. The Selected* containers
 * mirror them for display, and setting a container writes the enum through its property. Changes
 * raise PropertyChanged and SettingsHaveBeenChanged. IsCustomQuality is derived from Quality, so
 * every change of quality announces it as well.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class RecordingSettingVideoQuality : IRecordingSetting, INotifyPropertyChanged
{
    private VideoQualityTypeNamedContainer? selectedQuality;
    private CompressionSpeedTypeNamedContainer? selectedCompressionSpeed;
    
    /// <summary>
    /// Every enumeration yields new containers. The order here is the order the choices are offered
    /// in.
    /// </summary>
    [JsonIgnore]
    public static IEnumerable<VideoQualityTypeNamedContainer> VideoQualityTypeValues
    {
        get
        {
            yield return new(VideoQualityType.UltraHigh);
            yield return new(VideoQualityType.High);
            yield return new(VideoQualityType.Medium);
            yield return new(VideoQualityType.Low);
            yield return new(VideoQualityType.VeryLow);
            yield return new(VideoQualityType.Custom);
        }
    }
    
    [JsonIgnore]
    public static IEnumerable<CompressionSpeedTypeNamedContainer> CompressionSpeedTypeValues
    {
        get
        {
            yield return new(CompressionSpeedType.VerySlow);
            yield return new(CompressionSpeedType.Slow);
            yield return new(CompressionSpeedType.Medium);
            yield return new(CompressionSpeedType.Fast);
            yield return new(CompressionSpeedType.VeryFast);
            yield return new(CompressionSpeedType.UltraFast);
        }
    }

    [JsonIgnore]
    public string Name => Resources.Video_quality;

    public event EventHandler? SettingsHaveBeenChanged;
    public event PropertyChangedEventHandler? PropertyChanged;

    [JsonIgnore]
    public VideoQualityTypeNamedContainer SelectedQuality
    {
        get => selectedQuality ?? new(VideoQualityType.Medium);
        set
        {
            if (selectedQuality != value)
            {
                selectedQuality = value;
                // Writing through the Quality property means its notifications and settings event
                // fire before the ones raised here.
                Quality = value.EmbeddedEnum;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedQuality)));
                // IsCustomQuality has no setter of its own, so bindings only refresh if its name
                // is raised whenever quality changes.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCustomQuality)));
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    [JsonIgnore]
    public CompressionSpeedTypeNamedContainer SelectedCompressionSpeed
    {
        get => selectedCompressionSpeed ?? new(CompressionSpeedType.VeryFast);
        set
        {
            if (selectedCompressionSpeed != value)
            {
                selectedCompressionSpeed = value;
                CompressionSpeed = value.EmbeddedEnum;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedCompressionSpeed)));
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private VideoQualityType quality = VideoQualityType.Medium;
    
    /// <summary>
    /// A direct assignment here does not replace selectedQuality. That is done only by the
    /// SelectedQuality setter and the constructors.
    /// </summary>
    public VideoQualityType Quality
    {
        get => quality;
        set
        {
            quality = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Quality)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCustomQuality)));
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private CompressionSpeedType compressionSpeed = CompressionSpeedType.VeryFast;
    
    public CompressionSpeedType CompressionSpeed
    {
        get => compressionSpeed;
        set
        {
            compressionSpeed = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CompressionSpeed)));
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    private int customCrfValue = 23;

    public int CustomCrfValue
    {
        get => customCrfValue;
        set
        {
            // Validate that the CRF value is within the valid range (0-51)
            var validatedCrfValue = Math.Max(0, Math.Min(51, value));
            // Clamps before comparing. For example, 60 is stored as 51 and -5 as 0, and no event
            // fires when the clamped value equals the current one.
            if (customCrfValue != validatedCrfValue)
            {
                customCrfValue = validatedCrfValue;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CustomCrfValue)));
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
    
    [JsonIgnore]
    public bool IsCustomQuality => Quality == VideoQualityType.Custom;

    [JsonIgnore]
    public bool ShouldCurrentlyRecord => true;
    
    public bool CanBeMoreThanOneTimeInAConfiguration => false;

    public RecordingSettingVideoQuality()
    {
        selectedQuality = new(VideoQualityType.Medium);
        selectedCompressionSpeed = new(CompressionSpeedType.VeryFast);
    }
    
    /// <summary>
    /// Assigns the fields directly, so no events fire and a stored customCrfValue is not clamped.
    /// The display containers are rebuilt from the loaded enums.
    /// </summary>
    [JsonConstructor]
    public RecordingSettingVideoQuality(VideoQualityType quality, CompressionSpeedType compressionSpeed, int customCrfValue = 23)
    {
        this.quality = quality;
        this.compressionSpeed = compressionSpeed;
        this.customCrfValue = customCrfValue;
        
        this.selectedQuality = new(quality);
        this.selectedCompressionSpeed = new(compressionSpeed);
    }

    /// <summary>
    /// Lower CRF means higher quality. For example, High gives 18. Custom with CustomCrfValue 30
    /// gives 30. An enum value outside the list falls back to 23, the Medium value.
    /// </summary>
    public int GetCrfValue()
    {
        return Quality switch
        {
            VideoQualityType.UltraHigh => 15,
            VideoQualityType.High => 18,
            VideoQualityType.Medium => 23,
            VideoQualityType.Low => 28,
            VideoQualityType.VeryLow => 35,
            VideoQualityType.Custom => CustomCrfValue,
            _ => 23
        };
    }

    /// <summary>
    /// Returns the preset names used by x264 and x265. Any unlisted value is treated as veryfast,
    /// the default speed.
    /// </summary>
    public string GetPresetValue()
    {
        return CompressionSpeed switch
        {
            CompressionSpeedType.VerySlow => "veryslow",
            CompressionSpeedType.Slow => "slow",
            CompressionSpeedType.Medium => "medium",
            CompressionSpeedType.Fast => "fast",
            CompressionSpeedType.VeryFast => "veryfast",
            CompressionSpeedType.UltraFast => "ultrafast",
            _ => "veryfast"
        };
    }
    
    /// <summary>
    /// Slower settings give smaller numbers in steps of 2. VeryFast, UltraFast and unknown values
    /// all share 8.
    /// </summary>
    public int GetVp9SpeedValue()
    {
        return CompressionSpeed switch
        {
            CompressionSpeedType.VerySlow => 0,
            CompressionSpeedType.Slow => 2,
            CompressionSpeedType.Medium => 4,
            CompressionSpeedType.Fast => 6,
            CompressionSpeedType.VeryFast => 8,
            CompressionSpeedType.UltraFast => 8,
            _ => 8
        };
    }
    
    /// <summary>
    /// Uses the same table as GetVp9SpeedValue, applied to the AV1 encoder's cpu-used setting.
    /// </summary>
    public int GetAv1CpuUsedValue()
    {
        return CompressionSpeed switch
        {
            CompressionSpeedType.VerySlow => 0,
            CompressionSpeedType.Slow => 2,
            CompressionSpeedType.Medium => 4,
            CompressionSpeedType.Fast => 6,
            CompressionSpeedType.VeryFast => 8,
            CompressionSpeedType.UltraFast => 8,
            _ => 8
        };
    }
    
    /// <summary>
    /// Reads the selected container rather than Quality, so the name follows whatever
    /// SelectedQuality currently holds.
    /// </summary>
    public string GetQualityDisplayName()
    {
        return SelectedQuality.Name;
    }
    
    public string GetCompressionSpeedDisplayName()
    {
        return SelectedCompressionSpeed.Name;
    }
}
