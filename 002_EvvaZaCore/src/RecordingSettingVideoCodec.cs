/*
 * Stores the video encoder choice as an FFmpeg codec name, which is the only serialized value, and
 * keeps a display container in sync for the UI. Choosing SelectedCodec writes VideoCodec through
 * its property, so listeners get both property notifications and two SettingsHaveBeenChanged
 * calls. Loading from JSON goes through the string constructor, which maps the stored name back to
 * a container.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class RecordingSettingVideoCodec : IRecordingSetting, INotifyPropertyChanged
{
    private VideoCodecTypeNamedContainer? selectedCodec;

    public const string DefaultVideoCodec = "copy";

    /// <summary>
    /// Every enumeration creates new container instances, in the order the list shows them.
    /// </summary>
    [JsonIgnore]
    public static IEnumerable<VideoCodecTypeNamedContainer> VideoCodecTypeValues
    {
        get
        {
            yield return new(VideoCodecType.H264);
            yield return new(VideoCodecType.HEVC);
            yield return new(VideoCodecType.AV1);
            yield return new(VideoCodecType.VP9);
            yield return new(VideoCodecType.VVC);
            yield return new(VideoCodecType.MPEG4);
            yield return new(VideoCodecType.Copy);
        }
    }

    [JsonIgnore]
    public string Name => Resources.Video_codec;

    public event EventHandler? SettingsHaveBeenChanged;
    public event PropertyChangedEventHandler? PropertyChanged;

    [JsonIgnore]
    public VideoCodecTypeNamedContainer SelectedCodec
    {
        get => selectedCodec ?? new(VideoCodecType.Copy);
        set
        {
            if (selectedCodec != value)
            {
                selectedCodec = value;
                // Goes through the VideoCodec setter rather than the field, so that notification
                // and its settings event fire before this setter's own.
                VideoCodec = value.GetFFmpegCodecName();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedCodec)));
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private string videoCodec = DefaultVideoCodec;

    /// <summary>
    /// Assigning here leaves selectedCodec unchanged. Only the JSON constructor maps a name back to
    /// a container.
    /// </summary>
    public string VideoCodec
    {
        get => videoCodec;
        set
        {
            videoCodec = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VideoCodec)));
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [JsonIgnore]
    public bool ShouldCurrentlyRecord => true;

    public bool CanBeMoreThanOneTimeInAConfiguration => false;

    public RecordingSettingVideoCodec()
    {
        selectedCodec = new(VideoCodecType.Copy);
    }

    /// <summary>
    /// Matches the stored name exactly and case-sensitively against each codec's
    /// GetFFmpegCodecName. For example "libx265" selects HEVC. A name with no match, such as
    /// "h265", is still kept as videoCodec, while the selection falls back to Copy.
    /// </summary>
    [JsonConstructor]
    public RecordingSettingVideoCodec(string videoCodec)
    {
        this.videoCodec = videoCodec;
        
        foreach (var codec in VideoCodecTypeValues)
        {
            if (codec.GetFFmpegCodecName() == videoCodec)
            {
                selectedCodec = codec;
                break;
            }
        }
        
        selectedCodec ??= new(VideoCodecType.Copy);
    }
}
