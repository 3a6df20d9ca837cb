/*
 * Turns a recording configuration into FFmpeg command-line pieces: a -vf filter chain for image
 * adjustments, encoder quality flags for the chosen codec, and a filter_complex graph that
 * overlays a watermark image. Camera image settings are walked in their stored order, and each
 * known kind is mapped to a filter string. Unmapped enum values become empty entries, which are
 * dropped before the chain is joined with commas. Quality flags come from the first video quality
 * recording setting, with fixed per-codec defaults when there is none. Watermark settings are left
 * out of the plain chain and are instead read on their own and built into a two-input overlay
 * graph, into which the other filters can be spliced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EvvaZa.Core
{
    public partial class VideoBackendService
    {
        /// <summary>
        /// Builds FFmpeg filter arguments from loaded recording modules/configuration.
        /// </summary>
        /// <param name="rc">Recording configuration providing camera image settings and overlays.</param>
        /// <returns>FFmpeg filter argument string including leading <c>-vf</c>, or empty string when no filters are active.</returns>
        private string GetFFmpegFiltersFromModules(IRecordingConfiguration rc)
        {
            Logging.Debug($"{GetType().Name}.GetFFmpegFiltersFromModules started - RecordingConfiguration: {rc?.GetType().Name}");

            // A null configuration, a null specific configuration or a null settings list all end
            // here, so callers get an empty string and add no -vf argument at all.
            if (rc?.SpecificRecordingConfiguration?.CameraImageSettings == null)
            {
                Logging.Debug($"{GetType().Name}.GetFFmpegFiltersFromModules - No camera image settings found, returning empty string");
                return string.Empty;
            }

            // Entries are kept in the same order as the settings, so the filters run in that
            // order. For example, a rotation listed before a scale is applied before it.
            var ffmpegFilter = new List<string>();

            Logging.Debug($"{GetType().Name}.GetFFmpegFiltersFromModules - Processing {rc.SpecificRecordingConfiguration.CameraImageSettings.Count} camera image settings");

            foreach (var setting in rc.SpecificRecordingConfiguration.CameraImageSettings)
            {
                switch (setting)
                {
                    case CameraImageSettingBrightness brightness:
                        // Maps the stored value around a midpoint of 50 into an eq brightness
                        // offset. For example, 75 gives (75-50)/50.0 = 0.5 and 25 gives -0.5.
                        // Invariant culture keeps the decimal point a dot, because a comma would
                        // split the filter chain.
                        var brightnessValue = (brightness.Brightness - 50) / 50.0;
                        ffmpegFilter.Add($"eq=brightness={brightnessValue.ToString(CultureInfo.InvariantCulture)}"); // Normalize to -1 to 1
                        break;

                    case CameraImageSettingContrast contrast:
                        // For example, 50 gives 1 (unchanged contrast) and 100 gives 2. Brightness
                        // and contrast become two separate eq filters, not one combined eq.
                        var contrastValue = contrast.Contrast / 50.0; // Normalize to 0 to 2
                        ffmpegFilter.Add($"eq=contrast={contrastValue.ToString(CultureInfo.InvariantCulture)}");
                        break;

                    case CameraImageSettingRotation rotation:
                        // In FFmpeg, transpose=1 turns 90° clockwise and transpose=2 turns 90°
                        // counter-clockwise, so 270° clockwise uses a single transpose=2 and 180°
                        // chains two of them. Any other rotation value adds an empty entry, which
                        // is removed further down.
                        ffmpegFilter.Add(rotation.SerializedRotation switch
                        {
                            CameraImageSettingRotation.RotationType.Rotate90Clockwise => "transpose=1",
                            CameraImageSettingRotation.RotationType.Rotate180Clockwise => "transpose=2,transpose=2",
                            CameraImageSettingRotation.RotationType.Rotate270Clockwise => "transpose=2",
                            _ => string.Empty
                        });
                        break;

                    case CameraImageSettingFlipImage flipImage:
                        // Flip values other than horizontal or vertical add an empty entry, so
                        // they produce no filter after the cleanup pass.
                        ffmpegFilter.Add(flipImage.SerializedFlipImage switch
                        {
                            CameraImageSettingFlipImage.FlipImageType.FlipHorizontally => "hflip",
                            CameraImageSettingFlipImage.FlipImageType.FlipVertically => "vflip",
                            _ => string.Empty
                        });
                        break;

                    case CameraImageSettingScaleResolution scaleResolution:
                        // The percentage becomes a multiplier on the input width and height. For
                        // example, 50 gives scale=iw*0.5:ih*0.5, and a 1366-pixel-wide source
                        // becomes 683 wide and then 682 after the even-dimension pass.
                        var scaleFactor = scaleResolution.ScalePercentage / 100.0;
                        var scaleString = $"scale=iw*{scaleFactor.ToString(CultureInfo.InvariantCulture)}:ih*{scaleFactor.ToString(CultureInfo.InvariantCulture)}";
                        // Harmonization step: yuv420p requires even dimensions — rounds down odd dims by 1px.
                        var harmonizationString = "scale=trunc(iw/2)*2:trunc(ih/2)*2";
                        ffmpegFilter.Add($"{scaleString},{harmonizationString}");
                        break;

                    // The drawtext text can contain spaces. That is why the single-filter path
                    // checks for whitespace before deciding whether to quote.
                    case CameraImageSettingTimestamp timestamp:
                        ffmpegFilter.Add(TimestampOverlayHelper.BuildDrawtextFilter(timestamp));
                        break;

                    // The watermark is read separately by GetUserWatermarkSetting, and
                    // BuildUserWatermarkFilterComplex turns it into an overlay graph. It needs a
                    // second input, which a plain -vf chain cannot take.
                    case CameraImageSettingWatermark watermark:
                        // Handled separately as filter_complex (needs input overlay)
                        break;
                }
            }

            var originalCount = ffmpegFilter.Count;
            // Drops the empty strings from unmapped rotation or flip values. Without this step,
            // joining would produce doubled commas that FFmpeg would reject.
            ffmpegFilter = ffmpegFilter.Where(f => !string.IsNullOrWhiteSpace(f)).ToList();

            Logging.Debug($"{GetType().Name}.GetFFmpegFiltersFromModules - Filtered out {originalCount - ffmpegFilter.Count} empty filters, remaining: {ffmpegFilter.Count}");

            // With no filters left, the result is an empty string. A single filter is quoted only
            // when it contains whitespace. Two or more are always joined with commas and wrapped
            // in double quotes, for example -vf "transpose=1,hflip".
            var result = ffmpegFilter.Count switch
            {
                0 => string.Empty,
                1 => BuildVfArgument(ffmpegFilter[0]),
                _ => "-vf \"" + string.Join(',', ffmpegFilter) + "\""
            };

            Logging.Debug($"{GetType().Name}.GetFFmpegFiltersFromModules completed - Result: {result}");
            return result;
        }

        /// <summary>
        /// Returns the argument with a leading -vf, so the caller can splice it into a command line
        /// as it stands.
        /// </summary>
        private static string BuildVfArgument(string filter)
        {
            return FilterRequiresQuoting(filter) ? $"-vf \"{filter}\"" : $"-vf {filter}";
        }

        /// <summary>
        /// Returns true when the filter string contains characters that require wrapping in quotes
        /// for safe command-line parsing (for example spaces from drawtext expressions).
        /// </summary>
        private static bool FilterRequiresQuoting(string filter)
        {
            // Only whitespace triggers quoting. Other shell-special characters in a filter are
            // passed through unquoted.
            return filter.IndexOfAny([' ', '\t', '\r', '\n']) >= 0;
        }

        /// <summary>
        /// Gets codec-specific quality parameters based on the user's quality setting.
        /// </summary>
        /// <param name="videoCodec">The video codec being used</param>
        /// <param name="recordingConfiguration">Recording configuration containing the quality setting</param>
        /// <returns>Codec-specific quality parameters</returns>
        private string GetCodecQualityParameters(string videoCodec, IRecordingConfiguration? recordingConfiguration = null)
        {
            Logging.Debug($"{GetType().Name}.GetCodecQualityParameters started - Codec: {videoCodec}, HasRecordingConfig: {recordingConfiguration != null}");

            // Stays null when there is no configuration or no quality setting, and each codec
            // helper then falls back to its own defaults.
            RecordingSettingVideoQuality? qualitySetting = null;
            if (recordingConfiguration?.SpecificRecordingConfiguration != null)
            {
                // Only the first quality setting is used. Any further ones in the list are
                // ignored.
                qualitySetting = recordingConfiguration.SpecificRecordingConfiguration.RecordingSettings
                    .OfType<RecordingSettingVideoQuality>()
                    .FirstOrDefault();
                
                Logging.Debug($"{GetType().Name}.GetCodecQualityParameters - Found quality setting: {qualitySetting != null}");
            }

            // The codec name is compared in lower case, so "LIBX265" and "libx265" both match. The
            // stream-copy mode "copy" and unknown codecs both yield no quality flags, because
            // nothing is re-encoded or the flags for the encoder are not known.
            var result = videoCodec.ToLowerInvariant() switch
            {
                VideoProcessingFallbackCodec => GetH264QualityParameters(qualitySetting),
                "libx265" => GetH265QualityParameters(qualitySetting),
                "libaom-av1" => GetAV1QualityParameters(qualitySetting),
                "libvpx-vp9" => GetVP9QualityParameters(qualitySetting),
                "libvvenc" => GetVVCQualityParameters(qualitySetting),
                "mpeg4" => GetMPEG4QualityParameters(qualitySetting),
                "copy" => string.Empty,
                _ => string.Empty
            };

            Logging.Debug($"{GetType().Name}.GetCodecQualityParameters completed - Codec: {videoCodec}, Result: {result}");
            return result;
        }

        /// <summary>
        /// Gets H.264 quality parameters (CRF and preset).
        /// </summary>
        private string GetH264QualityParameters(RecordingSettingVideoQuality? qualitySetting)
        {
            Logging.Debug($"{GetType().Name}.GetH264QualityParameters: Getting H264 quality parameters");

            if (qualitySetting == null)
            {
                Logging.Debug($"{GetType().Name}.GetH264QualityParameters: No quality setting provided, using defaults");
                // These defaults match the H.265 defaults, and the H.265 path likewise takes its
                // CRF and preset values from the same setting methods.
                return "-crf 23 -preset veryfast";
            }

            var crf = qualitySetting.GetCrfValue();
            var preset = qualitySetting.GetPresetValue();
            var parameters = $"-crf {crf} -preset {preset}";
            Logging.Debug($"{GetType().Name}.GetH264QualityParameters: H264 parameters: {parameters}");
            return parameters;
        }

        /// <summary>
        /// Gets H.265 quality parameters (CRF and preset).
        /// </summary>
        private string GetH265QualityParameters(RecordingSettingVideoQuality? qualitySetting)
        {
            Logging.Debug($"{GetType().Name}.GetH265QualityParameters: Getting H265 quality parameters");

            if (qualitySetting == null)
            {
                Logging.Debug($"{GetType().Name}.GetH265QualityParameters: No quality setting provided, using defaults");
                return "-crf 23 -preset veryfast";
            }

            var crf = qualitySetting.GetCrfValue();
            var preset = qualitySetting.GetPresetValue();
            var parameters = $"-crf {crf} -preset {preset}";
            Logging.Debug($"{GetType().Name}.GetH265QualityParameters: H265 parameters: {parameters}");
            return parameters;
        }

        /// <summary>
        /// Gets AV1 quality parameters (CRF and cpu-used).
        /// </summary>
        private string GetAV1QualityParameters(RecordingSettingVideoQuality? qualitySetting)
        {
            if (qualitySetting == null)
            {
                // AV1 uses -cpu-used as its speed knob instead of -preset, and the value comes
                // from its own setting method.
                return "-crf 23 -cpu-used 8";
            }

            var crf = qualitySetting.GetCrfValue();
            var cpuUsed = qualitySetting.GetAv1CpuUsedValue();
            return $"-crf {crf} -cpu-used {cpuUsed}";
        }

        /// <summary>
        /// Gets VP9 quality parameters (CRF and speed).
        /// </summary>
        private string GetVP9QualityParameters(RecordingSettingVideoQuality? qualitySetting)
        {
            if (qualitySetting == null)
            {
                // VP9 uses -speed for its encoder speed, with a value from a VP9-specific setting
                // method.
                return "-crf 23 -speed 8";
            }

            var crf = qualitySetting.GetCrfValue();
            var speed = qualitySetting.GetVp9SpeedValue();
            return $"-crf {crf} -speed {speed}";
        }

        /// <summary>
        /// Gets VVC quality parameters (QP derived from the CRF value).
        /// </summary>
        private string GetVVCQualityParameters(RecordingSettingVideoQuality? qualitySetting)
        {
            if (qualitySetting == null)
            {
                return "-qp 23";
            }

            // The CRF value is passed straight through as a constant QP. For example, a CRF of 28
            // becomes -qp 28.
            var crf = qualitySetting.GetCrfValue();
            return $"-qp {crf}";
        }

        /// <summary>
        /// Gets MPEG-4 quality parameters, mapping the CRF range 0-51 onto the q:v range 1-31.
        /// </summary>
        private string GetMPEG4QualityParameters(RecordingSettingVideoQuality? qualitySetting)
        {
            if (qualitySetting == null)
            {
                return "-q:v 5";
            }

            var crf = qualitySetting.GetCrfValue();
            // Scales proportionally and then clamps to 1..31. For example, CRF 23 gives 23*31/51 ≈
            // 13.98, rounded to 14. CRF 0 gives 0, which is raised to 1, and CRF 51 gives exactly
            // 31.
            var qscale = Math.Max(1, Math.Min(31, (int)Math.Round(crf * 31.0 / 51.0)));
            return $"-q:v {qscale}";
        }

        /// <summary>
        /// Gets the user's watermark setting from the recording configuration (CameraImageSettingWatermark).
        /// Returns null if not configured.
        /// </summary>
        private CameraImageSettingWatermark? GetUserWatermarkSetting(IRecordingConfiguration? rc)
        {
            // Each missing level of the configuration returns null, and the caller then treats the
            // recording as having no watermark.
            if (rc == null) return null;
            var settings = rc.SpecificRecordingConfiguration;
            if (settings == null) return null;
            var imageSettings = settings.CameraImageSettings;
            if (imageSettings == null) return null;
            return imageSettings.OfType<CameraImageSettingWatermark>().FirstOrDefault();
        }

        /// <summary>
        /// Builds the filter_complex string for scaling and overlaying the user watermark (e.g. logo).
        /// Uses the watermark settings: size, position, opacity.
        /// </summary>
        internal static string BuildUserWatermarkFilterComplex(CameraImageSettingWatermark wm, int watermarkInputIndex, int videoInputIndex, string additionalVideoFilters)
        {
            // Percentages become fractions written with a dot separator. For example, size 20
            // gives 0.2 and opacity 50 gives alpha 0.5.
            var sizeFactor = (wm.SizePercentage / 100.0).ToString(CultureInfo.InvariantCulture);
            var alpha = (wm.Opacity / 100.0).ToString(CultureInfo.InvariantCulture);
            // The position fractions spread the overlay across the free space. PositionX 0 places
            // it at the left edge and 100 at the right edge, with the same for Y from top to
            // bottom.
            var overlayX = "(main_w-overlay_w)*" + (wm.PositionX / 100.0).ToString(CultureInfo.InvariantCulture);
            var overlayY = "(main_h-overlay_h)*" + (wm.PositionY / 100.0).ToString(CultureInfo.InvariantCulture);

            // Scales the watermark input, multiplies its alpha channel by the opacity, and labels
            // the result [uwm] so the overlay step can refer to it.
            var wmChain = $"[{watermarkInputIndex}]scale=iw*{sizeFactor}:ih*{sizeFactor},colorchannelmixer=aa={alpha}[uwm]";
            var videoChain = $"[{videoInputIndex}]";
            // additionalVideoFilters is spliced between stream labels, so it must be a bare filter
            // chain without -vf or quotes. When present, the main video runs through it first and
            // is relabelled [vmain] before the overlay.
            if (!string.IsNullOrWhiteSpace(additionalVideoFilters))
                videoChain += additionalVideoFilters + "[vmain];[vmain]";
            // For example, inputs 1 and 0 with extra filter hflip, size 20, opacity 50, X 100 and
            // Y 0 give
            // "[1]scale=iw*0.2:ih*0.2,colorchannelmixer=aa=0.5[uwm];[0]hflip[vmain];[vmain][uwm]overlay=(main_w-overlay_w)*1:(main_h-overlay_h)*0".
            return $"{wmChain};{videoChain}[uwm]overlay={overlayX}:{overlayY}";
        }
    }
}
