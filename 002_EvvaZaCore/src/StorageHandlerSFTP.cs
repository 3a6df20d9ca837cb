/*
 * Stores, lists, measures, moves, downloads and prunes backup files on an SFTP server, with every
 * path taken as relative to the configured RemotePath. Each public operation builds its own client
 * adapter through CreateClientAdapter, connects, works, and disconnects in a finally block, so no
 * connection is shared between calls or kept on the instance. Failures are not thrown to the
 * caller: they are collected in a per-call exception list and returned inside FailableReturn next
 * to the value. Private recursive helpers walk the remote tree to sum sizes, gather files or
 * delete files by date, and GetFileDateTime decides each file's age for both cleanup strategies.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;
using Renci.SshNet;

namespace EvvaZa.Core;

/// <summary>
/// SFTP destination handler implementation using SSH.NET
/// </summary>
public class StorageHandlerSFTP : IStorageHandler
{
    #region IStorageHandler implementation

    /// <summary>
    /// Display name for this storage method
    /// </summary>
    [JsonIgnore]
    public string Name => Properties.Resources.SFTP;

    /// <summary>
    /// Each destination needs a host address for the SFTP server.
    /// </summary>
    public required string Host { get; set; }

    /// <summary>
    /// Each destination needs a user name for authentication.
    /// </summary>
    public required string User { get; set; }

    /// <summary>
    /// Each destination needs a password for authentication.
    /// </summary>
    public required SecretString Password { get; set; }

    /// <summary>
    /// Each destination needs a remote path for storage.
    /// </summary>
    public required string RemotePath { get; set; }
    
    /// <summary>
    /// Normalizes a remote path for SFTP (converts backslashes to forward slashes and ensures trailing slash)
    /// </summary>
    /// <param name="path">The path to normalize</param>
    /// <returns>Normalized path with forward slashes and trailing slash for directories</returns>
    private string NormalizePath(string path) {
        // Both separators are turned into forward slashes and exactly one trailing slash is
        // ensured, so callers can append a relative name directly. For example "backups\daily"
        // becomes "backups/daily/", "/data/" stays unchanged, and an empty input becomes "/".
        // Doubled slashes inside the path are kept as they are.
        Logging.Debug($"{GetType().Name}.NormalizePath started - Input path: {path}");
        
        // Convert backslashes to forward slashes for SFTP
        var normalized = path.Replace('\\', '/');
        
        // Ensure directory paths end with slash if they don't already
        if (!normalized.EndsWith('/')) {
            // Without this slash, concatenating RemotePath "base" with "a.zip" would give
            // "basea.zip" instead of "base/a.zip".
            normalized += '/';
        }
        
        Logging.Debug($"{GetType().Name}.NormalizePath completed - Normalized path: {normalized}");
        // Every public method runs RemotePath through here before appending a file name or
        // listing, so all of them agree on the same base prefix that GetFilesWithSizesAsync later
        // strips again.
        return normalized;
    }
    
    /// <summary>
    /// Creates a new SFTP client with the configured settings
    /// </summary>
    /// <param name="timeoutSeconds">Timeout in seconds for the connection</param>
    /// <returns>A configured SFTP client instance</returns>
    protected virtual SftpClient CreateClient(int timeoutSeconds)
    {
        // Host, User and Password are read at the moment the client is created, so changing these
        // properties affects only the clients built after the change.
        Logging.Debug($"{GetType().Name}.CreateClient started - Host: {Host}, User: {User}");
        
        // The password is turned into a plain string through SecretString's explicit conversion
        // only here, where SSH.NET needs it for password authentication.
        var client = new SftpClient(Host, User, (string)Password);
        
        // Set connection timeout if specified
        if (timeoutSeconds > 0)
        {
            // A timeout of zero or less skips this block and leaves SSH.NET's own default timeouts
            // on the client. A positive value is applied to both the connection handshake and each
            // later operation, so 30 means up to 30 seconds for connecting and another 30 for
            // every single request.
            var timeout = TimeSpan.FromSeconds(timeoutSeconds);
            client.ConnectionInfo.Timeout = timeout;
            client.OperationTimeout = timeout;
        }
        
        Logging.Debug($"{GetType().Name}.CreateClient completed - Client created");
        return client;
    }
    
    /// <summary>
    /// Connects the specified SFTP client and performs any initialization needed
    /// </summary>
    /// <param name="client">The SFTP client to connect</param>
    protected virtual void ConnectClient(SftpClient client)
    {
        // Virtual so a derived class can add steps around connecting. CreateClientAdapter hands
        // this method to the adapter as a delegate rather than calling it directly.
        client.Connect();
    }

    /// <summary>
    /// Creates a client adapter that wraps SftpClient to match the simplified interface
    /// </summary>
    /// <param name="timeoutSeconds">Timeout in seconds for the connection</param>
    /// <returns>An ISftpClientAdapter instance</returns>
    protected virtual ISftpClientAdapter CreateClientAdapter(int timeoutSeconds)
    {
        // Every public operation and GetFilesWithSizesAsync obtain their client only through this
        // method, so overriding it replaces the transport for all of them. Each call creates a
        // new, unconnected SftpClient, and the caller owns the adapter and disposes it.
        return new SshNetSftpClientAdapter(CreateClient(timeoutSeconds), ConnectClient);
    }

    #region Streamable

    /// <summary>
    /// Stores a file via SFTP asynchronously
    /// </summary>
    /// <param name="source">Local source file path</param>
    /// <param name="destination">Remote destination file path</param>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>A file object which is not accessed again in this software.</returns>
    public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
    {
        // The list is created outside Task.Run and captured by the lambda. It gathers failures
        // from every stage, and its final count alone decides success.
        var exceptionList = new List<Exception>();
        // The upload itself is synchronous, so it runs on a pool thread and the caller gets back a
        // task that it can await.
        return Task.Run(() =>
        {
            try
            {
                Logging.Debug($"SFTP StoreFileAsync started - Source: {source}, Destination: {destination}");
                // destination is relative to RemotePath, for example "sub\a.zip" with RemotePath
                // "backups" ends up as "backups/sub/a.zip".
                var timeout = timeoutInSeconds;
                // normalize backslashes in destination to forward slashes for SFTP
                var remoteDestination = destination.Replace('\\', '/');
                
                // This sits inside the outer try, so a failure while creating or disposing the
                // adapter is caught below. The inner finally disconnects before the using
                // declaration disposes the adapter at the end of the lambda.
                using var client = CreateClientAdapter(timeout);
                try
                {
                    Logging.Debug($"SFTP StoreFileAsync - Connecting to {Host}");
                    client.Connect();
                    Logging.Debug($"SFTP StoreFileAsync - Connected successfully");

                    // Combine remote base path with destination
                    var fullDestination = $"{NormalizePath(RemotePath)}{remoteDestination}";
                    // The parent folder is taken from the combined path. Path.GetDirectoryName can
                    // return backslashes on Windows, which is why its result is converted back to
                    // forward slashes on the next line.
                    Logging.Debug($"SFTP StoreFileAsync - Full remote path: {fullDestination}");
                    
                    // Ensure remote directory structure exists
                    var remoteDir = System.IO.Path.GetDirectoryName(fullDestination)?.Replace('\\', '/') ?? string.Empty;
                    // A path with no directory part gives an empty string, and then no directory
                    // creation is attempted. A failure here is recorded, but the upload is still
                    // attempted, so the result is false even if the upload itself then works.
                    if (!String.IsNullOrEmpty(remoteDir)) {
                        try {
                            Logging.Debug($"SFTP StoreFileAsync - Ensuring directory exists: {remoteDir}");
                            EnsureDirectoryExists(client, remoteDir);
                            Logging.Debug($"SFTP StoreFileAsync - Directory structure ensured");
                        } catch (Exception ex) {
                            Logging.Debug(ex);
                            Logging.Debug($"SFTP StoreFileAsync - Failed to ensure directory: {ex}");
                            exceptionList.Add(ex);
                        }
                    }

                    // Upload the file using the SFTP client - it manages streams internally
                    Logging.Debug($"SFTP StoreFileAsync - Starting file transfer");
                    // The local file is opened read-only and wrapped by
                    // TargetTransferSpeedLimitedStream.Wrap. The using block releases the local
                    // file once the upload returns or throws, before the finally block
                    // disconnects.
                    using (var fileStream = TargetTransferSpeedLimitedStream.Wrap(new FileStream(source, FileMode.Open, FileAccess.Read)))
                    {
                        var fileSize = fileStream.Length;
                        Logging.Debug($"SFTP StoreFileAsync - File size: {fileSize} bytes");
                        // If the remote file already exists, the adapter's UploadFile call decides
                        // what happens to it. Any exception from the transfer lands in the inner
                        // catch and marks the call as failed.
                        client.UploadFile(fileStream, fullDestination);
                        Logging.Debug($"SFTP StoreFileAsync - File transfer completed successfully");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"SFTP StoreFileAsync - Exception during file transfer: {ex}");
                    exceptionList.Add(ex);
                }
                finally
                {
                    // Disconnect if client is still connected
                    if (client.IsConnected)
                    {
                        Logging.Debug($"SFTP StoreFileAsync - Disconnecting");
                        // Disconnect runs only while the adapter still reports a connection. If
                        // Connect failed, it is skipped, and the exception from Connect is already
                        // in the list.
                        client.Disconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch receives failures from outside the inner try, such as creating
                // the adapter, disposing it, or throwing during Disconnect in the finally.
                Logging.Debug(ex);
                Logging.Debug($"SFTP StoreFileAsync - Exception: {ex}");
                exceptionList.Add(ex);
            }

            // Success means no exception at all was collected, including the non-fatal directory
            // creation failure above. The same list is returned so the caller can see why the call
            // failed.
            var success = exceptionList.Count == 0;
            Logging.Debug($"SFTP StoreFileAsync completed - Success: {success}");
            return new FailableReturn<bool>(success, exceptionList);
        });
    }
    #endregion

    #region Checkable

    /// <summary>
    /// Checks whether the SFTP storage is available (i.e. has been configured correctly and is reachable).
    /// </summary>
    /// <returns>True, if the remote path exists or could be created, false otherwise, together with possible exceptions.</returns>
    public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
    {
        // The list is captured by the task and returned in every outcome. A missing directory that
        // could not be created shows up as false together with its exceptions.
        var exceptionList = new List<Exception>();
        
        return Task.Run(() =>
        {
            var timeout = timeoutInSeconds;
            // The adapter is created before the try, so an exception from CreateClientAdapter
            // faults the returned task instead of being added to exceptionList. The finally
            // disconnects before the using declaration disposes the adapter.
            using var client = CreateClientAdapter(timeout);
            try
            {
                Logging.Debug($"SFTP IsStorageAvailableAsync - Checking availability for {Host}:{RemotePath}");
                client.Connect();
                // A missing base path is not treated as a failure: the code first tries to create
                // it, and the storage counts as available if that works.
                var normalizedPath = NormalizePath(RemotePath);
                Logging.Debug($"SFTP IsStorageAvailableAsync - Checking if path exists: {normalizedPath}");
                var pathExists = client.Exists(normalizedPath);
                
                if (!pathExists)
                {
                    Logging.Debug($"SFTP IsStorageAvailableAsync - Path doesn't exist, attempting to create: {normalizedPath}");
                    try
                    {
                        // EnsureDirectoryExists swallows the failure of each single path segment,
                        // so it cannot report whether creation worked. The Exists call on the next
                        // line is what actually decides the result.
                        EnsureDirectoryExists(client, normalizedPath);
                        pathExists = client.Exists(normalizedPath);
                        Logging.Debug($"SFTP IsStorageAvailableAsync - After creation attempt - Path exists: {pathExists}");
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Debug($"SFTP IsStorageAvailableAsync - Failed to create directory: {ex}");
                        exceptionList.Add(ex);
                    }
                }
                else
                {
                    Logging.Debug($"SFTP IsStorageAvailableAsync - Path already exists");
                }
                
                // The value is true only if the path existed or exists after the creation attempt.
                // The exception list may still be non-empty when the value is false.
                return new FailableReturn<bool>(pathExists, exceptionList);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"SFTP IsStorageAvailableAsync - Exception: {ex}");
                exceptionList.Add(ex);
                // This covers failures in Connect and in the first Exists call. Such a failure
                // makes the storage unavailable, and the exception is returned with the false
                // value.
                return new FailableReturn<bool>(false, exceptionList);
            }
            finally
            {
                // Disconnect if client is still connected
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }
        });
    }

    #endregion

    #region Limitable

    /// <summary>
    /// Gets the used storage in Bytes
    /// </summary>
    /// <returns>Storage size in Bytes and exceptions</returns>
    public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
    {
        var exceptionList = new List<Exception>();
        
        return Task.Run(() =>
        {
            // This stays 0 if Connect or Exists throws, so a failed call reports zero bytes
            // together with the exception instead of a partial count.
            var usedStorage = 0L;
            var timeout = timeoutInSeconds;
            using var client = CreateClientAdapter(timeout);
            try
            {
                Logging.Debug($"SFTP GetUsedStorageAsync - Starting calculation for: {RemotePath}");
                client.Connect();
                var normalizedPath = NormalizePath(RemotePath);

                // A base path that does not exist is reported as zero used bytes with no
                // exception, which callers cannot tell apart from an empty directory.
                if (!client.Exists(normalizedPath))
                {
                    Logging.Debug($"SFTP GetUsedStorageAsync - Path does not exist: {normalizedPath}");
                    return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                }

                // GetDirectorySize adds its own failures to exceptionList and keeps going, so the
                // returned total can be partial. A subfolder that cannot be listed simply adds 0
                // to the total.
                usedStorage = GetDirectorySize(client, normalizedPath, exceptionList);
                Logging.Debug($"SFTP GetUsedStorageAsync - Total size: {usedStorage} bytes");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"SFTP GetUsedStorageAsync - Exception: {ex}");
                exceptionList.Add(ex);
            }
            finally
            {
                // Disconnect if client is still connected
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }

            // The returned value and the exceptions can both be present: for example 500 bytes
            // counted plus one listing error means at least 500 bytes are in use.
            return new FailableReturn<Bytes>(new Bytes(usedStorage), exceptionList);
        });
    }

    /// <summary>
    /// Cleanup oldest permitted files in cloud - i.e. as many as possible, as long as creation date
    /// is not older than oldestPermittedCreationTime. No files are deleted in case a file is newer.
    /// </summary>
    /// <param name="oldestPermittedCreationTime">Timestamp of oldest permitted file in cloud storage</param>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>True, if cleanup was successful, false otherwise. There might be negative cases (i.e. no permitted timestamp reached), which are still a success.</returns>
    public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
    {
        var exceptionList = new List<Exception>();
        // The count is declared outside the lambda so the task body can set it and the final
        // return can read it after the try/finally.
        var deletedFilesCount = 0;

        return Task.Run(() =>
        {
            var timeout = timeoutInSeconds;
            using var client = CreateClientAdapter(timeout);
            try
            {
                Logging.Debug($"SFTP CleanupOldFilesAsync - Starting cleanup, oldest permitted: {oldestPermittedCreationTime:yyyy-MM-dd HH:mm:ss}");
                client.Connect();
                var normalizedPath = NormalizePath(RemotePath);

                // Files are only deleted below the normalized base path, and a missing base path
                // is neither created nor treated as an error.
                if (client.Exists(normalizedPath))
                {
                    deletedFilesCount = DeleteOldFiles(client, normalizedPath, oldestPermittedCreationTime, exceptionList);
                    Logging.Debug($"SFTP CleanupOldFilesAsync - Deleted {deletedFilesCount} files");
                }
                else
                {
                    Logging.Debug($"SFTP CleanupOldFilesAsync - Path does not exist: {normalizedPath}");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"SFTP CleanupOldFilesAsync - Exception: {ex}");
                exceptionList.Add(ex);
            }
            finally
            {
                // Disconnect if client is still connected
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }

            // The boolean in CleanupResult is deletedFilesCount > 0, so a run that found nothing
            // old enough reports false with an empty exception list. Callers must look at the
            // exceptions to tell a failure from having nothing to delete.
            return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
        });
    }

    /// <summary>
    /// Cleanup enough space oldest files to free up requested storage space in cloud - i.e. as many as permitted and necessary to reach the storageSpaceToBeFreedUp.
    /// </summary>
    /// <param name="storageSpaceToBeFreedUp">How much space should be freed up.</param>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>True, if cleanup was successful, false otherwise.</returns>
    public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
    {
        var exceptionList = new List<Exception>();

        return Task.Run(() =>
        {
            var timeout = timeoutInSeconds;
            using var client = CreateClientAdapter(timeout);
            try
            {
                client.Connect();
                // The target is handled as a plain long, and deleted sizes are added to a counter
                // that is compared against it after each deletion.
                var targetBytes = storageSpaceToBeFreedUp.ToLong();
                Logging.Debug($"SFTP CleanupOldFilesAsync - Starting cleanup to free {targetBytes} bytes");
                
                var deletedBytes = 0L;
                var deletedFilesCount = 0;
                
                // Get list of all files sorted by date (oldest first)
                List<SftpRemoteItem> files = [];
                // GetAllFiles catches its own listing errors, so this catch only sees failures
                // from sorting or materializing. In that case files stays empty and the loop below
                // deletes nothing.
                try
                {
                    // Files are ordered oldest first by GetFileDateTime, so files with dates in
                    // their names sort by that date. Files with no known date get
                    // DateTime.MaxValue and come last, which means they are deleted only if
                    // everything older was not enough.
                    files = GetAllFiles(client, NormalizePath(RemotePath), exceptionList)
                        .Where(f => !f.IsDirectory)
                        .OrderBy(f => GetFileDateTime(f))
                        .ToList();
                    Logging.Debug($"SFTP CleanupOldFilesAsync - Found {files.Count} files to process");
                }
                catch (Exception ex2)
                {
                    Logging.Debug(ex2);
                    Logging.Debug($"SFTP CleanupOldFilesAsync - Exception getting files: {ex2}");
                    exceptionList.Add(ex2);
                }

                // Delete files until we've freed enough space
                foreach (var file in files)
                {
                    // A file that fails to delete is logged and skipped without adding to the
                    // freed total, and the next older file is tried instead.
                    try
                    {
                        var fileSize = file.Length;
                        Logging.Debug($"SFTP CleanupOldFilesAsync - Attempting to delete: {file.FullName} ({fileSize} bytes)");
                        
                        // Delete file
                        client.DeleteFile(file.FullName);
                        
                        // The size comes from the directory listing, not from the server after
                        // deletion, so the freed total is the sum of listed lengths.
                        deletedBytes += fileSize;
                        deletedFilesCount++;
                        
                        Logging.Debug($"SFTP CleanupOldFilesAsync - Deleted successfully. Total freed: {deletedBytes} bytes");
                        
                        // Check if we've freed enough space
                        if (deletedBytes >= targetBytes)
                        {
                            Logging.Debug($"SFTP CleanupOldFilesAsync - Target space freed. Deleted {deletedFilesCount} files");
                            // The check happens only after a deletion, so at least one file is
                            // deleted whenever any exist, even if the target is 0. Example: target
                            // 150, files of 100 and 80 bytes: after the first, 100 < 150; after
                            // the second, 180 >= 150, so it returns true with a count of 2.
                            return new FailableReturn<CleanupResult>(new CleanupResult(true, deletedFilesCount), exceptionList);
                        }
                    }
                    catch (Exception ex2)
                    {
                        Logging.Debug(ex2);
                        Logging.Debug($"SFTP CleanupOldFilesAsync - Exception deleting file: {ex2}");
                        exceptionList.Add(ex2);
                    }
                }

                Logging.Debug($"SFTP CleanupOldFilesAsync - Completed. Deleted {deletedFilesCount} files, freed {deletedBytes} bytes");
                // This is reached when the files ran out before the target was met. The flag is
                // still true if anything was deleted, so callers must compare against their own
                // target if they need to know whether enough space was freed.
                return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"SFTP CleanupOldFilesAsync - Exception: {ex}");
                exceptionList.Add(ex);
                // This path covers failures in Connect or in reading the target. Deletions already
                // made in the loop are not reported here, because the loop catches its own
                // exceptions and cannot reach this line.
                return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
            }
            finally
            {
                // Disconnect if client is still connected
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }
        });
    }

    #endregion

    #region Listable

    /// <summary>
    /// Lists all files in the storage asynchronously
    /// </summary>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>List of file names and possible exceptions</returns>
    public Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
    {
        // Nothing connects here. The work happens only when the caller enumerates the returned
        // sequence.
        Logging.Debug($"{GetType().Name}.ListFilesAsync started - RemotePath: {RemotePath}");
        var exceptionList = new List<Exception>();
        var timeout = timeoutInSeconds;
        // The same exceptionList instance is shared with the lazy enumerator, which adds to it
        // during enumeration.
        var fileEnumerable = GetFilesWithSizesAsync(exceptionList, timeout);
        var fileNamesEnumerable = EnumerateFileNames(fileEnumerable);
        Logging.Debug($"{GetType().Name}.ListFilesAsync completed - Created async enumerable");
        
        // At this moment the exception list is always empty. Connection and listing errors appear
        // in it only after the caller has enumerated the sequence, so it must be checked after
        // enumeration, not before.
        return Task.FromResult(new FailableReturn<IAsyncEnumerable<string>>(fileNamesEnumerable, exceptionList));
    }

    /// <summary>
    /// Lists all files with byte size in the storage asynchronously
    /// </summary>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>List of files with sizes and possible exceptions</returns>
    public Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
    {
        Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync started - RemotePath: {RemotePath}");
        var exceptionList = new List<Exception>();
        var timeout = timeoutInSeconds;
        // This is the same lazy enumerator as in ListFilesAsync, but without the projection, so
        // each item carries both the relative path and the size.
        var fileEnumerable = GetFilesWithSizesAsync(exceptionList, timeout);
        Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync completed - Created async enumerable");
        
        // Tuple element names don't affect the conversion, so the enumerable declared with Size is
        // returned as the FileSize-named type. Exceptions again fill in only during enumeration.
        return Task.FromResult(new FailableReturn<IAsyncEnumerable<(string FileName, Bytes Size)>>(fileEnumerable, exceptionList));
    }

    /// <summary>
    /// Downloads a file from the SFTP server to a local temporary path asynchronously
    /// </summary>
    /// <param name="fileName">Name of the file to download</param>
    /// <param name="localTempPath">Local path where the file should be saved temporarily</param>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>True if successful, false otherwise</returns>
    public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
    {
        var exceptionList = new List<Exception>();
        
        // The async lambda contains no await, so it runs synchronously on the pool thread, and
        // Task.Run unwraps the inner task for the caller.
        return Task.Run(async () =>
        {
            var timeout = timeoutInSeconds;
            using var client = CreateClientAdapter(timeout);
            try
            {
                Logging.Debug($"SFTP DownloadFileAsync - Downloading {fileName} to {localTempPath}");
                client.Connect();
                Logging.Debug($"SFTP DownloadFileAsync - Connected to server");
                
                // Normalize remote file path (convert backslashes to forward slashes)
                var remoteFilePath = NormalizePath(RemotePath) + fileName.Replace('\\', '/');
                // fileName is relative to RemotePath, in the same form that ListFilesAsync yields,
                // for example "sub/a.zip" under base "/backups/" becomes "/backups/sub/a.zip".
                Logging.Debug($"SFTP DownloadFileAsync - Remote file path: {remoteFilePath}");
                
                // Check if the file exists on the remote server
                if (!client.Exists(remoteFilePath))
                {
                    Logging.Debug($"SFTP DownloadFileAsync - Remote file not found: {remoteFilePath}");
                    // A missing remote file is reported as false with a FileNotFoundException
                    // instead of being thrown, and no local file is created in that case.
                    exceptionList.Add(new FileNotFoundException($"Remote file not found: {remoteFilePath}"));
                    return new FailableReturn<bool>(false, exceptionList);
                }
                
                Logging.Debug($"SFTP DownloadFileAsync - Remote file exists");
                
                // Ensure the local directory exists
                var localDirectory = System.IO.Path.GetDirectoryName(localTempPath);
                // GetDirectoryName returns null or an empty string for a bare file name or a root
                // path, and then the current directory is used as it is.
                if (!String.IsNullOrEmpty(localDirectory))
                {
                    // CreateDirectory creates all missing parent folders and does nothing if the
                    // folder already exists.
                    System.IO.Directory.CreateDirectory(localDirectory);
                }
                
                Logging.Debug($"SFTP DownloadFileAsync - Starting download");
                // Download the file
                using (var fileStream = System.IO.File.Create(localTempPath))
                {
                    // File.Create above truncates any existing local file, so the local copy
                    // always holds exactly what this download wrote. The using block closes it
                    // before the success result is returned.
                    client.DownloadFile(remoteFilePath, fileStream);
                    Logging.Debug($"SFTP DownloadFileAsync - Downloaded {fileStream.Length} bytes");
                }
                
                Logging.Debug($"SFTP DownloadFileAsync - Download completed successfully");
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"SFTP DownloadFileAsync - Exception: {ex}");
                exceptionList.Add(ex);
                return new FailableReturn<bool>(false, exceptionList);
            }
            finally
            {
                // Disconnect if client is still connected
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }
        });
    }
    
    /// <summary>
    /// Gets the size of a file in bytes
    /// </summary>
    /// <param name="fileName">Name of the file to get size for</param>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>File size in bytes and possible exceptions</returns>
    public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
    {
        var exceptionList = new List<Exception>();
        
        return Task.Run(() =>
        {
            var timeout = timeoutInSeconds;
            using var client = CreateClientAdapter(timeout);
                try
                {
                    Logging.Debug($"SFTP GetFileSizeAsync - Getting size for: {fileName}");
                    client.Connect();
                    
                    // Normalize remote file path (convert backslashes to forward slashes)
                    var remoteFilePath = NormalizePath(RemotePath) + fileName.Replace('\\', '/');
                    Logging.Debug($"SFTP GetFileSizeAsync - Remote file path: {remoteFilePath}");
                    
                    // Check if the file exists on the remote server
                    if (!client.Exists(remoteFilePath))
                    {
                        Logging.Debug($"SFTP GetFileSizeAsync - File not found: {remoteFilePath}");
                        exceptionList.Add(new FileNotFoundException($"Remote file not found: {remoteFilePath}"));
                        // A missing file gives size 0 plus a FileNotFoundException. Only the
                        // exception list tells this case apart from a real empty file.
                        return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                    }
                    
                    // Get the file size
                    var fileSize = client.GetFileSize(remoteFilePath);
                    Logging.Debug($"SFTP GetFileSizeAsync - File size: {fileSize} bytes");
                    
                    // The size comes from the adapter's GetFileSize call on the full remote path
                    // and is wrapped in Bytes without any conversion.
                    return new FailableReturn<Bytes>(new Bytes(fileSize), exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"SFTP GetFileSizeAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                }
                finally
                {
                    // Disconnect if client is still connected
                    if (client.IsConnected)
                    {
                        client.Disconnect();
                    }
                }
        });
    }
    
    /// <summary>
    /// Deletes a file from the storage asynchronously
    /// </summary>
    /// <param name="fileName">Name of the file to delete</param>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>True if successful, false otherwise</returns>
    public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
    {
        var exceptionList = new List<Exception>();
        
        return Task.Run(() =>
        {
            var timeout = timeoutInSeconds;
            using var client = CreateClientAdapter(timeout);
            try
            {
                Logging.Debug($"SFTP DeleteFileAsync started - FileName: {fileName}");
                client.Connect();
                
                // Normalize remote file path
                var remoteFilePath = fileName.Replace('\\', '/');
                // The relative name is appended to the normalized base, so "sub\a.zip" becomes
                // "<base>/sub/a.zip".
                var normalizedPath = NormalizePath(RemotePath) + remoteFilePath;
                
                // Check if file exists
                if (!client.Exists(normalizedPath))
                {
                    Logging.Debug($"SFTP DeleteFileAsync - File not found, treating as success: {normalizedPath}");
                    // Deletion is idempotent: a file that is already gone counts as success with
                    // no exception, so calling this again after a successful delete still returns
                    // true.
                    return new FailableReturn<bool>(true, exceptionList); // Already deleted
                }
                
                // Delete the file
                client.DeleteFile(normalizedPath);
                Logging.Debug($"SFTP DeleteFileAsync - Deleted successfully");
                // Only failures thrown by Connect, Exists or DeleteFile make the result false.
                // Each of them lands in the catch below together with its exception.
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"SFTP DeleteFileAsync - Exception: {ex}");
                exceptionList.Add(ex);
                return new FailableReturn<bool>(false, exceptionList);
            }
            finally
            {
                // Disconnect if client is still connected
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }
        });
    }
    
    /// <summary>
    /// Moves a file within the storage asynchronously
    /// </summary>
    /// <param name="sourceFileName">Source file name with directory structure</param>
    /// <param name="destinationFileName">Destination file name with directory structure</param>
    /// <param name="timeoutInSeconds">Operation timeout in seconds</param>
    /// <returns>True if successful, false otherwise</returns>
    public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
    {
        var exceptionList = new List<Exception>();

        return Task.Run(() =>
        {
            var timeout = timeoutInSeconds;
            using var client = CreateClientAdapter(timeout);
            try
            {
                Logging.Debug($"SFTP MoveFileAsync started - Source: {sourceFileName}, Destination: {destinationFileName}");
                client.Connect();
                
                // Normalize paths
                var normalizedBasePath = NormalizePath(RemotePath);
                var remoteSourceFilePath = sourceFileName.Replace('\\', '/');
                var remoteDestinationFilePath = destinationFileName.Replace('\\', '/');
                
                // Both names are relative to the same normalized base, so a move never leaves
                // RemotePath.
                var sourcePath = normalizedBasePath + remoteSourceFilePath;
                var destinationPath = normalizedBasePath + remoteDestinationFilePath;
                
                // Ensure destination directory exists
                var destinationDir = System.IO.Path.GetDirectoryName(destinationPath)?.Replace('\\', '/') ?? string.Empty;
                // The destination folder is created before the source is checked, so a call with a
                // missing source can still leave new, empty folders behind.
                if (!String.IsNullOrEmpty(destinationDir))
                {
                    EnsureDirectoryExists(client, destinationDir);
                }
                
                // Check if source file exists
                if (!client.Exists(sourcePath))
                {
                    // A missing source is reported as false with a FileNotFoundException, and the
                    // destination is left untouched.
                    exceptionList.Add(new FileNotFoundException($"Source file not found: {sourcePath}"));
                    return new FailableReturn<bool>(false, exceptionList);
                }
                
                // Check if destination already exists and delete it to avoid conflicts
                if (client.Exists(destinationPath))
                {
                    // An existing destination is deleted first, so the rename that follows never
                    // finds a file with the target name. Between these two calls the destination
                    // name briefly does not exist, and if the rename fails, the old destination
                    // stays deleted.
                    client.DeleteFile(destinationPath);
                }
                
                // Perform the rename operation
                client.RenameFile(sourcePath, destinationPath);
                Logging.Debug($"SFTP MoveFileAsync - Move completed successfully");
                // True only after RenameFile returned without throwing. Any exception along the
                // way is returned as false with the exception.
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"SFTP MoveFileAsync - Exception: {ex}");
                exceptionList.Add(ex);
                return new FailableReturn<bool>(false, exceptionList);
            }
            finally
            {
                // Disconnect if client is still connected
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }
        });
    }

    #endregion

    #endregion

    #region private helper functions

    /// <summary>
    /// Helper method to ensure a remote directory exists by creating all necessary parent directories
    /// </summary>
    /// <param name="client">The SFTP client adapter</param>
    /// <param name="path">Full path to the directory that should exist, using forward slashes</param>
    private void EnsureDirectoryExists(ISftpClientAdapter client, string path)
    {
        // Empty segments from leading, trailing or doubled slashes are dropped, so "/a//b/" gives
        // the segments "a" and "b".
        var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        // This starting value is overwritten right below, depending on whether the path is
        // absolute.
        var currentPath = "/";
        
        Logging.Debug($"SFTP EnsureDirectoryExists - Starting for path: {path}");
        
        // If the path is absolute (starts with /), we need to maintain that
        if (path.StartsWith('/'))
        {
            // An absolute path keeps its leading slash, so "/a/b" is built up as "/a/" and then
            // "/a/b/". A relative "a/b" becomes "a/" and then "a/b/", which the server resolves
            // against its working directory.
            currentPath = "/";
        }
        else
        {
            // For relative paths, start with empty string and don't add leading slash yet
            currentPath = "";
        }

        // Each ancestor is checked and created from the top down, because creating a directory
        // needs its parent to exist. For the path "/" there are no segments and nothing is
        // checked.
        for (int i = 0; i < parts.Length; i++)
        {
            // Each step adds one segment to the prefix built so far, so the path checked always
            // ends in a slash.
            currentPath = currentPath + parts[i] + "/";  // Always append a trailing slash for directory creation
            
            Logging.Debug($"SFTP EnsureDirectoryExists - Checking: {currentPath}");
            
            try
            {
                // Existing segments are left alone, so calling this again on a complete path only
                // performs Exists checks.
                if (!client.Exists(currentPath))
                {
                    Logging.Debug($"SFTP EnsureDirectoryExists - Creating directory: {currentPath}");
                    client.CreateDirectory(currentPath);
                    Logging.Debug($"SFTP EnsureDirectoryExists - Directory created successfully");
                }
                else
                {
                    Logging.Debug($"SFTP EnsureDirectoryExists - Directory already exists");
                }
            }
            catch (Exception ex)
            {
                // A failure is logged but not rethrown, and the loop goes on to deeper segments.
                // Callers therefore learn about a missing directory only when a later operation on
                // it fails.
                Logging.Debug(ex);
                Logging.Debug($"SFTP EnsureDirectoryExists - Failed to create directory: {ex}");
                // Directory might already exist, continue
            }
        }
    }

    /// <summary>
    /// Helper method to recursively get total size of a directory in bytes
    /// </summary>
    private long GetDirectorySize(ISftpClientAdapter client, string path, List<Exception> exceptions)
    {
        // The total is a long, so sums above 2 GB don't overflow. Each level of recursion returns
        // its own subtotal, which the caller adds to its own.
        long size = 0;

        try
        {
            Logging.Debug($"SFTP GetDirectorySize - Calculating size for: {path}");
            // If the listing fails, the outer catch records it and this level returns 0, so a
            // folder that cannot be read counts as empty.
            var items = client.ListDirectory(path);

            foreach (var item in items)
            {
                try
                {
                    // SFTP listings can include "." and ".." entries. Recursing into them would
                    // visit the same folder or its parent again and again without end.
                    if (item.IsDirectory)
                    {
                        // skip current and parent directory entries
                        if (item.Name is "." or "..") {
                            continue;
                        }
                    }

                    if (item.IsDirectory)
                    {
                        // Recursively calculate subdirectory size
                        Logging.Debug($"SFTP GetDirectorySize - Recursing into directory: {item.FullName}");
                        // Recursion uses the entry's FullName from the listing, so nesting depth
                        // is limited only by the call stack.
                        size += GetDirectorySize(client, item.FullName, exceptions);
                    }
                    else
                    {
                        // A failure on a single entry is recorded by the catch below, and the
                        // remaining entries still count toward the total.
                        var itemSize = item.Length;
                        size += itemSize;
                        Logging.Debug($"SFTP GetDirectorySize - File {item.Name}: {itemSize} bytes");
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
            // Failures are added to the caller's list instead of being thrown, so a partial size
            // is still returned.
            Logging.Debug(ex);
            exceptions.Add(ex);
        }

        return size;
    }

    /// <summary>
    /// Helper method to recursively delete old files from a directory
    /// </summary>
    private int DeleteOldFiles(ISftpClientAdapter client, string path, DateTime oldestPermittedCreationTime, List<Exception> exceptions)
    {
        // Only files are deleted. Folders, including ones that become empty, are left in place.
        var deletedCount = 0;

        try
        {
            Logging.Debug($"SFTP DeleteOldFiles - Processing path: {path}");
            // If the listing fails, the outer catch records it and nothing below this path is
            // deleted. Failures in sibling folders don't stop the others from being processed.
            var items = client.ListDirectory(path);

            foreach (var item in items)
            {
                try
                {
                    // skip current and parent directory entries
                    if (item.Name is "." or "..") {
                        continue;
                    }
                    
                    // Subfolders are processed first within their turn in the listing, and their
                    // deletions are added to this level's count.
                    if (item.IsDirectory)
                    {
                        // Recursively process subdirectory
                        deletedCount += DeleteOldFiles(client, item.FullName, oldestPermittedCreationTime, exceptions);
                    }
                    else
                    {
                        // Determine the file date; the last access time is only used if no other date is known
                        var itemDate = GetFileDateTime(item);

                        // Check if the file is older than permitted
                        if (itemDate < oldestPermittedCreationTime)
                        {
                            // The comparison above is strict, so a file whose date equals
                            // oldestPermittedCreationTime is kept. Files without a known date get
                            // DateTime.MaxValue from GetFileDateTime and are never older than the
                            // limit.
                            try
                            {
                                Logging.Debug($"SFTP DeleteOldFiles - Deleting old file: {item.FullName} (Date: {itemDate:yyyy-MM-dd HH:mm:ss})");
                                // Each deletion has its own try, so one failed file doesn't stop
                                // the others, and only files that were actually deleted are
                                // counted.
                                client.DeleteFile(item.FullName);
                                deletedCount++;
                                Logging.Debug($"SFTP DeleteOldFiles - Deleted successfully");
                            }
                            catch (Exception ex)
                            {
                                Logging.Debug(ex);
                                Logging.Debug($"SFTP DeleteOldFiles - Failed to delete: {ex}");
                                exceptions.Add(ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catches errors while inspecting one entry, such as reading its
                    // attributes. That entry is skipped and the loop moves on.
                    Logging.Debug(ex);
                    exceptions.Add(ex);
                }
            }
        }
        catch (Exception ex)
        {
            // Listing errors for this folder end this level with whatever count was reached, which
            // is zero because the listing comes before any deletion.
            Logging.Debug(ex);
            exceptions.Add(ex);
        }

        return deletedCount;
    }

    /// <summary>
    /// Helper method to recursively get all files from a directory
    /// Interacting with the client is expected to be succeeded within class logic.
    /// </summary>
    private List<SftpRemoteItem> GetAllFiles(ISftpClientAdapter client, string path, List<Exception> exceptions)
    {
        Logging.Debug($"{GetType().Name}.GetAllFiles started - Path: {path}");
        // The result holds only non-directory entries from all levels of the tree, in listing
        // order within each folder, with each subfolder's files inserted where that folder
        // appears.
        var files = new List<SftpRemoteItem>();

        try
        {
            // The listing is fully read with ToList before any recursion, so the deeper calls made
            // while processing the entries work from a finished listing.
            var items = client.ListDirectory(path).ToList();
            Logging.Debug($"{GetType().Name}.GetAllFiles - Found {items.Count} entries in directory");
            
            foreach (var item in items)
            {
                // This skips the self and parent entries, which would otherwise make the recursion
                // loop without end.
                if (item.Name is "." or "..") {
                    continue;
                }

                if (item.IsDirectory)
                {
                    // Recursively get files from subdirectory
                    Logging.Debug($"{GetType().Name}.GetAllFiles - Recursing into directory: {item.FullName}");
                    // Files from subfolders are merged into this list, and their errors go into
                    // the same shared exception list.
                    var subDirectoryFiles = GetAllFiles(client, item.FullName, exceptions);
                    files.AddRange(subDirectoryFiles);
                    Logging.Debug($"{GetType().Name}.GetAllFiles - Added {subDirectoryFiles.Count} files from subdirectory");
                }
                else
                {
                    // The full SftpRemoteItem is kept rather than just its name, because callers
                    // need FullName, Length and the timestamps from it.
                    files.Add(item);
                    Logging.Debug($"{GetType().Name}.GetAllFiles - Added file: {item.Name} ({item.Length} bytes)");
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Debug($"{GetType().Name}.GetAllFiles - Exception listing directory: {ex}");
            // A listing failure returns whatever was collected before it, which for this folder is
            // nothing. Results from folders already finished by the caller's level are kept there.
            exceptions.Add(ex);
        }

        Logging.Debug($"{GetType().Name}.GetAllFiles completed - Total files found: {files.Count}");
        return files;
    }

    /// <summary>
    /// Helper method to get the DateTime of a file
    /// </summary>
    private DateTime GetFileDateTime(SftpRemoteItem file)
    {
        // The date is looked up in a fixed order: a date parsed from the file name, then
        // LastWriteTime, then LastAccessTime, and finally DateTime.MaxValue. DateTime.MinValue
        // counts as "not set" for both timestamps.
        Logging.Debug($"{GetType().Name}.GetFileDateTime started - File: {file.Name}");

        // First try to extract date from file name
        var dateFromName = TargetStorage.ExtractDateTimeFromFileName(file.Name);
        // A date from the name takes precedence even when the server's timestamps differ, so
        // renaming or copying a file on the server does not change its place in cleanup.
        if (dateFromName.HasValue)
        {
            Logging.Debug($"{GetType().Name}.GetFileDateTime - Using filename date: {dateFromName.Value:yyyy-MM-dd HH:mm:ss}");
            return dateFromName.Value;
        }

        // Fall back to file system dates, preferring LastWriteTime if it is set
        if (file.LastWriteTime != DateTime.MinValue)
        {
            Logging.Debug($"{GetType().Name}.GetFileDateTime - Using LastWriteTime: {file.LastWriteTime:yyyy-MM-dd HH:mm:ss}");
            // Example: a name without a date and a LastWriteTime that is set returns that time,
            // and LastAccessTime is then ignored.
            return file.LastWriteTime;
        }

        // If LastWriteTime is not available, use LastAccessTime as last resort
        if (file.LastAccessTime != DateTime.MinValue)
        {
            Logging.Debug($"{GetType().Name}.GetFileDateTime - Using LastAccessTime: {file.LastAccessTime:yyyy-MM-dd HH:mm:ss}");
            // This is reached only when the name has no date and LastWriteTime equals
            // DateTime.MinValue.
            return file.LastAccessTime;
        }

        // Fall back to DateTime.MaxValue so the file won't be accidentally deleted
        Logging.Debug($"{GetType().Name}.GetFileDateTime - Using fallback MaxValue");
        // MaxValue makes a file look newer than any limit, so DeleteOldFiles never deletes it, and
        // the size-based cleanup sorts it after all dated files.
        return DateTime.MaxValue;
    }

    /// <summary>
    /// Runs lazily: nothing happens until the first MoveNextAsync. The whole tree is listed once
    /// with GetAllFiles before the first item is returned, and then the items are handed out one by
    /// one while the connection stays open.
    /// </summary>
    private async IAsyncEnumerable<(string FileName, Bytes Size)> GetFilesWithSizesAsync(List<Exception> exceptions, int timeoutSeconds)
    {
        Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync started - RemotePath: {RemotePath}");
        var timeout = timeoutSeconds;
        // The adapter lives as long as the enumeration. The finally below disconnects it when
        // enumeration ends or the consumer disposes the enumerator early, and then the using
        // declaration disposes it.
        using var client = CreateClientAdapter(timeout);
        try
        {
            // C# forbids yield return inside a try that has a catch clause, so connecting is
            // wrapped on its own. Errors go into the shared list and end the sequence instead of
            // reaching the consumer.
            try
            {
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Connecting to SFTP server");
                client.Connect();
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Connected successfully");
            }
            catch (Exception ex) {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Connection failed: {ex}");
                exceptions.Add(ex);
                // A connection failure yields an empty sequence. The only sign of the failure is
                // the exception added to the caller's list.
                yield break;
            }
            
            // This normalized base is also the prefix that is stripped from every FullName below,
            // so both uses have to produce the same string.
            var basePath = NormalizePath(RemotePath);
            if (!client.Exists(basePath)) {
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Remote path does not exist: {basePath}");
                // A missing base path yields an empty sequence without adding any exception.
                yield break;
            }
            
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Remote path exists, getting file list");
            // GetAllFiles returns only files, so every entry here is one that can be returned to
            // the consumer.
            var files = GetAllFiles(client, basePath, exceptions);
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Retrieved {files.Count} files");
            
            var fileCount = 0;
            foreach (var file in files)
            {
                string relativePath;
                try {
                    // The path relative to the base is the FullName minus the base prefix, for
                    // example base "/backups/" and "/backups/sub/a.zip" give "sub/a.zip". A
                    // FullName shorter than the base throws, is recorded, and that file is
                    // skipped.
                    relativePath = file.FullName.Substring(basePath.Length);
                    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Processing file {fileCount + 1}/{files.Count}: {relativePath}");
                } catch (Exception ex) {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Exception processing file: {ex}");
                    exceptions.Add(ex);
                    continue;
                }
                
                // Yield immediately to allow caller to process files
                Bytes fileSize;
                // This is separate from the yield below for the same language reason as the
                // connect block. A size that cannot be read is returned as 0 with the error
                // recorded, instead of skipping the file.
                try
                {
                    // file size
                    fileSize = new Bytes(file.Length);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Failed to read file size: {ex}");
                    exceptions.Add(ex);
                    fileSize = new Bytes(0);
                }
                // The tuple is returned only after both of its values are computed outside any
                // catch block. Execution pauses here until the consumer asks for the next item.
                yield return (relativePath, fileSize);
                // The count is increased only after the consumer resumes the enumerator, so an
                // early stop leaves it at the number of items actually taken.
                fileCount++;
                
                // Yield control after each file
                await Task.Yield();
            }
            
            // Reached only when every file was returned. If the consumer stops early, only the
            // finally runs.
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync completed - Processed {fileCount} files");
        }
        finally
        {
            // Disconnect if client is still connected
            if (client.IsConnected)
            {
                // Disconnect runs only if the connection is still up, which also covers the case
                // where the connection failed.
                client.Disconnect();
            }
        }
    }

    /// <summary>
    /// Projects the sized sequence down to the relative names alone, keeping it lazy, so the
    /// caller's enumeration is what drives the connection.
    /// </summary>
    private async IAsyncEnumerable<string> EnumerateFileNames(IAsyncEnumerable<(string FileName, Bytes Size)> source)
    {
        // await using disposes the inner enumerator when this loop ends or when the consumer stops
        // early and disposes this one. That runs the finally in GetFilesWithSizesAsync, so the
        // SFTP connection is closed either way.
        await using var enumerator = source.GetAsyncEnumerator();
        while (await enumerator.MoveNextAsync())
        {
            // Only the relative path is returned. The size was already computed and any size
            // errors are already in the shared exception list.
            yield return enumerator.Current.FileName;
        }
    }

    #endregion
}
