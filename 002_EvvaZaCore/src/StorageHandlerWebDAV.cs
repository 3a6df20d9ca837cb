/*
 * Stores and manages files on a WebDAV server beneath a configured remote folder: upload,
 * download, size, listing, move, delete, and cleanup by age or by space to free. Url and
 * RemotePath are normalised in their setters, and operations resolve file names against
 * NormalizePath(RemotePath), so callers pass names relative to that folder. Most public operations
 * run on the thread pool, create and dispose their own client adapter through the overridable
 * factory methods, catch their exceptions, and report them in a FailableReturn next to the result.
 * Recursive PROPFIND walks share the requested-folder check and collect per-entry errors into one
 * list instead of stopping.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WebDav;


namespace EvvaZa.Core
{
    /// <summary>
    /// Raises PropertyChanged only from the Url and RemotePath setters; Username and Password are
    /// plain auto-properties and raise no notification. The required modifier forces all four
    /// connection properties to be set in an object initializer, and the setters' normalisation
    /// runs there as well.
    /// </summary>
    public class StorageHandlerWebDAV : IStorageHandler, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name, so each setter
        /// raises the event for its own property without passing a string.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #region Properties

        /// <summary>
        /// Read from the resource table on each access and excluded from Json.NET serialization,
        /// since it is derived rather than configured.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name => Properties.Resources.WebDAV;

        [Newtonsoft.Json.JsonIgnore]
        private string _Url = String.Empty;
        public required string Url
        {
            get => _Url;
            set
            {
                if (!value.EndsWith("/"))
                {
                    value += "/";
                }
                _Url = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Username and Password are read only when CreateClient builds a credential, and each
        /// operation creates a fresh client, so a changed value takes effect with the next
        /// operation.
        /// </summary>
        public required string Username { get; set; }
        public required SecretString Password { get; set; }
        
        [Newtonsoft.Json.JsonIgnore]
        private string _RemotePath = String.Empty;
        /// <summary>
        /// Stored as a folder path relative to Url that ends in a slash: "" and "/" become "./",
        /// "/backups" becomes "backups/", and "backups/daily" becomes "backups/daily/".
        /// </summary>
        public required string RemotePath
        {
            get => _RemotePath;
            set
            {
                // Mapping the root to "." makes the stored value "./", a non-empty relative path;
                // NormalizePath leaves it unchanged and EnsureDirectoryExists sees the single
                // segment ".".
                if (value == String.Empty || value == @"/")
                {
                    value = ".";
                }
                else if (value.StartsWith("/"))
                {
                    value = value.Substring(1);
                }
                if (!value.EndsWith("/"))
                {
                    value += "/";
                }
                _RemotePath = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates a WebDAV client with the configured credentials
        /// </summary>
        protected virtual WebDavClient CreateClient()
        {
            Logging.Debug($"{GetType().Name}.CreateClient started - Url: {Url}, Username: {Username}");
            // The password is turned into a plain string through SecretString's explicit
            // conversion to build the NetworkCredential; a new client and credential are built on
            // every call.
            var credentials = new NetworkCredential(Username, (string)Password);
            var client = new WebDavClient(new WebDavClientParams
            {
                BaseAddress = new Uri(Url),
                Credentials = credentials,
                PreAuthenticate = true
            });
            Logging.Debug($"{GetType().Name}.CreateClient completed - Client created");
            return client;
        }

        /// <summary>
        /// Applies ExecuteWithTimeoutAsync to a raw PROPFIND on the given path; CreateClientAdapter
        /// hands this method to the adapter as a delegate. The operation label is fixed, so a
        /// timeout raised here is logged as IsStorageAvailableAsync.Propfind whichever operation
        /// made the request.
        /// </summary>
        protected virtual Task<PropfindResponse> PropfindAsync(WebDavClient client, string path, int timeoutSeconds)
        {
            return ExecuteWithTimeoutAsync(
                () => client.Propfind(path),
                timeoutSeconds,
                "IsStorageAvailableAsync.Propfind",
                path);
        }

        /// <summary>
        /// Each public operation obtains an adapter here and disposes it with using, so no client
        /// state is kept on the handler between operations. Being virtual, a subclass can return a
        /// different adapter without changing the operation code.
        /// </summary>
        protected virtual IWebDavClientAdapter CreateClientAdapter()
        {
            return new WebDavClientAdapter(CreateClient(), PropfindAsync);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Converts backslashes to forward slashes and adds one trailing slash when missing, e.g.
        /// "backups\daily" becomes "backups/daily/"; a value already ending in "/" is returned
        /// unchanged. It is applied to both RemotePath and Url and neither strips leading slashes
        /// nor collapses repeated ones.
        /// </summary>
        private string NormalizePath(string path)
        {
            Logging.Debug($"{GetType().Name}.NormalizePath started - Input path: {path}");
            // Ensure path ends with / and uses forward slashes
            var normalized = path.Replace('\\', '/');
            if (!normalized.EndsWith("/"))
                normalized += "/";
            Logging.Debug($"{GetType().Name}.NormalizePath completed - Normalized path: {normalized}");
            return normalized;
        }

        /// <summary>
        /// Races the action against Task.Delay, and whichever finishes first decides the outcome.
        /// When the delay wins, a warning including the optional context is logged and
        /// TimeoutException is thrown; the timeout ends only the wait, as actionTask receives no
        /// cancellation token.
        /// </summary>
        private static async Task<T> ExecuteWithTimeoutAsync<T>(
            Func<Task<T>> action,
            int timeoutSeconds,
            string operation,
            string? context = null)
        {
            // Zero or a negative value disables the timeout: the action is awaited directly and no
            // delay task is created.
            if (timeoutSeconds <= 0)
            {
                return await action();
            }

            var timeout = TimeSpan.FromSeconds(timeoutSeconds);
            var timeoutTask = Task.Delay(timeout);
            var actionTask = action();

            // WhenAny does not throw for a faulted task; it returns the first task to finish. With
            // 30 seconds and a PUT that fails after 2 seconds, actionTask is returned and its
            // exception surfaces at the final await.
            var completedTask = await Task.WhenAny(actionTask, timeoutTask);
            if (completedTask == timeoutTask)
            {
                var contextSuffix = string.IsNullOrWhiteSpace(context) ? string.Empty : $" Context: {context}.";
                Logging.Warning($"{nameof(StorageHandlerWebDAV)}.{operation} timed out after {timeoutSeconds.ToStringInvariant()}s.{contextSuffix}");
                throw new TimeoutException($"{nameof(StorageHandlerWebDAV)}.{operation} timed out after {timeoutSeconds.ToStringInvariant()}s.");
            }

            // Awaiting the finished task rethrows its original exception rather than an
            // AggregateException, so callers' catch blocks receive the WebDAV or IO error itself.
            return await actionTask;
        }

        /// <summary>
        /// Overload for actions without a result, such as Stream.CopyToAsync: the action is wrapped
        /// in a lambda returning true so the generic overload's race and logging are reused, and
        /// that value is discarded.
        /// </summary>
        private static Task ExecuteWithTimeoutAsync(
            Func<Task> action,
            int timeoutSeconds,
            string operation,
            string? context = null)
        {
            return ExecuteWithTimeoutAsync(
                async () =>
                {
                    await action();
                    return true;
                },
                timeoutSeconds,
                operation,
                context);
        }

        #endregion

        #region IStorageHandler Implementation

        /// <summary>
        /// Uploads a local file to NormalizePath(RemotePath) plus destination, creating missing
        /// remote folders first. Success is true only when no exception of any kind was recorded,
        /// so a failed folder step makes the result false even if the PUT then succeeds.
        /// </summary>
        public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
        {
            // Created outside Task.Run and captured by the lambda; failure paths add to it instead
            // of returning early, and its count becomes the success flag at the end.
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"WebDAV StoreFileAsync started - Source: {source}, Destination: {destination}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    
                    // Ensure parent directory hierarchy exists
                    var fullRemotePath = NormalizePath(RemotePath) + destination.Replace('\\', '/');
                    Logging.Debug($"WebDAV StoreFileAsync - Full remote path: {fullRemotePath}");

                    // Path.GetDirectoryName gives the remote parent folder, e.g.
                    // "backups/daily/db.zip" gives "backups/daily"; on Windows it returns
                    // backslashes, hence the Replace. For the root remote path, "./db.zip" gives
                    // ".", so the folder check runs for the "." segment.
                    var directory = System.IO.Path.GetDirectoryName(fullRemotePath)?.Replace('\\', '/') ?? String.Empty;
                    if (!String.IsNullOrEmpty(directory))
                    {
                        try
                        {
                            Logging.Debug($"WebDAV StoreFileAsync - Ensuring directory exists: {directory}");
                            await EnsureDirectoryExists(client, directory, timeoutSeconds);
                            Logging.Debug($"WebDAV StoreFileAsync - Directory structure ensured");
                        }
                        catch (Exception e)
                        {
                            Logging.Debug(e);
                            Logging.Debug($"WebDAV StoreFileAsync - Failed to ensure directory: {e}");
                            // The folder error is recorded without returning, so the upload below
                            // is still attempted and its own outcome is recorded too.
                            exceptionList.Add(e);
                        }
                    }

                    // Prepare the file stream for upload
                    Logging.Debug($"WebDAV StoreFileAsync - Starting file transfer");
                    // The local file is opened read-only and wrapped by
                    // TargetTransferSpeedLimitedStream.Wrap; using disposes the returned stream
                    // when the lambda ends. A missing source file throws here, reaches the outer
                    // catch, and no PUT is sent.
                    using var fileStream = TargetTransferSpeedLimitedStream.Wrap(new FileStream(source, FileMode.Open, FileAccess.Read));
                    var fileLength = fileStream.Length;
                    Logging.Debug($"WebDAV StoreFileAsync - File size: {fileLength} bytes");
                    
                    // Upload the file
                    var response = await ExecuteWithTimeoutAsync(
                        () => client.PutFileAsync(fullRemotePath, fileStream, "application/octet-stream"),
                        timeoutSeconds,
                        "StoreFileAsync.PutFile",
                        fullRemotePath);
                    // A non-success status becomes an exception entry, while a timeout throws
                    // TimeoutException and is recorded by the outer catch instead.
                    if (!response.IsSuccessful)
                    {
                        Logging.Debug($"WebDAV StoreFileAsync - File transfer failed with status code: {response.StatusCode}");
                        exceptionList.Add(new Exception($"File transfer failed with status code: {response.StatusCode}"));
                    }
                    else
                    {
                        Logging.Debug($"WebDAV StoreFileAsync - File transfer successful");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV StoreFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                }

                // A folder error, a PUT status failure or any thrown exception each makes this
                // false.
                var success = exceptionList.Count == 0;
                Logging.Debug($"WebDAV StoreFileAsync completed - Success: {success}");
                return new FailableReturn<bool>(success, exceptionList);
            });
        }

        /// <summary>
        /// Checks the configured remote folder with PROPFIND and, when that fails, tries to create
        /// it and checks once more. The returned flag is the success of the last PROPFIND
        /// performed.
        /// </summary>
        public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"WebDAV IsStorageAvailableAsync - Checking availability for: {Url}{RemotePath}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    
                    // Ensure the remote folder exists by creating missing directories
                    var normalizedPath = NormalizePath(RemotePath);
                    var response = await client.PropfindAsync(normalizedPath, timeoutSeconds);
                    
                    if (!response.IsSuccessful)
                    {
                        Logging.Debug($"WebDAV IsStorageAvailableAsync - Path doesn't exist, attempting to create: {normalizedPath}");
                        try
                        {
                            // Any non-success status, not only 404, triggers creation;
                            // EnsureDirectoryExists walks the path from Url and may issue MKCOL
                            // for each missing level.
                            await EnsureDirectoryExists(client, normalizedPath, timeoutSeconds);
                            
                            // check again
                            response = await client.PropfindAsync(normalizedPath, timeoutSeconds);
                            Logging.Debug($"WebDAV IsStorageAvailableAsync - After creation attempt - Response status: {response.StatusCode}, IsSuccessful: {response.IsSuccessful}");
                        }
                        catch (Exception e)
                        {
                            Logging.Debug(e);
                            Logging.Debug($"WebDAV IsStorageAvailableAsync - Failed to create directory: {e}");
                            exceptionList.Add(e);
                        }
                    }
                    else
                    {
                        Logging.Debug($"WebDAV IsStorageAvailableAsync - Path exists - Response status: {response.StatusCode}, IsSuccessful: {response.IsSuccessful}");
                    }

                    // Entries in exceptionList come only from the creation catch, and in that case
                    // response is still the first, unsuccessful one, so the flag is then false.
                    return new FailableReturn<bool>(response.IsSuccessful, exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV IsStorageAvailableAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Sums ContentLength of all files below the remote folder through the recursive
        /// GetDirectorySize. Errors in sub-folders are collected rather than thrown, so the
        /// returned size can be a partial total next to a non-empty exception list; an exception
        /// before any summing returns 0.
        /// </summary>
        public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                long totalSize = 0;
                try
                {
                    Logging.Debug($"WebDAV GetUsedStorageAsync - Starting calculation for: {RemotePath}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    totalSize = await GetDirectorySize(client, NormalizePath(RemotePath), exceptionList, timeoutSeconds);
                    Logging.Debug($"WebDAV GetUsedStorageAsync - Total size: {totalSize} bytes");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV GetUsedStorageAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                }

                return new FailableReturn<Bytes>(new Bytes(totalSize), exceptionList);
            });
        }

        /// <summary>
        /// Age-based cleanup: recursively deletes every file whose GetFileDateTime is earlier than
        /// the cutoff. Folders are descended into but not deleted. The CleanupResult flag only says
        /// whether at least one file was deleted, regardless of collected errors.
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            int deletedFilesCount = 0;
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"WebDAV CleanupOldFilesAsync - Starting cleanup, oldest permitted: {oldestPermittedCreationTime:yyyy-MM-dd HH:mm:ss}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    deletedFilesCount = await DeleteOldFiles(client, NormalizePath(RemotePath), oldestPermittedCreationTime, exceptionList, timeoutSeconds);
                    Logging.Debug($"WebDAV CleanupOldFilesAsync - Deleted {deletedFilesCount} files");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV CleanupOldFilesAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                }

                // DeleteOldFiles catches its own errors, so the outer catch sees failures such as
                // creating the adapter, and the count is then still 0.
                return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
            });
        }

        /// <summary>
        /// Space-based cleanup: lists all files below the remote folder, sorts them oldest first
        /// and deletes in that order until the deleted ContentLength values add up to the target.
        /// With a 100-byte target and files of 40, 30 and 50 bytes in age order, all three are
        /// deleted (40, 70, 120) and the loop stops at 120, which reaches 100.
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    var targetBytes = storageSpaceToBeFreedUp.ToLong();
                    Logging.Debug($"WebDAV CleanupOldFilesAsync - Starting cleanup to free {targetBytes} bytes");

                    // Get all files with their sizes, ordered by creation date (oldest first)
                    var resources = await GetAllFiles(client, NormalizePath(RemotePath), exceptionList, false, timeoutSeconds);
                    // OrderBy is a stable sort on GetFileDateTime, so equal dates keep GetAllFiles
                    // order. Files with no date in the name and no LastModified get
                    // DateTime.MaxValue, sort last, and are reached only after every dated file.
                    var fileResourcesWithDates = resources
                        .Where(f => !CheckIfDirectory(f))
                        .OrderBy(f => GetFileDateTime(f))
                        .ToList();

                    long totalBytesFreed = 0;
                    int deletedCount = 0;

                    foreach (var fileResource in fileResourcesWithDates)
                    {
                        try
                        {
                            // A missing ContentLength counts as 0 bytes freed, so such a file is
                            // still deleted but brings the target no closer. The Uri reported by
                            // the server is passed to DELETE unchanged.
                            var fileSize = fileResource.ContentLength ?? 0;
                            var filePath = fileResource.Uri;
                            
                            Logging.Debug($"WebDAV CleanupOldFilesAsync - Attempting to delete: {filePath} ({fileSize} bytes)");
                            var deleteResponse = await ExecuteWithTimeoutAsync(
                                () => client.DeleteAsync(filePath),
                                timeoutSeconds,
                                "CleanupOldFilesAsync.Delete",
                                filePath);
                            
                            // Only successful deletes count toward freed bytes and deletedCount; a
                            // failed status is recorded and the loop moves on to the next file.
                            if (deleteResponse.IsSuccessful)
                            {
                                totalBytesFreed += fileSize;
                                deletedCount++;
                                Logging.Debug($"WebDAV CleanupOldFilesAsync - Deleted successfully. Total freed: {totalBytesFreed} bytes");
                                
                                // Checked after each successful delete, so the last deletion may
                                // overshoot the target. If the list runs out first, the loop ends
                                // having freed less than asked, and no error entry is added for
                                // the shortfall.
                                if (totalBytesFreed >= targetBytes)
                                {
                                    Logging.Debug($"WebDAV CleanupOldFilesAsync - Target space freed. Deleted {deletedCount} files");
                                    break;
                                }
                            }
                            else
                            {
                                Logging.Debug($"WebDAV CleanupOldFilesAsync - Failed to delete file: {deleteResponse.StatusCode}");
                                exceptionList.Add(new Exception($"Failed to delete file {filePath}: {deleteResponse.StatusCode}"));
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Debug(ex);
                            Logging.Debug($"WebDAV CleanupOldFilesAsync - Exception deleting file: {ex}");
                            exceptionList.Add(ex);
                        }
                    }

                    return new FailableReturn<CleanupResult>(new CleanupResult(deletedCount > 0, deletedCount), exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    exceptionList.Add(ex);
                    return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Returns at once with a lazy sequence: nothing is sent until the caller enumerates it,
        /// when GetFilesWithSizesAsync opens a client and walks the folder tree. Errors met during
        /// enumeration are added to exceptionList after this task has completed. Paths are relative
        /// to the remote folder.
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
        {
            Logging.Debug($"{GetType().Name}.ListFilesAsync started - RemotePath: {RemotePath}");
            var exceptionList = new List<Exception>();
            var timeoutSeconds = timeoutInSeconds;
            var source = GetFilesWithSizesAsync(exceptionList, false, timeoutSeconds);
            var fileNames = EnumerateFileNames(source);
            Logging.Debug($"{GetType().Name}.ListFilesAsync completed - Created async enumerable");
            return Task.FromResult(new FailableReturn<IAsyncEnumerable<string>>(fileNames, exceptionList));
        }

        /// <summary>
        /// Same lazy listing as ListFilesAsync, keeping sizes. The tuple element names used below
        /// differ from the declared return type; tuple names are not part of the runtime type, so
        /// the conversion is an identity conversion.
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
        {
            Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync started - RemotePath: {RemotePath}");
            var exceptionList = new List<Exception>();
            var timeoutSeconds = timeoutInSeconds;
            var filesWithSizes = GetFilesWithSizesAsync(exceptionList, false, timeoutSeconds);
            Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync completed - Created async enumerable");
            return Task.FromResult(new FailableReturn<IAsyncEnumerable<(string filePath, Bytes sizeInBytes)>>(filesWithSizes, exceptionList));
        }

        /// <summary>
        /// Downloads a remote file by streaming it into a uniquely named sibling of localTempPath
        /// and moving that into place only after the whole copy, so an existing file at
        /// localTempPath is replaced only by a completed download.
        /// </summary>
        public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"WebDAV DownloadFileAsync - Downloading {fileName} to {localTempPath}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    var remoteFilePath = NormalizePath(RemotePath) + fileName.Replace('\\', '/');
                    Logging.Debug($"WebDAV DownloadFileAsync - Remote file path: {remoteFilePath}");
                    
                    var response = await ExecuteWithTimeoutAsync(
                        () => client.GetFileAsync(remoteFilePath),
                        timeoutSeconds,
                        "DownloadFileAsync.GetRawFile",
                        remoteFilePath);
                    // The response and its remote stream are disposed when this block ends,
                    // including on the early return for a failed status.
                    using (response)
                    {
                        if (!response.IsSuccessful)
                        {
                            Logging.Debug($"WebDAV DownloadFileAsync - Download failed with status code: {response.StatusCode}");
                            exceptionList.Add(new Exception($"Download failed with status code: {response.StatusCode}"));
                            return new FailableReturn<bool>(false, exceptionList);
                        }
                        Logging.Debug($"WebDAV DownloadFileAsync - Download response successful");

                        // Ensure directory exists
                        var directory = System.IO.Path.GetDirectoryName(localTempPath);
                        // Directory.CreateDirectory creates all missing local parents and does
                        // nothing when they exist; a bare file name gives an empty directory and
                        // skips it.
                        if (!String.IsNullOrEmpty(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }

                        // The name is localTempPath, a 32-hex-digit GUID in "N" format and
                        // ".download", e.g. "db.zip.<32 hex digits>.download", so concurrent
                        // downloads to the same target use separate temporary files;
                        // FileMode.CreateNew throws if one already exists.
                        var temporaryDownloadPath = $"{localTempPath}.{Guid.NewGuid():N}.download";
                        try
                        {
                            // The await using block closes the write handle before File.Move
                            // renames the file. The copy has its own timeout; a TimeoutException
                            // skips the move and the finally removes the partial file.
                            await using (var fileStream = new FileStream(temporaryDownloadPath, FileMode.CreateNew, FileAccess.Write))
                            {
                                await ExecuteWithTimeoutAsync(
                                    () => response.Stream.CopyToAsync(fileStream),
                                    timeoutSeconds,
                                    "DownloadFileAsync.CopyTo",
                                    remoteFilePath);
                            }
                            // Overwrite is true, so an existing file at localTempPath is replaced.
                            File.Move(temporaryDownloadPath, localTempPath, true);
                        }
                        finally
                        {
                            // Runs on success too; after a successful move the temporary path no
                            // longer exists, and File.Delete does not throw for a missing file, so
                            // this only removes leftovers after a failure.
                            File.Delete(temporaryDownloadPath);
                        }
                        Logging.Debug($"WebDAV DownloadFileAsync - File saved successfully, size: {new FileInfo(localTempPath).Length} bytes");

                        return new FailableReturn<bool>(true, exceptionList);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV DownloadFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Reads one remote file's size from the first resource of a PROPFIND on its path; PROPFIND
        /// on a non-collection returns that resource. A failed status or empty resource list yields
        /// 0 with a FileNotFoundException entry, whereas a missing ContentLength yields 0 with no
        /// entry, so 0 alone does not tell the cases apart.
        /// </summary>
        public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"WebDAV GetFileSizeAsync - Getting size for: {fileName}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    var remoteFilePath = NormalizePath(RemotePath) + fileName.Replace('\\', '/');
                    Logging.Debug($"WebDAV GetFileSizeAsync - Remote file path: {remoteFilePath}");
                    
                    var response = await ExecuteWithTimeoutAsync(
                        () => client.PropfindAsync(remoteFilePath, timeoutSeconds),
                        timeoutSeconds,
                        "GetFileSizeAsync.Propfind",
                        remoteFilePath);
                    if (!response.IsSuccessful || !response.Resources.Any())
                    {
                        Logging.Debug($"WebDAV GetFileSizeAsync - File not found or propfind failed");
                        exceptionList.Add(new FileNotFoundException($"Remote file not found: {remoteFilePath}"));
                        return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                    }

                    var fileSize = response.Resources.First().ContentLength ?? 0;
                    Logging.Debug($"WebDAV GetFileSizeAsync - File size: {fileSize} bytes");
                    return new FailableReturn<Bytes>(new Bytes(fileSize), exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV GetFileSizeAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Deletes one remote file; a 404 is accepted as success, so deleting an absent file
        /// returns true with no exception entry.
        /// </summary>
        public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"WebDAV DeleteFileAsync - Deleting {fileName}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    var remoteFilePath = NormalizePath(RemotePath) + fileName.Replace('\\', '/');
                    
                    var response = await ExecuteWithTimeoutAsync(
                        () => client.DeleteAsync(remoteFilePath),
                        timeoutSeconds,
                        "DeleteFileAsync.Delete",
                        remoteFilePath);
                    if (!response.IsSuccessful && response.StatusCode != 404) // 404 = file doesn't exist, which is okay
                    {
                        exceptionList.Add(new Exception($"Failed to delete file {remoteFilePath}: {response.StatusCode}"));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV DeleteFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Moves a file within the remote folder, creating the destination's parent folders first.
        /// Unlike StoreFileAsync, a folder-creation failure is not caught locally: it reaches the
        /// outer catch and the MOVE is never sent.
        /// </summary>
        public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"WebDAV MoveFileAsync - Source: {sourceFileName}, Destination: {destinationFileName}");
                    var timeoutSeconds = timeoutInSeconds;
                    using var client = CreateClientAdapter();
                    var sourcePath = NormalizePath(RemotePath) + sourceFileName.Replace('\\', '/');
                    var destinationPath = NormalizePath(RemotePath) + destinationFileName.Replace('\\', '/');
                    
                    // Ensure destination directory exists
                    var destinationDir = System.IO.Path.GetDirectoryName(destinationPath)?.Replace('\\', '/') ?? String.Empty;
                    if (!String.IsNullOrEmpty(destinationDir))
                    {
                        await EnsureDirectoryExists(client, destinationDir, timeoutSeconds);
                    }

                    var response = await ExecuteWithTimeoutAsync(
                        () => client.MoveAsync(sourcePath, destinationPath, true),
                        timeoutSeconds,
                        "MoveFileAsync.Move",
                        $"{sourcePath} -> {destinationPath}");
                    if (!response.IsSuccessful)
                    {
                        exceptionList.Add(new Exception($"Failed to move file {sourcePath} to {destinationPath}: {response.StatusCode}"));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"WebDAV MoveFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        #endregion

        #region Helper Methods

        private async Task EnsureDirectoryExists(IWebDavClientAdapter client, string path, int timeoutSeconds)
        {
            // RemoveEmptyEntries drops empty segments from leading, trailing or doubled slashes,
            // so "backups//daily/" yields two segments; an empty path yields none and no request
            // is sent.
            var pathSegments = path.Split(['/'], StringSplitOptions.RemoveEmptyEntries);
            var currentPath = NormalizePath(Url); // Start with base URL
            
            Logging.Debug($"WebDAV EnsureDirectoryExists - Starting for path: {path}");
            
            for (int i = 0; i < pathSegments.Length; i++)
            {
                currentPath += pathSegments[i] + "/";
                Logging.Debug($"WebDAV EnsureDirectoryExists - Checking: {currentPath}");
                
                // Check if this directory exists
                var response = await ExecuteWithTimeoutAsync(
                    () => client.PropfindAsync(currentPath, timeoutSeconds),
                    timeoutSeconds,
                    "EnsureDirectoryExists.Propfind",
                    currentPath);
                if (!response.IsSuccessful)
                {
                    Logging.Debug($"WebDAV EnsureDirectoryExists - Directory does not exist, creating: {currentPath}");
                    // Directory doesn't exist, create it
                    var createResponse = await ExecuteWithTimeoutAsync(
                        () => client.MkcolAsync(currentPath),
                        timeoutSeconds,
                        "EnsureDirectoryExists.Mkcol",
                        currentPath);
                    // Any non-success PROPFIND leads to MKCOL. A 405 reply is accepted as well as
                    // success, since WebDAV servers answer MKCOL on an existing resource with 405.
                    if (!createResponse.IsSuccessful && createResponse.StatusCode != 405) // 405 = Method Not Allowed (already exists)
                    {
                        Logging.Debug($"WebDAV EnsureDirectoryExists - Failed to create directory: {createResponse.StatusCode}");
                        throw new Exception($"Failed to create directory {currentPath}: {createResponse.StatusCode}");
                    }
                    else if (createResponse.IsSuccessful)
                    {
                        Logging.Debug($"WebDAV EnsureDirectoryExists - Directory created successfully");
                    }
                }
                else
                {
                    Logging.Debug($"WebDAV EnsureDirectoryExists - Directory already exists");
                }
            }
        }

        /// <summary>
        /// Depth-first sum of ContentLength below path. Each level sends one PROPFIND, recurses
        /// into sub-folders using the Uri the server reported, and adds 0 for files without
        /// ContentLength. A failed PROPFIND contributes 0 with no exception entry, while thrown
        /// errors go to the shared list and summing continues with the next entry.
        /// </summary>
        private async Task<long> GetDirectorySize(IWebDavClientAdapter client, string path, List<Exception> exceptions, int timeoutSeconds)
        {
            long size = 0;
            try
            {
                Logging.Debug($"WebDAV GetDirectorySize - Calculating size for: {path}");
                var response = await ExecuteWithTimeoutAsync(
                    () => client.PropfindAsync(path, timeoutSeconds),
                    timeoutSeconds,
                    "GetDirectorySize.Propfind",
                    path);
                if (!response.IsSuccessful)
                {
                    Logging.Debug($"WebDAV GetDirectorySize - Propfind failed for path: {path}");
                    return 0;
                }

                foreach (var resource in response.Resources)
                {
                    try
                    {
                        // The response includes the requested folder itself; that entry is a
                        // directory, so without the skip below it would be passed back into this
                        // method with the same location and recurse without end.
                        var uriString = resource.Uri;
                        // Skip the current directory entry
                        if (IsRequestedFolderEntry(uriString, path))
                            continue;

                        if (CheckIfDirectory(resource))
                        {
                            // Recursively calculate directory size using full URI
                            Logging.Debug($"WebDAV GetDirectorySize - Recursing into directory: {uriString}");
                            var subSize = await GetDirectorySize(client, uriString, exceptions, timeoutSeconds);
                            size += subSize;
                        }
                        else
                        {
                            var fileSize = resource.ContentLength ?? 0;
                            size += fileSize;
                            Logging.Debug($"WebDAV GetDirectorySize - File {uriString}: {fileSize} bytes");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        exceptions.Add(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
            }

            return size;
        }

        /// <summary>
        /// Recursively deletes files older than the cutoff below path and returns how many were
        /// deleted across all levels. Per-entry errors, including failed DELETE statuses, go to the
        /// shared list and the walk continues; a failed PROPFIND ends that level with 0 and no
        /// entry. Folders themselves are not deleted, even when left empty.
        /// </summary>
        private async Task<int> DeleteOldFiles(
            IWebDavClientAdapter client, 
            string path, 
            DateTime oldestPermittedCreationTime, 
            List<Exception> exceptions,
            int timeoutSeconds)
        {
            int deletedCount = 0;
            try
            {
                Logging.Debug($"WebDAV DeleteOldFiles - Processing path: {path}");
                var response = await ExecuteWithTimeoutAsync(
                    () => client.PropfindAsync(path, timeoutSeconds),
                    timeoutSeconds,
                    "DeleteOldFiles.Propfind",
                    path);
                if (!response.IsSuccessful)
                {
                    Logging.Debug($"WebDAV DeleteOldFiles - Propfind failed for path: {path}");
                    return 0;
                }

                foreach (var resource in response.Resources)
                {
                    try
                    {
                        var uriString = resource.Uri;
                        
                        // Skip the current directory
                        if (IsRequestedFolderEntry(uriString, path))
                            continue;

                        if (CheckIfDirectory(resource))
                        {
                            // Recursively delete in subdirectory using full URI
                            deletedCount += await DeleteOldFiles(client, uriString, oldestPermittedCreationTime, exceptions, timeoutSeconds);
                        }
                        else
                        {
                            // A date parsed from the file name takes precedence over LastModified.
                            // The comparison below is strict, so a file dated exactly at the
                            // cutoff is kept, and an undated file gets DateTime.MaxValue and is
                            // never older than any cutoff.
                            var fileDateTime = GetFileDateTime(resource);
                            
                            // Check if file is older than permitted
                            if (fileDateTime < oldestPermittedCreationTime)
                            {
                                Logging.Debug($"WebDAV DeleteOldFiles - Deleting old file: {uriString} (Date: {fileDateTime:yyyy-MM-dd HH:mm:ss})");
                                var deleteResponse = await ExecuteWithTimeoutAsync(
                                    () => client.DeleteAsync(uriString),
                                    timeoutSeconds,
                                    "DeleteOldFiles.Delete",
                                    uriString);
                                if (deleteResponse.IsSuccessful)
                                {
                                    deletedCount++;
                                    Logging.Debug($"WebDAV DeleteOldFiles - Deleted successfully");
                                }
                                else
                                {
                                    Logging.Debug($"WebDAV DeleteOldFiles - Failed to delete: {deleteResponse.StatusCode}");
                                    exceptions.Add(new Exception($"Failed to delete file {uriString}: {deleteResponse.StatusCode}"));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        exceptions.Add(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
            }

            return deletedCount;
        }

        /// <summary>
        /// Flattens the tree below path into a list of file resources, depth-first, in the order
        /// the server lists them. Only non-directory entries are added at any level;
        /// includeDirectories filters what recursion returns, and recursive calls pass true. Unlike
        /// GetDirectorySize and DeleteOldFiles, a failed PROPFIND records an exception, and that
        /// level contributes nothing.
        /// </summary>
        private async Task<List<WebDavRemoteItem>> GetAllFiles(IWebDavClientAdapter client, string path, List<Exception> exceptions, bool includeDirectories, int timeoutSeconds)
        {
            Logging.Debug($"{GetType().Name}.GetAllFiles started - Path: {path}, IncludeDirectories: {includeDirectories}");
            var result = new List<WebDavRemoteItem>();
            try
            {
                var response = await ExecuteWithTimeoutAsync(
                    () => client.PropfindAsync(path, timeoutSeconds),
                    timeoutSeconds,
                    "GetAllFiles.Propfind",
                    path);
                if (!response.IsSuccessful)
                {
                    Logging.Debug($"{GetType().Name}.GetAllFiles - Propfind failed for path: {path}");
                    exceptions.Add(new Exception($"Propfind failed for path: {path}: {response.StatusCode}"));
                    return result;
                }
                Logging.Debug($"{GetType().Name}.GetAllFiles - Found {response.Resources.Count()} resources");

                foreach (var resource in response.Resources)
                {
                    // The requested folder's own entry is excluded by the same check as in
                    // GetDirectorySize.
                    if (!IsRequestedFolderEntry(resource.Uri, path)) // Exclude base directory
                    {
                        if (CheckIfDirectory(resource))
                        {
                            Logging.Debug($"{GetType().Name}.GetAllFiles - Recursing into directory: {resource.Uri}");
                            var subDirResults = await GetAllFiles(client, resource.Uri, exceptions, true, timeoutSeconds);
                            foreach (var subResult in subDirResults)
                            {
                                if (includeDirectories || !CheckIfDirectory(subResult))
                                {
                                    result.Add(subResult);
                                }
                            }
                            Logging.Debug($"{GetType().Name}.GetAllFiles - Added {subDirResults.Count} resources from subdirectory");
                        }
                        else
                        {
                            result.Add(resource);
                            Logging.Debug($"{GetType().Name}.GetAllFiles - Added file: {resource.Uri} ({resource.ContentLength ?? 0} bytes)");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GetAllFiles - Exception: {ex}");
                exceptions.Add(ex);
            }

            Logging.Debug($"{GetType().Name}.GetAllFiles completed - Total resources found: {result.Count}");
            return result;
        }

        /// <summary>
        /// Async iterator behind both listing methods. It creates its own adapter, which stays
        /// alive until enumeration finishes or the enumerator is disposed, fetches the whole tree
        /// through GetAllFiles before yielding anything, then yields each entry as a path relative
        /// to the remote folder with its size. Entries without a Uri are skipped, as are
        /// directories unless includeDirectories is true.
        /// </summary>
        private async IAsyncEnumerable<(string filePath, Bytes sizeInBytes)> GetFilesWithSizesAsync(List<Exception> exceptions, bool includeDirectories, int timeoutSeconds)
        {
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync started - RemotePath: {RemotePath}, IncludeDirectories: {includeDirectories}");
            using var client = CreateClientAdapter();
            var normalizedPath = NormalizePath(RemotePath);
            var baseUrl = $"{Url.TrimEnd('/')}/{normalizedPath.TrimStart('/')}";
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Base URL: {baseUrl}");

            var resources = await GetAllFiles(client, normalizedPath, exceptions, true, timeoutSeconds); // Get all items, filter later based on includeDirectories
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Retrieved {resources.Count} files from GetAllFiles");
            int processedFiles = 0;
            
            foreach (var resource in resources)
            {
                (string filePath, Bytes sizeInBytes)? result = null;
                // yield return is not allowed inside a try block that has a catch clause, so the
                // item is built into result inside the try and yielded afterwards; an exception
                // for one entry only drops that entry.
                try
                {
                    var uriString = resource.Uri;
                    if (string.IsNullOrEmpty(uriString))
                    {
                        continue; // Skip items without URI
                    }
                    
                    if (!includeDirectories && CheckIfDirectory(resource))
                    {
                        continue; // Skip directories if not including them
                    }
                    
                    // Convert full URI back to relative path
                    var relativePath = StorageHandlerWebDAV.NormalizeRelativePath(uriString, baseUrl, normalizedPath);
                    
                    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Processing file {processedFiles+1}/{resources.Count}: {relativePath}");
                    
                    // ContentLength is read in its own try, so a failure there still yields the
                    // entry with size 0.
                    var contentLength = 0L;
                    try
                    {
                        contentLength = resource.ContentLength ?? 0;
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Failed to read content length: {ex}");
                        exceptions.Add(ex);
                    }

                    result = (relativePath, new Bytes(contentLength));
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Exception processing file: {ex}");
                    exceptions.Add(ex);
                }

                if (result.HasValue)
                {
                    yield return result.Value;
                    // processedFiles counts only yielded items and feeds the progress and
                    // completion log messages.
                    processedFiles++;
                    await Task.Yield(); // Allow other tasks to run between yields
                }
            }
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync completed - Processed {processedFiles} files");
        }

        internal static string NormalizeRelativePath(string fullPath, string baseUrl, string normalizedRemotePath)
        {
            var normalizedFullPath = NormalizeUriPath(fullPath);
            var normalizedBasePath = NormalizeUriPath(baseUrl);
            var normalizedRemoteBasePath = NormalizeUriPath(normalizedRemotePath);

            // The second attempt covers hrefs given relative to the WebDAV root, e.g.
            // "backups/daily/db.zip" against remote path "backups/" gives "daily/db.zip".
            if (TryRemovePathPrefix(normalizedFullPath, normalizedBasePath, out var relativePath) ||
                TryRemovePathPrefix(normalizedFullPath, normalizedRemoteBasePath, out relativePath))
            {
                return relativePath;
            }

            // Fallback for hrefs under neither prefix: the href without scheme, host, query,
            // percent-encoding and outer slashes, e.g. "other/db.zip".
            return normalizedFullPath;
        }

        /// <summary>
        /// True when the resource is the folder that was requested, comparing decoded paths after
        /// resolving both the resource URI and the requested path against the base URL.
        /// </summary>
        private bool IsRequestedFolderEntry(string resourceUri, string requestedPath)
        {
            // Both values are resolved against the slash-terminated Url, so a relative requested
            // path such as "backups/" and an absolute-path href such as "/dav/backups/" become the
            // same absolute URI, while an absolute href is kept as given.
            var baseUri = new Uri(NormalizePath(Url));
            var requested = new Uri(baseUri, requestedPath);
            return NormalizeUriPath(new Uri(baseUri, resourceUri).AbsoluteUri).Equals(NormalizeUriPath(requested.AbsoluteUri), StringComparison.Ordinal);
        }

        private static string NormalizeUriPath(string value)
        {
            var path = value.Replace('\\', '/');

            // An absolute URI contributes only AbsolutePath, which drops scheme, host, port, query
            // and fragment; for http and https the parser also removes "." segments.
            if (Uri.TryCreate(path, UriKind.Absolute, out var uri))
            {
                path = uri.AbsolutePath;
            }
            else
            {
                var suffixIndex = path.IndexOfAny(['?', '#']);
                if (suffixIndex >= 0)
                {
                    path = path[..suffixIndex];
                }
            }

            // Decoding comes last, after query and fragment are cut, so an encoded "%3F" in a name
            // stays part of the path instead of being taken as a query.
            return Uri.UnescapeDataString(path).Trim('/');
        }

        /// <summary>
        /// Case-insensitive prefix removal that matches only at a segment boundary: prefix
        /// "dav/backups" turns "dav/backups/daily/db.zip" into "daily/db.zip" but does not match
        /// "dav/backups2/db.zip". An empty prefix never matches, and a path equal to the prefix
        /// matches with an empty relative path.
        /// </summary>
        private static bool TryRemovePathPrefix(string path, string prefix, out string relativePath)
        {
            relativePath = String.Empty;
            if (String.IsNullOrEmpty(prefix))
            {
                return false;
            }

            if (path.Equals(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var prefixWithBoundary = prefix.TrimEnd('/') + "/";
            if (!path.StartsWith(prefixWithBoundary, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            relativePath = path.Substring(prefixWithBoundary.Length);
            return true;
        }

        /// <summary>
        /// Projects each tuple to its path. await using disposes the inner enumerator even when the
        /// caller stops early, which runs the iterator's cleanup and disposes the client adapter
        /// created in GetFilesWithSizesAsync.
        /// </summary>
        private async IAsyncEnumerable<string> EnumerateFileNames(IAsyncEnumerable<(string filePath, Bytes sizeInBytes)> source)
        {
            await using var enumerator = source.GetAsyncEnumerator();
            while (await enumerator.MoveNextAsync())
            {
                yield return enumerator.Current.filePath;
            }
        }

        /// <summary>
        /// Logs and returns the server's directory flag; every directory decision in the walks
        /// above goes through this method.
        /// </summary>
        private bool CheckIfDirectory(WebDavRemoteItem resource)
        {
            Logging.Debug($"{GetType().Name}.CheckIfDirectory - URI: {resource.Uri}, IsDirectory: {resource.IsDirectory}");
            return resource.IsDirectory;
        }

        /// <summary>
        /// Dates a remote file for both cleanups: a timestamp parsed from the file name takes
        /// precedence, then the server's LastModified, then DateTime.MaxValue. Path.GetFileName
        /// takes the text after the last slash of the href, without decoding percent-encoding.
        /// </summary>
        private DateTime GetFileDateTime(WebDavRemoteItem resource)
        {
            var fileName = System.IO.Path.GetFileName(resource.Uri);
            Logging.Debug($"{GetType().Name}.GetFileDateTime started - File: {fileName}");
            
            // Try to extract from filename first
            var fileNameDateTime = TargetStorage.ExtractDateTimeFromFileName(fileName);
            // A null result means no date was found in the name, and the WebDAV property is tried
            // next.
            if (fileNameDateTime != null)
            {
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Using filename date: {fileNameDateTime.Value:yyyy-MM-dd HH:mm:ss}");
                return fileNameDateTime.Value;
            }
            
            // Fall back to WebDAV properties
            if (resource.LastModified != null)
            {
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Using WebDAV last modified: {resource.LastModified.Value:yyyy-MM-dd HH:mm:ss}");
                return resource.LastModified.Value;
            }
                
            
            // If no timestamp available, return the latest possible date so the file is never treated as old
            Logging.Debug($"{GetType().Name}.GetFileDateTime - Using fallback MaxValue");
            // MaxValue keeps undated files out of age-based deletion and places them last in the
            // oldest-first order of space-based cleanup.
            return DateTime.MaxValue;
        }

        #endregion
    }
}
