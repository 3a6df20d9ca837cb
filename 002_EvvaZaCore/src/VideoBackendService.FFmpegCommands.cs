/*
 * Builds FFmpeg argument strings for single-frame snapshots and for segmented recordings, and
 * checks a configured video/audio codec pair against a fixed list of rejected combinations. A
 * snapshot command is assembled from the module filters, the stream URL and any watermark images
 * found on disk, and it takes one of four shapes depending on which watermark files exist. Every
 * snapshot shape ends its video chain with an even-dimension scale. The recording builders share
 * one segment-muxer tail and differ only in their extra image inputs and filter graph. Helpers
 * split a quoted -vf chain into filters, clamp the GOP size, choose audio sample rates and resolve
 * the pixel format.
 */
using System;
using System.Linq;

namespace EvvaZa.Core
{
    public partial class VideoBackendService : IVideoBackendService
    {
        private const string StreamRouteDirect = "direct";
        private const string StreamRouteRestream = "restream";

        /// <summary>
        ///     Estimates if the configured FFmpeg codecs are known to be incompatible.
        /// </summary>
        /// <returns>True when the configured codec pair is not known to be rejected by FFmpeg.</returns>
        public bool AreCodecsCompatible(IVideoRecordingConfiguration videoRecordingConfiguration)
        {
            // A missing configuration counts as compatible rather than as an error.
            if (videoRecordingConfiguration == null)
            {
                return true;
            }

            // A null codec becomes an empty string before lower-casing, so the declared nullable
            // type never actually holds null here.
            string? videoCodec = videoRecordingConfiguration.VideoCodec?.ToLowerInvariant() ?? string.Empty;
            string? audioCodec = videoRecordingConfiguration.AudioCodec?.ToLowerInvariant() ?? string.Empty;
            // Only the first RecordingSettingVideoQuality entry is read. With no such entry, or no
            // settings list at all, quality and speed stay null and every quality- or
            // speed-dependent rule below is skipped.
            var quality = videoRecordingConfiguration.RecordingSettings?.OfType<RecordingSettingVideoQuality>().FirstOrDefault()?.Quality;
            var speed = videoRecordingConfiguration.RecordingSettings?.OfType<RecordingSettingVideoQuality>().FirstOrDefault()?.CompressionSpeed;
            Logging.Debug($"{GetType().Name}.AreCodecsCompatible - Checking compatibility: " +
                $"Video={videoCodec}, Audio={audioCodec}, Quality={quality}, Speed={speed}");

            // Map the FFmpeg codec names to our type system
            var videoType = VideoCodecTypeNamedContainer.GetFromFFmpegCodecName(videoCodec);
            // If either name maps to no value, IsKnownIncompatibleCombination returns false and
            // the pair is accepted.
            var audioType = AudioCodecTypeNamedContainer.GetFromFFmpegCodecName(audioCodec);

            if (IsKnownIncompatibleCombination(videoType, audioType, quality, speed))
            {
                Logging.Warning($"{GetType().Name}.AreCodecsCompatible - Incompatible codec combination " +
                    $"detected: Video={videoType}, Audio={audioType}, Quality={quality}, Speed={speed}");
                return false;
            }

            Logging.Debug($"{GetType().Name}.AreCodecsCompatible - Codecs are compatible");
            return true;
        }

        private bool IsKnownIncompatibleCombination(VideoCodecType? videoType, AudioCodecType? audioType,
            VideoQualityType? quality = null, CompressionSpeedType? speed = null)
        {
            // Unrecognised codecs are never reported as incompatible.
            if (!videoType.HasValue || !audioType.HasValue)
            {
                return false;
            }

            // Stream copy must be used on both sides or on neither. Copy with copy passes, but
            // copy paired with any encoded stream is rejected.
            if (videoType == VideoCodecType.Copy && audioType != AudioCodecType.Copy)
            {
                return true;
            }

            if (audioType == AudioCodecType.Copy && videoType != VideoCodecType.Copy)
            {
                return true;
            }

            // AV1, VP9 and VVC video are rejected with ALAC, FLAC, WAV or copied audio at any
            // quality or speed.
            if ((videoType == VideoCodecType.AV1 || videoType == VideoCodecType.VP9 || videoType == VideoCodecType.VVC) &&
                (audioType == AudioCodecType.ALAC || audioType == AudioCodecType.FLAC || audioType == AudioCodecType.WAV ||
                 audioType == AudioCodecType.Copy))
            {
                return true;
            }

            // From here on the rules depend on speed (and sometimes quality), so they only fire
            // when a RecordingSettingVideoQuality entry supplied that value.
            if (videoType == VideoCodecType.AV1 && audioType == AudioCodecType.MP3 && speed == CompressionSpeedType.VerySlow)
            {
                return true;
            }

            // At VerySlow, AV1 is rejected with Opus or AAC regardless of quality.
            if (videoType == VideoCodecType.AV1 &&
                (audioType == AudioCodecType.Opus || audioType == AudioCodecType.AAC) &&
                speed == CompressionSpeedType.VerySlow)
            {
                return true;
            }

            // AV1 with MP3 at Slow is rejected whatever the quality, unlike the Opus and AAC rules
            // below.
            if (videoType == VideoCodecType.AV1 && audioType == AudioCodecType.MP3 && speed == CompressionSpeedType.Slow)
            {
                return true;
            }

            // Opus with Slow is only rejected at or below Medium, and AAC with Slow only at or
            // below High. This relies on the declared order of VideoQualityType values.
            if (videoType == VideoCodecType.AV1 && audioType == AudioCodecType.Opus && speed == CompressionSpeedType.Slow &&
                quality.HasValue && quality.Value <= VideoQualityType.Medium)
            {
                return true;
            }

            // Example: AV1 with AAC at Slow and quality High is rejected, while the same pair at a
            // quality declared after High passes.
            if (videoType == VideoCodecType.AV1 && audioType == AudioCodecType.AAC && speed == CompressionSpeedType.Slow &&
                quality.HasValue && quality.Value <= VideoQualityType.High)
            {
                return true;
            }

            // VVC with any audio other than Opus, MP3 or AAC is rejected as soon as either a
            // quality or a speed is set. Without a quality setting the same pair falls through to
            // false.
            if (videoType == VideoCodecType.VVC &&
                audioType != AudioCodecType.Opus &&
                audioType != AudioCodecType.MP3 &&
                audioType != AudioCodecType.AAC &&
                (quality.HasValue || speed.HasValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Plain snapshot entry point: it adds no extra scale and no extra parameters.
        /// </summary>
        private string BuildSnapshotCommand(IDevice device, IDeviceStream deviceStream, string outputFilePath,
            IRecordingConfiguration? recordingConfiguration, bool addEvvaZaWatermark, string pixelFormat)
        {
            return BuildSnapshotCommandInternal(device, deviceStream, outputFilePath, recordingConfiguration,
                addEvvaZaWatermark, pixelFormat);
        }

        /// <summary>
        /// additionalScale becomes the first video filter, before the module filters.
        /// additionalParams is inserted after -pix_fmt and before the single-image and output
        /// arguments.
        /// </summary>
        private string BuildSnapshotCommandInternal(IDevice device, IDeviceStream deviceStream, string outputFilePath,
            IRecordingConfiguration? recordingConfiguration, bool addEvvaZaWatermark, string pixelFormat,
            string? additionalScale = null, string? additionalParams = null)
        {
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(deviceStream);

            // The module filters come back as a "-vf ..." argument string and are parsed back into
            // separate filters further down.
            string? moduleFilters = GetFFmpegFiltersFromModules(recordingConfiguration);

            // Note: Build safe scale expression to ensure even dimensions for encoder compatibility
            string? safeExpr = "scale=trunc(iw/2)*2:trunc(ih/2)*2";

            string? streamUrl = GetStreamUrl(device, deviceStream);
            // The returned value is either empty or ends with a space, which is why it is
            // interpolated directly in front of "-i" with no separator.
            string? rtspTransport = GetRtspTransportArgument(streamUrl);
            // The result is "-update 1 " only for a single named file with an extension. For an
            // empty path, a path without an extension or a numbered pattern it is empty.
            string? singleImageOutputArguments = GetSingleImageOutputArguments(outputFilePath);

            // -ss is placed after the input, so FFmpeg decodes the stream and discards frames for
            // this many seconds before it writes the one frame.
            int secondsOfTheStreamUntilASnapshotIsTaken =
                GlobalShelf.GetFromShelf<IIniConfiguration>().SecondsOfTheStreamUntilASnapshotIsTaken;

            // Check CC Watermark
            bool hasCcWatermark = false;
            string? ccWatermarkPath = string.Empty;
            // A missing watermark file only downgrades the snapshot to the next branch and logs a
            // warning. It does not fail the snapshot.
            if (addEvvaZaWatermark)
            {
                ccWatermarkPath = GetWatermarkFilePath();
                hasCcWatermark = System.IO.File.Exists(ccWatermarkPath);
                if (!hasCcWatermark)
                {
                    Logging.Warning("[VideoBackend] Watermark requested but watermark file not found, proceeding without watermark");
                }
            }

            // Check User Watermark
            var userWatermark = GetUserWatermarkSetting(recordingConfiguration);
            // A user watermark counts only when its path is non-blank and the file exists at the
            // moment the command is built.
            bool hasUserWatermark = userWatermark != null &&
                                    !string.IsNullOrWhiteSpace(userWatermark.WatermarkImagePath) &&
                                    System.IO.File.Exists(userWatermark.WatermarkImagePath);
            if (userWatermark != null && !hasUserWatermark)
            {
                Logging.Warning("[VideoBackend] User watermark configured but image file not found, proceeding without user watermark");
            }

            // This parsed list feeds the three watermark branches. The no-watermark branch parses
            // moduleFilters again inside BuildFilterString.
            var extractedVideoFilters = ExtractFiltersFromModuleFilters(moduleFilters);
            if (!string.IsNullOrEmpty(additionalScale))
            {
                // Inserting at index 0 makes the extra scale run before any module filter.
                extractedVideoFilters.Insert(0, additionalScale);
            }

            string filters;
            string command;

            // Branches are tried in order: both watermarks, the built-in one only, the user one
            // only, then none. Each watermark branch returns its own command.
            if (hasCcWatermark && hasUserWatermark)
            {
                // DUAL WATERMARK
                string filterComplex = BuildDualWatermarkFilterComplex(userWatermark!, extractedVideoFilters, safeExpr);

                // The input order (built-in watermark 0, user watermark 1, stream 2) must match
                // the stream labels used by BuildDualWatermarkFilterComplex. The transport option
                // sits just before the stream's -i because it applies to the next input.
                command = $"-y -i \"{ccWatermarkPath}\" -i \"{userWatermark!.WatermarkImagePath}\" {rtspTransport}" +
                          $"-i \"{streamUrl}\" " +
                          $"-vframes 1 -ss {secondsOfTheStreamUntilASnapshotIsTaken} " +
                          $"-filter_complex \"{filterComplex}\" -pix_fmt {pixelFormat} ";
                if (!string.IsNullOrEmpty(additionalParams))
                {
                    command += additionalParams + " ";
                }

                if (!string.IsNullOrEmpty(singleImageOutputArguments))
                {
                    command += singleImageOutputArguments;
                }

                // The output path is always the last argument and is quoted so paths with spaces
                // survive.
                command += "-strict unofficial \"" + outputFilePath + "\"";
                Logging.Debug(GetType().Name + ".BuildSnapshotCommand: FFmpeg command with both watermarks: " + command);
                return command;
            }
            else if (hasCcWatermark)
            {
                // CC ONLY
                string watermarkFilter = GetWatermarkFilter();

                // Non-blank module filters are appended, trimmed and comma-joined, after whatever
                // GetWatermarkFilter returns, in a single chain.
                foreach (var filter in extractedVideoFilters)
                {
                    if (!string.IsNullOrWhiteSpace(filter))
                    {
                        watermarkFilter = watermarkFilter + "," + filter.Trim();
                    }
                }

                // The even-size scale goes last. Example: a 1281x721 frame becomes
                // trunc(640.5)*2=1280 by trunc(360.5)*2=720.
                watermarkFilter = watermarkFilter + "," + safeExpr;

                // Here the watermark image is input 0 and the stream is input 1.
                command = $"-y -i \"{ccWatermarkPath}\" {rtspTransport}-i \"{streamUrl}\" " +
                          $"-vframes 1 -ss {secondsOfTheStreamUntilASnapshotIsTaken} " +
                          $"-filter_complex \"{watermarkFilter}\" -pix_fmt {pixelFormat} ";
                if (!string.IsNullOrEmpty(additionalParams))
                {
                    command += additionalParams + " ";
                }

                if (!string.IsNullOrEmpty(singleImageOutputArguments))
                {
                    command += singleImageOutputArguments;
                }

                command += "-strict unofficial \"" + outputFilePath + "\"";
                Logging.Debug(GetType().Name + ".BuildSnapshotCommand: FFmpeg command with watermark: " + command);
                return command;
            }
            else if (hasUserWatermark)
            {
                // USER ONLY
                string videoFilters = string.Join(",", extractedVideoFilters.Where(f => !string.IsNullOrWhiteSpace(f)));
                // Indices 0 and 1 match the input order of the command below: watermark image
                // first, then the stream.
                string filterComplex = BuildUserWatermarkFilterComplex(userWatermark!, 0, 1, videoFilters);
                filterComplex += "," + safeExpr;

                command = $"-y -i \"{userWatermark!.WatermarkImagePath}\" {rtspTransport}-i \"{streamUrl}\" " +
                          $"-vframes 1 -ss {secondsOfTheStreamUntilASnapshotIsTaken} " +
                          $"-filter_complex \"{filterComplex}\" -pix_fmt {pixelFormat} ";
                if (!string.IsNullOrEmpty(additionalParams))
                {
                    command += additionalParams + " ";
                }

                if (!string.IsNullOrEmpty(singleImageOutputArguments))
                {
                    command += singleImageOutputArguments;
                }

                command += "-strict unofficial \"" + outputFilePath + "\"";
                Logging.Debug(GetType().Name + ".BuildSnapshotCommand: FFmpeg command with user watermark: " + command);
                return command;
            }

            // NO WATERMARK
            filters = BuildFilterString(moduleFilters, additionalScale, safeExpr);

            // Without watermarks there is no -filter_complex. The filters are added below as a -vf
            // argument after the single-image arguments.
            command = $"-y {rtspTransport}-i \"{streamUrl}\" " +
                      $"-vframes 1 -ss {secondsOfTheStreamUntilASnapshotIsTaken} " +
                      $"-pix_fmt {pixelFormat} ";
            if (!string.IsNullOrEmpty(additionalParams))
            {
                command += additionalParams + " ";
            }

            if (!string.IsNullOrEmpty(singleImageOutputArguments))
            {
                command += singleImageOutputArguments;
            }

            // filters always contains at least the even-size scale, so the -vf argument is never
            // empty.
            command += filters + " -strict unofficial \"" + outputFilePath + "\"";

            Logging.Debug(GetType().Name + ".BuildSnapshotCommand: FFmpeg command: " + command);
            return command;
        }

        /// <summary>
        ///     Builds a complex filter graph that applies both CC and user watermarks.
        /// </summary>
        private static string BuildDualWatermarkFilterComplex(CameraImageSettingWatermark userWm,
            System.Collections.Generic.List<string> extractedVideoFilters, string safeExpr)
        {
            // The built-in watermark uses a fixed 80% scale and 30% opacity. The user values are
            // percentages converted to fractions, for example SizePercentage 50 gives "0.5" and
            // Opacity 75 gives "0.75". InvariantCulture keeps a decimal point instead of a
            // locale-specific comma inside the filter text.
            string ccScale = "0.8";
            string userScale = (userWm.SizePercentage / 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
            string ccOpacity = "0.3";
            string userOpacity = (userWm.Opacity / 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Calculate overlay position for user watermark
            string userX = "(main_w-overlay_w)*" + (userWm.PositionX / 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Positions are fractions of the free space. PositionX 0 puts the image at the left
            // edge, 50 centres it and 100 puts it at the right edge; PositionY works the same way
            // vertically.
            string userY = "(main_h-overlay_h)*" + (userWm.PositionY / 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Input 0 = CC watermark, Input 1 = user watermark, Input 2 = video
            string ccFilter = "[0]scale=iw*" + ccScale + ":ih*" + ccScale + ",colorchannelmixer=aa=" + ccOpacity + "[ccwm]";
            // colorchannelmixer aa scales each watermark's alpha channel, which is what sets its
            // opacity.
            string userFilter = "[1]scale=iw*" + userScale + ":ih*" + userScale + ",colorchannelmixer=aa=" + userOpacity + "[uwm]";

            // CC watermark centered, user watermark at custom position
            string videoFiltersJoined = string.Join(",", extractedVideoFilters.Where(f => !string.IsNullOrWhiteSpace(f)));
            // The null filter passes frames through unchanged, so the [vmain] label still exists
            // when there are no module filters.
            string videoFilter = string.IsNullOrWhiteSpace(videoFiltersJoined)
                ? "[2]null[vmain]"
                : "[2]" + videoFiltersJoined + "[vmain]";

            // The built-in watermark is centred on the filtered video first, the user watermark is
            // overlaid on that result, and the even-size scale is applied to the final frame.
            return ccFilter + ";" + userFilter + ";" + videoFilter + ";" +
                   "[vmain][ccwm]overlay=(main_w-overlay_w)/2:(main_h-overlay_h)/2[step1];" +
                   "[step1][uwm]overlay=" + userX + ":" + userY + "," + safeExpr;
        }

        /// <summary>
        /// The returned option ends with a space so callers can concatenate it directly before
        /// "-i".
        /// </summary>
        private static string GetRtspTransportArgument(string streamUrl)
        {
            if (string.IsNullOrWhiteSpace(streamUrl))
            {
                return string.Empty;
            }

            if (!streamUrl.Trim().StartsWith("rtsp://", StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }

            return "-rtsp_transport tcp ";
        }

        private static string GetSingleImageOutputArguments(string outputFilePath)
        {
            if (string.IsNullOrWhiteSpace(outputFilePath))
            {
                return string.Empty;
            }

            // Without an extension the output format cannot be inferred from the name, so -update
            // is left out.
            if (string.IsNullOrWhiteSpace(System.IO.Path.GetExtension(outputFilePath)))
            {
                return string.Empty;
            }

            // A path with % is an image-sequence pattern such as img%03d.jpg, where -update 1
            // (overwrite one file) would conflict.
            if (outputFilePath.Contains('%', StringComparison.Ordinal))
            {
                return string.Empty;
            }

            return "-update 1 ";
        }

        /// <summary>
        /// Example: -vf "hflip,eq=contrast=1.2" gives ["hflip", "eq=contrast=1.2"]. The unquoted
        /// form -vf hflip is kept as one item without splitting. Null or empty input gives an empty
        /// list.
        /// </summary>
        private System.Collections.Generic.List<string> ExtractFiltersFromModuleFilters(string? moduleFilters)
        {
            var filters = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(moduleFilters))
            {
                if (moduleFilters.Contains("-vf \""))
                {
                    // The substring skips the first five characters, the prefix -vf and its quote,
                    // and drops the last character, the closing quote. This assumes the string
                    // starts with that prefix.
                    filters.AddRange(SplitFilterChain(moduleFilters.Substring(5, moduleFilters.Length - 6)));
                }
                else if (moduleFilters.Contains("-vf "))
                {
                    filters.Add(moduleFilters.Substring(4));
                }
            }
            return filters;
        }

        /// <summary>
        /// Splits on commas outside single quotes. Example: drawtext=text='a,b',hflip gives
        /// "drawtext=text='a,b'" and "hflip". Pieces are trimmed and blank pieces are dropped.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> SplitFilterChain(string filterChain)
        {
            if (string.IsNullOrWhiteSpace(filterChain))
            {
                yield break;
            }

            var current = new System.Text.StringBuilder();
            bool inSingleQuotes = false;
            bool escaped = false;

            foreach (char character in filterChain)
            {
                if (escaped)
                {
                    current.Append(character);
                    escaped = false;
                    continue;
                }

                // The backslash is kept, and the character after it is copied literally, so an
                // escaped comma or quote neither splits the chain nor toggles quoting.
                if (character == '\\')
                {
                    current.Append(character);
                    escaped = true;
                    continue;
                }

                if (character == '\'')
                {
                    inSingleQuotes = !inSingleQuotes;
                    current.Append(character);
                    continue;
                }

                if (character == ',' && !inSingleQuotes)
                {
                    string filter = current.ToString().Trim();
                    if (!string.IsNullOrWhiteSpace(filter))
                    {
                        yield return filter;
                    }

                    current.Clear();
                    continue;
                }

                current.Append(character);
            }

            // The text after the last comma is never followed by a separator, so it is emitted
            // here.
            string lastFilter = current.ToString().Trim();
            if (!string.IsNullOrWhiteSpace(lastFilter))
            {
                yield return lastFilter;
            }
        }

        /// <summary>
        /// Parses moduleFilters the same way as ExtractFiltersFromModuleFilters, but puts
        /// additionalScale first and the even-size scale last. Example: "scale=640:-1" with -vf
        /// "hflip" gives -vf "scale=640:-1,hflip,scale=trunc(iw/2)*2:trunc(ih/2)*2".
        /// </summary>
        private string BuildFilterString(string moduleFilters, string additionalScale, string safeExpr)
        {
            var filters = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(additionalScale))
            {
                filters.Add(additionalScale);
            }

            if (!string.IsNullOrWhiteSpace(moduleFilters))
            {
                if (moduleFilters.Contains("-vf \""))
                {
                    filters.AddRange(SplitFilterChain(moduleFilters.Substring(5, moduleFilters.Length - 6)));
                }
                else if (moduleFilters.Contains("-vf "))
                {
                    filters.Add(moduleFilters.Substring(4));
                }
            }

            filters.Add(safeExpr);

            // safeExpr is always added, so a count of one means it is the only filter, and
            // BuildVfArgument formats that single filter.
            if (filters.Count == 1)
            {
                return BuildVfArgument(filters[0]);
            }

            return "-vf \"" + string.Join(',', filters) + "\"";
        }

        /// <summary>
        /// A configured frame rate wins. The stream's FrameRateLimit is used only when none is
        /// configured, and a null deviceStream is tolerated.
        /// </summary>
        private int? GetEffectiveFrameRate(IVideoRecordingConfiguration videoRecordingConfiguration,
            IDeviceStream deviceStream)
        {
            int? frameRate = videoRecordingConfiguration.FramesPerSecond;
            if (!frameRate.HasValue && deviceStream?.FrameRateLimit != null)
            {
                frameRate = (int)deviceStream.FrameRateLimit;
            }

            return frameRate;
        }

        /// <summary>
        /// The GOP equals the frame rate clamped to 10..60, which gives one keyframe per second of
        /// video within that range. Examples: 25 gives 25, 120 gives 60, 5 gives 10. A null, zero
        /// or negative rate gives 30.
        /// </summary>
        private int CalculateGopSize(int? frameRate, string lengthPerSegment)
        {
            if (frameRate.HasValue && frameRate.Value > 0)
            {
                int value = frameRate.Value;
                if (value > 60)
                {
                    value = 60;
                }
                else if (value < 10)
                {
                    value = 10;
                }

                return value;
            }

            return 30;
        }

        /// <summary>
        /// audioParameter, framesPerSecond and pixelFormatArgument are interpolated without
        /// separators, so each must be empty or end with a space.
        /// </summary>
        private string BuildVideoRecordingCommand(string rtspTransport, string streamUrl, string videoCodec,
            IVideoRecordingConfiguration videoRecordingConfiguration, string qualityParameters,
            string audioParameter, string framesPerSecond, string filters, string pixelFormatArgument,
            string segmentDuration, string outputPattern, string segmentListPath, int gopSize)
        {
            string segmentListArguments = BuildSegmentListArguments(segmentListPath);
            // The segment muxer cuts only on keyframes, so -g bounds how far a cut can drift from
            // -segment_time. -segment_atclocktime aligns cuts to wall-clock multiples of that
            // time, and -strftime expands date codes in the output pattern.
            return $"{rtspTransport}-use_wallclock_as_timestamps 1 "
                + $"-i \"{streamUrl}\" "
                + $"-c:v {videoCodec} {qualityParameters} "
                + $"-g {gopSize} {audioParameter}-strict -2 {framesPerSecond}{pixelFormatArgument}{filters} "
                + $"-f segment "
                + $"-reset_timestamps 1 "
                + $"-segment_time {videoRecordingConfiguration.LengthPerSegment} "
                + $"-segment_format mpegts {segmentListArguments}-segment_atclocktime 1 "
                + $"-strftime 1 "
                + $"-segment_time_metadata 1 "
                + $"-movflags +faststart+frag_keyframe "
                + $"\"{outputPattern}\"";
        }

        /// <summary>
        /// Same tail as the plain recording command, with the watermark image added as input 0 and
        /// the stream as input 1. The graph comes from BuildRecordingWatermarkFilter.
        /// </summary>
        private string BuildVideoRecordingCommandWithWatermark(string watermarkPath, string rtspTransport, string streamUrl,
            string videoCodec, IVideoRecordingConfiguration videoRecordingConfiguration,
            string qualityParameters, string audioParameter, string framesPerSecond, string filters, string pixelFormatArgument,
            string segmentDuration, string outputPattern, string segmentListPath, int gopSize)
        {
            string segmentListArguments = BuildSegmentListArguments(segmentListPath);
            string filterComplex = BuildRecordingWatermarkFilter(filters);

            return $"-i \"{watermarkPath}\" {rtspTransport}-use_wallclock_as_timestamps 1 "
                + $"-i \"{streamUrl}\" "
                + $"-c:v {videoCodec} {qualityParameters} "
                + $"-g {gopSize} {audioParameter}-strict -2 {framesPerSecond}-filter_complex \"{filterComplex}\" {pixelFormatArgument}-f segment "
                + $"-reset_timestamps 1 "
                + $"-segment_time {videoRecordingConfiguration.LengthPerSegment} "
                + $"-segment_format mpegts {segmentListArguments}-segment_atclocktime 1 "
                + $"-strftime 1 "
                + $"-segment_time_metadata 1 "
                + $"-movflags +faststart+frag_keyframe "
                + $"\"{outputPattern}\"";
        }

        private string BuildVideoRecordingCommandWithUserWatermark(CameraImageSettingWatermark userWm, string rtspTransport,
            string streamUrl, string videoCodec, IVideoRecordingConfiguration videoRecordingConfiguration,
            string qualityParameters, string audioParameter, string framesPerSecond, string filters, string pixelFormatArgument,
            string segmentDuration, string outputPattern, string segmentListPath, int gopSize)
        {
            string segmentListArguments = BuildSegmentListArguments(segmentListPath);
            // filters must be in the same "-vf ..." form that the snapshot path parses.
            var extractedVideoFilters = ExtractFiltersFromModuleFilters(filters);
            string videoFilters = string.Join(",", extractedVideoFilters.Where(f => !string.IsNullOrWhiteSpace(f)));
            string safeScale = $"scale=trunc(iw/2)*2:trunc(ih/2)*2";
            // Indices 0 and 1 match the input order below: user watermark image, then the stream.
            string filterComplex = BuildUserWatermarkFilterComplex(userWm, 0, 1, videoFilters);
            filterComplex += "," + safeScale;

            return $"-i \"{userWm.WatermarkImagePath}\" {rtspTransport}-use_wallclock_as_timestamps 1 "
                + $"-i \"{streamUrl}\" "
                + $"-c:v {videoCodec} {qualityParameters} "
                + $"-g {gopSize} {audioParameter}-strict -2 {framesPerSecond}-filter_complex \"{filterComplex}\" {pixelFormatArgument}-f segment "
                + $"-reset_timestamps 1 "
                + $"-segment_time {videoRecordingConfiguration.LengthPerSegment} "
                + $"-segment_format mpegts {segmentListArguments}-segment_atclocktime 1 "
                + $"-strftime 1 "
                + $"-segment_time_metadata 1 "
                + $"-movflags +faststart+frag_keyframe "
                + $"\"{outputPattern}\"";
        }

        private string BuildVideoRecordingCommandWithBothWatermarks(string ccWatermarkPath,
            CameraImageSettingWatermark userWm, string rtspTransport, string streamUrl, string videoCodec,
            IVideoRecordingConfiguration videoRecordingConfiguration, string qualityParameters,
            string audioParameter, string framesPerSecond, string filters, string pixelFormatArgument,
            string segmentDuration, string outputPattern, string segmentListPath, int gopSize)
        {
            string segmentListArguments = BuildSegmentListArguments(segmentListPath);
            var extractedVideoFilters = ExtractFiltersFromModuleFilters(filters);
            string safeScale = $"scale=trunc(iw/2)*2:trunc(ih/2)*2";
            // Reuses the snapshot dual-watermark graph, so the inputs must be ordered built-in
            // watermark, user watermark, stream.
            string filterComplex = BuildDualWatermarkFilterComplex(userWm, extractedVideoFilters, safeScale);

            return $"-i \"{ccWatermarkPath}\" "
                + $"-i \"{userWm.WatermarkImagePath}\" {rtspTransport}-use_wallclock_as_timestamps 1 "
                + $"-i \"{streamUrl}\" "
                + $"-c:v {videoCodec} {qualityParameters} "
                + $"-g {gopSize} {audioParameter}-strict -2 {framesPerSecond}-filter_complex \"{filterComplex}\" {pixelFormatArgument}-f segment "
                + $"-reset_timestamps 1 "
                + $"-segment_time {videoRecordingConfiguration.LengthPerSegment} "
                + $"-segment_format mpegts {segmentListArguments}-segment_atclocktime 1 "
                + $"-strftime 1 "
                + $"-segment_time_metadata 1 "
                + $"-movflags +faststart+frag_keyframe "
                + $"\"{outputPattern}\"";
        }

        /// <summary>
        /// A blank path disables the segment list. Otherwise FFmpeg writes a flat list of segment
        /// file names and keeps at most 2048 entries in it.
        /// </summary>
        private static string BuildSegmentListArguments(string segmentListPath)
        {
            if (string.IsNullOrWhiteSpace(segmentListPath))
            {
                return string.Empty;
            }

            return $"-segment_list \"{segmentListPath}\" -segment_list_type flat -segment_list_size 2048 ";
        }

        /// <summary>
        /// With audio disabled the result is "-an ". Otherwise the configured codec name goes
        /// verbatim into -c:a, and a lower-cased copy drives the checks below.
        /// </summary>
        private string BuildAudioParameters(IVideoRecordingConfiguration videoRecordingConfiguration)
        {
            string audioParameter = string.Empty;
            if (videoRecordingConfiguration.RecordAudio)
            {
                audioParameter = $"-c:a {videoRecordingConfiguration.AudioCodec} ";
                string audioCodecName = videoRecordingConfiguration.AudioCodec.ToLowerInvariant();
                // The afftdn filter needs decoded audio, so it is skipped when audio is only
                // copied.
                if (audioCodecName != "copy")
                {
                    // Add noise reduction
                    audioParameter += "-af afftdn ";
                }

                // Matching is by substring and in this order, so any name containing "aac" gets
                // 48000 Hz. Names matching none of these get no -ar option.
                if (audioCodecName.Contains("aac"))
                {
                    audioParameter += "-ar 48000 ";
                }
                else if (audioCodecName.Contains("libmp3lame"))
                {
                    audioParameter += "-ar 44100 ";
                }
                else if (audioCodecName.Contains("libopus"))
                {
                    audioParameter += "-ar 48000 ";
                }
                else if (audioCodecName.Contains("flac"))
                {
                    audioParameter += "-ar 48000 ";
                }
                else if (audioCodecName.Contains("alac"))
                {
                    audioParameter += "-ar 48000 ";
                }
                else if (audioCodecName.Contains("pcm_s16le"))
                {
                    audioParameter += "-ar 44100 ";
                }
            }
            else
            {
                audioParameter = "-an ";
            }

            return audioParameter;
        }

        /// <summary>
        ///     Gets the pixel format FFmpeg parameter from configuration, or returns the default.
        /// </summary>
        /// <param name="recordingConfiguration">The recording configuration.</param>
        /// <param name="defaultFormat">The default pixel format if none is configured.</param>
        /// <returns>The FFmpeg pixel format string.</returns>
        private string GetPixelFormatParameter(IRecordingConfiguration? recordingConfiguration, string defaultFormat)
        {
            Logging.Debug(GetType().Name + ".GetPixelFormatParameter started - Default: " + defaultFormat);

            // Only the first pixel-format setting in the camera image settings is used.
            var pixelFormat = recordingConfiguration?.SpecificRecordingConfiguration?.CameraImageSettings?
                .OfType<RecordingCameraImageSettingPixelFormat>()
                .FirstOrDefault();

            // A missing setting and the Auto value both fall back to the caller's default.
            if (pixelFormat == null || pixelFormat.PixelFormat == PixelFormatType.Auto)
            {
                Logging.Debug($"{GetType().Name}.GetPixelFormatParameter - No custom format found, using default: {defaultFormat}");
                return defaultFormat;
            }

            string ffmpegFormat = pixelFormat.GetFFmpegPixelFormat();
            Logging.Debug($"{GetType().Name}.GetPixelFormatParameter - Using configured format: {ffmpegFormat}");

            return ffmpegFormat;
        }
    }
}
