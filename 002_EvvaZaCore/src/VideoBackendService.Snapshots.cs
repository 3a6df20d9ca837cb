namespace EvvaZa.Core;

public partial class VideoBackendService
{
    /// <summary>
    /// Takes a snapshot from the device and saves it to the specified path asynchronously.
    /// </summary>
    /// <param name="device">The device to take snapshot from</param>
    /// <param name="outputFilePath">The output file path for the snapshot</param>
    /// <param name="addEvvaZaWatermark">Whether to add the EvvaZa watermark</param>
    /// <returns>The snapshot file path if successful; otherwise, null</returns>
    public async Task<string?> TakeSnapshotAndSaveAsync(IDevice device, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false)
    {
        Logging.Info($"[VideoBackend] TakeSnapshotAndSaveAsync - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        // A fallback label keeps log messages usable when the device is null, before the null
        // check throws.
        var deviceLabel = device?.CustomName ?? device?.Name ?? "<unknown>";
        Logging.Debug($"{GetType().Name}.TakeSnapshotAndSaveAsync: Starting snapshot for device '{deviceLabel}' to '{outputFilePath}'");

        try
        {
            ArgumentNullException.ThrowIfNull(device);

            // The target directory is created first so FFmpeg can write the file.
            EnsureDirectoryExists(outputFilePath);
            var deviceStream = GetDeviceStream(device);

            if (deviceStream is null)
            {
                Logging.Error($"[VideoBackend] No device streams available for {deviceLabel}");
                Logging.Debug($"{GetType().Name}.TakeSnapshotAndSaveAsync: No streams available for device '{deviceLabel}'");
                return null;
            }

            Logging.Debug($"{GetType().Name}.TakeSnapshotAndSaveAsync: Using device stream for device '{deviceLabel}'");

            // Build snapshot command
            var extension = Path.GetExtension(outputFilePath).ToLowerInvariant().TrimStart('.');
            // The pixel format default depends on the output extension. A configured format
            // overrides it.
            var defaultPixelFormat = GetDefaultPixelFormatForImageType(extension);
            var pixelFormat = GetPixelFormatParameter(recordingConfiguration, defaultPixelFormat);
            var ffmpegCommand = BuildSnapshotCommand(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark, pixelFormat);

            // Execute FFmpeg command with timeout
            var output = string.Empty;
            var error = string.Empty;
            var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
            // The timeout from the INI configuration cancels both the FFmpeg run and the task
            // start. Cancellation throws and is caught below, returning null.
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(GlobalShelf.GetFromShelf<IIniConfiguration>().FFmpegSnapshotTimeoutSeconds)))
            {
                Logging.Debug($"{GetType().Name}.TakeSnapshotAndSaveAsync: Executing FFmpeg command with timeout {GlobalShelf.GetFromShelf<IIniConfiguration>().FFmpegSnapshotTimeoutSeconds}s");
                // The blocking FFmpeg call runs on the thread pool so the caller is not blocked.
                var success = await Task.Run(() =>
                {
                    return platformHelper.ExecuteFFmpegCommand(ffmpegCommand, out output, out error, cts.Token);
                }, cts.Token);

                // Success needs both a reported success and an existing file. Either alone is
                // treated as a failure.
                if (success && File.Exists(outputFilePath))
                {
                    Logging.Info($"[VideoBackend] Snapshot saved successfully: {outputFilePath}");
                    Logging.Debug($"{GetType().Name}.TakeSnapshotAndSaveAsync: Snapshot completed successfully for device '{deviceLabel}'");
                    return outputFilePath;
                }
                else
                {
                    Logging.Error($"[VideoBackend] Failed to create snapshot: {error}");
                    Logging.Debug($"{GetType().Name}.TakeSnapshotAndSaveAsync: Snapshot failed for device '{deviceLabel}', error: {error}");
                    return null;
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"[VideoBackend] Error taking snapshot: {ex}");
            Logging.Debug($"{GetType().Name}.TakeSnapshotAndSaveAsync: Exception occurred for device '{deviceLabel}': {ex}");
            return null;
        }
    }

    /// <summary>
    /// Takes a live bitmap snapshot from the device and saves it to the output file.
    /// </summary>
    /// <param name="device">The device to get snapshot from</param>
    /// <returns>True if the snapshot was taken; otherwise, false</returns>
    public bool GetLiveBitmapSnapshot(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false)
    {
        Logging.Info($"[VideoBackend] GetLiveBitmapSnapshot - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        // Bitmap variants return false on a null device or stream, while the PNG and generic
        // variants throw instead.
        if (device == null || deviceStream == null)
        {
            return false;
        }

        return ExecuteSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark, "bgr24");
    }

    /// <summary>
    /// Takes a live bitmap snapshot at half resolution from the device and saves it to the output file.
    /// </summary>
    /// <param name="device">The device to get snapshot from</param>
    /// <returns>True if the snapshot was taken; otherwise, false</returns>
    public bool GetLiveBitmapSnapshot50PercentResolution(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false)
    {
        Logging.Info($"[VideoBackend] GetLiveBitmapSnapshot50PercentResolution - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        if (device == null || deviceStream == null)
        {
            return false;
        }

        // Integer halving of width and height; e.g. 1920x1080 becomes 960x540.
        return ExecuteSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark, "bgr24", scaleFilter: "scale=iw/2:ih/2");
    }

    /// <summary>
    /// Takes a live bitmap snapshot at quarter resolution from the device and saves it to the output file.
    /// </summary>
    /// <param name="device">The device to get snapshot from</param>
    /// <returns>True if the snapshot was taken; otherwise, false</returns>
    public bool GetLiveBitmapSnapshot25PercentResolution(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false)
    {
        Logging.Info($"[VideoBackend] GetLiveBitmapSnapshot25PercentResolution - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        if (device == null || deviceStream == null)
        {
            return false;
        }

        // Quarter size per axis; e.g. 1920x1080 becomes 480x270.
        return ExecuteSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark, "bgr24", scaleFilter: "scale=iw/4:ih/4");
    }

    /// <summary>
    /// Takes a live PNG snapshot from the device and saves it to the output file.
    /// </summary>
    /// <param name="device">The device to get snapshot from</param>
    /// <returns>True if the snapshot was taken; otherwise, false</returns>
    public bool GetLivePNGSnapshot(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false)
    {
        Logging.Info($"[VideoBackend] GetLivePNGSnapshot - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(deviceStream);
        // Level 9 is the strongest PNG compression: smaller files, slower encoding.
        return ExecuteSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark, "rgb24", additionalParams: "-compression_level 9");
    }

    /// <summary>
    /// Takes a live snapshot in the configured image format from the device and saves it to the output file.
    /// </summary>
    /// <param name="device">The device to get snapshot from</param>
    /// <returns>True if the snapshot was taken; otherwise, false</returns>
    public bool GetLiveSnapshot(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false)
    {
        Logging.Info($"[VideoBackend] GetLiveSnapshot - Device: {device?.Name}, RecordingConfig: {recordingConfiguration?.Name}");
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(deviceStream);
        // Only single-image configurations that ask for PNG produce PNG. Every other case,
        // including no configuration, produces JPEG.
        if (recordingConfiguration?.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration singleImageConfig)
        {
            return singleImageConfig.ImageFormat == RecordingSettingImageFormat.ImageFormatType.PNG
                ? GetLivePNGSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark)
                : GetLiveJPEGSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark);
        }
        else
        {
            return GetLiveJPEGSnapshot(device, deviceStream, outputFilePath, recordingConfiguration, addEvvaZaWatermark);
        }
    }
}
