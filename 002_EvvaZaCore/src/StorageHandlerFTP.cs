/*
 * Stores, downloads, lists, moves and deletes files on an FTP server for the IStorageHandler
 * contract, using a small pool of reusable FTP client adapters. Every public operation builds its
 * remote paths under RemotePath and then runs its FTP work through RunWithClientAsync. That method
 * takes a client from the pool, waiting up to the timeout, connects it if needed, runs the work
 * under a token that cancels after the timeout, and hands the client back. The pool is shared by
 * concurrent calls and guarded by one lock. Each client carries a key built from the connection
 * settings, so clients made under older settings are disposed when they are next dequeued or
 * released. Public operations catch their exceptions and return them in a FailableReturn next to
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using CoreHelper = EvvaZa.Core.CoreHelper;
using System.Runtime.ExceptionServices;
using System.Threading.Channels;
using System.Threading;
using System.Threading.Tasks;
using FluentFTP;
using FluentFTP.Exceptions;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Callers set the connection properties. Each operation reads them again when it builds a
    /// client key or a path, so a setting changed between calls applies to the next acquisition.
    /// </summary>
    public class StorageHandlerFTP : IStorageHandler
    {
        /// <summary>
        /// Pool size limits. MaxConnectionsPerTarget is clamped into the range from 1 to 8 each
        /// time it is read, and 2 is used when it is not set.
        /// </summary>
        public const int DefaultMaxConnectionsPerTarget = 2;
        public const int MinimumMaxConnectionsPerTarget = 1;
        public const int MaximumMaxConnectionsPerTarget = 8;
        /// <summary>
        /// Pairs a client adapter with the settings key that was current when the client was
        /// created. Pool code compares this key with a freshly built one to decide whether the
        /// client may still be reused.
        /// </summary>
        private sealed class PooledFtpClient
        {
            public PooledFtpClient(IFtpClientAdapter client, string key)
            {
                Client = client;
                Key = key;
            }

            public IFtpClientAdapter Client { get; }

            public string Key { get; }
        }

        /// <summary>
        /// Name is computed from resources, so it is left out of JSON serialization.
        /// </summary>
        [JsonIgnore]
        public string Name => Properties.Resources.FTP;
        
        public string Host { get; set; }
        public int Port { get; set; } = 21;
        public string User { get; set; }
        public SecretString Password { get; set; }
        public string RemotePath { get; set; }
        public bool UsePassiveMode { get; set; } = true;
        public bool IgnoreSslErrors { get; set; }
        public bool EnableSSL { get; set; }
        /// <summary>
        /// This is the raw configured value. Pool code reads it only through
        /// GetEffectiveMaxConnectionsPerTarget, so out-of-range values are clamped rather than
        /// rejected.
        /// </summary>
        public int MaxConnectionsPerTarget { get; set; } = DefaultMaxConnectionsPerTarget;
        /// <summary>
        /// Guards both collections below. Waiters in AcquirePooledClient block on it with
        /// Monitor.Wait, and ReleasePooledClient wakes them with PulseAll.
        /// </summary>
        private readonly object _clientPoolLock = new object();
        /// <summary>
        /// Clients that are connected or connectable but not in use, reused in FIFO order. Every
        /// entry is also in _poolClients.
        /// </summary>
        private readonly Queue<PooledFtpClient> _idleClients = new();
        /// <summary>
        /// Every client created and not yet retired, whether busy or idle. Its Count is the number
        /// of live connections checked against the limit, so a client must leave this set before it
        /// is disposed.
        /// </summary>
        private readonly HashSet<PooledFtpClient> _poolClients = new HashSet<PooledFtpClient>();
        
        /// <summary>
        /// Turns the per-operation timeout into the millisecond delay for the cancellation token.
        /// For example, 5 gives 5000 and 0 gives 1000. Inputs above 2147483 seconds are capped so
        /// that multiplying by 1000 stays within int.
        /// </summary>
        private static int ToTimeoutMilliseconds(int timeoutSeconds)
        {
            if (timeoutSeconds <= 0)
            {
                timeoutSeconds = 1;
            }

            // CancellationTokenSource accepts int milliseconds.
            // Keep it safely bounded to avoid int overflow on very large inputs.
            int safeSeconds = Math.Min(timeoutSeconds, int.MaxValue / 1000);
            return safeSeconds * 1000;
        }

        /// <summary>
        /// Walks the exception and its inner exceptions. It counts an OperationCanceledException as
        /// a timeout because the token from RunWithClientAsync cancels only when its timeout
        /// expires.
        /// </summary>
        private static bool IsTimeoutException(Exception ex)
        {
            if (ex is TimeoutException || ex is OperationCanceledException)
            {
                return true;
            }

            if (ex is SocketException socketException && socketException.SocketErrorCode == SocketError.TimedOut)
            {
                return true;
            }

            if (ex is IOException ioException && ioException.InnerException is SocketException innerSocketException &&
                innerSocketException.SocketErrorCode == SocketError.TimedOut)
            {
                return true;
            }

            if (ex is FluentFTP.Exceptions.FtpException fluentFtpException && fluentFtpException.InnerException != null)
            {
                return IsTimeoutException(fluentFtpException.InnerException);
            }

            return ex.InnerException != null && IsTimeoutException(ex.InnerException);
        }

        /// <summary>
        /// Recognises FTP reply code 550, the standard "requested action not taken, file
        /// unavailable" reply. It checks the completion code first and the message text second.
        /// Only a direct FtpCommandException is inspected, never its inner exceptions.
        /// </summary>
        private static bool IsFileUnavailableException(Exception ex)
        {
            if (ex is FtpCommandException ftpCommandException)
            {
                if ((ftpCommandException.CompletionCode ?? string.Empty).StartsWith("550", StringComparison.Ordinal))
                {
                    return true;
                }

                if (ftpCommandException.Message.Contains("550", StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes a warning only for timeouts; other errors are left to the callers' debug logs.
        /// For example, operation "StoreFileAsync", 30 seconds and target "a.zip" log "FTP
        /// StoreFileAsync timed out after 30s. Target: a.zip.".
        /// </summary>
        private static void LogTimeoutIfNeeded(Exception ex, string operation, int timeoutSeconds, string target)
        {
            if (!IsTimeoutException(ex))
            {
                return;
            }

            string targetDescription = string.IsNullOrWhiteSpace(target) ? string.Empty : $" Target: {target}.";
            string timeoutDescription = timeoutSeconds > 0 ? $" after {timeoutSeconds.ToString(CultureInfo.InvariantCulture)}s" : string.Empty;
            Logging.Warning($"FTP {operation} timed out{timeoutDescription}.{targetDescription}");
        }

        /// <summary>
        /// Turns a directory path into FTP form with a trailing slash. For example, "backups\daily"
        /// becomes "backups/daily/". The path must not be null, so callers pass RemotePath ?? "/".
        /// </summary>
        private string NormalizePath(string path)
        {
            Logging.Debug(this.GetType().Name + ".NormalizePath started - Input path: " + path);
            
            // FTP directories typically use forward slashes
            string normalized = path.Replace('\\', '/');

            // Ensure directory path ends with '/'
            if (!normalized.EndsWith('/'))
            {
                normalized += "/";
            }
            
            Logging.Debug(this.GetType().Name + ".NormalizePath completed - Output path: " + normalized);
            return normalized;
        }

        /// <summary>
        /// Joins the configured directory and a file name into one remote path. For example,
        /// RemotePath "/data" with "sub\a.zip" gives "/data/sub/a.zip", and a null RemotePath gives
        /// "/sub/a.zip". fileName must not be null, or Replace throws.
        /// </summary>
        private string BuildRemotePath(string fileName)
        {
            var remoteDirectory = NormalizePath(RemotePath ?? "/");
            var normalizedFileName = fileName.Replace('\\', '/');
            return remoteDirectory + normalizedFileName;
        }

        /// <summary>
        /// Returns the parent directory of a remote file path. For example, "/data/sub/a.zip" gives
        /// "/data/sub". A file directly under "/" (separator at index 0) or a name without any
        /// slash gives null, so the caller skips creating a directory.
        /// </summary>
        private static string GetDirectoryPath(string remotePath)
        {
            int separatorIndex = remotePath.LastIndexOf('/');
            if (separatorIndex <= 0)
            {
                return null;
            }

            return remotePath.Substring(0, separatorIndex);
        }

        /// <summary>
        /// Returns the path of a listed file relative to the given base directory, keeping any
        /// subfolders; falls back to the bare name when the full name is not under the base.
        /// </summary>
        private static string GetRelativeFileName(string fullName, string name, string normalizedBasePath)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                return name;
            }

            // Leading slashes are dropped from both sides so that absolute and relative listings
            // compare alike. For example, fullName "/data/sub/a.zip" with base "/data/" returns
            // "sub/a.zip".
            string full = fullName.Replace('\\', '/').TrimStart('/');
            string basePath = normalizedBasePath.TrimStart('/');
            if (basePath.Length == 0)
            {
                return full;
            }

            return full.StartsWith(basePath, StringComparison.Ordinal) ? full.Substring(basePath.Length) : name;
        }

        /// <summary>
        /// The key changes whenever host, port, user, password, SSL or passive mode changes. A
        /// client created under any earlier combination then no longer matches and is disposed
        /// instead of reused.
        /// </summary>
        private string BuildClientKey()
        {
            string host = Host ?? string.Empty;
            string user = User ?? string.Empty;
            string password = (string)Password;

            return $"{host}:{Port}|{user}|{password}|{EnableSSL.ToString(CultureInfo.InvariantCulture)}|{UsePassiveMode.ToString(CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// Creates an adapter from the current settings without connecting it; the connection is
        /// made later by EnsureConnectedAsync. It is virtual, so a subclass can supply another
        /// IFtpClientAdapter. It is called while the pool lock is held.
        /// </summary>
        protected virtual IFtpClientAdapter CreateClient()
        {
            return new FluentFtpClientAdapter(Host ?? string.Empty,
                                              Port,
                                              User,
                                              Password,
                                              UsePassiveMode,
                                              EnableSSL,
                                              IgnoreSslErrors);
        }

        /// <summary>
        /// Clients taken from the idle queue may still hold their earlier connection. Only a
        /// disconnected client pays for a new connect.
        /// </summary>
        private static async Task EnsureConnectedAsync(IFtpClientAdapter client, CancellationToken cancellationToken)
        {
            if (client.IsConnected)
            {
                return;
            }

            await client.ConnectAsync(cancellationToken);
        }

        /// <summary>
        /// Clamps the limit, so 0 or a negative value gives 1 and 20 gives 8.
        /// </summary>
        private static int SanitizeMaxConnectionsPerTarget(int value)
        {
            if (value < MinimumMaxConnectionsPerTarget)
            {
                return MinimumMaxConnectionsPerTarget;
            }

            if (value > MaximumMaxConnectionsPerTarget)
            {
                return MaximumMaxConnectionsPerTarget;
            }

            return value;
        }

        private int GetEffectiveMaxConnectionsPerTarget()
        {
            return SanitizeMaxConnectionsPerTarget(MaxConnectionsPerTarget);
        }

        /// <summary>
        /// Disconnects synchronously and then disposes. Each step has its own try, so a failed
        /// disconnect still leads to Dispose, and failures are only logged. Because it blocks, pool
        /// code calls it outside the lock where it can.
        /// </summary>
        private static void DisposeClient(IFtpClientAdapter client)
        {
            if (client == null)
            {
                return;
            }

            try
            {
                if (client.IsConnected)
                {
                    client.DisconnectAsync(CancellationToken.None).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
            }

            try
            {
                client.Dispose();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
            }
        }

        /// <summary>
        /// Must run while holding _clientPoolLock. It drops idle clients whose key is stale, and it
        /// also trims idle clients while the pool is larger than the limit. For example, with limit
        /// 2, 4 pooled clients, 3 of them idle: the first idle one is disposed (count 4 to 3), the
        /// second is disposed (3 to 2), and the third is kept. Survivors are re-queued in their
        /// original order.
        /// </summary>
        private void CleanupIdleClientsNoLongerUsableUnsafe(string currentKey)
        {
            if (_idleClients.Count == 0)
            {
                return;
            }

            int allowedClients = GetEffectiveMaxConnectionsPerTarget();
            Queue<PooledFtpClient> keptClients = new Queue<PooledFtpClient>();

            while (_idleClients.Count > 0)
            {
                PooledFtpClient candidate = _idleClients.Dequeue();
                // _poolClients.Count includes busy clients. It drops as candidates are removed, so
                // trimming stops once the pool is within the limit.
                bool keepCandidate = string.Equals(candidate.Key, currentKey, StringComparison.Ordinal) && _poolClients.Count <= allowedClients;

                if (!keepCandidate)
                {
                    _poolClients.Remove(candidate);
                    DisposeClient(candidate.Client);
                    continue;
                }

                keptClients.Enqueue(candidate);
            }

            while (keptClients.Count > 0)
            {
                _idleClients.Enqueue(keptClients.Dequeue());
            }
        }

        /// <summary>
        /// Must run while holding _clientPoolLock. It returns the first idle client with the
        /// current key and disposes any stale client it passes on the way. After the cleanup in
        /// AcquirePooledClient, the first candidate normally matches.
        /// </summary>
        private bool TryDequeueUsableIdleClientUnsafe(string currentKey, out PooledFtpClient pooledClient)
        {
            while (_idleClients.Count > 0)
            {
                PooledFtpClient candidate = _idleClients.Dequeue();
                bool isCurrentConfiguration = string.Equals(candidate.Key, currentKey, StringComparison.Ordinal);

                if (isCurrentConfiguration)
                {
                    pooledClient = candidate;
                    return true;
                }

                _poolClients.Remove(candidate);
                DisposeClient(candidate.Client);
            }

            pooledClient = null;
            return false;
        }

        /// <summary>
        /// Blocking pool acquisition. Inside the lock it reuses a matching idle client, otherwise
        /// creates one if the pool is under the limit, otherwise waits. The wait ends when
        /// ReleasePooledClient pulses or the remaining time runs out, and the loop then retries
        /// from the top. A timeout of 0 or less still waits 1 second. Giving up throws a
        /// TimeoutException, which RunWithClientAsync lets propagate without a client to release.
        /// </summary>
        private PooledFtpClient AcquirePooledClient(int timeoutSeconds)
        {
            TimeSpan acquireTimeout = TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds));
            string formattedSeconds = CoreHelper.ToStringInvariant(acquireTimeout.TotalSeconds);
            DateTime deadlineUtc = DateTime.UtcNow + acquireTimeout;

            while (true)
            {
                lock (_clientPoolLock)
                {
                    // The key is rebuilt on every pass, so settings changed while waiting take
                    // effect before a client is handed out.
                    string currentKey = BuildClientKey();
                    CleanupIdleClientsNoLongerUsableUnsafe(currentKey);

                    if (TryDequeueUsableIdleClientUnsafe(currentKey, out PooledFtpClient idleClient))
                    {
                        return idleClient;
                    }

                    int maxClients = GetEffectiveMaxConnectionsPerTarget();
                    if (_poolClients.Count < maxClients)
                    {
                        PooledFtpClient createdClient = new PooledFtpClient(CreateClient(), currentKey);
                        _poolClients.Add(createdClient);
                        return createdClient;
                    }

                    TimeSpan remaining = deadlineUtc - DateTime.UtcNow;
                    if (remaining <= TimeSpan.Zero)
                    {
                        throw new TimeoutException($"FTP client pool timed out after {formattedSeconds}s.");
                    }

                    // Monitor.Wait releases the lock while waiting and takes it back before
                    // returning. The loop then re-checks everything, because another waiter may
                    // have taken the freed slot.
                    Monitor.Wait(_clientPoolLock, remaining);
                }
            }
        }

        /// <summary>
        /// Returns a client after use. It is disposed instead of queued if it was already removed
        /// from the pool, if the caller invalidated it, if its key is stale, or if the pool is over
        /// the limit. Otherwise it goes back to the idle queue.
        /// </summary>
        private void ReleasePooledClient(PooledFtpClient pooledClient, bool invalidateClient)
        {
            bool shouldDispose = false;

            lock (_clientPoolLock)
            {
                if (!_poolClients.Contains(pooledClient))
                {
                    shouldDispose = true;
                }
                else
                    {
                    string currentKey = BuildClientKey();
                    int allowedClients = GetEffectiveMaxConnectionsPerTarget();
                    shouldDispose = invalidateClient || !string.Equals(pooledClient.Key, currentKey, StringComparison.Ordinal) || _poolClients.Count > allowedClients;

                    if (shouldDispose)
                    {
                        _poolClients.Remove(pooledClient);
                    }
                    else
                    {
                        _idleClients.Enqueue(pooledClient);
                    }
                }

                // Wakes every waiter on each release, whether the client was queued or removed.
                // Either outcome can let a waiter proceed: by taking the idle client, or by
                // creating one in the freed slot.
                Monitor.PulseAll(_clientPoolLock);
            }

            // Disposal happens after leaving the lock because DisposeClient blocks on the network.
            if (shouldDispose)
            {
                DisposeClient(pooledClient.Client);
            }
        }

        /// <summary>
        /// Timeouts and socket-level failures leave the connection in an unknown state, so such a
        /// client is discarded rather than returned to the idle queue. Other errors, such as an FTP
        /// command reply like 550, keep the client reusable.
        /// </summary>
        private static bool ShouldInvalidateClient(Exception ex)
        {
            if (IsTimeoutException(ex))
            {
                return true;
            }

            if (ex is SocketException)
            {
                return true;
            }

            if (ex is IOException ioException && ioException.InnerException is SocketException)
            {
                return true;
            }

            if (ex is FluentFTP.Exceptions.FtpException fluentFtpException && fluentFtpException.InnerException != null)
            {
                return ShouldInvalidateClient(fluentFtpException.InnerException);
            }

            return ex.InnerException != null && ShouldInvalidateClient(ex.InnerException);
        }

        /// <summary>
        /// The common path for every FTP operation. The pool wait runs on a thread-pool thread
        /// because AcquirePooledClient blocks. The cancellation token is created after the client
        /// is acquired, so waiting for the pool and running the work can each take up to the
        /// timeout. The finally block returns the client in every outcome.
        /// </summary>
        private async Task<T> RunWithClientAsync<T>(int timeoutSeconds, Func<IFtpClientAdapter, CancellationToken, Task<T>> action)
        {
            PooledFtpClient pooledClient = await Task.Run(() => AcquirePooledClient(timeoutSeconds)).ConfigureAwait(false);
            bool invalidateClient = false;

            using CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(ToTimeoutMilliseconds(timeoutSeconds));

            try
            {
                // Timeouts are applied on every use because a pooled client may last have run with
                // a different timeout.
                pooledClient.Client.ConfigureTimeouts(timeoutSeconds);
                await EnsureConnectedAsync(pooledClient.Client, cancellationTokenSource.Token).ConfigureAwait(false);
                return await action(pooledClient.Client, cancellationTokenSource.Token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                if (ShouldInvalidateClient(ex))
                {
                    invalidateClient = true;
                }
                // Rethrown unchanged so the public caller can record the original exception.
                throw;
            }
            finally
            {
                ReleasePooledClient(pooledClient, invalidateClient);
            }
        }

        /// <summary>
        /// Creates the parent directory of the target file before it is written. Files directly
        /// under the root, or paths without a slash, need no directory and return early.
        /// </summary>
        private static async Task EnsureRemoteDirectoryAsync(
            IFtpClientAdapter client,
            string remotePath,
            CancellationToken cancellationToken)
        {
            string directoryPath = GetDirectoryPath(remotePath);
            if (string.IsNullOrWhiteSpace(directoryPath))
            {
                return;
            }

            await client.CreateDirectoryAsync(directoryPath, cancellationToken);
        }
        
        /// <summary>
        /// Uploads a local file to RemotePath joined with destination. Success means that no
        /// exception was collected.
        /// </summary>
        public async Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            bool success;
            try
            {
                Logging.Debug("FTP StoreFileAsync started - Source: " + source + ", Destination: " + destination);
                
                var remotePath = BuildRemotePath(destination);
                Logging.Debug("FTP StoreFileAsync - Remote path: " + remotePath);

                // The local file is opened only after a client is acquired and connected. A
                // missing source file therefore fails inside the pooled section, and because it is
                // not a socket or timeout error, the client goes back to the pool.
                await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    await EnsureRemoteDirectoryAsync(client, remotePath, cancellationToken);
                    using Stream fileStream = TargetTransferSpeedLimitedStream.Wrap(File.OpenRead(source));
                    long fileSize = fileStream.Length;
                    Logging.Debug("FTP StoreFileAsync - File size: " + fileSize.ToString(CultureInfo.InvariantCulture) + " bytes");
                    await client.UploadStreamAsync(fileStream, remotePath, cancellationToken);
                    Logging.Debug("FTP StoreFileAsync - Upload completed");
                    return true;
                });
          }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "StoreFileAsync", timeoutSeconds, destination);
                Logging.Debug($"FTP StoreFileAsync - Exception: {e}");
                exceptionList.Add(e);
            }
            
            success = exceptionList.Count == 0;
            Logging.Debug($"FTP StoreFileAsync completed - Success: {success}");
            return new FailableReturn<bool>(success, exceptionList);
        }

        /// <summary>
        /// Probes the server with a recursive listing of the base directory under the normal
        /// timeout.
        /// </summary>
        public async Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                // Test connection by checking if base directory is accessible
                var normalizedPath = NormalizePath(RemotePath ?? "/");
                Logging.Debug($"FTP IsStorageAvailableAsync - Checking availability for {Host}:{Port}{normalizedPath}");

                await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    await client.GetListingAsync(normalizedPath, FtpListingMode.Recursive, cancellationToken);
                    return true;
                });

                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception e) when (IsFileUnavailableException(e))
            {
                Logging.Debug(e);
                Logging.Debug("FTP IsStorageAvailableAsync - Directory might be empty, but connection works");
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "IsStorageAvailableAsync", timeoutSeconds, $"{Host}:{Port}{RemotePath}");
                Logging.Debug($"FTP IsStorageAvailableAsync - Exception: {e}");
                exceptionList.Add(e);
                return new FailableReturn<bool>(false, exceptionList);
            }
        }

        /// <summary>
        /// Sums the sizes of all files found by a recursive listing of the base directory.
        /// </summary>
        public async Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
        {
            Logging.Step();
            
            long totalSize = 0;
            List<Exception> exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                Logging.Debug("FTP GetUsedStorageAsync - Starting calculation for: " + RemotePath);
                
                var normalizedPath = NormalizePath(RemotePath ?? "/");
                totalSize = await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    long size = 0;
                    var items = await client.GetListingAsync(normalizedPath, FtpListingMode.Recursive | FtpListingMode.Size, cancellationToken);

                    foreach (var item in items)
                    {
                        // Negative sizes are skipped. Directories and other item types are
                        // ignored.
                        if (item.Type == FtpRemoteItemType.File && item.Size >= 0)
                        {
                            size += item.Size;
                        }
                    }

                    return size;
                });
                
                Logging.Debug("FTP GetUsedStorageAsync - Total size: " + totalSize.ToString(CultureInfo.InvariantCulture) + " bytes");
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "GetUsedStorageAsync", timeoutSeconds, RemotePath);
                Logging.Debug($"FTP GetUsedStorageAsync - Exception: {e}");
                exceptionList.Add(e);
            }
            
            // A failed listing still returns 0 bytes. Callers must check the exceptions to tell
            // failure apart from an empty directory.
            return new FailableReturn<Bytes>(new Bytes(totalSize), exceptionList);
        }

        /// <summary>
        /// Deletes every remote file whose modification time is earlier than the given time, using
        /// one recursive listing and one pooled client.
        /// </summary>
        public async Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int deletedFilesCount = 0;
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                Logging.Debug($"FTP CleanupOldFilesAsync - Starting cleanup, oldest permitted: {oldestPermittedCreationTime:yyyy-MM-dd HH:mm:ss}");
                
                var normalizedPath = NormalizePath(RemotePath ?? "/");
                deletedFilesCount = await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    int deleted = 0;
                    var items = await client.GetListingAsync(normalizedPath, FtpListingMode.Recursive | FtpListingMode.Size | FtpListingMode.Modified, cancellationToken);

                    foreach (var item in items)
                    {
                        if (item.Type == FtpRemoteItemType.File)
                        {
                            if (item.Modified < oldestPermittedCreationTime)
                            {
                                // The catch is inside the lambda, so a failed delete is recorded
                                // and the loop moves on. The error never reaches
                                // RunWithClientAsync, so it cannot invalidate the client. Once the
                                // shared token has expired, each remaining candidate adds its own
                                // exception.
                                try
                                {
                                    Logging.Debug($"FTP CleanupOldFilesAsync - Deleting old file: {item.FullName} (Date: {item.Modified:yyyy-MM-dd HH:mm:ss})");
                                    await client.DeleteFileAsync(item.FullName, cancellationToken);
                                    deleted++;
                                }
                                catch (Exception ex)
                                {
                                    Logging.Debug(ex);
                                    LogTimeoutIfNeeded(ex, "CleanupOldFilesAsync", timeoutSeconds, item.FullName);
                                    Logging.Debug($"FTP CleanupOldFilesAsync - Exception deleting file: {ex}");
                                    exceptionList.Add(ex);
                                }
                            }
                        }
                    }

                    return deleted;
                });
                
                Logging.Debug($"FTP CleanupOldFilesAsync - Deleted {deletedFilesCount.ToString(CultureInfo.InvariantCulture)} files");
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "CleanupOldFilesAsync", timeoutSeconds, RemotePath);
                Logging.Debug($"FTP CleanupOldFilesAsync - Exception: {e}");
                exceptionList.Add(e);
            }

            // The result is true only if at least one file was deleted. Per-file failures and a
            // failed listing both end up in exceptionList.
            return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
        }

        /// <summary>
        /// Deletes files oldest first until at least the requested number of bytes has been freed.
        /// For example, with a target of 100 and sizes 60, 30 and 50 in age order, all three are
        /// deleted: the freed total is 60, then 90, then 140, and the loop stops only once it
        /// reaches 100. A target of 0 or less deletes nothing.
        /// </summary>
        public async Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int deletedFilesCount = 0;
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                long bytesToFree = storageSpaceToBeFreedUp.ToLong();
                Logging.Debug("FTP CleanupOldFilesAsync - Starting cleanup to free " + bytesToFree.ToString(CultureInfo.InvariantCulture) + " bytes");
                
                // Declared outside the lambda so the loop's running total is kept in one variable.
                long freedBytes = 0;

                var normalizedPath = NormalizePath(RemotePath ?? "/");
                deletedFilesCount = await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    var files = (await client.GetListingAsync(normalizedPath, FtpListingMode.Recursive | FtpListingMode.Size | FtpListingMode.Modified, cancellationToken))
                        .Where(item => item.Type == FtpRemoteItemType.File)
                        .OrderBy(item => item.Modified)
                        .ToList();
                    int deleted = 0;

                    foreach (var file in files)
                    {
                        if (freedBytes >= bytesToFree)
                        {
                            break;
                        }

                        try
                        {
                            Logging.Debug($"FTP CleanupOldFilesAsync - Attempting to delete: {file.FullName} ({file.Size.ToString(CultureInfo.InvariantCulture)} bytes)");
                            await client.DeleteFileAsync(file.FullName, cancellationToken);
                            // Only successful deletes count, and negative sizes count as 0, so a
                            // failed delete makes the loop move on to the next-oldest file.
                            freedBytes += Math.Max(0, file.Size);
                            deleted++;
                        }
                        catch (Exception ex)
                        {
                            Logging.Debug(ex);
                            LogTimeoutIfNeeded(ex, "CleanupOldFilesAsync", timeoutSeconds, file.FullName);
                            Logging.Debug($"FTP CleanupOldFilesAsync - Exception deleting file: {ex}");
                            exceptionList.Add(ex);
                        }
                    }

                    return deleted;
                });
                
                Logging.Debug($"FTP CleanupOldFilesAsync - Deleted {deletedFilesCount.ToString(CultureInfo.InvariantCulture)} files");
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "CleanupOldFilesAsync", timeoutSeconds, RemotePath);
                Logging.Debug($"FTP CleanupOldFilesAsync - Exception: {e}");
                exceptionList.Add(e);
            }
            
            return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
        }

        /// <summary>
        /// Downloads RemotePath joined with fileName to the local path, creating the local folder
        /// first if needed. Path.GetDirectoryName returns null or empty for a bare name or a root,
        /// and that case skips the creation.
        /// </summary>
        public async Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                Logging.Debug("FTP DownloadFileAsync - Downloading " + fileName + " to " + localTempPath);
                
                var remotePath = BuildRemotePath(fileName);
                
                var directory = Path.GetDirectoryName(localTempPath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    Logging.Debug("FTP DownloadFileAsync - Created local directory: " + directory);
                }

                await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    await client.DownloadFileAsync(localTempPath, remotePath, cancellationToken);
                    Logging.Debug("FTP DownloadFileAsync - Download completed");
                    return true;
                });
                
                Logging.Debug("FTP DownloadFileAsync - Download completed successfully");
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "DownloadFileAsync", timeoutSeconds, fileName);
                Logging.Debug($"FTP DownloadFileAsync - Exception: {e}");
                
                // Handle FTP-specific file not found errors
                if (e is FluentFTP.Exceptions.FtpMissingObjectException)
                {
                    Logging.Debug("FTP DownloadFileAsync - File not found: " + fileName);
                    exceptionList.Add(new FileNotFoundException("File not found on FTP: " + fileName, e));
                }
                else
                {
                    exceptionList.Add(e);
                }
                
                return new FailableReturn<bool>(false, exceptionList);
            }
          }

        /// <summary>
        /// Reads one remote file's size through the pooled client.
        /// </summary>
        public async Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                Logging.Debug("FTP GetFileSizeAsync - Getting size for: " + fileName);
                
                var remotePath = BuildRemotePath(fileName);
                long fileSize = await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    return await client.GetFileSizeAsync(remotePath, -1, cancellationToken);
                });
                
                // Any negative size is reported as 0, so this result cannot tell an empty file
                // from an unknown size.
                if (fileSize < 0)
                {
                    fileSize = 0;
                }
                
                Logging.Debug("FTP GetFileSizeAsync - File size: " + fileSize.ToString(CultureInfo.InvariantCulture) + " bytes");
                return new FailableReturn<Bytes>(new Bytes(fileSize), exceptionList);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "GetFileSizeAsync", timeoutSeconds, fileName);
                Logging.Debug($"FTP GetFileSizeAsync - Exception: {e}");
                exceptionList.Add(e);
                return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
            }
        }

        /// <summary>
        /// Deletes one remote file and treats a 550 reply as success. Repeating a delete therefore
        /// succeeds and adds no exception.
        /// </summary>
        public async Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                Logging.Debug("FTP DeleteFileAsync started - FileName: " + fileName);
                
                var remotePath = BuildRemotePath(fileName);

                await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    await client.DeleteFileAsync(remotePath, cancellationToken);
                    return true;
                });
                
                Logging.Debug("FTP DeleteFileAsync - Deleted successfully");
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception e) when (IsFileUnavailableException(e))
            {
                Logging.Debug(e);
                Logging.Debug("FTP DeleteFileAsync - File not found, treating as success: " + fileName);
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "DeleteFileAsync", timeoutSeconds, fileName);
                Logging.Debug($"FTP DeleteFileAsync - Exception: {e}");
                exceptionList.Add(e);
                return new FailableReturn<bool>(false, exceptionList);
            }
        }

        /// <summary>
        /// Renames a remote file, replacing any file already at the destination. All steps use the
        /// same connection and token.
        /// </summary>
        public async Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
        {
            Logging.Step();
            
            List<Exception> exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                Logging.Debug("FTP MoveFileAsync started - Source: " + sourceFileName + ", Destination: " + destinationFileName);
                
                var sourcePath = BuildRemotePath(sourceFileName);
                var destinationPath = BuildRemotePath(destinationFileName);

                await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    // The steps run in order: create the destination folder, remove the old
                    // destination, then move. A 550 on the delete means there was nothing to
                    // remove. The old destination is already gone before the move runs, so a
                    // failed move leaves neither the old destination nor a new one.
                    await EnsureRemoteDirectoryAsync(client, destinationPath, cancellationToken);

                    try
                    {
                        await client.DeleteFileAsync(destinationPath, cancellationToken);
                    }
                    catch (Exception ex) when (IsFileUnavailableException(ex))
                    {
                        Logging.Debug(ex);
                    }
                    
                    await client.MoveFileAsync(sourcePath, destinationPath, cancellationToken);
                    return true;
                });
                
                Logging.Debug("FTP MoveFileAsync - Renamed successfully");
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "MoveFileAsync", timeoutSeconds, sourceFileName + " -> " + destinationFileName);
                Logging.Debug($"FTP MoveFileAsync - Exception: {e}");
                exceptionList.Add(e);
                return new FailableReturn<bool>(false, exceptionList);
            }
         }

        /// <summary>
        /// Reuses the sized listing and passes its exceptions through, projecting each tuple to its
        /// file name as the caller enumerates.
        /// </summary>
        public async Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
        {
            var fileTuplesResult = await ListFilesWithByteSizeAsync(timeoutInSeconds);
            return new FailableReturn<IAsyncEnumerable<string>>(ProjectFileNamesAsync(fileTuplesResult.Data), fileTuplesResult.Exceptions);

            async IAsyncEnumerable<string> ProjectFileNamesAsync(IAsyncEnumerable<(string FileName, Bytes FileSize)> fileNames)
            {
                await foreach (var tuple in fileNames)
                {
                    yield return tuple.FileName;
                }
            }
        }

        /// <summary>
        /// The listing runs eagerly inside RunWithClientAsync, so the client is released before the
        /// caller enumerates. Only the conversion to names and sizes is lazy.
        /// </summary>
        public async Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
        {
            Logging.Step();
            
            var exceptionList = new List<Exception>();
            int timeoutSeconds = timeoutInSeconds;
            
            try
            {
                Logging.Debug("FTP ListFilesWithByteSizeAsync - Listing files in: " + RemotePath);
                
                var normalizedPath = NormalizePath(RemotePath ?? "/");
                var files = await RunWithClientAsync(timeoutSeconds, async (client, cancellationToken) =>
                {
                    var items = await client.GetListingAsync(normalizedPath, FtpListingMode.Recursive | FtpListingMode.Size, cancellationToken);
                    return items.Where(item => item.Type == FtpRemoteItemType.File).ToList();
                });

                Logging.Debug("FTP ListFilesWithByteSizeAsync - Found " + files.Count.ToString(CultureInfo.InvariantCulture) + " files");
                
                // This iterator runs only when the caller enumerates it. A size that Bytes cannot
                // accept is yielded as 0, and the error is appended to exceptionList after this
                // method has already returned.
                async IAsyncEnumerable<(string FileName, Bytes FileSize)> ProjectAsync(List<FtpRemoteItem> source)
                {
                    foreach (var item in source)
                    {
                        Bytes size;
                        try
                        {
                            size = new Bytes(item.Size);
                        }
                        catch (Exception ex)
                        {
                            Logging.Debug(ex);
                            Logging.Debug($"FTP ListFilesWithByteSizeAsync - Failed to read size for {item.Name}: {ex}");
                            exceptionList.Add(ex);
                            size = new Bytes(0);
                        }

                        // Names are relative to the base directory, with subfolders kept. For
                        // example, "/data/sub/a.zip" under "/data/" is yielded as "sub/a.zip".
                        yield return (GetRelativeFileName(item.FullName, item.Name, normalizedPath), size);
                        await Task.Yield();
                    }
                }

                return new FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>(ProjectAsync(files), exceptionList);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                LogTimeoutIfNeeded(e, "ListFilesWithByteSizeAsync", timeoutSeconds, RemotePath);
                Logging.Debug($"FTP ListFilesWithByteSizeAsync - Exception: {e}");
                exceptionList.Add(e);
                return new FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>(EmptyList(), exceptionList);
            }

            // An async sequence with no items, returned when listing fails so callers can still
            // enumerate without a null check.
            static async IAsyncEnumerable<(string FileName, Bytes FileSize)> EmptyList()
            {
                await Task.CompletedTask;
                yield break;
            }
        }
    }
}
