/*
 * Streams one camera's audio through an external FFmpeg process into short WAV segment files in a
 * per-device temp directory, and hands each finished segment to the audio detection service.
 * StartExtractionAsync initializes the service, launches FFmpeg, attaches a file watcher and
 * starts a background loop that restarts FFmpeg whenever it exits. The watcher handler treats a
 * chunk as complete only when FFmpeg begins writing a different file, then reads the raw PCM, runs
 * detection and writes event log entries for security-relevant sounds. StopExtractionAsync undoes
 * all of this in order: it cancels the loop, removes the watcher, kills FFmpeg, waits for the loop
 * and then deletes the temp directory.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Handles audio extraction from camera streams using FFmpeg
    /// </summary>
    public class FFmpegAudioExtractor : IDisposable
    {
        /// <summary>
        /// Camera whose default stream supplies the audio; also supplies the identifier that names
        /// the temp directory.
        /// </summary>
        private readonly IDevice _device;
        private readonly IAudioDetectionService _audioDetectionService;
        /// <summary>
        /// Handle to the running FFmpeg process, replaced on every restart and killed and cleared
        /// by StopExtractionAsync.
        /// </summary>
        private IProcessHolder _ffmpegProcess;
        /// <summary>
        /// Created on each start; the monitor loop's delay observes its token so cancelling it ends
        /// the loop.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private Task _extractionTask;
        /// <summary>
        /// Guards start and stop against repeats; set and cleared under _lockObject.
        /// </summary>
        private bool _isExtracting;
        private bool _disposed;
        /// <summary>
        /// Output pattern passed to FFmpeg; the %03d part is replaced by the segment number in each
        /// file name.
        /// </summary>
        private string? _audioOutputPath;
        private FileSystemWatcher _fileWatcher;
        /// <summary>
        /// Path of the segment FFmpeg is writing now, as last reported by the watcher; compared and
        /// swapped under _lockObject.
        /// </summary>
        private string? _currentChunkPath;

        // Buffer settings for audio processing
        private const int BUFFER_SIZE_BYTES = 32768; // 32KB buffer
        /// <summary>
        /// Shared by the start and stop paths and by the watcher handler, which runs on watcher
        /// threads.
        /// </summary>
        private readonly object _lockObject = new object();
        private readonly Queue<byte> _audioBuffer = new Queue<byte>();

        /// <summary>
        /// Initializes a new instance of the FFmpegAudioExtractor
        /// </summary>
        /// <param name="device">The camera device to extract audio from</param>
        /// <param name="audioDetectionService">The audio detection service</param>
        public FFmpegAudioExtractor(IDevice device, IAudioDetectionService audioDetectionService)
        {
            // Both dependencies are required; null fails construction straight away rather than
            // failing later during extraction.
            _device = device ?? throw new ArgumentNullException(nameof(device));
            _audioDetectionService = audioDetectionService ?? throw new ArgumentNullException(nameof(audioDetectionService));
        }

        /// <summary>
        /// Starts audio extraction from the camera stream
        /// </summary>
        public async Task StartExtractionAsync()
        {
            // Unlocked early exit; the flag is checked again under the lock below, so two
            // concurrent starts cannot both proceed.
            if (_isExtracting)
                return;

            if (_device.DefaultDeviceStream == null)
            {
                Logging.Warning($"Device {_device.CustomName} has no default stream");
                return;
            }

            using (LockHelper.Enter(_lockObject, true))
            {
                if (_isExtracting)
                    return;
                // Set before any work, so the catch below can call StopExtractionAsync and have it
                // tear down a partial start.
                _isExtracting = true;
                _cancellationTokenSource = new CancellationTokenSource();
            }

            Logging.Info($"Starting FFmpeg audio extraction for device: {_device.CustomName}");

            try
            {
                await _audioDetectionService.InitializeAsync();

                StartFFmpegAudioExtraction();
            }
            catch
            {
                // Stops FFmpeg, the watcher and temp files if initialization or launch failed,
                // then rethrows to the caller.
                await StopExtractionAsync();
                throw;
            }

            // Started only after a successful launch and not awaited here; StopExtractionAsync
            // awaits it later.
            _extractionTask = MonitorAudioExtractionAsync(_cancellationTokenSource.Token);
        }

        /// <summary>
        /// Used both for the first launch and for each restart from the monitor loop, so it
        /// replaces the watcher each time.
        /// </summary>
        private void StartFFmpegAudioExtraction()
        {
            try
            {
                var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();

                // Create temp directory for this device
                var tempDir = Path.Combine(CoreHelper.TempDirectoryPath, "audio_detection", _device.Identifier.ToString());
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }

                // With one-second segments and a wrap of 10, files are numbered 000 to 009 and the
                // names are reused in turn.
                _audioOutputPath = Path.Combine(tempDir, "audio_chunk_%03d.wav");

                // RTSP streams generally need TCP transport to be reliable through NAT / firewall.
                var defaultStream = _device.DefaultDeviceStream
                    ?? throw new InvalidOperationException($"Device {_device.CustomName} has no default stream.");

                // Double quotes are percent-encoded so the URL cannot end the quoted -i argument
                // early.
                var streamUrl = _device.GetDeviceStreamURLWithCredentials(defaultStream).Replace("\"", "%22");
                var isRtspStream = streamUrl.Trim().ToLowerInvariant().StartsWith("rtsp://"); // ToLowerInvariant is valid since we’re dealing with ASCII/URLs.
                var rtspPrefix = isRtspStream ? "-rtsp_transport tcp " : "";

                // Build FFmpeg command
                var ffmpegArgs = $"{rtspPrefix}" +
                                $"-i \"{streamUrl}\" " +
                                $"-vn " +
                                $"-acodec pcm_s16le " +
                                $"-ar 16000 " +  // 16kHz sample rate
                                $"-ac 1 " +      // Mono
                                $"-f segment " + // Segment output
                                $"-segment_time 1 " + // 1-second segments
                                $"-segment_format wav " +
                                $"-segment_wrap 10 " + // Keep last 10 segments
                                $"-reset_timestamps 1 " +
                                $"\"{_audioOutputPath}\"";

                // Replaces the full URL, which may contain credentials, with a placeholder before
                // the arguments are logged.
                var loggedArgs = string.IsNullOrEmpty(streamUrl) ? ffmpegArgs : ffmpegArgs.Replace(streamUrl, "<stream url>");
                Logging.Debug($"Starting FFmpeg with args: {loggedArgs}");

                // Kept so the monitor loop can test HasExited and the stop path can kill it.
                _ffmpegProcess = platformHelper.ExecuteFFmpegCommandAsync(ffmpegArgs);

                // Set up file system watcher to monitor created audio files
                SetupFileWatcher(tempDir);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error starting FFmpeg audio extraction: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Any earlier watcher is disabled and disposed first, so a restart does not leave two
        /// watchers raising events.
        /// </summary>
        private void SetupFileWatcher(string directory)
        {
            if (_fileWatcher != null)
            {
                _fileWatcher.EnableRaisingEvents = false;
                _fileWatcher.Dispose();
            }

            // Watches only .wav files directly in the device directory, for name changes and
            // writes.
            _fileWatcher = new FileSystemWatcher(directory)
            {
                Filter = "*.wav",
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite
            };

            _fileWatcher.Created += OnAudioChunkCreated;
            // Changed fires too, and usually several times per file; only a switch to a new file
            // marks the previous chunk as complete.
            _fileWatcher.Changed += OnAudioChunkCreated;
            _fileWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Async void because it is an event handler; the outer catch logs failures so no exception
        /// escapes from the watcher thread.
        /// </summary>
        private async void OnAudioChunkCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                // A chunk is complete once FFmpeg has moved on to the next segment file
                string? completedPath;
                // Example: the first event for chunk_000 stores it and returns because nothing
                // preceded it; further Changed events for chunk_000 match and return; the first
                // event for chunk_001 swaps it in and hands chunk_000 on as complete.
                lock (_lockObject)
                {
                    if (string.Equals(_currentChunkPath, e.FullPath, StringComparison.Ordinal))
                        return;
                    completedPath = _currentChunkPath;
                    _currentChunkPath = e.FullPath;
                }

                // No earlier chunk exists yet, so there is nothing to process.
                if (completedPath == null)
                    return;

                // Wait a bit to ensure file is fully written
                await Task.Delay(100);

                // The completed file may already be gone, for example after the stop path deleted
                // the directory.
                if (File.Exists(completedPath))
                {
                    var audioData = await ReadAudioFileAsync(completedPath);
                    if (audioData != null && audioData.Length > 0)
                    {
                        await ProcessAudioChunkAsync(audioData);
                    }

                    // Clean up processed file
                    try
                    {
                        // Deleted whether or not detection succeeded; FFmpeg later reuses the name
                        // when the segment numbers wrap around.
                        File.Delete(completedPath);
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error processing audio chunk: {ex}");
            }
        }

        /// <summary>
        /// Returns the PCM samples after a fixed 44-byte header, or null when the file is too short
        /// or cannot be read.
        /// </summary>
        private async Task<byte[]?> ReadAudioFileAsync(string filePath)
        {
            try
            {
                using var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                // A file of 44 bytes or fewer holds a header only and no samples.
                if (fs.Length <= 44) // WAV header is 44 bytes
                    return null;

                fs.Seek(44, SeekOrigin.Begin); // Skip WAV header

                // Example: a full one-second segment at 16 kHz, mono, 16-bit is 32044 bytes,
                // giving 32000 bytes, which is 16000 samples.
                var pcmData = new byte[fs.Length - 44];
                // Throws if the file turns out shorter than its reported length; the catch turns
                // that into null.
                await fs.ReadExactlyAsync(pcmData);

                return pcmData;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error reading audio file {filePath}: {ex}");
                return null;
            }
        }

        private async Task ProcessAudioChunkAsync(byte[] audioData)
        {
            try
            {
                // The rate and channel count match the FFmpeg output settings, 16000 Hz and one
                // channel; the confidence threshold is fixed at 0.5.
                var result = await _audioDetectionService.DetectInStreamAsync(audioData, 16000, 1, 0.5f);

                // Process detected sounds
                if (result.HasSecurityRelevantSound)
                {
                    var securitySounds = result.GetSecuritySounds();
                    // Only the first entry returned by GetSecuritySounds is reported; an empty
                    // list produces no log entries.
                    var topSecuritySound = securitySounds.FirstOrDefault();
                    if (topSecuritySound is not null)
                    {
                        Logging.Info($"Security audio event detected on {_device.CustomName}: {topSecuritySound.DisplayName} ({topSecuritySound.Confidence:P})");

                        // Log to event log
                        var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                        eventLogService?.AddLogEntry(new GenericEventLogEntry(
                            DateTime.Now,
                            new[] { $"Audio Detection: {topSecuritySound.DisplayName}", $"Device: {_device.CustomName}" },
                            new[] { _device.Identifier }));

                        // Adds a second event log entry, this one with the confidence, for the
                        // same detection.
                        LogAudioDetection(topSecuritySound);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error processing audio chunk: {ex}");
            }
        }

        /// <summary>
        /// Polls every five seconds until cancelled; any exception other than cancellation,
        /// including a failed restart, is logged and ends the loop.
        /// </summary>
        private async Task MonitorAudioExtractionAsync(CancellationToken cancellationToken)
        {
            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    // Monitor FFmpeg process and restart if needed
                    if (_ffmpegProcess != null && _ffmpegProcess.HasExited)
                    {
                        Logging.Warning($"FFmpeg process exited for device {_device.CustomName}, restarting...");
                        // Relaunches FFmpeg and recreates the watcher using the same temp
                        // directory and output pattern.
                        StartFFmpegAudioExtraction();
                    }

                    // The delay observes the token, so a stop ends the wait at once by throwing
                    // OperationCanceledException.
                    await Task.Delay(5000, cancellationToken); // Check every 5 seconds
                }
            }
            catch (OperationCanceledException ex)
            {
                Logging.Debug(ex);
                // Expected when cancellation is requested
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error in audio extraction monitor: {ex}");
            }
        }

        /// <summary>
        /// Stops audio extraction from the camera stream
        /// </summary>
        public async Task StopExtractionAsync()
        {
            // Returns immediately when nothing was started, so repeated stops and the stop inside
            // Dispose are harmless.
            if (!_isExtracting)
                return;

            Logging.Info($"Stopping FFmpeg audio extraction for device: {_device.CustomName}");

            lock (_lockObject)
            {
                _isExtracting = false;
                // Cancelled under the lock together with clearing the flag, so a concurrent start
                // sees a consistent state.
                _cancellationTokenSource?.Cancel();
            }

            // Stop file watcher
            if (_fileWatcher != null)
            {
                // Events are switched off before disposal so the handler is not raised while the
                // directory is torn down.
                _fileWatcher.EnableRaisingEvents = false;
                _fileWatcher.Dispose();
                _fileWatcher = null;
            }

            // Stop FFmpeg process
            if (_ffmpegProcess != null)
            {
                try
                {
                    // Kill and Dispose errors are only logged; the handle is cleared in every
                    // case.
                    _ffmpegProcess.Kill();
                    _ffmpegProcess.Dispose();
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error($"Error stopping FFmpeg process: {ex}");
                }
                _ffmpegProcess = null;
            }

            if (_extractionTask != null)
            {
                try
                {
                    // Waits for the monitor loop to finish before the temp files and the token
                    // source it uses are removed.
                    await _extractionTask;
                }
                catch (OperationCanceledException ex)
                {
                    Logging.Debug(ex);
                    // Expected
                }
            }

            // Clean up temp files
            CleanupTempFiles();

            // Disposed only after the loop has ended, because the loop's delay holds this token.
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
            _extractionTask = null;
        }

        /// <summary>
        /// Deletes the whole per-device directory recursively; failures are logged as warnings and
        /// not rethrown.
        /// </summary>
        private void CleanupTempFiles()
        {
            try
            {
                var tempDir = Path.Combine(CoreHelper.TempDirectoryPath, "audio_detection", _device.Identifier.ToString());
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Error cleaning up temp files: {ex}");
            }
        }

        /// <summary>
        /// Failures while logging are caught so they cannot interrupt processing of the next chunk.
        /// </summary>
        private void LogAudioDetection(DetectedSound sound)
        {
            try
            {
                // Log the detection
                Logging.Debug($"Audio detected for {_device.CustomName}: {sound.DisplayName} (confidence: {sound.Confidence:F2})");

                // Log to event log
                var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                eventLogService?.AddLogEntry(new GenericEventLogEntry(
                    DateTime.Now,
                    new[] { $"Audio detected: {sound.DisplayName} (confidence: {sound.Confidence:F2})" },
                    new[] { _device.Identifier }));
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error in LogAudioDetection: {ex}");
            }
        }

        /// <summary>
        /// Blocks on the asynchronous stop, so the caller's thread waits until FFmpeg and the
        /// monitor loop are finished.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
                return;

            StopExtractionAsync().GetAwaiter().GetResult();

            using (LockHelper.Enter(_lockObject, true))
            {
                _audioBuffer.Clear();
            }

            _disposed = true;
        }
    }
}
