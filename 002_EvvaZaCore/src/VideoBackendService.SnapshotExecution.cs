/*
 * Takes a single still frame from a device stream by building an FFmpeg command and running it
 * through the platform helper under a configured timeout. GetLiveJPEGSnapshot chooses the JPEG
 * inputs (pixel format yuvj420p and a -q:v quality) and passes them to ExecuteSnapshot.
 * ExecuteSnapshot resolves the pixel format, builds and runs the command, and logs any exception
 * and returns false instead of throwing.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace EvvaZa.Core;

public partial class VideoBackendService
{
    public bool GetLiveJPEGSnapshot(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false)
    {
        // The log uses null-conditional access because it runs before the null checks, which sit
        // outside any try, so a null device or stream throws to the caller.
        Logging.Info($"[VideoBackend] GetLiveJPEGSnapshot - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(deviceStream);
        
        // Quality 2 applies when there is no configuration or its specific configuration is not a
        // single-image one; an ImageQuality of 5 would instead produce "-q:v 5".
        int quality = 2;
        
        // Try to get quality from recording configuration
        if (recordingConfiguration?.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration singleImageConfig)
        {
            quality = singleImageConfig.ImageQuality;
        }
        
        return ExecuteSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark, "yuvj420p", null, $"-q:v {quality}");
    }

    private bool ExecuteSnapshot(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration, bool addEvvaZaWatermark, string defaultPixelFormat, string? scaleFilter = null, string? additionalParams = null)
    {
        Logging.Info($"[VideoBackend] ExecuteSnapshot - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        try
        {
            // These checks are inside the try, so a null argument here is logged and yields false
            // rather than an exception.
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(deviceStream);

            // Get dependencies
            var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
            var textModules = GetFFmpegFiltersFromModules(recordingConfiguration);
            
            // Determine output pixel format (prefer recording configuration, fallback to parameter)
            var outputPixelFormat = GetPixelFormatParameter(recordingConfiguration, defaultPixelFormat);
            
            // Build the FFmpeg command using dedicated method
            var fullFFmpegCommand = BuildSnapshotCommandInternal(device, deviceStream, outputFilePath, 
                recordingConfiguration, addEvvaZaWatermark, outputPixelFormat, 
                scaleFilter, additionalParams);
            
            // Execute the command
            string stdout = string.Empty;
            string stderr = string.Empty;
            
            var timeout = GlobalShelf.GetFromShelf<IIniConfiguration>().FFmpegSnapshotTimeoutSeconds;
            // The token cancels after the configured number of seconds and is disposed when the
            // method returns.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout));
            // A true result alone is not enough; the output file must also exist for the snapshot
            // to count as successful.
            var success = platformHelper.ExecuteFFmpegCommand(fullFFmpegCommand, out stdout, out stderr, cts.Token);
            
            // Verify success
            return success && File.Exists(outputFilePath);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"[VideoBackend] Error executing snapshot for Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name} - {ex}");
            Logging.Error(ex);
            return false;
        }
    }
}
