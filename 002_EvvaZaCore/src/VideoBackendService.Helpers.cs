/*
 * Runs FFmpeg through the platform helper for three jobs: measuring media duration, checking
 * whether a device stream returns a video frame, and choosing between a restreamed and a direct
 * camera URL. Duration is first read from FFmpeg's header report. If that fails, a full decode is
 * run and the last progress time it prints is used instead. The connection test builds its URL
 * through the same stream selection logic, unless forced to connect directly, and records the
 * outcome and the time on the device. Stream selection can start a restream as a side effect. It
 * keeps a per-device record of the last chosen route, so that only changes are logged at info
 * level.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace EvvaZa.Core
{
    public partial class VideoBackendService
    {
        /// <summary>
        /// Gets the duration of a video or audio file in seconds by analyzing its metadata.
        /// </summary>
        /// <param name="filePath">The path to the video or audio file to analyze</param>
        /// <returns>The duration of the file in seconds</returns>
        public int GetVideoOrAudioDurationInSeconds(string filePath)
        {
            var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
            string output = string.Empty;
            string errorOutput = string.Empty;

            // The timeout comes from the ini configuration. When it expires, the token asks the
            // running FFmpeg process to stop, so the call cannot block indefinitely.
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(GlobalShelf.GetFromShelf<IIniConfiguration>().FFmpegFileInfoTimeoutSeconds)))
            {
                // With only an input and no output, FFmpeg prints the stream information,
                // including the Duration line, to stderr. The return value is not needed here,
                // because the parsing below decides success.
                platformHelper.ExecuteFFmpegCommand("-i \"" + filePath + "\"", out output, out errorOutput, cts.Token);
            }
            
            // Looks for a stderr line such as "  Duration: 00:01:23.45, start: 0.000000, bitrate:
            // ...". Only the first line containing "Duration:" is used.
            var durationLine = errorOutput.Split('\n').FirstOrDefault(l => l.Contains("Duration:"));
            if (durationLine != null)
            {
                var durationParts = durationLine.Split(new[] { "Duration:" }, StringSplitOptions.None);
                if (durationParts.Length > 1)
                {
                    // Takes the text after "Duration:" and up to the first comma, for example
                    // "00:01:23.45".
                    var durationString = durationParts[1].Trim().Split(',')[0].Trim();
                    // The value is tried with two and then three fractional digits, then with
                    // general parsing. A value such as "N/A" fails all three and moves on to the
                    // fallback.
                    if (TimeSpan.TryParseExact(durationString, "hh\\:mm\\:ss\\.ff", CultureInfo.InvariantCulture, out var duration) ||
                        TimeSpan.TryParseExact(durationString, "hh\\:mm\\:ss\\.fff", CultureInfo.InvariantCulture, out duration) ||
                        TimeSpan.TryParse(durationString, out duration))
                    {
                        // Rounds to whole seconds. For example, 00:01:23.45 gives 83.45 seconds,
                        // which becomes 83.
                        return (int)Math.Round(duration.TotalSeconds);
                    }
                }
            }

            try
            {
                // The fallback decodes the whole file, which is slower. If it throws, the cause is
                // written only to the debug log, and callers see a generic exception instead.
                return GetVideoOrAudioDurationInSecondsWithExtendedProbing(filePath);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                throw new Exception("Could not determine video duration.");
            }
        }

        /// <summary>
        /// Probes media duration by decoding media (`-f null -`) and reading the final `time=` marker.
        /// Used as a fallback when normal metadata extraction fails.
        /// </summary>
        /// <param name="filePath">Video or audio file path.</param>
        /// <returns>Duration rounded to whole seconds.</returns>
        public int GetVideoOrAudioDurationInSecondsWithExtendedProbing(string filePath)
        {
            var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
            string output = string.Empty;
            string errorOutput = string.Empty;

            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(GlobalShelf.GetFromShelf<IIniConfiguration>().FFmpegFileInfoTimeoutSeconds)))
            {
                // Decoding into the null muxer (-f null -) writes nothing, but FFmpeg prints time=
                // progress markers. The last of these reflects how far it actually decoded.
                platformHelper.ExecuteFFmpegCommand("-i \"" + filePath + "\" -f null -", out output, out errorOutput, cts.Token);
            }

            // Both streams are searched, with stderr first. Because the search works backwards
            // from the end, a marker in stdout takes precedence over one in stderr.
            if (TryGetFfmpegProgressTime(errorOutput + "\n" + output, out var duration))
            {
                return (int)Math.Round(duration.TotalSeconds);
            }

            throw new Exception("Could not determine video duration with extended probing.");
        }

        /// <summary>
        /// Extracts the last `time=` marker from ffmpeg output.
        /// </summary>
        /// <param name="ffmpegOutput">Combined stderr/stdout output.</param>
        /// <param name="duration">Parsed duration.</param>
        /// <returns>True when a valid duration token was found.</returns>
        private static bool TryGetFfmpegProgressTime(string ffmpegOutput, out TimeSpan duration)
        {
            duration = default;
            if (string.IsNullOrWhiteSpace(ffmpegOutput))
            {
                return false;
            }

            // Walks the time= markers backwards from the end of the text, each time moving to the
            // marker before the current one. Unparsable values such as "time=N/A" are skipped in
            // favour of an earlier valid marker.
            for (var markerStart = ffmpegOutput.LastIndexOf("time=", StringComparison.Ordinal); markerStart >= 0; markerStart = ffmpegOutput.LastIndexOf("time=", markerStart - 1, StringComparison.Ordinal))
            {
                var valueStart = markerStart + "time=".Length;
                var valueEnd = valueStart;
                // The value runs up to the next whitespace. For example, "time=00:01:23.45
                // bitrate=..." yields "00:01:23.45".
                while (valueEnd < ffmpegOutput.Length && !char.IsWhiteSpace(ffmpegOutput[valueEnd]))
                {
                    valueEnd++;
                }

                // An empty value, such as "time=" at the very end of the output, is skipped
                // without trying to parse it.
                if (valueEnd > valueStart && TryParseFfmpegTime(ffmpegOutput[valueStart..valueEnd], out duration))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool TryParseFfmpegTime(string timeText, out TimeSpan duration)
        {
            duration = default;
            if (string.IsNullOrWhiteSpace(timeText))
            {
                return false;
            }

            // Accepts FFmpeg's usual hh:mm:ss.ff form, plus three-digit fractions and forms
            // without fractions. The last fallback uses invariant culture, unlike the general
            // parse in the header-duration path.
            return TimeSpan.TryParseExact(timeText, "hh\\:mm\\:ss\\.ff", CultureInfo.InvariantCulture, out duration)
                || TimeSpan.TryParseExact(timeText, "hh\\:mm\\:ss\\.fff", CultureInfo.InvariantCulture, out duration)
                || TimeSpan.TryParseExact(timeText, "hh\\:mm\\:ss", CultureInfo.InvariantCulture, out duration)
                || TimeSpan.TryParse(timeText, CultureInfo.InvariantCulture, out duration);
        }

        /// <summary>
        /// Tests the connection to a device using FFmpeg by attempting to read a single frame from the device's stream.
        /// </summary>
        /// <param name="device">The device to test the connection to</param>
        /// <returns>True if the connection was successful, false otherwise</returns>
        public bool TestConnectionWithFFmpeg(IDevice device, bool forceDirectConnectionWithoutRestream = false)
        {
            try
            {
                // A device without a default stream is reported as unreachable straight away, and
                // its online-test fields are left untouched.
                if (device.DefaultDeviceStream == null)
                {
                    return false;
                }

                var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
                var streamUrl = string.Empty;
                // The forced direct path skips the restream logic completely, so this test never
                // starts a restream or logs a route selection.
                if (forceDirectConnectionWithoutRestream)
                {
                    streamUrl = device.GetDeviceStreamURLWithCredentials(device.DefaultDeviceStream);
                }
                else
                {
                    streamUrl = GetStreamUrl(device, device.DefaultDeviceStream);
                }
                // GetStreamUrl returns an empty string when a restream fails to start and direct
                // fallback is disabled. That case counts as a failed connection.
                if (string.IsNullOrWhiteSpace(streamUrl))
                {
                    return false;
                }

                var rtspTransport = GetRtspTransportArgument(streamUrl);
                // Decodes only keyframes and maps just the first video stream. It stops after one
                // frame, drops audio and writes to the null muxer, so success means one frame was
                // actually received.
                var command = $"-y {rtspTransport}-skip_frame nokey -i \"{streamUrl}\" -map 0:v:0 -frames:v 1 -an -f null -";

                var output = string.Empty;
                var errorOutput = string.Empty;

                // The configured timeout is clamped to 5..30 seconds. For example, 60 becomes 30
                // and 2 becomes 5.
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(Math.Clamp(GlobalShelf.GetFromShelf<IIniConfiguration>().FFmpegConnectionTestTimeoutSeconds, 5, 30))))
                {
                    var wasReachableAndContainsAVideoStream = platformHelper.ExecuteFFmpegCommand(command, out output, out errorOutput, cts.Token);
                    var contactUtc = DateTime.UtcNow;

                    // The test time is recorded whether or not the test succeeds. The last
                    // successful contact time moves forward only on success.
                    device.LastOnlineTestUtc = contactUtc;
                    device.WasOnlineInLastTest = wasReachableAndContainsAVideoStream;
                    if (device.WasOnlineInLastTest == true)
                    {
                        device.LastSuccessfulContactUtc = contactUtc;
                    }
                    return device.WasOnlineInLastTest == true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from building the URL, is logged and reported as
                // offline without updating the device's test fields.
                Logging.Debug(ex);
                Logging.Error($"Error when testing the connection with FFmpeg: {ex}");
                return false;
            }
        }
        
        /// <summary>
        /// Ensures that the directory for the given file path exists, creating it if necessary.
        /// </summary>
        /// <param name="filePath">The full path to the file</param>
        private void EnsureDirectoryExists(string filePath)
        {
            // GetDirectoryName returns null or empty for a root path or a bare file name, and then
            // nothing is created.
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                // CreateDirectory also creates any missing parent directories.
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Safely gets the device stream from the device.
        /// </summary>
        /// <param name="device">The device</param>
        /// <returns>The device stream or null if not available</returns>
        private IDeviceStream? GetDeviceStream(IDevice device)
        {
            // Returns the first stream in the list. It is null when the list is null or empty.
            var deviceStreams = device.DeviceStreams;
            return deviceStreams?.FirstOrDefault();
        }

        /// <summary>
        /// Gets the default pixel format for a given image type.
        /// </summary>
        /// <param name="imageType">The image type</param>
        /// <returns>The appropriate pixel format for the image type</returns>
        private string GetDefaultPixelFormatForImageType(string imageType)
        {
            // Matching ignores case, so "JPG" and "jpg" both give yuvj420p. Unknown types, and
            // "png", fall back to rgb24.
            return imageType.ToLowerInvariant() switch
            {
                "bmp" => "bgr24",
                "jpeg" => "yuvj420p",
                "jpg" => "yuvj420p", 
                "png" => "rgb24",
                _ => "rgb24"
            };
        }

        /// <summary>
        /// Gets the appropriate stream URL for a device, considering restream settings and availability.
        /// </summary>
        /// <param name="device">The device</param>
        /// <param name="deviceStream">The device stream</param>
        /// <returns>The stream URL to use</returns>
        private string GetStreamUrl(IDevice device, IDeviceStream deviceStream)
        {
            // The restream service may be absent. In that case, the direct URL at the end is used
            // even when the device has restream enabled.
            var restreamService = GlobalShelf.TryGetFromShelf<IRestreamService>();
            if (device.UseRestream && restreamService != null)
            {
                // The order of checks is: bypass first, then reuse an active restream, then start
                // one. Only if the start fails can the direct URL be used, and only when the
                // configuration allows it.
                if (restreamService.ShouldBypassRestream(device))
                {
                    Logging.Debug($"{GetType().Name}.GetStreamUrl - Direct fallback active, using direct stream URL for device {device.Name}");
                    LogStreamSelectionIfChanged(device, StreamRouteDirect, "direct fallback active (restream bypassed)");
                    return device.GetDeviceStreamURLWithCredentials(deviceStream);
                }

                if (!restreamService.IsRestreamActive(device))
                {
                    Logging.Debug($"{GetType().Name}.GetStreamUrl - Starting restream for device {device.Name}");
                    var restreamStarted = restreamService.StartRestream(device);
                    if (!restreamStarted)
                    {
                        if (!IsDirectCameraFallbackAllowed())
                        {
                            Logging.Error($"{GetType().Name}.GetStreamUrl - Failed to start restream for device {device.Name}; direct fallback is disabled");
                            // An empty string signals "no usable URL" to callers, which the
                            // connection test treats as a failure.
                            return string.Empty;
                        }

                        Logging.Error($"{GetType().Name}.GetStreamUrl - Failed to start restream for device {device.Name}, falling back to direct stream");
                        LogStreamSelectionIfChanged(device, StreamRouteDirect, "restream start failed");
                        return device.GetDeviceStreamURLWithCredentials(deviceStream);
                    }
                    // Once the restream has started, its URL is read from the service, the same
                    // way as for one that was already running.
                    var restreamUrl = restreamService.GetRestreamUrl(device);
                    Logging.Debug($"{GetType().Name}.GetStreamUrl - Using new restream URL: {restreamUrl}");
                    LogStreamSelectionIfChanged(device, StreamRouteRestream, "restream started");
                    return restreamUrl;
                }

                var existingRestreamUrl = restreamService.GetRestreamUrl(device);
                Logging.Debug($"{GetType().Name}.GetStreamUrl - Using existing restream URL: {existingRestreamUrl}");
                LogStreamSelectionIfChanged(device, StreamRouteRestream, "restream active");
                return existingRestreamUrl;
            }

            Logging.Debug($"{GetType().Name}.GetStreamUrl - Using direct stream URL (restream disabled or not available)");
            LogStreamSelectionIfChanged(device, StreamRouteDirect, "restream disabled or unavailable");
            return device.GetDeviceStreamURLWithCredentials(deviceStream);
        }

        private static bool IsDirectCameraFallbackAllowed()
        {
            // A missing configuration counts as disallowed, because only an explicit true enables
            // the direct fallback.
            return GlobalShelf.TryGetFromShelf<IIniConfiguration>()?.AllowDirectCameraFallbackWhenRestreamFails == true;
        }

        private void LogStreamSelectionIfChanged(IDevice device, string route, string reason)
        {
            if (device == null)
            {
                return;
            }

            // Skips logging when both the route and the reason match the last one recorded for
            // this device identifier. For example, repeated "restream active" calls log only once,
            // but a switch to "restream start failed" logs again.
            if (_lastStreamSelectionByDevice.TryGetValue(device.Identifier, out var lastSelection) &&
                lastSelection.Route == route &&
                lastSelection.Reason == reason)
            {
                return;
            }

            // The record is updated before logging, so the next call with the same route and
            // reason is silenced. The device label falls back to the identifier when the name is
            // blank.
            _lastStreamSelectionByDevice[device.Identifier] = (route, reason);
            var deviceLabel = string.IsNullOrWhiteSpace(device.Name) ? device.Identifier.ToString() : device.Name;
            Logging.Info($"{GetType().Name}.GetStreamUrl - Selected {route} stream for device {deviceLabel} (reason: {reason}).");
        }
    }
}
