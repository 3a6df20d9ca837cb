using System;
using System.IO;
using EvvaZa.Core;

namespace EvvaZa.Core
{
    public partial class VideoBackendService
    {
        // Cache for stream auto-selection: stores last selected route and reason per device
        private readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, (string Route, string Reason)> _lastStreamSelectionByDevice = new System.Collections.Concurrent.ConcurrentDictionary<Guid, (string Route, string Reason)>();

        /// <summary>
        /// The built-in watermark image, beside the program; callers go on without it when it is
        /// missing.
        /// </summary>
        private static string GetWatermarkFilePath() => Path.Combine(CoreHelper.CurrentApplicationDirectory, "Watermark.png");

        /// <summary>
        /// Returns an ffmpeg filter graph, or an empty string when no watermark image exists, so
        /// callers must treat empty as "no watermark filter".
        /// </summary>
        private string GetWatermarkFilter()
        {
            Logging.Debug($"{GetType().Name}.GetWatermarkFilter started");
            var watermarkPath = GetWatermarkFilePath();
            if (!File.Exists(watermarkPath))
            {
                Logging.Debug($"{GetType().Name}.GetWatermarkFilter - Watermark file does not exist: {watermarkPath}");
                return string.Empty; // No watermark file, skip watermark filter
            }
            
            // For live stream transmitter output:
            // Scale to 80% size with alpha, then overlay centered
            var filter = "[0]scale=iw*0.8:ih*0.8,colorchannelmixer=aa=0.3[wm];[1][wm]overlay=(main_w-overlay_w)/2:(main_h-overlay_h)/2";
            Logging.Debug($"{GetType().Name}.GetWatermarkFilter completed - Filter: {filter}");
            return filter;
        }

        /// <summary>
        /// Unlike the stream variant, this never checks that the watermark file exists and always
        /// returns the filter.
        /// </summary>
        private string GetWatermarkFilterForVideoRecording()
        {
            Logging.Debug($"{GetType().Name}.GetWatermarkFilterForVideoRecording started");
            // For video recording: scale to 80% size with alpha, then overlay centered
            var filter = "[0]scale=iw*0.8:ih*0.8,colorchannelmixer=aa=0.3[wm];[1][wm]overlay=(main_w-overlay_w)/2:(main_h-overlay_h)/2";
            Logging.Debug($"{GetType().Name}.GetWatermarkFilterForVideoRecording completed - Filter: {filter}");
            return filter;
        }
    }
}
