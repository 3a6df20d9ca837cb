using System;
using System.Diagnostics;
using System.Collections;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using System.Threading.Channels;
using System.Threading.Tasks;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace EvvaZa.Core;

public static class Logging
{
    public const int StopLoggingSpamAfterXEntriesWithinAnHour = 1000;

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

    static string logFilePath;
    static object LoggingLock = new object();

    // Async logging infrastructure
    private static readonly Channel<LogEntry> logChannel = Channel.CreateUnbounded<LogEntry>(new UnboundedChannelOptions
    {
        SingleReader = true,
        SingleWriter = false
    });

    private static readonly CancellationTokenSource shutdownTokenSource = new CancellationTokenSource();
    private static readonly Task writerTask;

    // Log rotation settings
    private const long MaxLogSizeBytes = 128 * 1024 * 1024; // 128 MB

    // Avoid repeatedly hitting GlobalShelf/INI; cache once per process run.
    private static bool? _isExtendedLogging;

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

    /// <summary>
    /// When extended logging is enabled (via INI <c>[advanced] extendedLogging = true</c>),
    /// calls to <see cref="Logging.Debug(string, string, string, int)"/> are written to the log.
    /// </summary>
    public static bool IsExtendedLogging
    {
        get
        {
            if (_isExtendedLogging.HasValue)
            {
                return _isExtendedLogging.Value;
            }

            // The result is cached only once a configuration is on the shelf. Before then, every
            // call looks it up again and reports false.
            if (GlobalShelf.TryGetFromShelf(out IIniConfiguration configuration) && configuration != null)
            {
                bool extendedLogging = configuration.ExtendedLogging;
                _isExtendedLogging = extendedLogging;
                return extendedLogging;
            }

            return false;
        }

        // This is basically only here to satisfy json serialization mechanisms that might require it.
        set
        {
            _isExtendedLogging = value;
        }
    }

    private sealed class ExtendedLoggingLogSuppressionScope : IDisposable
    {
        private bool _disposed;

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            // The guard keeps the depth from going negative if a scope is disposed in a different
            // async context from the one that raised it.
            if (ExtendedLoggingSuppressionDepth.Value > 0)
            {
                ExtendedLoggingSuppressionDepth.Value--;
            }
        }
    }

    private static readonly ConcurrentDictionary<string, int> ExtendedLoggingSpamCounters = new ConcurrentDictionary<string, int>();
    private static readonly Timer ExtendedLoggingSpamResetTimer;
    private static readonly AsyncLocal<int> ExtendedLoggingSuppressionDepth = new AsyncLocal<int>();
    static List<string> FilterText = new List<string>()
    {
        "This may result in incorrect timestamps in the output file",
        "Queue input is backward in time",
        "FFmpeg: frame=",
        "FFmpeg: size="
    };

    private static readonly Regex FFmpegFilterRegex = new Regex(
        @"FFmpeg: \[.+ @ .+\] .+",
        RegexOptions.Compiled | RegexOptions.CultureInvariant
    );

    // FFmpeg lines with an optional [1234abcd] prefix followed by frame=/size= (optional whitespace)
    private static readonly Regex FFmpegProgressRegex = new Regex(
        @"^FFmpeg(\[[0-9a-fA-F]{8}\])?:\s*(frame|size)=\s*",
        RegexOptions.Compiled | RegexOptions.CultureInvariant
    );

    public static string LogFilePath
    {
        get
        {
            if (string.IsNullOrWhiteSpace(logFilePath))
            {
                logFilePath = Path.Combine(CoreHelper.WorkingDirectoryPath, "EvvaZa.log.xml");
            }
            return logFilePath;
        }
    }

    /// <summary>
    /// The writer task and the hourly reset timer start on first use of any Logging member. The
    /// first counter reset happens one hour after that first use.
    /// </summary>
    static Logging()
    {
        // Start the background writer task
        writerTask = Task.Run(async () => await LogWriterAsync(shutdownTokenSource.Token));
        
        // Register for application shutdown
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => Shutdown();

        ExtendedLoggingSpamResetTimer = new Timer(_ =>
        {
            try
            {
                DumpAndClearExtendedLoggingSpamCounters();
            }
            catch { /* Best effort */ }
        }, null, TimeSpan.FromHours(1), TimeSpan.FromHours(1));
    }

    public static bool IsExtendedLoggingSuppressed => ExtendedLoggingSuppressionDepth.Value > 0;

    /// <summary>
    /// Suppresses <see cref="Debug(string,string,string,int)"/> / <see cref="Debug(System.Exception,string,string,int)"/>
    /// call sites in the current async context (parallel branches each need their own scope).
    /// Dispose restores extended logging behavior for that context.
    /// </summary>
    public static IDisposable SuppressExtendedLoggingLogsScope()
    {
        // AsyncLocal changes made in a child async flow do not reach the caller. A scope therefore
        // only suppresses logging in the current flow and the flows started from it after this
        // point.
        ExtendedLoggingSuppressionDepth.Value++;
        return new ExtendedLoggingLogSuppressionScope();
    }

    /// <summary>
    /// Checks if the log file needs rotation and rotates it if necessary.
    /// Compresses the old log as EvvaZa.log.xml.{yyyyMMdd_HHmm}.zip and starts a new log file.
    /// </summary>
    public static void CheckAndRotateLogFile()
    {
        CoreHelper.StartThread(() =>
        {
            if(AppRuntime.AppRuntimeType != AppRuntimeType.CLI)
            {
                // Outside the CLI, rotation is delayed by 10 s, presumably so startup logging is
                // not competing with it. A CLI run rotates immediately.
                Thread.Sleep(10000);
            }

            string tempLogPath = null;
            string zipPath = null;

            try
            {
                // The move happens under LoggingLock, but the queued writer appends with
                // AppendAllTextAsync outside the lock. The lock therefore only orders the move
                // against the synchronous fallback writes.
                lock (LoggingLock)
                {
                    var logFileInfo = new FileInfo(LogFilePath);
                    if (!logFileInfo.Exists)
                    {
                        return;
                    }

                    // Check if log file exceeds size limit
                    if (logFileInfo.Length > MaxLogSizeBytes)
                    {
                        // Move current log to temp location
                        tempLogPath = Path.Combine(CoreHelper.TempDirectoryPath, $"{Guid.NewGuid()}.log");
                        // After the move, the next append creates a fresh log file at LogFilePath.
                        // The old content is zipped from the temp copy, outside the lock.
                        File.Move(LogFilePath, tempLogPath);

                        // Create zip archive
                        string timestamp = DateTime.Now.ToStringInvariant("yyyyMMdd_HHmm");
                        // The zip name has minute precision, and FileMode.Create below overwrites
                        // it. Two rotations within the same minute keep only the later archive.
                        zipPath = Path.Combine(CoreHelper.TempDirectoryPath, "EvvaZa.log.xml." + timestamp + ".zip");
                    }
                    else
                    {
                        // No rotation needed
                        return;
                    }
                }

                // Compress outside the lock to avoid blocking logging operations
                if (tempLogPath != null && zipPath != null)
                {
                    using (var zipStream = new FileStream(zipPath, FileMode.Create))
                    using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
                    {
                        // Copy log file into the zip
                        var entry = archive.CreateEntry("EvvaZa.log.xml", CompressionLevel.SmallestSize);
                        using (var entryStream = entry.Open())
                        using (var tempLogStream = new FileStream(tempLogPath, FileMode.Open, FileAccess.Read))
                        {
                            tempLogStream.CopyTo(entryStream);
                        }
                    }

                    // Clean up temp file
                    File.Delete(tempLogPath);

                    // This Info call goes through the normal queue and spam counting, so it lands
                    // in the new log file.
                    Info("Log file rotated and compressed to: " + zipPath);
                }
            }
            catch (Exception ex)
            {
                // A failed move or zip is logged and nothing is retried. If the temp file already
                // exists, it stays in the temp directory.
                Error(ex);
            }
        }, ThreadPriority.Lowest);
    }

    // Standard logging methods
    public static void Error(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Error", memberName, sourceFilePath, sourceLineNumber))
        {
            return;
        }
        WriteToFile("Error", message ?? "", memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Error(Exception exception, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Error", memberName, sourceFilePath, sourceLineNumber))
        {
            return;
        }
        WriteToFile("Error", exception.ToString(), memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Info(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Info", memberName, sourceFilePath, sourceLineNumber))
        {
            return;
        }
        WriteToFile("Info", message ?? "", memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Info(object obj, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Info", memberName, sourceFilePath, sourceLineNumber))
        {
            return;
        }
        // Allow null and always convert to string
        string message = obj?.ToString() ?? "";
        WriteToFile("Info", message, memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// This will be mainly applied to async methods with parameterless constructors such as pipelines that wrap other pipelines.
    /// In addition, if you want to see what's going on between two straight lines of code, you can use this.
    /// </summary>
    /// <param name="memberName"></param>
    /// <param name="sourceFilePath"></param>
    /// <param name="sourceLineNumber"></param>
    public static void Step([CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        WriteToFile("Step", "", memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Warning(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!ShouldLogAndMaybeWarn("Warning", memberName, sourceFilePath, sourceLineNumber))
        {
            return;
        }
        WriteToFile("Warning", message ?? "", memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// Writes a debug line only when <see cref="IsExtendedLogging"/> is true.
    /// Useful for noisy diagnostics and runtime guards.
    /// </summary>
    public static void Debug(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        // The extended and suppression checks come before ShouldLogAndMaybeWarn, so Debug calls
        // that are switched off or suppressed do not use up the call site's hourly budget.
        if (!IsExtendedLogging)
        {
            return;
        }

        if (IsExtendedLoggingSuppressed)
        {
            return;
        }

        if (!ShouldLogAndMaybeWarn("Debug", memberName, sourceFilePath, sourceLineNumber))
        {
            return;
        }

        WriteToFile("Debug", message ?? "", memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// Writes a debug entry (including <see cref="Exception.ToString"/>) only when <see cref="IsExtendedLogging"/> is true.
    /// </summary>
    public static void Debug(Exception exception, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (!IsExtendedLogging)
        {
            return;
        }

        if (IsExtendedLoggingSuppressed)
        {
            return;
        }

        if (!ShouldLogAndMaybeWarn("Debug", memberName, sourceFilePath, sourceLineNumber))
        {
            return;
        }

        WriteToFile("Debug", exception.ToString(), memberName, sourceFilePath, sourceLineNumber);
    }

    public static void WriteToFile(string tag, string msg, string memberName, string sourceFilePath, int sourceLineNumber)
    {
        // Get filename from path
        string fileName = Path.GetFileName(sourceFilePath);
        // An empty CallerFilePath yields an empty file name, and then the whole path, which is
        // also empty, is used.
        if (string.IsNullOrEmpty(fileName))
        {
            // If no filename (just directory), use the whole path
            fileName = sourceFilePath;
        }
        msg = ReplaceRegisteredSecretsIfPossible(msg);
        // Filtering runs after secret replacement, so the filter texts and regexes are matched
        // against the redacted message. A null message would throw on Contains here, which is why
        // the Info and Error overloads turn null into "".
        bool shouldLog = !FilterText
            .Where(x => msg.Contains(x))
            .Any() && !FFmpegFilterRegex.IsMatch(msg) && !FFmpegProgressRegex.IsMatch(msg);
        if (!shouldLog)
        {
            return;
        }

        // Try to write to channel (non-blocking)
        var entry = new LogEntry(tag, msg, memberName, fileName, sourceLineNumber);
        // The channel is unbounded, so TryWrite fails only after Shutdown has completed the
        // writer. Entries logged after that go straight to the file, synchronously and under the
        // lock.
        if (!logChannel.Writer.TryWrite(entry))
        {
            // If channel write fails (unlikely with unbounded), fall back to synchronous write
            try
            {
                lock (LoggingLock)
                {
                    File.AppendAllText(LogFilePath, GetLogEntryText(tag, msg, memberName, fileName, sourceLineNumber, DateTime.UtcNow));
                }
            }
            catch { } // Best effort
        }
    }

    public static string GetLogEntryText(string tag, string msg, string memberName, string sourceFilePath, int sourceLineNumber)
    {
        return GetLogEntryText(tag, msg, memberName, sourceFilePath, sourceLineNumber, DateTime.UtcNow);
    }

    private static string GetLogEntryText(string tag, string msg, string memberName, string sourceFilePath, int sourceLineNumber, DateTime timestamp)
    {
        string sourceFileName = Path.GetFileName(sourceFilePath);
        // The process name and id are looked up for every formatted entry, including each one in a
        // batch, so this cost scales with log volume.
        System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
        string processName = currentProcess.ProcessName + ":" + currentProcess.Id;
        // Secrets are replaced a second time here because GetLogEntryText is public and can be
        // called without going through WriteToFile. For queued entries this means the replacement
        // runs twice on the same text.
        msg = ReplaceRegisteredSecretsIfPossible(msg);

        // The message and member are XML-escaped, so a message containing '<' or '&' still yields a
        // well-formed entry. The file has no single root element and is a sequence of <E> entries,
        // one per line; a newline in a message is kept and spreads its entry over several lines.
        return $"<{Entry}>" +
            $"<{Timestamp}>{timestamp.ToStringInvariant("yyyy-MM-dd HH:mm:ss.fff")}</{Timestamp}>" +
            $"<{Label}>{tag}</{Label}>" +
            $"<{Process}>{processName}</{Process}>" +
            $"<{MemberName}>{System.Security.SecurityElement.Escape(memberName)}</{MemberName}>" +
            $"<{SourceFile}>{sourceFileName}</{SourceFile}>" +
            $"<{LineNumber}>{sourceLineNumber}</{LineNumber}>" +
            $"<{Message}>{System.Security.SecurityElement.Escape(msg)}</{Message}>" +
            $"</{Entry}>{Environment.NewLine}";
    }

    /// <summary>
    /// Flushes all pending log entries. Useful for tests and diagnostics.
    /// </summary>
    public static async Task FlushAsync()
    {
        try
        {
            // The GUID message makes the marker unique, so finding it in the file proves that
            // every entry queued before it was written. The marker itself remains in the log with
            // the label FlushMarker.
            var markerEntry = new LogEntry("FlushMarker", Guid.NewGuid().ToString(), "FlushAsync", "Logging.cs", 0);
            if (!logChannel.Writer.TryWrite(markerEntry))
            {
                return;
            }

            var timeout = DateTime.UtcNow.AddSeconds(5);
            while (DateTime.UtcNow < timeout)
            {
                try
                {
                    // The whole log, which can be up to 128 MB, is read every 10 ms until the
                    // marker appears or 5 s have passed. A timeout returns without signalling that
                    // the flush failed.
                    if (System.IO.File.Exists(LogFilePath) && System.IO.File.ReadAllText(LogFilePath).Contains(markerEntry.Message))
                    {
                        return; // Marker entry found, flush complete
                    }
                }
                catch { } // Keep trying

                await Task.Delay(10);
            }
        }
        catch { } // Best effort
    }

    /// <summary>
    /// Creates a complete log zip containing current log file, event log file, and configuration file.
    /// </summary>
    public static async Task<string> CreateCompleteLogZipAsync(string outputPath)
    {
        try
        {
            string outputDir = Path.GetDirectoryName(outputPath);
            // An empty directory part means a bare file name, which is written relative to the
            // current directory without creating anything.
            if (!string.IsNullOrEmpty(outputDir) && !CoreHelper.CreateDirectoryStructure(outputDir))
            {
                throw new DirectoryNotFoundException($"Failed to create output directory: {outputDir}");
            }

            using (var zipStream = new System.IO.FileStream(outputPath, System.IO.FileMode.Create))
            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
            {
                // Add current log file
                await AddFileToZipIfExistsAsync(archive, LogFilePath, "EvvaZa.log");

                // Add event log file
                await AddFileToZipIfExistsAsync(archive, CoreHelper.EventLogFilePath, "EvvaZaEventLog.json");

                // Add configuration file
                await AddFileToZipIfExistsAsync(archive, CoreHelper.IniConfigurationFilePath, "Configuration.ini");

                // Add system info file
                var systemInfoEntry = archive.CreateEntry("SystemInfo.txt", CompressionLevel.SmallestSize);
                using (var systemInfoStream = systemInfoEntry.Open())
                using (var writer = new StreamWriter(systemInfoStream, System.Text.Encoding.UTF8))
                {
                    await writer.WriteLineAsync("EvvaZa System Information");
                    await writer.WriteLineAsync($"Generated: {DateTime.UtcNow.ToStringInvariant("yyyy-MM-dd HH:mm:ss")} UTC");
                    await writer.WriteLineAsync("=====================================");
                    await writer.WriteLineAsync();
                    await writer.WriteLineAsync($"Version: {CoreHelper.Version}");
                    await writer.WriteLineAsync($"OS: {Environment.OSVersion?.ToString()}");
                    await writer.WriteLineAsync($"Platform: {CoreHelper.GetPlatformString()}");
                    await writer.WriteLineAsync($"CurrentApplicationDirectory: {CoreHelper.CurrentApplicationDirectory}");
                    await writer.WriteLineAsync($"CurrentApplicationExecutablePath: {CoreHelper.CurrentApplicationExecutablePath}");
                    await writer.WriteLineAsync($"ApplicationDataDirectory: {CoreHelper.ApplicationDataDirectory}");
                    await writer.WriteLineAsync($"WorkingDirectoryPath: {CoreHelper.WorkingDirectoryPath}");
                    await writer.WriteLineAsync($"TempDirectoryPath: {CoreHelper.TempDirectoryPath}");
                    await writer.WriteLineAsync($"LogFilePath: {LogFilePath}");
                    await writer.WriteLineAsync();
                    await writer.WriteLineAsync("Environment Variables:");
                    await writer.WriteLineAsync($"PROCESSOR_ARCHITECTURE: {Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE")}");
                    await writer.WriteLineAsync($"DOTNET_VERSION: {Environment.Version?.ToString()}");
                    // The machine name and user name are written into the support bundle
                    // unredacted.
                    await writer.WriteLineAsync($"MACHINE_NAME: {Environment.MachineName}");
                    await writer.WriteLineAsync($"USER_NAME: {Environment.UserName}");
                }

                return outputPath;
            }
        }
        catch (Exception ex)
        {
            Error(ex);
            // On failure the exception is logged and null is returned. A partial zip may be left
            // at outputPath.
            return null;
        }
    }

    private static async Task AddFileToZipIfExistsAsync(ZipArchive archive, string sourceFilePath, string entryName)
    {
        if (File.Exists(sourceFilePath))
        {
            var entry = archive.CreateEntry(entryName, CompressionLevel.SmallestSize);
            using Stream entryStream = entry.Open();
            using FileStream sourceStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            await sourceStream.CopyToAsync(entryStream);
        }
    }

    private static async Task LogWriterAsync(CancellationToken cancellationToken)
    {
        var reader = logChannel.Reader;
        var buffer = new System.Collections.Generic.List<string>(100);
        Task<bool> pendingRead = null;
        DateTime lastFlush = DateTime.UtcNow;
        TimeSpan flushInterval = TimeSpan.FromMilliseconds(100);

        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Try to read with timeout for batching
                var readTask = pendingRead ?? reader.WaitToReadAsync(cancellationToken).AsTask();
                pendingRead = null;
                var timeoutTask = Task.Delay(flushInterval, cancellationToken);
                
                var completedTask = await Task.WhenAny(readTask, timeoutTask);
                
                // IsCompletedSuccessfully is checked because WhenAny also returns a wait that
                // faulted or was cancelled. When the wait is still pending, it is kept and awaited
                // again on the next pass; it takes no entry, so entries are read in the order they
                // were queued.
                if (!readTask.IsCompleted)
                {
                    pendingRead = readTask;
                }
                else if (readTask.IsCompletedSuccessfully && reader.TryRead(out var entry))
                {
                    var logText = GetLogEntryText(entry.Tag, entry.Message, entry.MemberName, entry.SourceFilePath, entry.SourceLineNumber, entry.Timestamp);
                    buffer.Add(logText);
                }

                // Flush if buffer is full or enough time has passed
                if (buffer.Count >= 100 || (DateTime.UtcNow - lastFlush >= flushInterval && buffer.Count > 0))
                {
                    await FlushBufferAsync(buffer);
                    buffer.Clear();
                    lastFlush = DateTime.UtcNow;
                }

                // Quick read remaining items without waiting
                while (reader.TryRead(out var quickEntry))
                {
                    var quickLogText = GetLogEntryText(quickEntry.Tag, quickEntry.Message, quickEntry.MemberName, quickEntry.SourceFilePath, quickEntry.SourceLineNumber, quickEntry.Timestamp);
                    buffer.Add(quickLogText);
                    
                    if (buffer.Count >= 100)
                    {
                        await FlushBufferAsync(buffer);
                        buffer.Clear();
                        lastFlush = DateTime.UtcNow;
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
            // Expected during shutdown
        }
        catch (Exception ex)
        {
            // Log writer error - try fallback
            try
            {
                lock (LoggingLock)
                {
                    File.AppendAllText(LogFilePath, GetLogEntryText("Error", $"LogWriter error: {ex}", "LogWriterAsync", "Logging.cs", 0, DateTime.UtcNow));
                }
            }
            catch { } // Best effort
        }
        finally
        {
            // Final flush
            if (buffer.Count > 0)
            {
                await FlushBufferAsync(buffer);
            }
        }
    }

    private static async Task FlushBufferAsync(System.Collections.Generic.List<string> buffer)
    {
        if (buffer.Count == 0) return;

        try
        {
            // Check if rotation is needed before writing
            var fileInfo = new FileInfo(LogFilePath);
            // When the file is over the limit, rotation starts on its own thread. Outside the CLI
            // that thread sleeps for 10 s first, so the 100 ms wait here is normally too short,
            // and this batch is appended to the old file before the move.
            if (fileInfo.Exists && fileInfo.Length > MaxLogSizeBytes)
            {
                // Trigger rotation (runs on its own thread)
                CheckAndRotateLogFile();
                
                // The only purpose of this delay is to give rotation a chance to move the file
                // before the append. Nothing here checks whether that happened.
                await Task.Delay(100);
            }

            string batchText = string.Concat(buffer);
            
            // Use async file I/O
            await File.AppendAllTextAsync(LogFilePath, batchText);
        }
        catch
        {
            // Fallback to synchronous write if async fails
            try
            {
                // The fallback appends the same buffer again. If the async append failed partway
                // through, lines that were already written can appear twice.
                lock (LoggingLock)
                {
                    File.AppendAllText(LogFilePath, string.Concat(buffer));
                }
            }
            catch { } // Best effort
        }
    }

    /// <summary>
    /// Gracefully shuts down the logging system.
    /// </summary>
    public static void Shutdown()
    {
        try
        {
            // The token is cancelled before the channel is completed, so the writer usually leaves
            // through OperationCanceledException. Entries still queued are then written by the
            // drain loop below, but only when the wait times out.
            shutdownTokenSource.Cancel();
            logChannel.Writer.TryComplete();
            
            // Wait for writer task to complete final flush
            if (!writerTask.Wait(TimeSpan.FromSeconds(5)))
            {
                // Force final flush if writer didn't complete in time
                while (logChannel.Reader.TryRead(out var entry))
                {
                    try
                    {
                        lock (LoggingLock)
                        {
                            File.AppendAllText(LogFilePath, GetLogEntryText(entry.Tag, entry.Message, entry.MemberName, entry.SourceFilePath, entry.SourceLineNumber, entry.Timestamp));
                        }
                    }
                    catch { } // Best effort
                }
            }
        }
        catch { } // Best effort
    }

    private static string GetExtendedLoggingSpamKey(string memberName, string sourceFilePath, int sourceLineNumber)
    {
        string fileName = Path.GetFileName(sourceFilePath);
        return $"{fileName}:{memberName}:{sourceLineNumber.ToStringInvariant()}";
    }

    private static bool ShouldLogAndMaybeWarn(string tag, string memberName, string sourceFilePath, int sourceLineNumber)
    {
        string key = GetExtendedLoggingSpamKey(memberName, sourceFilePath, sourceLineNumber);
        // The key is file name, member and line, so two call sites in different folders that share
        // a file name, member and line number share one counter. The count covers the period since
        // the last hourly reset, not a sliding hour.
        int count = ExtendedLoggingSpamCounters.AddOrUpdate(key, 1, (_, old) => old + 1);

        if (count == StopLoggingSpamAfterXEntriesWithinAnHour)
        {
            WriteToFile("Warning",
                $"Suppressing further {tag} logs for call site '{key}' after reaching {StopLoggingSpamAfterXEntriesWithinAnHour.ToStringInvariant()} entries within an hour. Will resume after cache reset.",
                memberName, sourceFilePath, sourceLineNumber);
            return false;
        }

        if (count > StopLoggingSpamAfterXEntriesWithinAnHour)
        {
            return false;
        }

        return true;
    }

    private static void DumpAndClearExtendedLoggingSpamCounters()
    {
        try
        {
            // Only call sites strictly above the limit are reported. A site that stopped exactly
            // at 1000 is suppressed but is not listed.
            var exceeded = ExtendedLoggingSpamCounters
                .Where(kvp => kvp.Value > StopLoggingSpamAfterXEntriesWithinAnHour)
                .ToList();

            if (exceeded.Count > 0)
            {
                // This collects "highest spam" call sites contributing to log file growth.
                WriteToFile("Debug",
                    $"ExtendedLogging spam summary (last hour): {exceeded.Count.ToStringInvariant()} callsite(s) exceeded {StopLoggingSpamAfterXEntriesWithinAnHour.ToStringInvariant()} entries.",
                    nameof(DumpAndClearExtendedLoggingSpamCounters), "Logging.cs", 0);

                foreach (var kvp in exceeded)
                {
                    WriteToFile("Debug",
                        $"  {kvp.Key} => {kvp.Value.ToStringInvariant()} entries",
                        nameof(DumpAndClearExtendedLoggingSpamCounters), "Logging.cs", 0);
                }
            }
        }
        catch { /* Best effort */ }
        finally
        {
            // The counters are cleared in finally so suppressed call sites resume logging each
            // hour even when writing the summary throws. Increments that race with Clear can be
            // lost, which at worst lets a call site log a little longer.
            ExtendedLoggingSpamCounters.Clear();
        }
    }

    private static string ReplaceRegisteredSecretsIfPossible(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return message;
        }

        if (!GlobalShelf.TryGetFromShelf<ISecretDataService>(out ISecretDataService secretDataService) ||
            secretDataService == null)
        {
            return message;
        }

        return secretDataService.ReplaceSecrets(message);
    }
}
