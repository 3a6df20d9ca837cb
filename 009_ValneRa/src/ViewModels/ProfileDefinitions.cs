using System.Collections.Generic;

namespace ValneRa.ViewModels
{
    /// <summary>
    /// A named video preset. The resolution is the largest the camera offers within MaxWidth x
    /// MaxHeight (and above MinExclusiveHeight when set); the numbers must lie in the camera's ranges.
    /// </summary>
    public class VideoProfileDefinition
    {
        public VideoProfileKind Kind { get; init; }
        public string Name { get; init; } = string.Empty;
        public string? RequiredEncoding { get; init; }
        public int MaxWidth { get; init; }
        public int MaxHeight { get; init; }
        public int? MinExclusiveHeight { get; init; }
        public int FrameRate { get; init; }
        public int Bitrate { get; init; }
        public int Quality { get; init; }
        public int GovLength { get; init; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// Presets for a YouTube live push: H.264, 25 fps, a key frame every two seconds, CBR bitrate
    /// in kbit/s. Standard is up to 720p, High is above 720p up to 1080p.
    /// </summary>
    public class DefaultVideoProfileProvider : IVideoProfileProvider
    {
        public IReadOnlyList<VideoProfileDefinition> GetProfiles(string manufacturer, string model) =>
        [
            new VideoProfileDefinition
            {
                Kind = VideoProfileKind.Standard, Name = "Standard (720p)", RequiredEncoding = "H264",
                MaxWidth = 1280, MaxHeight = 720, FrameRate = 25, Bitrate = 2560, Quality = 4, GovLength = 50
            },
            new VideoProfileDefinition
            {
                Kind = VideoProfileKind.High, Name = "High (1080p)", RequiredEncoding = "H264",
                MaxWidth = 1920, MaxHeight = 1080, MinExclusiveHeight = 720, FrameRate = 25, Bitrate = 4608, Quality = 4, GovLength = 50
            }
        ];
    }

    /// <summary>
    /// A named audio preset; Encoding is an ONVIF AudioEncoding name, SampleRate in kHz and Bitrate
    /// in kbit/s as ONVIF reports them.
    /// </summary>
    public class AudioProfileDefinition
    {
        public AudioProfileKind Kind { get; init; }
        public string Name { get; init; } = string.Empty;
        public string? Encoding { get; init; }
        public int SampleRate { get; init; }
        public int Bitrate { get; init; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// Best is what YouTube asks for: AAC at 48 kHz and 128 kbit/s.
    /// </summary>
    public class DefaultAudioProfileProvider : IAudioProfileProvider
    {
        public IReadOnlyList<AudioProfileDefinition> GetProfiles(string manufacturer, string model) =>
        [
            new AudioProfileDefinition { Kind = AudioProfileKind.Best, Name = "Best (AAC)", Encoding = "AAC", SampleRate = 48, Bitrate = 128 }
        ];
    }
}
