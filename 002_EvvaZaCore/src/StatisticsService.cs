/*
 * Gathers runtime statistics into a snapshot and logs it on a timer: devices, recording
 * configurations, target storages, stored recording sizes, restream counts, recorded and
 * transferred bytes per hour, CPU and memory for this process and for ffmpeg processes, uptime and
 * event log size. StartOperations creates a timer, and each tick runs OnTimerCallback, which calls
 * CollectStatistics and logs the snapshot at Info level. Byte rates come from two sample sets:
 * video files in the stored recordings and file-transferred event log entries. Both sets are cut
 * to one shared time window. CPU percentages are deltas against baselines kept in fields from the
 * previous CollectProcessMetrics call, so the first call only seeds those baselines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace EvvaZa.Core
{
    /// <summary>
    /// Its services are looked up from GlobalShelf on every collection, not held in fields, so a
    /// missing service just leaves its figures at zero. Each public entry point catches and logs
    /// its own exceptions and returns an empty or zero result instead of throwing.
    /// </summary>
    public class StatisticsService : IStatisticsService, IDisposable
    {
        /// <summary>
        /// One pass of sample collection. Both sample lists and the window derived from them travel
        /// together, so every rate worked out from one pass divides by the same window length.
        /// </summary>
        private sealed record FileStatisticsData(
            List<RecordedFileStatisticsSample> RecordedSamples,
            List<TransferFileStatisticsSample> TransferSamples,
            FileStatisticsWindow? CommonWindow
        );

        /// <summary>
        /// One stored video file as a recorded-bytes sample. It holds the file's creation time, its
        /// positive finite size and the recording configuration it belongs to.
        /// </summary>
        private sealed record RecordedFileStatisticsSample(
            DateTime Timestamp,
            double Bytes,
            Guid RecordingConfigurationIdentifier
        );

        /// <summary>
        /// One file-transferred event as a sample. It holds the event's creation date, the parsed
        /// positive byte count and, when the event carries it, the target storage identifier. The
        /// identifier stays null otherwise, and such samples only count toward the overall transfer
        /// rate.
        /// </summary>
        private sealed record TransferFileStatisticsSample(
            DateTime Timestamp,
            double Bytes,
            Guid? TargetStorageIdentifier
        );

        /// <summary>
        /// The time range that samples must fall in before they count toward a rate.
        /// CreateFileStatisticsWindow only builds one when End is after Start.
        /// </summary>
        private sealed record FileStatisticsWindow(DateTime Start, DateTime End)
        {
            /// <summary>
            /// Fractional hours are kept, so a 90 minute window gives 1.5, and 6 GB recorded in it
            /// yields 4 GB per hour.
            /// </summary>
            public double HoursSpan => (End - Start).TotalHours;

            /// <summary>
            /// Both bounds are inclusive, so the samples that set the window's start and end are
            /// themselves counted.
            /// </summary>
            public bool Contains(DateTime timestamp) =>
                timestamp >= Start && timestamp <= End;
        }

        /// <summary>
        /// The timer period in minutes. StartOperations turns it into 300000 ms, and the started
        /// message also reports it.
        /// </summary>
        private const int LogIntervalMinutes = 5;

        /// <summary>
        /// Holds a value only between StartOperations and StopOperations. Both set it under _lock,
        /// together with _isRunning.
        /// </summary>
        private Timer? _timer;
        private bool _isRunning;
        private bool _disposed;
        /// <summary>
        /// This field and _lastCpuMeasurementTime are the main process CPU baseline. While the time
        /// is still default, CollectProcessMetrics knows no earlier sample exists and reports 0 %
        /// CPU.
        /// </summary>
        private TimeSpan _lastMainCpuTime = TimeSpan.Zero;
        private DateTime _lastCpuMeasurementTime = default;
        public bool IsRunning => _isRunning;

        /// <summary>
        /// Only writes a debug log entry. No timer or service lookup happens until StartOperations
        /// is called.
        /// </summary>
        public StatisticsService()
        {
            try
            {
                Logging.Debug(
                    $"{GetType().Name} constructor completed",
                    memberName: ".ctor",
                    sourceFilePath: "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 41
                );
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: ".ctor",
                    sourceFilePath: "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 43
                );
            }
        }

        /// <summary>
        /// Guards the check-then-set of _isRunning and _timer, so concurrent Start and Stop calls
        /// cannot create two timers or dispose one twice.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Idempotent: a second call while running returns without creating another timer. Failures
        /// are logged at Debug and leave the service not running.
        /// </summary>
        public void StartOperations()
        {
            try
            {
                // Once the core has shut down, the service is never restarted. This check runs
                // before taking the lock.
                if (CoreInitializer.HasBeenShutdown) return;

                lock (_lock)
                {
                    if (_isRunning) return;

                    // The configuration is optional. Without it, or without a delay setting, the
                    // first tick waits 10 seconds, that is 10 * 1000 = 10000 ms.
                    var shelfConfig = GlobalShelf.TryGetFromShelf<IIniConfiguration>(
                        out var iniConfiguration
                    )
                        ? iniConfiguration
                        : null;
                    var startupDelayMs =
                        (shelfConfig?.ServiceStartupDelaySeconds ?? 10) * 1000;
                    // 5 * 60 * 1000 = 300000 ms between ticks after the first one.
                    var intervalMs = LogIntervalMinutes * 60 * 1000;

                    // The first callback fires after startupDelayMs and then repeats every
                    // intervalMs on a thread-pool thread. The timer reference is kept in _timer so
                    // StopOperations can dispose it.
                    _timer = new Timer(
                        OnTimerCallback,
                        null,
                        startupDelayMs,
                        intervalMs
                    );
                    _isRunning = true;

                    Logging.Info(
                        $"StatisticsService started - logging every {LogIntervalMinutes} minutes",
                        memberName: "StartOperations",
                        sourceFilePath:
                            "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                        sourceLineNumber: 65
                    );
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "StartOperations",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 68
                );
            }
        }

        /// <summary>
        /// Safe to call when not running, because it returns early. After it returns,
        /// StartOperations can create a fresh timer.
        /// </summary>
        public void StopOperations()
        {
            try
            {
                lock (_lock)
                {
                    if (!_isRunning) return;

                    // Disposing stops further ticks, and clearing the field leaves the state
                    // matching _isRunning = false for the next start.
                    _timer?.Dispose();
                    _timer = null;
                    _isRunning = false;
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "StopOperations",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 86
                );
            }
        }

        /// <summary>
        /// The tick handler. It must not throw on the timer thread, so all failures are logged at
        /// Debug and the next tick tries again.
        /// </summary>
        private void OnTimerCallback(object? state)
        {
            try
            {
                // Ticks that are already scheduled can still arrive after shutdown. This check
                // keeps them from collecting or logging.
                if (CoreInitializer.HasBeenShutdown) return;

                var snapshot = CollectStatistics();
                if (snapshot != null)
                {
                    Logging.Info(
                        snapshot.ToLogString(),
                        memberName: "OnTimerCallback",
                        sourceFilePath:
                            "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                        sourceLineNumber: 99
                    );
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "OnTimerCallback",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 101
                );
            }
        }

        /// <summary>
        /// Public wrapper that never throws. Any failure escaping the internal collection yields a
        /// default snapshot, so callers always get an object back.
        /// </summary>
        public StatisticsSnapshot CollectStatistics()
        {
            try
            {
                return CollectStatisticsInternal();
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatistics",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 114
                );
                return new StatisticsSnapshot();
            }
        }

        /// <summary>
        /// Each metric is collected inside its own try block, so one failing source, such as an
        /// unreadable file or a missing service, leaves only that value at its default while the
        /// rest are still filled in.
        /// </summary>
        private StatisticsSnapshot CollectStatisticsInternal()
        {
            var appRuntime = GlobalShelf.TryGetFromShelf<IAppRuntime>(
                out var shelvedAppRuntime
            )
                ? shelvedAppRuntime
                : null;
            var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>(
                out var shelvedEventLogService
            )
                ? shelvedEventLogService
                : null;
            var restreamService = GlobalShelf.TryGetFromShelf<IRestreamService>(
                out var shelvedRestreamService
            )
                ? shelvedRestreamService
                : null;

            // Without a runtime configuration there are no devices or files to read, so an empty
            // snapshot is returned before any other work.
            if (appRuntime?.Configuration == null)
                return new StatisticsSnapshot();

            var configuration = appRuntime.Configuration;

            var totalDevices = 0;
            var allDevices = new List<IDevice>();
            // allDevices stays an empty list if this throws, so the restream-enabled count below
            // then comes out as 0 rather than failing.
            try
            {
                allDevices = configuration.GetAllDevicesRecursively().ToList();
                totalDevices = allDevices.Count;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 135
                );
            }

            var recordingConfigurations = 0;
            var distinctTargetStorages = 0;
            try
            {
                // Each pair's Item2 is a recording configuration, so the pair count is the number
                // of recording configurations.
                var recordingPairs = configuration
                    .GetAllDevicesAndRecordingConfigurationsPairsRecursively()
                    .ToList();
                recordingConfigurations = recordingPairs.Count;
                // Storages are counted once each across all configurations. For example, two
                // configurations sharing storage A while one also uses B give 2.
                distinctTargetStorages = recordingPairs
                    .SelectMany(p => p.Item2.TargetStorages)
                    .Select(ts => ts.Identifier)
                    .Distinct()
                    .Count();
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 149
                );
            }

            var restreamEnabledDevices = 0;
            var restreamActiveDevices = 0;
            try
            {
                // Counts devices whose UseRestream flag is set, reusing the device list gathered
                // above.
                restreamEnabledDevices = allDevices.Count(d => d.UseRestream);
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 153
                );
            }
            try
            {
                // Reports 0 when no restream service is on the shelf.
                restreamActiveDevices = restreamService?.GetActiveRestreamCount()
                    ?? 0;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 154
                );
            }

            var tempUsageBytes = 0.0;
            var tempFiles = new List<IStoredFile>();
            try
            {
                // These are recordings still in the temp folder. A file's size is only added if
                // its path exists on disk, while the recordings count below includes every listed
                // file.
                tempFiles = configuration.StoredRecordingFiles.ToList();
                foreach (var file in tempFiles)
                {
                    try
                    {
                        if (File.Exists(file.FilePath))
                        {
                            var size = file.Size.Value;
                            // NaN, infinite, zero and negative sizes are skipped, so one bad size
                            // value cannot turn the total into NaN or pull it down.
                            if (
                                !double.IsNaN(size)
                                && !double.IsInfinity(size)
                                && size > 0
                            )
                            {
                                tempUsageBytes += size;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Logging.Debug(
                            exception,
                            memberName: "CollectStatisticsInternal",
                            sourceFilePath:
                                "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                            sourceLineNumber: 172
                        );
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 175
                );
            }
            // Binary gigabytes: 5368709120 bytes / 1024^3 = 5.0 GB.
            var tempUsageGB = tempUsageBytes / (1024.0 * 1024.0 * 1024.0);

            var targetStoragesUsageBytes = 0.0;
            var targetFiles = new List<IStoredFile>();
            try
            {
                // Unlike temp files, target storage file sizes are summed without checking that
                // the path exists, but the same NaN, infinity and non-positive filter applies.
                targetFiles = configuration.TargetStorageRecordingFiles.ToList();
                foreach (var file in targetFiles)
                {
                    try
                    {
                        var size = file.Size.Value;
                        if (
                            !double.IsNaN(size)
                            && !double.IsInfinity(size)
                            && size > 0
                        )
                        {
                            targetStoragesUsageBytes += size;
                        }
                    }
                    catch (Exception exception)
                    {
                        Logging.Debug(
                            exception,
                            memberName: "CollectStatisticsInternal",
                            sourceFilePath:
                                "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                            sourceLineNumber: 192
                        );
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 195
                );
            }
            var targetStoragesUsageGB =
                targetStoragesUsageBytes / (1024.0 * 1024.0 * 1024.0);

            var totalStorageUsageGB = tempUsageGB + targetStoragesUsageGB;

            // Counts come from the file lists themselves, so files skipped for bad size or a
            // missing path still count as recordings.
            var tempRecordingsCount = tempFiles.Count;
            var targetStoragesRecordingsCount = targetFiles.Count;
            var totalRecordings = tempRecordingsCount + targetStoragesRecordingsCount;

            var recordedBytesPerHour = 0.0;
            var transferredBytesPerHour = 0.0;

            try
            {
                // One call gives both rates, so recorded and transferred bytes per hour share the
                // same sample pass and window.
                var fileStatisticsRates =
                    CalculateFileStatisticsBytesPerHour();
                recordedBytesPerHour = fileStatisticsRates.RecordedBytesPerHour;
                transferredBytesPerHour =
                    fileStatisticsRates.TransferredBytesPerHour;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 211
                );
            }

            // A default result keeps all process figures at zero if metric collection throws.
            var processMetrics = new ProcessMetricsResult();
            try
            {
                processMetrics = CollectProcessMetrics();
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 214
                );
            }

            var uptime = TimeSpan.Zero;
            try
            {
                // Local time is compared with the runtime's recorded start time. The result stays
                // zero on failure.
                uptime = DateTime.Now - appRuntime.ApplicationStartTime;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 217
                );
            }

            var logEntriesCount = 0;
            try
            {
                // Enumerates the entries to count them. The result is 0 when no event log service
                // is available.
                logEntriesCount =
                    eventLogService?.EventLogEntries.Count() ?? 0;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectStatisticsInternal",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 220
                );
            }

            // Device online status is not gathered here, so all devices are reported as unknown
            // and the online, offline and ratio fields stay at zero.
            return new StatisticsSnapshot
            {
                TotalDevices = totalDevices,
                OnlineDevices = 0,
                OfflineDevices = 0,
                UnknownDevices = totalDevices,
                OnlineRatioPercent = 0.0,
                TempFolderUsageGB = tempUsageGB,
                TargetStoragesUsageGB = targetStoragesUsageGB,
                TotalStorageUsageGB = totalStorageUsageGB,
                TempFolderRecordings = tempRecordingsCount,
                TargetStoragesRecordings = targetStoragesRecordingsCount,
                TotalRecordings = totalRecordings,
                RecordingConfigurations = recordingConfigurations,
                DistinctTargetStorages = distinctTargetStorages,
                RestreamEnabledDevices = restreamEnabledDevices,
                RestreamActiveDevices = restreamActiveDevices,
                RecordedBytesPerHour = recordedBytesPerHour,
                TransferredBytesPerHour = transferredBytesPerHour,
                EvvaZaCpuPercent = processMetrics.EvvaZaCpuPercent,
                EvvaZaMemoryMB = processMetrics.EvvaZaMemoryMB,
                FfmpegTotalCpuPercent = processMetrics.FfmpegTotalCpuPercent,
                FfmpegTotalMemoryMB = processMetrics.FfmpegTotalMemoryMB,
                FfmpegProcessCount = processMetrics.FfmpegProcessCount,
                Uptime = uptime,
                LogEntriesCount = logEntriesCount,
            };
        }

        /// <summary>
        /// Returns the recorded rate, the transferred rate and the window length in hours from a
        /// single data pass. The window length is 0 when no window could be formed.
        /// </summary>
        public FileStatisticsRateResult CalculateFileStatisticsBytesPerHour()
        {
            try
            {
                var data = CollectFileStatisticsData();
                return new FileStatisticsRateResult(
                    CalculateRecordedBytesPerHour(data),
                    CalculateTransferredBytesPerHour(data),
                    data.CommonWindow?.HoursSpan ?? 0
                );
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CalculateFileStatisticsBytesPerHour",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 265
                );
                return new FileStatisticsRateResult(0.0, 0.0, 0);
            }
        }

        /// <summary>
        /// Overall recorded bytes per hour. Each call rescans stored files and the event log,
        /// because the shared window depends on both.
        /// </summary>
        public double CalculateRecordedBytesPerHour()
        {
            try
            {
                return CalculateRecordedBytesPerHour(CollectFileStatisticsData());
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CalculateRecordedBytesPerHour",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 280
                );
                return 0.0;
            }
        }

        /// <summary>
        /// Overall transferred bytes per hour, counting transfer samples with or without a target
        /// storage identifier.
        /// </summary>
        public double CalculateTransferredBytesPerHour()
        {
            try
            {
                return CalculateTransferredBytesPerHour(CollectFileStatisticsData());
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CalculateTransferredBytesPerHour",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 295
                );
                return 0.0;
            }
        }

        /// <summary>
        /// Only samples whose target storage identifier equals the argument are summed. The divisor
        /// is still the window built from all samples, so the per-storage rates add up to at most
        /// the overall rate.
        /// </summary>
        public double CalculateTransferredBytesPerHourForTargetStorage(Guid targetStorageIdentifier)
        {
            try
            {
                return CalculateTransferredBytesPerHour(
                    CollectFileStatisticsData(),
                    targetStorageIdentifier
                );
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CalculateTransferredBytesPerHourForTargetStorage",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 311
                );
                return 0.0;
            }
        }

        /// <summary>
        /// Builds one rate per target storage in one pass. Storages with no positive transferred
        /// bytes in the window are left out, not stored as 0. Any failure returns whatever entries
        /// were added so far.
        /// </summary>
        public Dictionary<Guid, double> CalculateTransferredBytesPerHourByTargetStorage()
        {
            var rates = new Dictionary<Guid, double>();
            try
            {
                var data = CollectFileStatisticsData();
                // A missing or zero-length window means no rate can be formed, so an empty
                // dictionary is returned.
                if (data.CommonWindow == null || data.CommonWindow.HoursSpan <= 0)
                {
                    return rates;
                }

                // Samples without a target storage identifier are dropped here, because they
                // cannot be grouped by one. The null-forgiving Value is safe after the HasValue
                // filter.
                foreach (var group in data.TransferSamples
                    .Where(sample => data.CommonWindow.Contains(sample.Timestamp)
                        && sample.TargetStorageIdentifier.HasValue)
                    .GroupBy(sample => sample.TargetStorageIdentifier!.Value))
                {
                    var transferredBytes = group.Sum(sample => sample.Bytes);
                    if (transferredBytes > 0)
                    {
                        rates[group.Key] = transferredBytes
                            / data.CommonWindow.HoursSpan;
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName:
                        "CalculateTransferredBytesPerHourByTargetStorage",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 340
                );
            }

            return rates;
        }

        /// <summary>
        /// Restricts the recorded sum to one recording configuration but divides by the shared
        /// window. An unknown identifier gives 0.
        /// </summary>
        public double CalculateRecordedBytesPerHourForRecordingConfiguration(
            Guid recordingConfigurationIdentifier
        )
        {
            try
            {
                return CalculateRecordedBytesPerHour(
                    CollectFileStatisticsData(),
                    recordingConfigurationIdentifier
                );
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName:
                        "CalculateRecordedBytesPerHourForRecordingConfiguration",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 356
                );
                return 0.0;
            }
        }

        /// <summary>
        /// Per-configuration counterpart of the per-storage map. Configurations with no positive
        /// bytes in the window get no entry.
        /// </summary>
        public Dictionary<Guid, double> CalculateRecordedBytesPerHourByRecordingConfiguration()
        {
            var rates = new Dictionary<Guid, double>();
            try
            {
                var data = CollectFileStatisticsData();
                if (data.CommonWindow == null || data.CommonWindow.HoursSpan <= 0)
                {
                    return rates;
                }

                foreach (var group in data.RecordedSamples
                    .Where(sample => data.CommonWindow.Contains(sample.Timestamp))
                    .GroupBy(sample => sample.RecordingConfigurationIdentifier))
                {
                    var recordedBytes = group.Sum(sample => sample.Bytes);
                    if (recordedBytes > 0)
                    {
                        rates[group.Key] = recordedBytes
                            / data.CommonWindow.HoursSpan;
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName:
                        "CalculateRecordedBytesPerHourByRecordingConfiguration",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 385
                );
            }

            return rates;
        }

        /// <summary>
        /// The order matters only in that both sample lists must exist before the window can be
        /// resolved from their timestamps.
        /// </summary>
        private FileStatisticsData CollectFileStatisticsData()
        {
            var recordedSamples = CollectRecordedFileStatisticsSamples();
            var transferSamples = CollectTransferFileStatisticsSamples();
            var commonWindow = ResolveLargestCommonFileStatisticsWindow(
                recordedSamples,
                transferSamples
            );
            return new FileStatisticsData(
                recordedSamples,
                transferSamples,
                commonWindow
            );
        }

        /// <summary>
        /// Only VideoStoredFile entries with a positive finite size become samples. A file that
        /// throws while being read is logged and skipped, so the others still count.
        /// </summary>
        private List<RecordedFileStatisticsSample>
            CollectRecordedFileStatisticsSamples()
        {
            var samples = new List<RecordedFileStatisticsSample>();
            try
            {
                var appRuntime = GlobalShelf.TryGetFromShelf<IAppRuntime>(
                    out var shelvedAppRuntime
                )
                    ? shelvedAppRuntime
                    : null;
                if (appRuntime?.Configuration == null)
                {
                    return samples;
                }

                // The file list is copied with ToList before iterating, so the loop walks a fixed
                // snapshot of the collection.
                foreach (var file in appRuntime.Configuration.StoredRecordingFiles.ToList())
                {
                    try
                    {
                        if (file is not VideoStoredFile)
                        {
                            continue;
                        }

                        var size = file.Size.Value;
                        if (
                            double.IsNaN(size)
                            || double.IsInfinity(size)
                            || size <= 0
                        )
                        {
                            continue;
                        }

                        // CreatedAt is the sample time, so a file counts toward the rate of the
                        // window that contains its creation time.
                        samples.Add(
                            new RecordedFileStatisticsSample(
                                file.CreatedAt,
                                size,
                                file.RecordingConfigurationIdentifier
                            )
                        );
                    }
                    catch (Exception exception)
                    {
                        Logging.Debug(
                            exception,
                            memberName:
                                "CollectRecordedFileStatisticsSamples",
                            sourceFilePath:
                                "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                            sourceLineNumber: 427
                        );
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectRecordedFileStatisticsSamples",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 430
                );
            }

            return samples;
        }

        /// <summary>
        /// Reads FileTransferredToTargetStorageEventLogEntry entries from the event log. The byte
        /// count comes from EventData[1] and the target storage from Identifiers[2]. An entry
        /// without a usable byte count is skipped.
        /// </summary>
        private List<TransferFileStatisticsSample>
            CollectTransferFileStatisticsSamples()
        {
            var samples = new List<TransferFileStatisticsSample>();
            try
            {
                var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>(
                    out var shelvedEventLogService
                )
                    ? shelvedEventLogService
                    : null;
                if (eventLogService == null)
                {
                    return samples;
                }

                foreach (
                    var logEntry in eventLogService
                        .EventLogEntries
                        .OfType<FileTransferredToTargetStorageEventLogEntry>()
                        .ToList()
                )
                {
                    try
                    {
                        // The byte count must be the second EventData element, parsed with
                        // invariant culture and float style, so "1.5E9" or "2048" are accepted
                        // regardless of the system locale. A missing element, an unparsable value
                        // or a value of 0 or less skips the entry.
                        if (
                            !double.TryParse(
                                logEntry.EventData != null
                                && logEntry.EventData.Length >= 2
                                    ? logEntry.EventData[1]
                                    : null,
                                System.Globalization.NumberStyles.Float,
                                System.Globalization.CultureInfo
                                    .InvariantCulture,
                                out var bytes
                            )
                            || bytes <= 0
                        )
                        {
                            continue;
                        }

                        // Fewer than three identifiers still yield a sample, just without a
                        // storage. It then counts only toward the overall transferred rate.
                        Guid? targetStorageIdentifier = null;
                        if (
                            logEntry.Identifiers != null
                            && logEntry.Identifiers.Length >= 3
                        )
                        {
                            targetStorageIdentifier = logEntry.Identifiers[2];
                        }

                        samples.Add(
                            new TransferFileStatisticsSample(
                                logEntry.CreateDate,
                                bytes,
                                targetStorageIdentifier
                            )
                        );
                    }
                    catch (Exception exception)
                    {
                        Logging.Debug(
                            exception,
                            memberName:
                                "CollectTransferFileStatisticsSamples",
                            sourceFilePath:
                                "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                            sourceLineNumber: 460
                        );
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectTransferFileStatisticsSamples",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 463
                );
            }

            return samples;
        }

        /// <summary>
        /// Picks the time range that both sample sets cover. For example, recorded samples from
        /// 08:00 to 12:00 and transfers from 09:00 to 13:00 give 09:00 to 12:00, a 3 hour window.
        /// </summary>
        private static FileStatisticsWindow? ResolveLargestCommonFileStatisticsWindow(
            IReadOnlyCollection<RecordedFileStatisticsSample> recordedSamples,
            IReadOnlyCollection<TransferFileStatisticsSample> transferSamples
        )
        {
            // With no samples at all there is nothing to measure, and callers treat null as a rate
            // of 0.
            if (recordedSamples.Count == 0 && transferSamples.Count == 0)
            {
                return null;
            }

            // When only one set has samples, the window is that set's own span, so the other rate
            // is simply 0 rather than making the whole window undefined.
            if (recordedSamples.Count == 0)
            {
                return CreateFileStatisticsWindow(
                    transferSamples.Min(sample => sample.Timestamp),
                    transferSamples.Max(sample => sample.Timestamp)
                );
            }

            if (transferSamples.Count == 0)
            {
                return CreateFileStatisticsWindow(
                    recordedSamples.Min(sample => sample.Timestamp),
                    recordedSamples.Max(sample => sample.Timestamp)
                );
            }

            // The later of the two first timestamps and the earlier of the two last ones. If the
            // sets do not overlap, end falls before start and the result is null.
            var start = Max(
                recordedSamples.Min(sample => sample.Timestamp),
                transferSamples.Min(sample => sample.Timestamp)
            );
            var end = Min(
                recordedSamples.Max(sample => sample.Timestamp),
                transferSamples.Max(sample => sample.Timestamp)
            );
            return CreateFileStatisticsWindow(start, end);
        }

        /// <summary>
        /// A single sample, or samples that all share one timestamp, give end == start, so null is
        /// returned. This keeps the rate code from dividing by a zero span.
        /// </summary>
        private static FileStatisticsWindow? CreateFileStatisticsWindow(
            DateTime start,
            DateTime end
        )
        {
            return end > start ? new FileStatisticsWindow(start, end) : null;
        }

        /// <summary>
        /// Sums the bytes of samples inside the window, optionally limited to one recording
        /// configuration, and divides by the window's hours. For example, 6 GB within a 3 hour
        /// window gives 2 GB per hour.
        /// </summary>
        private static double CalculateRecordedBytesPerHour(
            FileStatisticsData data,
            Guid? recordingConfigurationIdentifier = null
        )
        {
            if (data.CommonWindow == null || data.CommonWindow.HoursSpan <= 0)
            {
                return 0.0;
            }

            // Samples outside the shared window are ignored even if they are recent, so both rates
            // cover the same period.
            var bytes = data.RecordedSamples
                .Where(sample =>
                    data.CommonWindow.Contains(sample.Timestamp)
                    && (!recordingConfigurationIdentifier.HasValue
                        || sample.RecordingConfigurationIdentifier
                            == recordingConfigurationIdentifier.Value)
                )
                .Sum(sample => sample.Bytes);
            if (bytes <= 0)
            {
                return 0.0;
            }

            return bytes / data.CommonWindow.HoursSpan;
        }

        /// <summary>
        /// Same calculation as the recorded rate, but over transfer samples with an optional target
        /// storage filter. A sample with a null identifier never matches a given storage.
        /// </summary>
        private static double CalculateTransferredBytesPerHour(
            FileStatisticsData data,
            Guid? targetStorageIdentifier = null
        )
        {
            if (data.CommonWindow == null || data.CommonWindow.HoursSpan <= 0)
            {
                return 0.0;
            }

            var bytes = data.TransferSamples
                .Where(sample =>
                    data.CommonWindow.Contains(sample.Timestamp)
                    && (!targetStorageIdentifier.HasValue
                        || sample.TargetStorageIdentifier
                            == targetStorageIdentifier.Value)
                )
                .Sum(sample => sample.Bytes);
            if (bytes <= 0)
            {
                return 0.0;
            }

            return bytes / data.CommonWindow.HoursSpan;
        }

        /// <summary>
        /// Returns the later timestamp, choosing first on a tie.
        /// </summary>
        private static DateTime Max(DateTime first, DateTime second)
        {
            return first >= second ? first : second;
        }

        /// <summary>
        /// Returns the earlier timestamp, choosing first on a tie.
        /// </summary>
        private static DateTime Min(DateTime first, DateTime second)
        {
            return first <= second ? first : second;
        }

        /// <summary>
        /// Per-PID CPU baselines for ffmpeg processes from the previous CollectProcessMetrics call.
        /// The call replaces this whole dictionary each time, so PIDs not seen in the latest scan
        /// are forgotten.
        /// </summary>
        private Dictionary<int, (TimeSpan cpuTime, DateTime measuredAt)> _lastFfmpegCpuTimes = new();

        /// <summary>
        /// Runs the dispose logic once and suppresses finalization. Exceptions are logged at Debug
        /// rather than thrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "Dispose",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 578
                );
            }
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing. Only the disposing path stops the
        /// timer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (_disposed)
                    return;

                if (disposing)
                {
                    StopOperations();
                }

                _disposed = true;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "Dispose",
                    sourceFilePath:
                        "EvvaZa.Core/StatisticsService/StatisticsService.cs",
                    sourceLineNumber: 594
                );
            }
        }

        /// <summary>
        /// Public and stateful: it measures CPU as the difference from the previous call's
        /// baselines. Any caller shares those baselines, so an extra call between ticks shortens
        /// the interval that the next tick measures.
        /// </summary>
        public ProcessMetricsResult CollectProcessMetrics()
        {
            var metrics = new ProcessMetricsResult();
            // A single UTC timestamp is used for the main process and for every ffmpeg process, so
            // all deltas in one call share the same measurement time.
            var now = DateTime.UtcNow;
            // Dividing by the logical processor count keeps the percentage relative to the whole
            // machine, so one fully busy core on a 4-core host reads about 25 %.
            var processorCount = Environment.ProcessorCount;

            try
            {
                using var mainProcess = Process.GetCurrentProcess();
                // Integer division truncates to whole megabytes, so 157286400 bytes gives 150 MB.
                metrics.EvvaZaMemoryMB = mainProcess.WorkingSet64 / (1024 * 1024);

                var currentCpuTime = mainProcess.TotalProcessorTime;
                // On the first call no baseline exists, so CPU stays at 0 and only the baseline
                // below is recorded.
                if (_lastCpuMeasurementTime != default)
                {
                    var elapsed = (now - _lastCpuMeasurementTime).TotalMilliseconds;
                    if (elapsed > 0)
                    {
                        // For example, 2000 ms of CPU over a 300000 ms interval on 4 processors
                        // gives 2000 / 1200000 * 100 ≈ 0.17 %. Math.Max clamps negative values to
                        // 0.
                        var cpuDelta = (currentCpuTime - _lastMainCpuTime).TotalMilliseconds;
                        metrics.EvvaZaCpuPercent = Math.Max(
                            0,
                            cpuDelta / (elapsed * processorCount) * 100
                        );
                    }
                }
                // Updated even when no percentage could be computed, so the next call has a
                // baseline to compare against.
                _lastMainCpuTime = currentCpuTime;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectProcessMetrics",
                    sourceFilePath: "EvvaZa.Core/StatisticsService/StatisticsService.ProcessMetrics.cs",
                    sourceLineNumber: 47
                );
            }

            try
            {
                // Matches any process whose name contains "ffmpeg" in any letter case. A process
                // whose name cannot be read is logged and left out instead of failing the whole
                // scan.
                var ffmpegProcesses = Process.GetProcesses()
                    .Where(p =>
                    {
                        try
                        {
                            return p.ProcessName.IndexOf("ffmpeg", StringComparison.OrdinalIgnoreCase) >= 0;
                        }
                        catch (Exception exception)
                        {
                            Logging.Debug(
                                exception,
                                memberName: "CollectProcessMetrics",
                                sourceFilePath: "EvvaZa.Core/StatisticsService/StatisticsService.ProcessMetrics.cs",
                                sourceLineNumber: 55
                            );
                            return false;
                        }
                    })
                    .ToList();

                // The count includes matched processes that exit before they are measured below.
                metrics.FfmpegProcessCount = ffmpegProcesses.Count;

                // The new baselines are built up separately and swapped in after the loop.
                var currentFfmpegCpuTimes = new Dictionary<int, (TimeSpan, DateTime)>();

                foreach (var proc in ffmpegProcesses)
                {
                    try
                    {
                        try
                        {
                            // Exited processes are skipped before reading memory or CPU, which
                            // would otherwise throw. The finally block still disposes them.
                            if (proc.HasExited)
                                continue;

                            metrics.FfmpegTotalMemoryMB += proc.WorkingSet64 / (1024 * 1024);

                            var pid = proc.Id;
                            var currentCpuTime = proc.TotalProcessorTime;
                            currentFfmpegCpuTimes[pid] = (currentCpuTime, now);

                            // Only PIDs that were also seen on the previous call contribute CPU. A
                            // newly started ffmpeg process adds memory now and adds CPU from the
                            // next call on.
                            if (_lastFfmpegCpuTimes.TryGetValue(pid, out var lastTimes))
                            {
                                var elapsed = (now - lastTimes.measuredAt).TotalMilliseconds;
                                if (elapsed > 0)
                                {
                                    var cpuDelta = (currentCpuTime - lastTimes.cpuTime).TotalMilliseconds;
                                    metrics.FfmpegTotalCpuPercent += Math.Max(
                                        0,
                                        cpuDelta / (elapsed * processorCount) * 100
                                    );
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            Logging.Debug(
                                exception,
                                memberName: "CollectProcessMetrics",
                                sourceFilePath: "EvvaZa.Core/StatisticsService/StatisticsService.ProcessMetrics.cs",
                                sourceLineNumber: 83
                            );
                        }
                    }
                    finally
                    {
                        // Runs for every matched process, including those skipped with continue,
                        // so each Process handle from the matched list is released.
                        try
                        {
                            proc.Dispose();
                        }
                        catch (Exception exception)
                        {
                            Logging.Debug(
                                exception,
                                memberName: "CollectProcessMetrics",
                                sourceFilePath: "EvvaZa.Core/StatisticsService/StatisticsService.ProcessMetrics.cs",
                                sourceLineNumber: 87
                            );
                        }
                    }
                }

                // Replacing the baselines drops PIDs that have exited. A reused PID would be
                // compared against the old process's CPU time, and Math.Max then clamps any
                // negative result to 0.
                _lastFfmpegCpuTimes = currentFfmpegCpuTimes;
            }
            catch (Exception exception)
            {
                Logging.Debug(
                    exception,
                    memberName: "CollectProcessMetrics",
                    sourceFilePath: "EvvaZa.Core/StatisticsService/StatisticsService.ProcessMetrics.cs",
                    sourceLineNumber: 93
                );
            }

            // Set after both sections run, even if the main process section failed, so the next
            // call measures from this moment.
            _lastCpuMeasurementTime = now;

            return metrics;
        }
    }
}
