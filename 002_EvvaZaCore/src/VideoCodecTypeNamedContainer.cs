/*
 * Wraps a VideoCodecType with a display name and its FFmpeg encoder name, and maps FFmpeg-style
 * names back to the enum. The forward mappings throw for values outside the listed seven. The
 * reverse lookup returns null instead of throwing.
 */
using EvvaZa.Core.Properties;

namespace EvvaZa.Core;

public class VideoCodecTypeNamedContainer(VideoCodecType e) : NamedContainerBase<VideoCodecType>(e)
{
    /// <summary>
    /// Only Copy takes its name from localized resources. The codec names are fixed text.
    /// </summary>
    protected override string GetNameFromResources() =>
        EmbeddedEnum switch
        {
            VideoCodecType.H264 => "H.264",
            VideoCodecType.HEVC => "HEVC (H.265)",
            VideoCodecType.AV1 => "AV1",
            VideoCodecType.VP9 => "VP9",
            VideoCodecType.VVC => "VVC",
            VideoCodecType.MPEG4 => "MPEG-4",
            VideoCodecType.Copy => Resources.Copy_stream_codec,
            _ => throw new ArgumentOutOfRangeException()
        };

    /// <summary>
    /// Gives the encoder library for each codec, plus "copy" to pass the stream through without
    /// re-encoding. These strings are what RecordingSettingVideoCodec stores and matches on load.
    /// </summary>
    public string GetFFmpegCodecName() =>
        EmbeddedEnum switch
        {
            VideoCodecType.H264 => "libx264",
            VideoCodecType.HEVC => "libx265",
            VideoCodecType.AV1 => "libaom-av1",
            VideoCodecType.VP9 => "libvpx-vp9",
            VideoCodecType.VVC => "libvvenc",
            VideoCodecType.MPEG4 => "mpeg4",
            VideoCodecType.Copy => "copy",
            _ => throw new ArgumentOutOfRangeException()
        };
    
    /// <summary>
    /// Ignores case and accepts short aliases as well as encoder names. For example "H265" and
    /// "libx265" both give HEVC. Blank input and unknown names give null. The alias is not kept:
    /// HEVC maps forward again to "libx265".
    /// </summary>
    public static VideoCodecType? GetFromFFmpegCodecName(string? ffmpegCodecName)
    {
        if (string.IsNullOrWhiteSpace(ffmpegCodecName)) return null;
        
        return ffmpegCodecName.ToLowerInvariant() switch
        {
            "libx264" => VideoCodecType.H264,
            "h264" => VideoCodecType.H264,
            "libx265" => VideoCodecType.HEVC,
            "hevc" => VideoCodecType.HEVC,
            "h265" => VideoCodecType.HEVC,
            "libaom-av1" => VideoCodecType.AV1,
            "av1" => VideoCodecType.AV1,
            "libvpx-vp9" => VideoCodecType.VP9,
            "vp9" => VideoCodecType.VP9,
            "libvvenc" => VideoCodecType.VVC,
            "vvenc" => VideoCodecType.VVC,
            "vvc" => VideoCodecType.VVC,
            "mpeg4" => VideoCodecType.MPEG4,
            "copy" => VideoCodecType.Copy,
            _ => null
        };
    }
}
