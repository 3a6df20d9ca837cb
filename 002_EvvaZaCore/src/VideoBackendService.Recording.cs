/*
 * Builds FFmpeg command lines for segmented video recording and audio-only recording from a
 * device, its stream and the recording configurations, and launches them through the shelf's
 * platform helper. On the video path, the method collects image filters and derives a list of
 * reasons that need decoded frames. It turns that list into an effective codec, then picks one of
 * four command builders based on whether the product watermark file exists and whether a usable
 * user watermark is configured. On the audio path, the configured audio codec is mapped to a file
 * extension and segment muxer, and the command is assembled inline. Both entry points catch every
 * exception, log it and return null instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core;

public partial class VideoBackendService
{
    /// <summary>
    /// Replaces a configured "copy" codec whenever any transcoding reason exists, because stream
    /// copy passes packets through untouched and cannot apply overlays, filters, pixel formats,
    /// frame rates or quality settings.
    /// </summary>
    private const string VideoProcessingFallbackCodec = "libx264";

    /// <summary>
    /// Starts a video recording process using FFmpeg with the specified configurations.
    /// </summary>
    /// <param name="device">The device to record from</param>
    /// <param name="deviceStream">The device stream to record from</param>
    /// <param name="recordingConfiguration">The recording configuration</param>
    /// <param name="videoRecordingConfiguration">The video recording configuration</param>
    /// <param name="outputNamePrefix">The output name prefix for the recording file</param>
    /// <param name="outputFolder">The output folder path for recording segments</param>
    /// <param name="addEvvaZaWatermark">Whether to add the EvvaZa watermark</param>
    /// <returns>A process holder for the FFmpeg process, or null if failed</returns>
    public IProcessHolder? StartVideoRecordingProcess(IDevice device, IDeviceStream deviceStream,
        IRecordingConfiguration recordingConfiguration, IVideoRecordingConfiguration videoRecordingConfiguration,
        string outputNamePrefix, string outputFolder, bool addEvvaZaWatermark = false)
    {
        // Logged before validation with null-conditional access, so a call with a null device or
        // configuration still leaves a trace.
        Logging.Info($"[VideoBackend] StartVideoRecordingProcess - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");

        // The null checks sit inside this try, so a null argument is caught below, logged as an
        // error and turned into a null return rather than an exception reaching the caller.
        try
        {
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(deviceStream);
            ArgumentNullException.ThrowIfNull(recordingConfiguration);
            ArgumentNullException.ThrowIfNull(videoRecordingConfiguration);

            // Resolved inside the try, so a failure to get the helper also ends in the logged null
            // return.
            var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();

            // Get filters from all ICameraImageSetting recording configuration
            var filters = GetFFmpegFiltersFromModules(recordingConfiguration);
            // Reasons are computed from the configuration before the codec is chosen, and their
            // order is the order shown in the warning and debug log.
            var transcodingReasons = GetVideoTranscodingReasonsForRecording(
                recordingConfiguration,
                videoRecordingConfiguration,
                addEvvaZaWatermark,
                filters);
            // For example, configured "copy" plus a brightness filter gives libx264; configured
            // "copy" with no reasons stays "copy"; a configured "libx265" is kept whatever the
            // reasons.
            var effectiveVideoCodec = GetEffectiveVideoCodecForRecording(videoRecordingConfiguration, transcodingReasons);
            // Under stream copy no frames are decoded, so filters and the pixel format argument
            // are cleared rather than passed to FFmpeg.
            var effectiveFilters = string.Equals(effectiveVideoCodec, "copy", StringComparison.InvariantCultureIgnoreCase)
                ? string.Empty
                : filters;
            // Yields text such as "-pix_fmt yuv420p " with a trailing space so builders can
            // concatenate it, or an empty string.
            var videoPixelFormatArgument = string.Equals(effectiveVideoCodec, "copy", StringComparison.InvariantCultureIgnoreCase)
                ? string.Empty
                : GetVideoPixelFormatArgument(recordingConfiguration);

            // Get file and length settings
            var segmentDuration = (string)videoRecordingConfiguration.LengthPerSegment;
            // Only the first file-name customization setting is used; without one, segments are
            // named from the strftime time pattern below.
            var fileNameCustomization = recordingConfiguration.SpecificRecordingConfiguration?.RecordingSettings?
                .OfType<RecordingSettingFileNameCustomization>()
                .FirstOrDefault();
            // Video segments always get the .ts extension, whatever codec is chosen; the percent
            // tokens are expanded by FFmpeg when strftime naming is enabled in the command.
            var fileNamePattern = fileNameCustomization is not null
                ? Path.Combine(outputFolder, fileNameCustomization.BuildFileNamePattern(".ts"))
                : Path.Combine(outputFolder, "%Y-%m-%d_%H-%M-%S.ts");
            // The segment list file lives in the same output folder as the segments and is passed
            // on to every builder.
            var segmentListPath = RecordingSegmentListHelper.GetSegmentListFilePath(outputFolder);

            var streamUrl = GetStreamUrl(device, deviceStream);
            var desiredFrameRate = GetEffectiveFrameRate(videoRecordingConfiguration, deviceStream);
            // Produces "-r <rate> " with a trailing space, or nothing when no rate could be
            // determined, leaving FFmpeg's input rate in place.
            var framesPerSecond = !desiredFrameRate.HasValue ? string.Empty : $"-r {desiredFrameRate} ";
            // The GOP size comes from the same frame rate and segment length as the command, and
            // is passed to the builders and logged.
            var gopSize = CalculateGopSize(desiredFrameRate, (string)videoRecordingConfiguration.LengthPerSegment);

            // Build audio parameters
            var audioParams = BuildAudioParameters(videoRecordingConfiguration);

            var rtspTransport = streamUrl.Trim().ToLowerInvariant().StartsWith("rtsp://") ? "-rtsp_transport tcp " : string.Empty;
            // Quality parameters are looked up for the effective codec, so a forced libx264 gets
            // libx264 settings rather than those for "copy".
            var videoCodecQuality = GetCodecQualityParameters(effectiveVideoCodec, recordingConfiguration);

            CameraImageSettingWatermark? userWatermarkSetting = GetUserWatermarkSetting(recordingConfiguration);
            // A user watermark is applied only if its path is non-blank, the file exists and the
            // codec re-encodes. The reasons list checks only the path, so a configured but missing
            // image still forces transcoding, yet no overlay is added.
            var hasUserWatermark = userWatermarkSetting is not null &&
                                   !string.IsNullOrWhiteSpace(userWatermarkSetting.WatermarkImagePath) &&
                                   File.Exists(userWatermarkSetting.WatermarkImagePath) &&
                                   !string.Equals(effectiveVideoCodec, "copy", StringComparison.InvariantCultureIgnoreCase);

            // Build FFmpeg arguments (filters are embedded directly)
            string ffmpegArgs;
            // When watermark is requested, we must re-encode to burn the watermark (cannot use copy)
            if (addEvvaZaWatermark && !string.Equals(effectiveVideoCodec, "copy", StringComparison.InvariantCultureIgnoreCase))
            {
                // Selection: product file present with user watermark gives both overlays, product
                // file only gives the product overlay. A missing product file falls back to the
                // user overlay or to plain recording. No product watermark requested also uses the
                // user overlay or plain recording.
                var watermarkPath = GetWatermarkFilePath();
                // Existence is checked at start time; a missing product watermark file downgrades
                // the recording instead of failing it.
                if (File.Exists(watermarkPath))
                {
                    // Build filter chain with watermark on top of other filters
                    if (hasUserWatermark)
                    {
                        // Both watermarks - need to combine them
                        ffmpegArgs = BuildVideoRecordingCommandWithBothWatermarks(
                            watermarkPath, userWatermarkSetting!, rtspTransport, streamUrl, effectiveVideoCodec, videoRecordingConfiguration,
                            videoCodecQuality, audioParams, framesPerSecond, effectiveFilters, videoPixelFormatArgument, segmentDuration, fileNamePattern, segmentListPath, gopSize);
                    }
                    else
                    {
                        ffmpegArgs = BuildVideoRecordingCommandWithWatermark(
                            watermarkPath, rtspTransport, streamUrl, effectiveVideoCodec, videoRecordingConfiguration,
                            videoCodecQuality, audioParams, framesPerSecond, effectiveFilters, videoPixelFormatArgument, segmentDuration, fileNamePattern, segmentListPath, gopSize);
                    }
                }
                else
                {
                    // Recording continues without the product watermark, but the codec already
                    // chosen from the reasons list stays re-encoding.
                    Logging.Warning($"[VideoBackend] Watermark requested but watermark file not found, proceeding without watermark");
                    // Fall back to user watermark if available
                    if (hasUserWatermark)
                    {
                        ffmpegArgs = BuildVideoRecordingCommandWithUserWatermark(
                            userWatermarkSetting!, rtspTransport, streamUrl, effectiveVideoCodec, videoRecordingConfiguration,
                            videoCodecQuality, audioParams, framesPerSecond, effectiveFilters, videoPixelFormatArgument, segmentDuration, fileNamePattern, segmentListPath, gopSize);
                    }
                    else
                    {
                        ffmpegArgs = BuildVideoRecordingCommand(
                            rtspTransport, streamUrl, effectiveVideoCodec, videoRecordingConfiguration,
                            videoCodecQuality, audioParams, framesPerSecond, effectiveFilters, videoPixelFormatArgument, segmentDuration, fileNamePattern, segmentListPath, gopSize);
                    }
                }
            }
            else if (hasUserWatermark)
            {
                // Use user-provided watermark when no EvvaZa watermark is requested
                ffmpegArgs = BuildVideoRecordingCommandWithUserWatermark(
                    userWatermarkSetting!, rtspTransport, streamUrl, effectiveVideoCodec, videoRecordingConfiguration,
                    videoCodecQuality, audioParams, framesPerSecond, effectiveFilters, videoPixelFormatArgument, segmentDuration, fileNamePattern, segmentListPath, gopSize);
            }
            else
            {
                ffmpegArgs = BuildVideoRecordingCommand(
                    rtspTransport, streamUrl, effectiveVideoCodec, videoRecordingConfiguration,
                    videoCodecQuality, audioParams, framesPerSecond, effectiveFilters, videoPixelFormatArgument, segmentDuration, fileNamePattern, segmentListPath, gopSize);
            }

            // Invariant formatting keeps the logged numbers culture-independent; "default" and
            // "none" mark values left to FFmpeg or an empty reasons list.
            var framesPerSecondForLog = desiredFrameRate.HasValue ? CoreHelper.ToStringInvariant(desiredFrameRate.Value) : "default";
            var pixelFormatForLog = string.IsNullOrWhiteSpace(videoPixelFormatArgument) ? "default" : videoPixelFormatArgument.Trim();
            var transcodingReasonsForLog = transcodingReasons.Count == 0 ? "none" : string.Join(", ", transcodingReasons);
            Logging.Debug($"[VideoBackend] Recording parameters - StreamUrl: {streamUrl}, OutputPattern: {fileNamePattern}, SegmentDuration: {segmentDuration}, FramesPerSecond: {framesPerSecondForLog}, GopSize: {CoreHelper.ToStringInvariant(gopSize)}, RequestedVideoCodec: {videoRecordingConfiguration.VideoCodec}, EffectiveVideoCodec: {effectiveVideoCodec}, PixelFormat: {pixelFormatForLog}, TranscodingReasons: {transcodingReasonsForLog}, AudioParams: {audioParams}");
            Logging.Debug($"[VideoBackend] FFmpeg args: {ffmpegArgs}");

            // The returned holder is handed straight back to the caller, who owns the running
            // FFmpeg process.
            var processHolder = platformHelper.ExecuteFFmpegCommandAsync(ffmpegArgs);

            // A null holder, or a holder without a process, is returned as it is, so callers must
            // check both the holder and its Process.
            if (processHolder?.Process is null)
            {
                Logging.Warning("[VideoBackend] FFmpeg process not started (ProcessHolder is null)");
                return processHolder;
            }

            // Reading Process.Id can throw if the process has already exited or is not associated,
            // so the read is isolated and the holder is still returned.
            try
            {
                Logging.Debug($"[VideoBackend] FFmpeg process started - PID: {processHolder.Process.Id}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"[VideoBackend] FFmpeg process started but PID is unavailable - {ex}");
            }

            return processHolder;
        }
        catch (Exception ex)
        {
            // Any failure while building or launching, including argument validation, ends here
            // with a logged error and a null result.
            Logging.Debug(ex);
            Logging.Error($"[VideoBackend] Failed to start FFmpeg process for Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name} - {ex}");
            return null;
        }
    }

    /// <summary>
    /// Starts an audio-only recording process using FFmpeg with the specified configurations.
    /// </summary>
    /// <param name="device">The device to record from</param>
    /// <param name="deviceStream">The device stream to record from</param>
    /// <param name="recordingConfiguration">The recording configuration</param>
    /// <param name="audioRecordingConfiguration">The audio recording configuration</param>
    /// <param name="outputNamePrefix">The output name prefix for the recording file</param>
    /// <param name="outputFolder">The output folder path for recording segments</param>
    /// <returns>A process holder for the FFmpeg process, or null if failed</returns>
    public IProcessHolder? StartAudioRecordingProcess(IDevice device, IDeviceStream deviceStream,
        IRecordingConfiguration recordingConfiguration, IOnlyAudioRecordingConfiguration audioRecordingConfiguration,
        string outputNamePrefix, string outputFolder)
    {
        // As with video, this is logged before validation, and null arguments are caught by the
        // surrounding try and turned into a null return.
        Logging.Info($"[VideoBackend] StartAudioRecordingProcess - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");

        try
        {
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(deviceStream);
            ArgumentNullException.ThrowIfNull(recordingConfiguration);
            ArgumentNullException.ThrowIfNull(audioRecordingConfiguration);

            var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
            // Defaults apply when the configuration has no recording settings at all: the audio is
            // copied into MPEG-TS segments.
            var audioCodec = "copy";
            var fileExtension = ".ts";
            var segmentFormat = "mpegts";

            if (recordingConfiguration.SpecificRecordingConfiguration?.RecordingSettings is not null)
            {
                // Get audio codec from recording settings
                var audioCodecSetting = recordingConfiguration.SpecificRecordingConfiguration.RecordingSettings
                    .OfType<RecordingSettingAudioCodec>()
                    .FirstOrDefault();

                // A setting's codec replaces "copy" verbatim, with its original casing, and that
                // value goes into -c:a; a null value would make ToLowerInvariant throw, which the
                // outer catch turns into null.
                if (audioCodecSetting is not null)
                {
                    audioCodec = audioCodecSetting.AudioCodec;
                }

                // The match is case-insensitive. For example, "wav" is rewritten to pcm_s16le and
                // gets .wav/wav, "libmp3lame" gets .mp3/mp3, and any unlisted codec such as
                // "vorbis" keeps its name but gets the .mp3 extension and mp3 muxer.
                switch (audioCodec.ToLowerInvariant())
                {
                    case "wav":
                        audioCodec = "pcm_s16le";
                        // C# does not allow falling through after a statement, so goto case reuses
                        // the PCM branch after rewriting the codec name.
                        goto case "pcm_s16le";
                    case "pcm_s16le":
                        fileExtension = ".wav";
                        segmentFormat = "wav";
                        break;
                    case "mp3":
                    case "libmp3lame":
                        fileExtension = ".mp3";
                        segmentFormat = "mp3";
                        break;
                    case "aac":
                        fileExtension = ".aac";
                        // Raw AAC is written with FFmpeg's adts muxer, which frames each packet
                        // with an ADTS header.
                        segmentFormat = "adts";
                        break;
                    case "opus":
                    case "libopus":
                        fileExtension = ".opus";
                        segmentFormat = "opus";
                        break;
                    case "flac":
                        fileExtension = ".flac";
                        segmentFormat = "flac";
                        break;
                    case "alac":
                        fileExtension = ".m4a";
                        // FFmpeg's ipod muxer writes the MP4-based container used for .m4a files.
                        segmentFormat = "ipod";
                        break;
                    case "copy":
                        fileExtension = ".ts";
                        segmentFormat = "mpegts";
                        break;
                    default:
                        fileExtension = ".mp3";
                        segmentFormat = "mp3";
                        break;
                }
            }

            // Get file and length settings
            var segmentDuration = (string)audioRecordingConfiguration.LengthPerSegment;
            // The first only-every-X setting overrides the audio configuration's segment length,
            // floored at 30 seconds: an interval of 10 becomes "30", 120 stays "120".
            if (recordingConfiguration.SpecificRecordingConfiguration?.RecordingSettings is not null)
            {
                foreach (var setting in recordingConfiguration.SpecificRecordingConfiguration.RecordingSettings)
                {
                    if (setting is RecordingSettingOnlyEveryXSecond onlyEveryX)
                    {
                        var intervalInSeconds = Math.Max(30, onlyEveryX.IntervalInSeconds);
                        segmentDuration = intervalInSeconds.ToString();
                        break;
                    }
                }
            }
            var fileNameCustomization = recordingConfiguration.SpecificRecordingConfiguration?.RecordingSettings?
                .OfType<RecordingSettingFileNameCustomization>()
                .FirstOrDefault();
            var fileNamePattern = fileNameCustomization is not null
                ? Path.Combine(outputFolder, fileNameCustomization.BuildFileNamePattern(fileExtension))
                : Path.Combine(outputFolder, "%Y-%m-%d_%H-%M-%S" + fileExtension);
            // The segment list path is rendered into the command by BuildSegmentListArguments
            // inside the segment options.
            var segmentListPath = RecordingSegmentListHelper.GetSegmentListFilePath(outputFolder);

            var streamUrl = GetStreamUrl(device, deviceStream);
            var rtspTransport = streamUrl.Trim().ToLowerInvariant().StartsWith("rtsp://") ? "-rtsp_transport tcp " : string.Empty;

            string extraAudioCodecParams = string.Empty;
            // Extra parameters are added only when re-encoding: a sample rate plus the afftdn
            // denoise filter. Opus gets 48000 Hz, a rate libopus accepts, and every other codec,
            // including pcm_s16le from "wav", gets 44100 Hz.
            if (!string.Equals(audioCodec, "copy", StringComparison.InvariantCultureIgnoreCase))
            {
                var sampleRate = string.Equals(audioCodec, "libopus", StringComparison.InvariantCultureIgnoreCase) || string.Equals(audioCodec, "opus", StringComparison.InvariantCultureIgnoreCase) ? 48000 : 44100;
                extraAudioCodecParams = $"-ar {CoreHelper.ToStringInvariant(sampleRate)} -af afftdn ";
            }

            // Build FFmpeg arguments
            var ffmpegArgs = $"{rtspTransport}-i \"{streamUrl}\" " +
                           $"-vn -c:a {audioCodec} {extraAudioCodecParams}" +
                           $"-f segment " +
                           $"-segment_time {segmentDuration} " +
                           $"-reset_timestamps 1 " +
                           $"-segment_format {segmentFormat} {BuildSegmentListArguments(segmentListPath)}" +
                           $"-strftime 1 " +
                           $"-segment_time_metadata 1 " +
                           $"\"{fileNamePattern}\"";

            // The command drops video with -vn, cuts audio into segments of segmentDuration
            // seconds with timestamps reset per segment, names files through strftime, and writes
            // segment time metadata; the holder is returned unchecked, possibly null.
            return platformHelper.ExecuteFFmpegCommandAsync(ffmpegArgs);
        }
        catch (Exception ex)
        {
            // Any failure, including a null argument or a missing platform helper, is logged and
            // returned as null.
            Logging.Debug(ex);
            Logging.Error($"[VideoBackend] Failed to start FFmpeg audio process for Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name} - {ex}");
            return null;
        }
    }

    /// <summary>
    /// Collects every reason the recording needs decoded frames; each check is independent and adds
    /// one label. For example, a product watermark plus a frame rate setting gives ["watermark",
    /// "frame rate"]; an empty list lets a configured "copy" stand.
    /// </summary>
    private IReadOnlyList<string> GetVideoTranscodingReasonsForRecording(
        IRecordingConfiguration recordingConfiguration,
        IVideoRecordingConfiguration videoRecordingConfiguration,
        bool addEvvaZaWatermark,
        string configuredFilters)
    {
        var reasons = new List<string>();

        if (addEvvaZaWatermark)
        {
            reasons.Add("watermark");
        }

        // Only a non-blank path is required here, not an existing file, so a configured but
        // missing image still counts as a reason.
        var userWatermarkSetting = GetUserWatermarkSetting(recordingConfiguration);
        if (userWatermarkSetting is not null && !string.IsNullOrWhiteSpace(userWatermarkSetting.WatermarkImagePath))
        {
            reasons.Add("user watermark overlay");
        }

        // The filter string from the image setting modules counts as soon as it holds any
        // non-whitespace text.
        if (!string.IsNullOrWhiteSpace(configuredFilters))
        {
            reasons.Add("camera image filters");
        }

        // Only a pixel format other than Auto counts; see HasCustomVideoPixelFormat.
        if (HasCustomVideoPixelFormat(recordingConfiguration))
        {
            reasons.Add("pixel format");
        }

        // The mere presence of a frame rate or quality setting counts, whatever its value.
        if (HasExplicitFrameRateSetting(videoRecordingConfiguration))
        {
            reasons.Add("frame rate");
        }

        if (HasExplicitVideoQualitySetting(videoRecordingConfiguration))
        {
            reasons.Add("video quality");
        }

        return reasons;
    }

    /// <summary>
    /// Returns the requested codec unchanged unless it is "copy" (any casing) and at least one
    /// reason exists, in which case libx264 is returned and a warning names the reasons.
    /// </summary>
    private string GetEffectiveVideoCodecForRecording(
        IVideoRecordingConfiguration videoRecordingConfiguration,
        IReadOnlyCollection<string> transcodingReasons)
    {
        var requestedVideoCodec = videoRecordingConfiguration.VideoCodec;

        if (transcodingReasons.Count == 0 || !string.Equals(requestedVideoCodec, "copy", StringComparison.InvariantCultureIgnoreCase))
        {
            return requestedVideoCodec;
        }

        Logging.Warning($"[VideoBackend] Forcing video transcoding with codec '{VideoProcessingFallbackCodec}' because {string.Join(", ", transcodingReasons)} was requested while the configured codec was 'copy'.");
        return VideoProcessingFallbackCodec;
    }

    /// <summary>
    /// Passes an empty default, so without a configured pixel format nothing is added and FFmpeg
    /// picks the format; otherwise the argument has a trailing space for concatenation.
    /// </summary>
    private string GetVideoPixelFormatArgument(IRecordingConfiguration recordingConfiguration)
    {
        var pixelFormat = GetPixelFormatParameter(recordingConfiguration, string.Empty);

        if (!string.IsNullOrWhiteSpace(pixelFormat))
        {
            return $"-pix_fmt {pixelFormat} ";
        }

        return string.Empty;
    }

    /// <summary>
    /// Starts from the watermark filter and appends each non-blank module filter, trimmed and
    /// comma-separated, so the watermark runs first in the chain. For example, "wm" with filters "
    /// eq=contrast=1.2" and "" gives "wm,eq=contrast=1.2".
    /// </summary>
    private string BuildRecordingWatermarkFilter(string filters)
    {
        var watermarkFilter = GetWatermarkFilterForVideoRecording();

        foreach (var filter in ExtractFiltersFromModuleFilters(filters))
        {
            if (!string.IsNullOrWhiteSpace(filter))
            {
                watermarkFilter += "," + filter.Trim();
            }
        }

        return watermarkFilter;
    }

    /// <summary>
    /// A null settings collection counts as no explicit frame rate; any
    /// RecordingSettingFramesPerSecond entry, whatever its value, counts as one.
    /// </summary>
    private static bool HasExplicitFrameRateSetting(IVideoRecordingConfiguration videoRecordingConfiguration)
    {
        var recordingSettings = videoRecordingConfiguration.RecordingSettings;
        if (recordingSettings is null)
        {
            return false;
        }

        return recordingSettings.OfType<RecordingSettingFramesPerSecond>().Any();
    }

    /// <summary>
    /// Same rule as for frame rate: a null collection gives false, and the presence of any
    /// RecordingSettingVideoQuality entry gives true.
    /// </summary>
    private static bool HasExplicitVideoQualitySetting(IVideoRecordingConfiguration videoRecordingConfiguration)
    {
        var recordingSettings = videoRecordingConfiguration.RecordingSettings;
        if (recordingSettings is null)
        {
            return false;
        }

        return recordingSettings.OfType<RecordingSettingVideoQuality>().Any();
    }

    /// <summary>
    /// Null configurations, or missing camera image settings, give false; only a pixel format
    /// setting other than Auto counts as custom, so a setting left on Auto keeps stream copy
    /// possible.
    /// </summary>
    private static bool HasCustomVideoPixelFormat(IRecordingConfiguration recordingConfiguration)
    {
        if (recordingConfiguration is null)
        {
            return false;
        }

        var cameraImageSettings = recordingConfiguration.SpecificRecordingConfiguration?.CameraImageSettings;
        if (cameraImageSettings is null)
        {
            return false;
        }

        return cameraImageSettings
            .OfType<RecordingCameraImageSettingPixelFormat>()
            .Any(setting => setting.PixelFormat != PixelFormatType.Auto);
    }
}
