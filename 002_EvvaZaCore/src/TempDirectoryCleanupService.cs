/*
 * Keeps the temp directory under a configured size by deleting its oldest files until enough bytes
 * are freed, then removing empty subdirectories. StartOperations starts a timer that calls
 * EnforceLimitIfDue at once and then every five minutes. EnforceLimitIfDue skips a pass if one was
 * recorded within the interval, while EnforceLimit runs at once and records when it finished. Both
 * read and write _lastCleanupUtc under _syncLock, and they share the _cleanupRunning flag so only
 * one pass runs at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System;

namespace EvvaZa.Core
{

    internal sealed class TempDirectoryCleanupService : ITempDirectoryCleanupService, IDisposable
    {
        /// <summary>
        /// This constructor takes the deletion strategy so another implementation can be passed in;
        /// the parameterless constructor below supplies the File.Delete one.
        /// </summary>
        internal TempDirectoryCleanupService(ITempDirectoryFileDeletion fileDeletion)
        {
            _fileDeletion = fileDeletion ?? throw new ArgumentNullException(nameof(fileDeletion));
        }
        public TempDirectoryCleanupService() : this(new TempDirectoryFileDeletion()) { }

        private static readonly TimeSpan CleanupInterval = TimeSpan.FromMinutes(5);
        private readonly object _syncLock = new();
        private readonly ITempDirectoryFileDeletion _fileDeletion;
        private Timer _timer;
        private DateTime? _lastCleanupUtc;
        private int _cleanupRunning;
        private bool _isStarted;
        private bool _disposedValue;

        public void StartOperations()
        {
            Logging.Debug(this.GetType().Name + ".StartOperations started");

            if (CoreInitializer.HasBeenShutdown)
            {
                Logging.Debug(this.GetType().Name + ".StartOperations - Shutdown has been requested, aborting start");
                return;
            }

            lock (_syncLock)
            {
                if (_isStarted)
                {
                    Logging.Debug(this.GetType().Name + ".StartOperations - Already started, returning");
                    return;
                }

                // A due time of zero runs the first pass right away on a thread-pool thread.
                // Unless a pass was recorded earlier, _lastCleanupUtc is still null then, so that
                // pass counts as due.
                _timer = new Timer(RunCleanup, null, TimeSpan.Zero, CleanupInterval);
                _isStarted = true;
            }

            Logging.Info(this.GetType().Name + " started: temp directory cleanup every " + CleanupInterval.TotalMinutes.ToStringInvariant() + " minute(s)");
        }

        public void EnforceLimit()
        {
            if (CoreInitializer.HasBeenShutdown) return;
            // Exchange sets the flag to 1 and returns its previous value. A caller that finds 1
            // returns without waiting and without recording a run.
            if (Interlocked.Exchange(ref _cleanupRunning, 1) == 1) return;

            try
            {
                EnforceLimit(CoreHelper.TempDirectoryPath, GetConfiguredMaxBytes());
                // Recording the time after a manual pass makes any timer tick within the next five
                // minutes skip its pass.
                MarkCleanupRun(DateTime.UtcNow);
            }
            finally
            {
                Volatile.Write(ref _cleanupRunning, 0);
            }
        }

        public void EnforceLimitIfDue()
        {
            if (CoreInitializer.HasBeenShutdown) return;

            DateTime now = DateTime.UtcNow;
            lock (_syncLock)
            {
                // Example: a pass recorded at 10:00 makes every call before 10:05 return here, and
                // a call at 10:05 or later goes on.
                if (_lastCleanupUtc.HasValue && now - _lastCleanupUtc.Value < CleanupInterval)
                {
                    return;
                }
                // The time is claimed under the lock before the pass runs. A second caller in the
                // same interval then returns at the check above, even while this pass is still
                // working.
                _lastCleanupUtc = now;
            }

            if (Interlocked.Exchange(ref _cleanupRunning, 1) == 1) return;
            try
            {
                EnforceLimit(CoreHelper.TempDirectoryPath, GetConfiguredMaxBytes());
            }
            finally
            {
                Volatile.Write(ref _cleanupRunning, 0);
            }
        }

        internal void EnforceLimit(string tempRoot, long maxBytes)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(tempRoot) || !Directory.Exists(tempRoot))
                {
                    return;
                }

                // A negative limit counts as zero, so any files with a nonzero total size exceed
                // it.
                if (maxBytes < 0)
                {
                    maxBytes = 0;
                }

                // Files are sorted oldest first, with the path breaking ties so equal timestamps
                // always come in the same order. ToList runs the lazy enumeration once, and any
                // enumeration error lands in the outer catch.
                List<(string Path, long Length, DateTime TimestampUtc)> files = EnumerateTempFiles(tempRoot)
                    .OrderBy(f => f.TimestampUtc)
                    .ThenBy(f => f.Path, StringComparer.OrdinalIgnoreCase)
                    .ToList();
                long totalSize = files.Sum(f => f.Length);

                if (totalSize <= maxBytes)
                {
                    return;
                }

                // Example: files of 100, 200 and 300 bytes, oldest first, with a 400-byte limit
                // give a total of 600 and 200 bytes to free. Deleting the first two frees 300, the
                // loop stops, and the 300-byte file is kept.
                long bytesToFree = totalSize - maxBytes;
                long freedBytes = 0;
                int deletedFiles = 0;

                Logging.Debug($"Temp directory size ({totalSize:N0} bytes) exceeds limit ({maxBytes:N0} bytes). Freeing {bytesToFree:N0} bytes");

                foreach (var file in files)
                {
                    try
                    {
                        _fileDeletion.Delete(file.Path);
                        // Bytes count only after Delete returns. A file that fails to delete frees
                        // nothing, and the loop moves on to the next newer file.
                        freedBytes += file.Length;
                        deletedFiles++;

                        if (freedBytes >= bytesToFree)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Error($"Error deleting temp file '{file.Path}': {ex}");
                    }
                }

                // This runs even when the target was not reached, so any directory emptied by this
                // pass is removed too.
                DeleteEmptyDirectories(tempRoot);

                if (deletedFiles > 0)
                {
                    Logging.Info($"Temp cleanup: Deleted {deletedFiles} files, freed {freedBytes:N0} bytes");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error in temp directory cleanup: {ex}");
            }
        }

        /// <summary>
        /// This is the timer callback, and its catch keeps exceptions from escaping onto the
        /// thread-pool thread that runs it.
        /// </summary>
        private void RunCleanup(object state)
        {
            try
            {
                EnforceLimitIfDue();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error in periodic temp directory cleanup: {ex}");
            }
        }

        private static long GetConfiguredMaxBytes()
        {
            var iniConfiguration = GlobalShelf.GetFromShelf<IIniConfiguration>();
            // The value is multiplied by 1024 three times, so it is read as gibibytes: 2 gives
            // 2,147,483,648 bytes. NaN or a non-positive result gives 0, and a result at or above
            // long.MaxValue is clamped before the cast.
            double maxBytes = iniConfiguration.MaximumTempDirectorySize.Value * 1024 * 1024 * 1024;

            if (double.IsNaN(maxBytes) || maxBytes <= 0)
            {
                return 0;
            }

            if (maxBytes >= long.MaxValue)
            {
                return long.MaxValue;
            }

            return (long)maxBytes;
        }

        private static IEnumerable<(string Path, long Length, DateTime TimestampUtc)> EnumerateTempFiles(string tempRoot)
        {
            foreach (string filePath in Directory.EnumerateFiles(tempRoot, "*", SearchOption.AllDirectories))
            {
                if (TryGetFileCandidate(filePath, out var file))
                {
                    yield return file;
                }
            }
        }

        private static bool TryGetFileCandidate(string filePath, out (string Path, long Length, DateTime TimestampUtc) candidate)
        {
            candidate = (string.Empty, 0, DateTime.MinValue);

            try
            {
                var fileInfo = new FileInfo(filePath);
                // A file removed between enumeration and this check is skipped and not counted.
                if (!fileInfo.Exists)
                {
                    return false;
                }

                candidate = (fileInfo.FullName, fileInfo.Length, GetCleanupTimestampUtc(fileInfo));
                return true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Temp cleanup could not inspect file '{filePath}': {ex}");
                return false;
            }
        }

        private static DateTime GetCleanupTimestampUtc(FileInfo fileInfo)
        {
            if (fileInfo.LastWriteTimeUtc > DateTime.MinValue)
            {
                return fileInfo.LastWriteTimeUtc;
            }

            return fileInfo.CreationTimeUtc;
        }

        private static void DeleteEmptyDirectories(string tempRoot)
        {
            try
            {
                // Longest paths come first, so children are visited before their parents. A parent
                // whose only content was an empty child is then empty itself and is deleted in the
                // same pass. tempRoot itself is never enumerated and stays.
                foreach (string directoryPath in Directory
                    .EnumerateDirectories(tempRoot, "*", SearchOption.AllDirectories)
                    .OrderByDescending(path => path.Length))
                {
                    try
                    {
                        if (!Directory.EnumerateFileSystemEntries(directoryPath).Any())
                        {
                            Directory.Delete(directoryPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Warning($"Temp cleanup could not delete empty directory '{directoryPath}': {ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Temp cleanup could not enumerate empty directories in '{tempRoot}': {ex}");
            }
        }

        private void MarkCleanupRun(DateTime cleanupUtc)
        {
            lock (_syncLock)
            {
                _lastCleanupUtc = cleanupUtc;
            }
        }

        private void Dispose(bool disposing)
        {
            if (_disposedValue) return;

            if (disposing)
            {
                DisposeTimer();
                _timer = null;
            }

            _isStarted = false;
            _disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }

        private void DisposeTimer()
        {
            if (_timer == null) return;

            using (var waitHandle = new ManualResetEvent(false))
            {
                // Dispose with a wait handle returns true when the handle will be signaled after
                // any running callback finishes. The wait gives an in-flight cleanup pass up to
                // five seconds to end.
                if (_timer.Dispose(waitHandle))
                {
                    waitHandle.WaitOne(TimeSpan.FromSeconds(5));
                }
            }
        }
    }

}
