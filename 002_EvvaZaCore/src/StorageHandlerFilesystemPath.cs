/*
 * Stores, lists, measures and deletes files in a local directory tree rooted at a configurable
 * base path. Every public operation builds its own exception list and first reads the base path
 * through TryGetConfiguredBasePath. Operations that take file names then pass them through
 * TryResolveStoragePath, which keeps them inside the base before any I/O. Failures are caught and
 * collected rather than thrown, and each result is wrapped in a FailableReturn together with that
 * list. Cleanup can work by a cutoff date or by a number of bytes to free, and both modes date
 * files through GetFileDateTime.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// The only mutable state is BasePath. Each operation reads it once at its start, so changing
    /// it while an operation runs does not affect that operation. The methods take no locks and
    /// share no fields besides it.
    /// </summary>
    public class StorageHandlerFilesystemPath : IStorageHandler
    {
        /// <summary>
        /// The 4096-byte size serves as both the FileStream internal buffer and the CopyToAsync
        /// chunk size in the store and download copies.
        /// </summary>
        [JsonIgnore]
        public const int FileBufferSize = 4096;
        /// <summary>
        /// Text of the InvalidOperationException recorded whenever an operation starts with a blank
        /// base path.
        /// </summary>
        private const string MissingBasePathMessage = "Filesystem storage base path is not configured.";

        /// <summary>
        /// JsonIgnore keeps this resource-derived display name out of serialized settings, so only
        /// BasePath is persisted.
        /// </summary>
        [JsonIgnore]
        public string Name { get { return Properties.Resources.FilesystemPath; } }

        private string _basePath = string.Empty; // <-- BACKING FIELD
        /// <summary>
        /// The setter turns null into an empty string, so the field is never null and readers only
        /// need a whitespace check.
        /// </summary>
        public string BasePath
        {
            get => _basePath;
            set => _basePath = value ?? string.Empty;
        }

        /// <summary>
        /// A new instance has an empty base path, so every operation fails with the configuration
        /// error until BasePath is set.
        /// </summary>
        public StorageHandlerFilesystemPath()
        {
        }

        /// <summary>
        /// Copies BasePath into the out parameter so the caller works with one snapshot for the
        /// whole operation. A null, empty or whitespace-only value such as "   " is refused. The
        /// refusal is logged with the operation name, recorded in the list and returned as false.
        /// </summary>
        private bool TryGetConfiguredBasePath(List<Exception> exceptionList, string operationName, out string basePath)
        {
            basePath = BasePath;

            if (!string.IsNullOrWhiteSpace(basePath))
            {
                return true;
            }

            // The exception is only created so that it can be logged and recorded. It is never
            // thrown, so callers see the failure in the list and not as a fault.
            Exception configurationException = new InvalidOperationException(MissingBasePathMessage);
            Logging.Debug($"Filesystem {operationName} skipped - {configurationException}");
            exceptionList.Add(configurationException);
            // Reset so that a failed call never hands back a whitespace-only base path.
            basePath = string.Empty;
            return false;
        }

        /// <summary>
        /// Turns a caller-supplied relative name into an absolute path. It succeeds only when the
        /// result lies strictly beneath the base directory. If fileName is rooted, Path.Combine
        /// returns it unchanged, so an absolute name is accepted only when it already points inside
        /// the base. Every refusal or exception is logged, appended to the list and returned as
        /// false, and the method never throws.
        /// </summary>
        private static bool TryResolveStoragePath(string basePath, string fileName, List<Exception> exceptionList, string operationName, out string resolvedPath)
        {
            // Cleared first so that every false return leaves an empty path.
            resolvedPath = string.Empty;

            try
            {
                // A blank name would combine to the base folder itself, so it is rejected here
                // with its own message before any path work.
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    Exception pathException = new InvalidOperationException("Filesystem " + operationName + " path is empty.");
                    Logging.Debug($"Filesystem {operationName} skipped - {pathException}");
                    exceptionList.Add(pathException);
                    return false;
                }

                // GetFullPath collapses "." and ".." segments before the comparison, so
                // "a/../../x" resolves outside the base and is refused. The trailing separator is
                // trimmed so that exactly one separator ends the prefix used in the test below; a
                // root keeps its own separator, so none is added to it.
                string normalizedBasePath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(basePath));
                // Example: base "/srv/rec/" is trimmed to "/srv/rec" and then given one separator,
                // so the prefix becomes "/srv/rec/". A base that is already a root such as "/"
                // keeps "/" as its prefix.
                string basePrefix = Path.EndsInDirectorySeparator(normalizedBasePath)
                    ? normalizedBasePath
                    : normalizedBasePath + Path.DirectorySeparatorChar;
                // Example: base "/srv/rec" with name "cam1/a.mp4" gives "/srv/rec/cam1/a.mp4",
                // which passes the prefix test below.
                string candidatePath = Path.GetFullPath(Path.Combine(normalizedBasePath, fileName));
                // Windows paths are case-insensitive, so "C:\Rec\a.mp4" matches prefix "c:\rec\"
                // there. On other systems the comparison is exact and case-sensitive.
                StringComparison pathComparison = OperatingSystem.IsWindows()
                    ? StringComparison.OrdinalIgnoreCase
                    : StringComparison.Ordinal;

                // The separator is appended before the prefix test so that a sibling folder whose
                // name starts with the base name is refused. With base "rec", the candidate
                // "rec2/a.mp4" fails the test. A name that resolves to the base folder itself also
                // fails, because the candidate must be longer than the prefix.
                if (!candidatePath.StartsWith(basePrefix, pathComparison) || candidatePath.Length <= basePrefix.Length)
                {
                    // The message carries the raw caller name rather than the resolved path, so
                    // the log shows what was requested.
                    Exception pathException = new InvalidOperationException("Filesystem " + operationName + " path escapes configured base path: " + fileName);
                    Logging.Debug($"Filesystem {operationName} skipped - {pathException}");
                    exceptionList.Add(pathException);
                    return false;
                }

                // Callers use only this absolute, normalized path for their I/O from here on.
                resolvedPath = candidatePath;
                return true;
            }
            catch (Exception exception)
            {
                // Anything thrown while normalizing, such as a path-format error from GetFullPath,
                // is recorded instead of propagated.
                Logging.Debug(exception);
                exceptionList.Add(exception);
                return false;
            }
        }

        /// <summary>
        /// Copies a local file into storage under the relative destination name. The source is
        /// opened exactly as given; only the destination is resolved against the base. The outcome
        /// is decided only at the end: the result is true only when no exception at all was
        /// recorded during the run.
        /// </summary>
        public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
        {
            // The list is created before Task.Run and captured by the lambda, so each call
            // collects into its own list and returns it.
            List<Exception> exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"Filesystem StoreFileAsync started - Source: {source}, Destination: {destination}");

                    if (!TryGetConfiguredBasePath(exceptionList, "StoreFileAsync", out string basePath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    int requestedTimeoutInSeconds = timeoutInSeconds;
                    if (!TryResolveStoragePath(basePath, destination, exceptionList, "StoreFileAsync", out string fullDestinationPath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    Logging.Debug($"Filesystem StoreFileAsync - Full destination path: {fullDestinationPath}");

                    // Ensure destination directory exists
                    string? destinationDir = Path.GetDirectoryName(fullDestinationPath);
                    if (!string.IsNullOrEmpty(destinationDir))
                    {
                        Logging.Debug($"Filesystem StoreFileAsync - Creating directory structure: {destinationDir}");
                        // A failed directory creation is recorded but does not stop the method.
                        // The copy is still attempted, and the non-empty list later makes the
                        // result false.
                        if (!CoreHelper.CreateDirectoryStructure(destinationDir))
                        {
                            Logging.Debug($"Filesystem StoreFileAsync - Failed to create directory structure");
                            exceptionList.Add(new DirectoryNotFoundException($"Failed to create directory structure: {destinationDir}"));
                        }
                        else
                        {
                            Logging.Debug($"Filesystem StoreFileAsync - Directory structure created successfully");
                        }
                    }

                    try
                    {
                        Logging.Debug($"Filesystem StoreFileAsync - Starting file copy");
                        // The source stream is passed through
                        // TargetTransferSpeedLimitedStream.Wrap before copying. Both streams are
                        // opened for asynchronous I/O. FileShare.Read lets others keep reading the
                        // source, while FileMode.Create truncates an existing destination and
                        // FileShare.None locks it for the duration of the write.
                        using (Stream sourceStream = TargetTransferSpeedLimitedStream.Wrap(new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read, FileBufferSize, true)))
                        using (FileStream destStream = new FileStream(fullDestinationPath, FileMode.Create, FileAccess.Write, FileShare.None, FileBufferSize, true))
                        {
                            // The length is read only for the log line and does not affect the
                            // copy.
                            long fileSize = sourceStream.Length;
                            Logging.Debug($"Filesystem StoreFileAsync - File size: {fileSize} bytes");

                            // A positive timeout bounds the whole copy with a
                            // CancellationTokenSource. Zero or a negative value copies without any
                            // limit. When the time runs out, CopyToAsync throws a cancellation
                            // exception, which the catch below records.
                            if (requestedTimeoutInSeconds > 0)
                            {
                                using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(requestedTimeoutInSeconds)))
                                {
                                    await sourceStream.CopyToAsync(destStream, FileBufferSize, cts.Token);
                                }
                            }
                            else
                            {
                                await sourceStream.CopyToAsync(destStream, FileBufferSize, CancellationToken.None);
                            }
                            Logging.Debug($"Filesystem StoreFileAsync - File copy completed successfully");
                        }
                    }
                    catch (Exception innerEx)
                    {
                        // Copy failures such as a missing source, a locked destination or a
                        // timeout are recorded here, and control continues to the success check.
                        Logging.Debug(innerEx);
                        Logging.Debug($"Filesystem StoreFileAsync - Exception during file copy: {innerEx}");
                        exceptionList.Add(innerEx);
                    }
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem StoreFileAsync - Exception: {e}");
                    exceptionList.Add(e);
                }

                // Example: a directory-creation failure followed by a copy that succeeds leaves
                // one entry in the list, so the method returns false.
                bool success = exceptionList.Count == 0;
                Logging.Debug($"Filesystem StoreFileAsync completed - Success: {success}");
                return new FailableReturn<bool>(success, exceptionList);
            });
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and wraps its result with Task.FromResult. It
        /// creates the base directory if needed, then reports whether the drive holding it is
        /// ready. The result is true only when DriveInfo.IsReady is true.
        /// </summary>
        public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            try
            {
                if (!TryGetConfiguredBasePath(exceptionList, "IsStorageAvailableAsync", out string basePath))
                {
                    return Task.FromResult(new FailableReturn<bool>(false, exceptionList));
                }

                Logging.Debug($"Filesystem IsStorageAvailableAsync - Checking availability for: {basePath}");
                if (!CoreHelper.CreateDirectoryStructure(basePath))
                {
                    Logging.Debug($"Filesystem IsStorageAvailableAsync - Failed to create base directory");
                    exceptionList.Add(new DirectoryNotFoundException("Failed to create base directory structure: " + basePath));
                    return Task.FromResult(new FailableReturn<bool>(false, exceptionList));
                }

                string root = Path.GetPathRoot(basePath);
                // Path.GetPathRoot returns an empty string for a relative base such as "rec". In
                // that case the method returns false without recording any exception.
                if (string.IsNullOrEmpty(root))
                {
                    Logging.Debug($"Filesystem IsStorageAvailableAsync - Could not determine root path");
                    return Task.FromResult(new FailableReturn<bool>(false, exceptionList));
                }

                // AvailableFreeSpace is read inside the log message. If the drive is not ready,
                // that read throws IOException, and the catch below returns false with the
                // exception recorded.
                DriveInfo drive = new DriveInfo(root);
                Logging.Debug($"Filesystem IsStorageAvailableAsync - Drive ready: {drive.IsReady}, Available space: {drive.AvailableFreeSpace} bytes");
                return Task.FromResult(new FailableReturn<bool>(drive.IsReady, exceptionList));
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                Logging.Debug($"Filesystem IsStorageAvailableAsync - Exception: {e}");
                exceptionList.Add(e);
                return Task.FromResult(new FailableReturn<bool>(false, exceptionList));
            }
        }

        /// <summary>
        /// Returns the total byte length of all files beneath the base, counting every subfolder. A
        /// missing base is created first, so a fresh base reports 0. Errors met while walking the
        /// tree are recorded, but the partial sum is still returned alongside them.
        /// </summary>
        public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            return Task.Run(() =>
            {
                try
                {
                    if (!TryGetConfiguredBasePath(exceptionList, "GetUsedStorageAsync", out string basePath))
                    {
                        return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                    }

                    Logging.Debug($"Filesystem GetUsedStorageAsync - Starting calculation for: {basePath}");

                    if (!Directory.Exists(basePath))
                    {
                        Logging.Debug($"Filesystem GetUsedStorageAsync - Directory does not exist, attempting to create: {basePath}");
                        if (!CoreHelper.CreateDirectoryStructure(basePath))
                        {
                            Logging.Debug($"Filesystem GetUsedStorageAsync - Failed to create directory structure");
                            exceptionList.Add(new DirectoryNotFoundException("Failed to create base directory structure: " + basePath));
                            return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                        }
                    }

                    // The same list is passed down the recursion, so every unreadable file or
                    // folder shows up in the returned result.
                    long totalSize = GetDirectorySize(new DirectoryInfo(basePath), exceptionList);
                    Logging.Debug($"Filesystem GetUsedStorageAsync - Total size: {totalSize} bytes");

                    return new FailableReturn<Bytes>(new Bytes(totalSize), exceptionList);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem GetUsedStorageAsync - Exception: {e}");
                    exceptionList.Add(e);
                    return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Sums the lengths of the files directly in the folder, then adds the totals of its
        /// subfolders by recursing into each. Example: files of 100 and 200 bytes plus a subfolder
        /// holding 50 bytes give 350. A failing file is skipped on its own. If listing the folder
        /// fails, the outer catch returns what was summed so far. A failure inside a subfolder is
        /// handled by that recursive call, so its sibling folders are still counted.
        /// </summary>
        private long GetDirectorySize(DirectoryInfo directory, List<Exception> exceptions)
        {
            long size = 0;
            try
            {
                Logging.Debug($"Filesystem GetDirectorySize - Calculating size for: {directory.FullName}");

                // Add sizes of files in current directory
                foreach (FileInfo file in directory.GetFiles())
                {
                    try
                    {
                        size += file.Length;
                        Logging.Debug($"Filesystem GetDirectorySize - File {file.Name}: {file.Length} bytes");
                    }
                    catch (Exception e)
                    {
                        Logging.Debug(e);
                        exceptions.Add(e);
                    }
                }

                // Recursively add sizes of subdirectories
                foreach (DirectoryInfo subDir in directory.GetDirectories())
                {
                    Logging.Debug($"Filesystem GetDirectorySize - Recursing into directory: {subDir.FullName}");
                    size += GetDirectorySize(subDir, exceptions);
                }
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                exceptions.Add(e);
            }
            return size;
        }

        /// <summary>
        /// Dates a file for both cleanup modes, trying the date parsed from its name first, then
        /// LastWriteTime, then CreationTime. The returned value is compared against cutoffs and
        /// used as the sort key.
        /// </summary>
        private DateTime GetFileDateTime(FileInfo file)
        {
            // First, try to extract datetime from filename
            DateTime? extractedDateTime = TargetStorage.ExtractDateTimeFromFileName(file.Name);

            if (extractedDateTime.HasValue)
            {
                return extractedDateTime.Value;
            }

            // Fallback to LastWriteTime
            if (file.LastWriteTime != DateTime.MinValue)
            {
                return file.LastWriteTime;
            }

            // Last resort: CreationTime
            if (file.CreationTime != DateTime.MinValue)
            {
                return file.CreationTime;
            }

            // If all else fails, return MaxValue to prevent deletion
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Deletes every file under the base whose date from GetFileDateTime is earlier than the
        /// cutoff. The success flag means "at least one file deleted". A run that finds nothing old
        /// therefore returns false with an empty exception list.
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            // Declared outside the lambda and captured by it, so each call gets its own counter.
            int deletedFilesCount = 0;

            return Task.Run(() =>
            {
                try
                {
                    if (!TryGetConfiguredBasePath(exceptionList, "CleanupOldFilesAsync", out string basePath))
                    {
                        return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                    }

                    Logging.Debug($"Filesystem CleanupOldFilesAsync - Starting cleanup, oldest permitted: {oldestPermittedCreationTime:yyyy-MM-dd HH:mm:ss}");

                    if (!Directory.Exists(basePath))
                    {
                        Logging.Debug($"Filesystem CleanupOldFilesAsync - Directory does not exist, attempting to create: {basePath}");
                        if (!CoreHelper.CreateDirectoryStructure(basePath))
                        {
                            Logging.Debug($"Filesystem CleanupOldFilesAsync - Failed to create directory structure");
                            exceptionList.Add(new DirectoryNotFoundException("Failed to create base directory structure: " + basePath));
                            return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                        }
                    }

                    // The recursion records per-file and per-folder failures in the shared list
                    // and returns the count of deletions that actually succeeded.
                    deletedFilesCount = DeleteOldFiles(new DirectoryInfo(basePath), oldestPermittedCreationTime, exceptionList);
                    Logging.Debug($"Filesystem CleanupOldFilesAsync - Deleted {deletedFilesCount} files");
                    return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem CleanupOldFilesAsync - Exception: {e}");
                    exceptionList.Add(e);
                    return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Walks a folder depth-first: it handles the files here first, then each subfolder. Only
        /// files are removed, so folders left empty stay in place. Only the delete call sits inside
        /// the per-file try. An exception from GetFileDateTime or from listing reaches the outer
        /// catch, which ends this folder, skips its remaining files and subfolders, and returns the
        /// count so far.
        /// </summary>
        private int DeleteOldFiles(DirectoryInfo directory, DateTime oldestPermittedCreationTime, List<Exception> exceptions)
        {
            int deletedCount = 0;
            try
            {
                Logging.Debug($"Filesystem DeleteOldFiles - Processing directory: {directory.FullName}");

                // Delete old files
                foreach (FileInfo file in directory.GetFiles())
                {
                    DateTime fileDateTime = GetFileDateTime(file);

                    // The comparison is strict, so a file dated exactly at the cutoff is kept.
                    if (fileDateTime < oldestPermittedCreationTime)
                    {
                        try
                        {
                            Logging.Debug($"Filesystem DeleteOldFiles - Deleting old file: {file.FullName} (Date: {fileDateTime:yyyy-MM-dd HH:mm:ss})");
                            file.Delete();
                            deletedCount++;
                            Logging.Debug($"Filesystem DeleteOldFiles - Deleted successfully");
                        }
                        catch (Exception e)
                        {
                            Logging.Debug(e);
                            Logging.Debug($"Filesystem DeleteOldFiles - Failed to delete: {e}");
                            exceptions.Add(e);
                        }
                    }
                }

                // Recursively process subdirectories
                foreach (DirectoryInfo subDir in directory.GetDirectories())
                {
                    // Each subfolder's count is added in, and a failure inside one subfolder does
                    // not stop its siblings.
                    deletedCount += DeleteOldFiles(subDir, oldestPermittedCreationTime, exceptions);
                }
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                exceptions.Add(e);
            }
            return deletedCount;
        }

        /// <summary>
        /// Frees at least the requested number of bytes by deleting files under the base, oldest
        /// first across all subfolders, and stops as soon as the target is met. If every file is
        /// deleted first, the flag reports whether any deletion happened. A failure to list the
        /// files leaves the list empty, so nothing is deleted and the result is false.
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            return Task.Run(() =>
            {
                try
                {
                    if (!TryGetConfiguredBasePath(exceptionList, "CleanupOldFilesAsync", out string basePath))
                    {
                        return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                    }

                    if (!Directory.Exists(basePath))
                    {
                        Logging.Debug($"Filesystem CleanupOldFilesAsync - Directory does not exist, attempting to create: {basePath}");
                        if (!CoreHelper.CreateDirectoryStructure(basePath))
                        {
                            Logging.Debug($"Filesystem CleanupOldFilesAsync - Failed to create directory structure");
                            exceptionList.Add(new DirectoryNotFoundException("Failed to create base directory structure: " + basePath));
                            return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                        }
                    }

                    // The target is checked only after each deletion, so a target of zero or less
                    // still deletes the single oldest file.
                    long bytesToFree = storageSpaceToBeFreedUp.ToLong();
                    Logging.Debug($"Filesystem CleanupOldFilesAsync - Starting cleanup to free {bytesToFree} bytes");

                    long totalFreedBytes = 0;
                    int deletedFilesCount = 0;

                    // Get all files and sort them chronologically
                    List<FileInfo> sortedFiles = new List<FileInfo>();

                    try
                    {
                        // The whole tree is listed and sorted before any deletion. OrderBy is
                        // stable, so files with equal dates keep the order in which GetFiles
                        // returned them.
                        sortedFiles = Directory.GetFiles(basePath, "*", SearchOption.AllDirectories)
                            .Select(f => new FileInfo(f))
                            .OrderBy(f => GetFileDateTime(f)) // Sort by date (oldest first) using filename datetime or LastWriteTime
                            .ToList();
                        Logging.Debug($"Filesystem CleanupOldFilesAsync - Found {sortedFiles.Count} files to process");
                    }
                    catch (Exception e)
                    {
                        Logging.Debug(e);
                        Logging.Debug($"Filesystem CleanupOldFilesAsync - Exception getting files: {e}");
                        exceptionList.Add(e);
                    }

                    // Delete oldest files until we've freed enough space
                    foreach (FileInfo file in sortedFiles)
                    {
                        try
                        {
                            // The size is captured before deletion so that the freed total counts
                            // the bytes this file occupied.
                            long fileSize = file.Length;
                            Logging.Debug($"Filesystem CleanupOldFilesAsync - Attempting to delete: {file.FullName} ({fileSize} bytes)");

                            file.Delete();

                            totalFreedBytes += fileSize;
                            deletedFilesCount++;
                            Logging.Debug($"Filesystem CleanupOldFilesAsync - Deleted successfully. Total freed: {totalFreedBytes} bytes");

                            // Example: target 300 with files of 100 and 250 bytes oldest first.
                            // After the second deletion 350 bytes are freed, so the method returns
                            // true with a count of 2.
                            if (totalFreedBytes >= bytesToFree)
                            {
                                Logging.Debug($"Filesystem CleanupOldFilesAsync - Target space freed. Deleted {deletedFilesCount} files");
                                return new FailableReturn<CleanupResult>(new CleanupResult(true, deletedFilesCount), exceptionList);
                            }
                        }
                        catch (Exception e)
                        {
                            // A file that cannot be read or deleted is recorded and skipped, and
                            // its bytes do not count toward the target.
                            Logging.Debug(e);
                            Logging.Debug($"Filesystem CleanupOldFilesAsync - Exception deleting file: {e}");
                            exceptionList.Add(e);
                        }
                    }

                    Logging.Debug($"Filesystem CleanupOldFilesAsync - Completed. Deleted {deletedFilesCount} files, freed {totalFreedBytes} bytes");
                    // This point is reached only when the files ran out before the target was met.
                    return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem CleanupOldFilesAsync - Exception: {e}");
                    exceptionList.Add(e);
                    return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Returns file names relative to the base as a lazy sequence. Only the base-path check
        /// runs during this call. Directory creation, listing and size errors are appended to the
        /// returned list while the caller enumerates, so that list is complete only after
        /// enumeration finishes.
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            // An unconfigured base yields the empty sequence, so callers always receive a sequence
            // and find the configuration error already in the list.
            IAsyncEnumerable<(string FileName, Bytes FileSize)> enumerable = TryGetConfiguredBasePath(exceptionList, "ListFilesAsync", out string basePath)
                ? GetFilesWithSizesAsync(basePath, exceptionList)
                : EmptyFilesWithSizesAsync();

            return Task.FromResult(new FailableReturn<IAsyncEnumerable<string>>(
                EnumerateFileNames(enumerable),
                exceptionList));
        }

        /// <summary>
        /// Same as ListFilesAsync, but the pairs are kept with their sizes. The returned exception
        /// list is the one the sequence keeps filling during enumeration.
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();

            return Task.FromResult(new FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>(
                TryGetConfiguredBasePath(exceptionList, "ListFilesWithByteSizeAsync", out string basePath)
                    ? GetFilesWithSizesAsync(basePath, exceptionList)
                    : EmptyFilesWithSizesAsync(),
                exceptionList));
        }

        /// <summary>
        /// Lazily lists every file under the base, creating the base first if it is missing. The
        /// file list is taken in one GetFiles snapshot, so files added during enumeration are not
        /// seen. Each path is made relative by removing the base text and any leading separators.
        /// Example: base "/srv/rec" and file "/srv/rec/cam1/a.mp4" give "cam1/a.mp4". A file whose
        /// length cannot be read is still yielded, with size 0 and its exception recorded.
        /// </summary>
        private async IAsyncEnumerable<(string FileName, Bytes FileSize)> GetFilesWithSizesAsync(string basePath, List<Exception> exceptions)
        {
            // The short-circuit creates the folder only when it does not exist, and it stops the
            // sequence only when creation fails.
            if (!Directory.Exists(basePath) && !CoreHelper.CreateDirectoryStructure(basePath))
            {
                exceptions.Add(new DirectoryNotFoundException("Failed to create base directory structure: " + basePath));
                yield break;
            }

            string[] allFiles = Array.Empty<string>();
            try
            {
                // A listing failure, such as access denied anywhere in the tree, ends the sequence
                // with nothing yielded.
                allFiles = Directory.GetFiles(basePath, "*", SearchOption.AllDirectories);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                exceptions.Add(e);
                yield break;
            }

            foreach (string file in allFiles)
            {
                string relativePath;
                try
                {
                    relativePath = file.Substring(basePath.Length).TrimStart(Path.DirectorySeparatorChar);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    exceptions.Add(e);
                    continue;
                }

                Bytes fileSize;
                try
                {
                    FileInfo fileInfo = new FileInfo(file);
                    fileSize = new Bytes(fileInfo.Length);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    exceptions.Add(e);
                    fileSize = new Bytes(0);
                }

                yield return (relativePath, fileSize);
                // Yielding control after each item keeps every step of the enumeration
                // asynchronous, even though the data is already in memory.
                await Task.Yield();
            }
        }

        /// <summary>
        /// A sequence that yields nothing, used in place of a real listing when no base path is
        /// configured.
        /// </summary>
        private static async IAsyncEnumerable<(string FileName, Bytes FileSize)> EmptyFilesWithSizesAsync()
        {
            await Task.CompletedTask;
            yield break;
        }

        /// <summary>
        /// Projects the sized pairs to names only. Errors still flow into the list shared by the
        /// source sequence.
        /// </summary>
        private async IAsyncEnumerable<string> EnumerateFileNames(IAsyncEnumerable<(string FileName, Bytes FileSize)> source)
        {
            await foreach ((string FileName, Bytes _) in source)
            {
                yield return FileName;
            }
        }

        /// <summary>
        /// Copies a stored file, named relative to the base, out to a local path. Only the stored
        /// name is confined to the base; localTempPath is used exactly as given. Unlike
        /// StoreFileAsync, a missing source or a failed folder creation returns false at once.
        /// </summary>
        public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"Filesystem DownloadFileAsync - Downloading {fileName} to {localTempPath}");

                    if (!TryGetConfiguredBasePath(exceptionList, "DownloadFileAsync", out string basePath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    int requestedTimeoutInSeconds = timeoutInSeconds;
                    if (!TryResolveStoragePath(basePath, fileName, exceptionList, "DownloadFileAsync", out string fullSourcePath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    Logging.Debug($"Filesystem DownloadFileAsync - Source path: {fullSourcePath}");

                    // Checked before opening so that a missing file is reported as
                    // FileNotFoundException carrying the full resolved path.
                    if (!File.Exists(fullSourcePath))
                    {
                        Logging.Debug($"Filesystem DownloadFileAsync - Source file not found: {fullSourcePath}");
                        exceptionList.Add(new FileNotFoundException("Source file not found: " + fullSourcePath));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    Logging.Debug($"Filesystem DownloadFileAsync - Source file exists");

                    // Ensure temp directory exists
                    string? tempDir = Path.GetDirectoryName(localTempPath);
                    if (!string.IsNullOrEmpty(tempDir))
                    {
                        Logging.Debug($"Filesystem DownloadFileAsync - Creating temp directory: {tempDir}");
                        if (!CoreHelper.CreateDirectoryStructure(tempDir))
                        {
                            Logging.Debug($"Filesystem DownloadFileAsync - Failed to create temp directory");
                            exceptionList.Add(new DirectoryNotFoundException("Failed to create directory structure: " + tempDir));
                            return new FailableReturn<bool>(false, exceptionList);
                        }
                    }

                    Logging.Debug($"Filesystem DownloadFileAsync - Starting file copy");
                    // FileMode.Create truncates any existing file at localTempPath. A timeout uses
                    // the same rule as in StoreFileAsync, but here the cancellation reaches the
                    // outer catch and the method returns false.
                    using (FileStream sourceStream = new FileStream(fullSourcePath, FileMode.Open, FileAccess.Read, FileShare.Read, FileBufferSize, true))
                    using (FileStream destStream = new FileStream(localTempPath, FileMode.Create, FileAccess.Write, FileShare.None, FileBufferSize, true))
                    {
                        long fileSize = sourceStream.Length;
                        Logging.Debug($"Filesystem DownloadFileAsync - File size: {fileSize} bytes");

                        if (requestedTimeoutInSeconds > 0)
                        {
                            using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(requestedTimeoutInSeconds)))
                            {
                                await sourceStream.CopyToAsync(destStream, FileBufferSize, cts.Token);
                            }
                        }
                        else
                        {
                            await sourceStream.CopyToAsync(destStream, FileBufferSize, CancellationToken.None);
                        }
                        Logging.Debug($"Filesystem DownloadFileAsync - File copy completed successfully");
                    }
                    // True is returned only after the copy has completed inside both using blocks.
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem DownloadFileAsync - Exception: {e}");
                    exceptionList.Add(e);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Returns the length of one stored file. A missing file gives size 0 along with a
        /// FileNotFoundException, so callers can tell "missing" from "empty" only by checking the
        /// list.
        /// </summary>
        public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            return Task.Run(() =>
            {
                try
                {
                    Logging.Debug($"Filesystem GetFileSizeAsync - Getting size for: {fileName}");

                    if (!TryGetConfiguredBasePath(exceptionList, "GetFileSizeAsync", out string basePath))
                    {
                        return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                    }

                    if (!TryResolveStoragePath(basePath, fileName, exceptionList, "GetFileSizeAsync", out string fullPath))
                    {
                        return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                    }

                    Logging.Debug($"Filesystem GetFileSizeAsync - Full file path: {fullPath}");

                    if (!File.Exists(fullPath))
                    {
                        Logging.Debug($"Filesystem GetFileSizeAsync - File not found: {fullPath}");
                        exceptionList.Add(new FileNotFoundException("File not found: " + fullPath));
                        return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                    }

                    FileInfo fileInfo = new FileInfo(fullPath);
                    Logging.Debug($"Filesystem GetFileSizeAsync - File size: {fileInfo.Length} bytes");
                    return new FailableReturn<Bytes>(new Bytes(fileInfo.Length), exceptionList);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem GetFileSizeAsync - Exception: {e}");
                    exceptionList.Add(e);
                    return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Deletes one stored file, named relative to the base. The name must resolve inside the
        /// base, or nothing is touched and the result is false.
        /// </summary>
        public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();
            return Task.Run(() =>
            {
                try
                {
                    Logging.Debug($"Filesystem DeleteFileAsync - Deleting {fileName}");

                    if (!TryGetConfiguredBasePath(exceptionList, "DeleteFileAsync", out string basePath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    if (!TryResolveStoragePath(basePath, fileName, exceptionList, "DeleteFileAsync", out string fullPath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    Logging.Debug($"Filesystem DeleteFileAsync - Full file path: {fullPath}");

                    if (!File.Exists(fullPath))
                    {
                        Logging.Debug($"Filesystem DeleteFileAsync - File not found: {fullPath}");
                        return new FailableReturn<bool>(true, exceptionList); // Consider non-existent file as successfully deleted
                    }

                    // Failures such as a file in use or access denied reach the catch and give
                    // false with the exception recorded.
                    File.Delete(fullPath);
                    Logging.Debug($"Filesystem DeleteFileAsync - Deleted successfully");
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem DeleteFileAsync - Exception: {e}");
                    exceptionList.Add(e);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Moves or renames a file inside storage. Both names are resolved and must stay inside the
        /// base, and the source must exist. The destination's folders are created as needed.
        /// </summary>
        public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
        {
            List<Exception> exceptionList = new List<Exception>();

            return Task.Run(() =>
            {
                try
                {
                    Logging.Debug($"Filesystem MoveFileAsync - Source: {sourceFileName}, Destination: {destinationFileName}");

                    if (!TryGetConfiguredBasePath(exceptionList, "MoveFileAsync", out string basePath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    if (!TryResolveStoragePath(basePath, sourceFileName, exceptionList, "MoveFileAsync", out string fullSourcePath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // Each name is checked on its own, so a move is refused if either side escapes
                    // the base.
                    if (!TryResolveStoragePath(basePath, destinationFileName, exceptionList, "MoveFileAsync", out string fullDestinationPath))
                    {
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    Logging.Debug($"Filesystem MoveFileAsync - Full source path: {fullSourcePath}");
                    Logging.Debug($"Filesystem MoveFileAsync - Full destination path: {fullDestinationPath}");

                    if (!File.Exists(fullSourcePath))
                    {
                        exceptionList.Add(new FileNotFoundException("Source file not found: " + fullSourcePath));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    string? destinationDir = Path.GetDirectoryName(fullDestinationPath);
                    if (!string.IsNullOrEmpty(destinationDir) && !CoreHelper.CreateDirectoryStructure(destinationDir))
                    {
                        exceptionList.Add(new DirectoryNotFoundException("Failed to create directory structure: " + destinationDir));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // With overwrite set to true, an existing file at the destination is replaced
                    // instead of causing an IOException.
                    File.Move(fullSourcePath, fullDestinationPath, true);
                    Logging.Debug($"Filesystem MoveFileAsync - Move completed successfully");
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Debug($"Filesystem MoveFileAsync - Exception: {e}");
                    exceptionList.Add(e);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }
    }
}
