using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Channels;

namespace EvvaZa.Update;

public static class Logging
{
    public static string Entry = "E";
    public static string Label = "L";
    public static string LineNumber = "LN";
    public static string MemberName = "MN";
    public static string Message = "M";
    public static string Process = "P";
    public static string SourceFile = "SF";
    public static string Timestamp = "T";

    public const string CloseApplicationTag = "CLOSEAPPLICATION";
    public const string StartApplicationTag = "STARTAPPLICATION";

    private static string? logFilePath;
    private static object LoggingLock = new object();
    private const long MaxLogSizeBytes = 128 * 1024 * 1024; // 128MB

    private static readonly Channel<LogEntry> logChannel = Channel.CreateUnbounded<LogEntry>(new UnboundedChannelOptions
    {
        SingleReader = true,
        SingleWriter = false
    });
    private static readonly CancellationTokenSource shutdownTokenSource = new();
    private static readonly Task writerTask;

    public static string LogFilePath
    {
        get
        {
            if (string.IsNullOrWhiteSpace(logFilePath))
            {
                logFilePath = Path.Combine(UpdateHelper.WorkingDirectoryPath, "EvvaZa.log.xml");
            }
            return logFilePath;
        }
    }

    // Extended logging spam protection: prevent excessive logging from a single call site
    public const int StopLoggingSpamAfterXEntriesWithinAnHour = 1_000;
    private static readonly ConcurrentDictionary<string, int> ExtendedLoggingSpamCounters = new();
    private static readonly Timer ExtendedLoggingSpamResetTimer;

    /// <summary>
    /// The writer task starts when the class is first touched, so entries queued before any
    /// explicit setup are still picked up.
    /// </summary>
    static Logging()
    {
        // Start the background writer task
        writerTask = Task.Run(async () => await LogWriterAsync(shutdownTokenSource.Token));

        // Register shutdown handler
        AppDomain.CurrentDomain.ProcessExit += (s, e) => Shutdown();

        // Timer to clear extended logging spam counters every hour and dump collected data
        ExtendedLoggingSpamResetTimer = new Timer(_ =>
        {
            try
            {
                DumpAndClearExtendedLoggingSpamCounters();
            }
            catch { }
        }, null, TimeSpan.FromHours(1), TimeSpan.FromHours(1));
    }

    public static void CheckAndRotateLogFile()
    {
        System.Threading.Tasks.Task.Run(() =>
        {
            // The fixed ten second wait gives the writer time to drain pending batches before the
            // size is read.
            System.Threading.Thread.Sleep(10000); // Wait for 10 seconds to ensure all logs are flushed before checking size
            string? tempLogPath = null;
            string? compressedLogPath = null;
            try
            {
                // The move happens under the shared lock so no synchronous fallback append lands
                // between the size check and the move; the writer's async append does not take
                // this lock.
                lock (LoggingLock)
                {
                    FileInfo logFileInfo = new FileInfo(LogFilePath);

                    if (!logFileInfo.Exists)
                        return;

                    // Check if file size exceeds maximum
                    if (logFileInfo.Length > MaxLogSizeBytes)
                    {
                        tempLogPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.log");
                        // Once moved, the next append recreates an empty log at the original path,
                        // so logging continues while the old content is zipped.
                        File.Move(LogFilePath, tempLogPath);
                        string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmm", CultureInfo.InvariantCulture);
                        // Minute resolution means two rotations in the same minute target the same
                        // zip name, and FileMode.Create overwrites the earlier one.
                        compressedLogPath = Path.Combine(Path.GetTempPath(), $"EvvaZa.log.xml.{timestamp}.zip");
                    }
                    else
                    {
                        return;
                    }
                }

                // Compress outside the lock (I/O operation, doesn't need lock)
                if (tempLogPath != null && compressedLogPath != null)
                {
                    using (FileStream compressedFileStream = new FileStream(compressedLogPath, FileMode.Create))
                    {
                        using (ZipArchive archive = new ZipArchive(compressedFileStream, ZipArchiveMode.Create))
                        {
                            ZipArchiveEntry entry = archive.CreateEntry("EvvaZa.log.xml", CompressionLevel.SmallestSize);
                            using (Stream entryStream = entry.Open())
                            {
                                using (FileStream rotatedFileStream = new FileStream(tempLogPath,
                                    FileMode.Open, FileAccess.Read))
                                {
                                    rotatedFileStream.CopyTo(entryStream);
                                }
                            }
                        }
                    }
                    File.Delete(tempLogPath);
                    // This entry is queued after the move, so it lands at the top of the new log
                    // file.
                    Logging.Info($"Log file rotated and compressed to: {compressedLogPath}");
                }
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        });
    }

    public static void Error(string message,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Error", memberName, sourceFilePath, sourceLineNumber)) return;
        WriteToFile("Error", message ?? "", memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Error(Exception exception,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Error", memberName, sourceFilePath, sourceLineNumber)) return;
        WriteToFile("Error", exception.ToString(), memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Info(string message,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Info", memberName, sourceFilePath, sourceLineNumber)) return;
        WriteToFile("Info", message ?? "", memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Info(object obj,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Info", memberName, sourceFilePath, sourceLineNumber)) return;
        var msg = obj == null ? "" : obj.ToString() ?? "";
        WriteToFile("Info", msg, memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// Step skips the spam check entirely, so it is never muted no matter how often a call site
    /// fires.
    /// </summary>
    public static void Step([CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        WriteToFile("Step", "", memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Warning(string message,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Warning", memberName, sourceFilePath, sourceLineNumber)) return;
        WriteToFile("Warning", message, memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Debug(string message,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Debug", memberName, sourceFilePath, sourceLineNumber)) return;
        WriteToFile("Debug", message, memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Debug(Exception exception,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Debug", memberName, sourceFilePath, sourceLineNumber)) return;
        WriteToFile("Debug", exception.ToString(), memberName, sourceFilePath, sourceLineNumber);
    }

    public static void WriteToFile(string tag, string msg,
        string memberName, string sourceFilePath, int sourceLineNumber)
    {
        // Shorten file path to just the filename
        string fileName = Path.GetFileName(sourceFilePath);
        if (string.IsNullOrEmpty(fileName))
        {
            // GetFileName returns empty when the path ends in a separator, so the full string is
            // kept rather than logging a blank file name.
            fileName = sourceFilePath;
        }

        try
        {
            // Always queue to channel for writer task to handle all disk writes
            LogEntry entry = new LogEntry(tag, msg, memberName, fileName, sourceLineNumber);
            // An unbounded channel only refuses writes after it is completed, which Shutdown does;
            // after that, entries are appended directly under the lock.
            if (!logChannel.Writer.TryWrite(entry))
            {
                // Fallback to synchronous if channel is closed (shouldn't happen in normal operation)
                try
                {
                    lock (LoggingLock)
                    {
                        // The fallback stamps the current time, since no queued entry exists to
                        // carry one.
                        File.AppendAllText(LogFilePath, GetLogEntryText(tag, msg, memberName, fileName, sourceLineNumber, DateTime.UtcNow));
                    }
                }
                catch
                {

                }
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// This path also bypasses the spam counter and always writes both to the console and the log.
    /// </summary>
    public static void InfoWriteLineAndLog(string message,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        Console.WriteLine(message);
        WriteToFile("Info", message, memberName, sourceFilePath, sourceLineNumber);
    }

    public static string GetLogEntryText(string tag, string msg, string memberName, string sourceFilePath, int sourceLineNumber)
    {
        return GetLogEntryText(tag, msg, memberName, sourceFilePath, sourceLineNumber, DateTime.UtcNow);
    }

    private static string GetLogEntryText(string tag, string msg, string memberName, 
        string sourceFilePath, int sourceLineNumber, DateTime timestamp)
    {
        // Shorten file path to just the filename
        string fileName = Path.GetFileName(sourceFilePath);

        // Get process information
        System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
        // Process name and id are looked up on every record, so separate processes writing the
        // same file can be told apart.
        string processInfo = $"{currentProcess.ProcessName}:{currentProcess.Id}";

        // The message and member are XML-escaped, so angle brackets keep the record well-formed; a
        // newline is kept as is and still breaks the one-record-per-line layout.
        return $"<{Logging.Entry}><{Logging.Timestamp}>" +
            $"{timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)}" +
            $"</{Logging.Timestamp}><{Logging.Label}>{tag}</{Logging.Label}>" +
            $"<{Logging.Process}>{processInfo}</{Logging.Process}>" +
            $"<{Logging.MemberName}>{System.Security.SecurityElement.Escape(memberName)}</{Logging.MemberName}>" +
            $"<{Logging.SourceFile}>{fileName}</{Logging.SourceFile}>" +
            $"<{Logging.LineNumber}>{sourceLineNumber}</{Logging.LineNumber}>" +
            $"<{Logging.Message}>{System.Security.SecurityElement.Escape(msg)}</{Logging.Message}>" +
            $"</{Logging.Entry}>{Environment.NewLine}";
    }

    private static async Task LogWriterAsync(CancellationToken cancellationToken)
    {
        List<string> buffer = new List<string>(100);
        DateTime lastFlush = DateTime.UtcNow;
        TimeSpan maxFlushInterval = TimeSpan.FromMilliseconds(100);

        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // Wait for entries (with timeout to enable periodic flush)
                    Task delayTask = Task.Delay(maxFlushInterval, cancellationToken);
                    // Both tasks share the shutdown token, so cancelling throws
                    // OperationCanceledException out of the await and ends the loop.
                    Task readTask = logChannel.Reader.WaitToReadAsync(cancellationToken).AsTask();

                    Task completedTask = await Task.WhenAny(readTask, delayTask);

                    // A wait that finishes after the delay won takes nothing from the channel, so
                    // the entry stays queued and is read on this or the next pass.
                    if (completedTask == readTask && readTask.IsCompletedSuccessfully && logChannel.Reader.TryRead(out LogEntry entry))
                    {
                        // Serialize on background thread (off producers' hot path)
                        string logText = GetLogEntryText(entry.Tag, entry.Message, entry.MemberName, entry.SourceFilePath, entry.SourceLineNumber, entry.Timestamp);
                        buffer.Add(logText);
                    }

                    // Flush if buffer is full or max interval elapsed
                    if (buffer.Count >= 100 || (DateTime.UtcNow - lastFlush >= maxFlushInterval && buffer.Count > 0))
                    {
                        await FlushBufferAsync(buffer);
                        buffer.Clear();
                        lastFlush = DateTime.UtcNow;
                    }

                    // Check for more immediate reads without waiting
                    while (logChannel.Reader.TryRead(out LogEntry nextEntry))
                    {
                        string logText = GetLogEntryText(nextEntry.Tag, nextEntry.Message, nextEntry.MemberName, nextEntry.SourceFilePath, nextEntry.SourceLineNumber, nextEntry.Timestamp);
                        buffer.Add(logText);
                        if (buffer.Count >= 100)
                        {
                            await FlushBufferAsync(buffer);
                            buffer.Clear();
                            lastFlush = DateTime.UtcNow;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Expected when shutdown is triggered
                    break;
                }
                catch (Exception ex)
                {
                    // Log writer error - try to write synchronously as fallback
                    try
                    {
                        lock (LoggingLock)
                        {
                            // Writer faults go straight to disk so the loop itself never queues
                            // into the channel it is reading.
                            File.AppendAllText(LogFilePath, GetLogEntryText("Error", $"LogWriter error: {ex}", "LogWriterAsync", "Logging.cs", 0, DateTime.UtcNow));
                        }
                    }
                    catch { }
                }
            }
        }
        finally
        {
            // Flush any remaining entries
            if (buffer.Count > 0)
            {
                await FlushBufferAsync(buffer);
            }
        }
    }

    private static async Task FlushBufferAsync(List<string> buffer)
    {
        if (buffer.Count == 0) return;

        try
        {
            // Batch write is already pre-serialized (strings in buffer)
            string combined = string.Concat(buffer);

            // Check if rotation is needed before writing
            var fileInfo = new FileInfo(LogFilePath);
            // Rotation is only scheduled here; this batch is still appended to the oversized file,
            // and the scheduled task waits ten seconds before moving it.
            if (fileInfo.Exists && fileInfo.Length > MaxLogSizeBytes)
            {
                CheckAndRotateLogFile(); // Background task will handle rotation and compression
                await Task.Delay(100);
            }

            // Single I/O operation for the entire batch
            await File.AppendAllTextAsync(LogFilePath, combined);
        }
        catch
        {
            // Fallback: try synchronous write if async fails
            try
            {
                lock (LoggingLock)
                {
                    // Rejoins the buffer rather than reusing the combined string, since the
                    // failure may have come before it was built.
                    File.AppendAllText(LogFilePath, string.Concat(buffer));
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Waits for all queued log entries to be written to disk (with 5 second timeout)
    /// Should be called before application shutdown
    /// </summary>
    public static async Task FlushAsync()
    {
        try
        {
            // Send a marker entry and wait for it to appear in the log file
            // This proves all prior entries have been processed and flushed
            LogEntry markerEntry = new LogEntry("FlushMarker", Guid.NewGuid().ToString(), "FlushAsync", "Logging.cs", 0);
            if (!logChannel.Writer.TryWrite(markerEntry))
            {
                return; // Channel is closed, nothing to flush
            }

            // Wait up to 5 seconds for the marker to appear in the log file
            DateTime timeout = DateTime.UtcNow.AddSeconds(5);

            while (DateTime.UtcNow < timeout)
            {
                try
                {
                    // Check if marker has arrived - this proves all prior entries are flushed
                    if (File.Exists(LogFilePath))
                    {
                        // The whole log is read every 10 ms, so with a file near the 128 MB limit
                        // each poll is costly.
                        string logContent = File.ReadAllText(LogFilePath);
                        if (logContent.Contains(markerEntry.Message))
                        {
                            return; // Success - all entries have been written
                        }
                    }
                }
                catch { }

                await Task.Delay(10); // Check more frequently with 10ms polling
            }
        }
        catch { }
    }

    /// <summary>
    /// Gracefully shuts down the logging system, flushing all pending entries
    /// </summary>
    public static void Shutdown()
    {
        try
        {
            // Cancelling first makes the writer stop and flush its buffer; TryComplete then
            // diverts later log calls to the direct file fallback.
            shutdownTokenSource.Cancel();
            logChannel.Writer.TryComplete();

            // Wait for writer task to complete (with 5 second timeout)
            writerTask.Wait(TimeSpan.FromSeconds(5));

            // Force entries the writer did not pick up to disk synchronously
            while (logChannel.Reader.TryRead(out LogEntry entry))
            {
                try
                {
                    lock (LoggingLock)
                    {
                        // Each leftover keeps the timestamp taken when it was queued, not when it
                        // is written here.
                        File.AppendAllText(LogFilePath, GetLogEntryText(entry.Tag, entry.Message, entry.MemberName, entry.SourceFilePath, entry.SourceLineNumber, entry.Timestamp));
                    }
                }
                catch { }
            }
        }
        catch { }
    }

    /// <summary>
    /// The timestamp is taken at construction, so queued records carry the time of the log call
    /// rather than the time of the disk write.
    /// </summary>
    private readonly struct LogEntry
    {
        public readonly string Tag;
        public readonly string Message;
        public readonly string MemberName;
        public readonly string SourceFilePath;
        public readonly int SourceLineNumber;
        public readonly DateTime Timestamp;

        public LogEntry(string tag, string message, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            Tag = tag;
            Message = message;
            MemberName = memberName;
            SourceFilePath = sourceFilePath;
            SourceLineNumber = sourceLineNumber;
            Timestamp = DateTime.UtcNow;
        }
    }

    // ==================== Extended Logging Spam Protection ====================

    /// <summary>
    /// Generate cache key from method name, source file, and line number
    /// </summary>
    private static string GetExtendedLoggingSpamKey(string memberName, string sourceFilePath, int sourceLineNumber)
    {
        string fileName = Path.GetFileName(sourceFilePath);

        // Compose key using stack buffer to minimize allocations
        ReadOnlySpan<string> components = [fileName, ":", memberName, ":", sourceLineNumber.ToString(CultureInfo.InvariantCulture)];

        return string.Concat(components);
    }

    /// <summary>
    /// Determines whether a log entry should be written based on the extended logging spam threshold.
    /// If the threshold is exceeded, emits a single warning that further logs from this call site are suppressed
    /// until the next hourly reset.
    /// </summary>
    private static bool ShouldLogAndMaybeWarn(
        string tag,
        string memberName,
        string sourceFilePath,
        int sourceLineNumber)
    {
        string key = GetExtendedLoggingSpamKey(memberName, sourceFilePath, sourceLineNumber);

        // Increment counter for this call site
        int count = ExtendedLoggingSpamCounters.AddOrUpdate(key, 1, (_, old) => old + 1);

        // Only the exact threshold hit emits the warning, so it appears once per call site per
        // hour; every later call sees a larger count and is refused by the comparison below
        // without writing anything.
        if (count == StopLoggingSpamAfterXEntriesWithinAnHour)
        {
            // The warning goes straight to WriteToFile rather than through Warning, so it does not
            // add to any counter and cannot recurse into this check.
            WriteToFile("Warning", $"Suppressing further {tag} logs for call site '{key}' after reaching {StopLoggingSpamAfterXEntriesWithinAnHour.ToString(CultureInfo.InvariantCulture)} entries within an hour. Will resume after cache reset.",
                memberName, sourceFilePath, sourceLineNumber);

            return false; // Suppress this log since we've hit the threshold
        }

        // Counts 1 through 999 pass; the 1000th warns and is dropped; 1001 and up are silently
        // dropped until the hourly clear. The counter keeps rising, which lets the hourly dump
        // report the true total.
        return count <= StopLoggingSpamAfterXEntriesWithinAnHour;
    }

    /// <summary>
    /// Dumps collected noisy call sites (count > threshold) and clears for next hour.
    /// </summary>
    private static void DumpAndClearExtendedLoggingSpamCounters()
    {
        try
        {
            var noisyEntries = ExtendedLoggingSpamCounters
                .Where(kvp => kvp.Value > StopLoggingSpamAfterXEntriesWithinAnHour)
                .ToList();

            if (noisyEntries.Count > 0)
            {
                string debugTag = "Debug";

                // Write as a single summary to avoid log flooding
                WriteToFile(
                    debugTag,
                    $"ExtendedLogging spam summary (last hour): {noisyEntries.Count.ToString(CultureInfo.InvariantCulture)} callsite(s) exceeded {StopLoggingSpamAfterXEntriesWithinAnHour.ToString(CultureInfo.InvariantCulture)} entries.",
                    "DumpAndClearExtendedLoggingSpamCounters",
                    "Logging.cs",
                    0
                );

                foreach (var kvp in noisyEntries)
                {
                    WriteToFile(
                        debugTag,
                        $"  {kvp.Key} => {kvp.Value.ToString(CultureInfo.InvariantCulture)} entries",
                        "DumpAndClearExtendedLoggingSpamCounters",
                        "Logging.cs",
                        0
                    );
                }
            }
        }
        catch
        {
            // Swallow exceptions to avoid impacting application
        }
        finally
        {
            // Clearing in finally resets every call site even when the dump throws, so muted sites
            // always resume after an hour.
            ExtendedLoggingSpamCounters.Clear();
        }
    }
}
