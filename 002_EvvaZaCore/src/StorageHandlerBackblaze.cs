/*
 * Stores, lists, downloads, moves and deletes files in a Backblaze B2 bucket through its
 * S3-compatible API, using the AWS SDK. Credentials, bucket, folder and region are bindable
 * properties, and GetClientAsync lazily builds one cached IAmazonS3 from them. Every public
 * operation fetches that client, builds a key under the folder and runs its S3 call through
 * ExecuteWithTimeoutAsync. That wrapper applies an optional per-call deadline and, on any failure
 * except a 404, disposes and clears the cached client so the next call builds a fresh one. Public
 * operations run inside Task.Run and return failures as exceptions in a FailableReturn rather than
 * throwing. The listing methods instead return lazy async sequences that add to their exception
 * list only while they are enumerated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Keeps the B2 connection settings as properties that raise PropertyChanged, plus one cached
    /// S3 client. All operations reuse that client until a failure, reauthentication or clearing of
    /// credentials discards it.
    /// </summary>
    public class StorageHandlerBackblaze : IStorageHandler, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so this single-slot semaphore is shared by every instance of the class.
        /// </summary>
        [JsonIgnore]
        private static readonly SemaphoreSlim _folderCreationLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Null until GetClientAsync first builds it; ResetClient, AuthenticateAsync and
        /// ClearStoredCredentials set it back to null. Operations running on separate thread-pool
        /// tasks all read and replace this one field.
        /// </summary>
        [JsonIgnore]
        private IAmazonS3 _client;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given arguments; nothing happens when no handler is
        /// attached.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The setters below call this with no argument, so CallerMemberName supplies the property
        /// name, for example "KeyId" from the KeyId setter.
        /// </summary>
        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Excluded from Json.NET serialization; it is a fixed display name computed on each read.
        /// </summary>
        [JsonIgnore]
        public string Name => "Backblaze B2";

        private string _KeyId = "";
        /// <summary>
        /// Changing KeyId, ApplicationKey or Region does not affect a client that is already
        /// cached. A client built from the new values appears only after _client has been cleared
        /// by ResetClient, AuthenticateAsync or ClearStoredCredentials.
        /// </summary>
        public string KeyId
        {
            get { return _KeyId; }
            set
            {
                _KeyId = value;
                OnPropertyChanged();
            }
        }

        private string _ApplicationKey = "";
        /// <summary>
        /// Checked together with KeyId: an empty value makes GetClientAsync throw, and makes
        /// AuthenticateAsync and IsStorageAvailableAsync fail before any network call.
        /// </summary>
        public string ApplicationKey
        {
            get { return _ApplicationKey; }
            set
            {
                _ApplicationKey = value;
                OnPropertyChanged();
            }
        }

        private string _BucketName = "";
        /// <summary>
        /// Read when each request is built, so a change applies to the next call. An empty value
        /// makes IsStorageAvailableAsync skip its bucket probe.
        /// </summary>
        public string BucketName
        {
            get { return _BucketName; }
            set
            {
                _BucketName = value;
                OnPropertyChanged();
            }
        }

        private string _FolderPath = "";
        /// <summary>
        /// Read on every request. Single-file operations join it to the file name with
        /// Path.Combine, while listing and cleanup use the prefix from GetNormalizedFolderPrefix.
        /// </summary>
        public string FolderPath
        {
            get { return _FolderPath; }
            set
            {
                _FolderPath = value;
                OnPropertyChanged();
            }
        }

        private string _Region = "us-west-002";
        public string Region
        {
            get { return _Region; }
            set
            {
                _Region = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs one SDK call with an optional deadline and makes its failures uniform. The action
        /// receives the token to pass to the SDK, and a timeout of zero or less means no deadline.
        /// A timeout becomes a TimeoutException, and a 404 passes through untouched. Every other
        /// exception is rethrown after the cached client is discarded.
        /// </summary>
        private async Task<T> ExecuteWithTimeoutAsync<T>(Func<CancellationToken, Task<T>> action, int timeoutSeconds, string operation, string? context = null)
        {
            // Timing is used only in the failure logs.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Zero or negative disables the deadline; AuthenticateAsync relies on this by
                // passing 0.
                if (timeoutSeconds <= 0)
                {
                    return await action(CancellationToken.None);
                }

                // The source cancels itself after the given seconds; with 30, the token fires 30
                // seconds after this point. The using declaration disposes it once the call
                // finishes or fails.
                using var timeoutCts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds));
                return await action(timeoutCts.Token);
            }
            catch (OperationCanceledException ex) when (timeoutSeconds > 0)
            {
                // With a deadline set, any OperationCanceledException lands here, whether it came
                // from this token or from the SDK's own HTTP timeout. It is rethrown as a
                // TimeoutException with the cancellation as inner exception. With no deadline the
                // filter is false, and a cancellation falls to the general catch instead.
                Logging.Debug(ex);
                var contextPart = string.IsNullOrWhiteSpace(context) ? string.Empty : $" Context: {context}.";
                // The reset comes before the throw, so the next GetClientAsync builds a new client
                // instead of reusing the one whose call timed out.
                ResetClient(operation, ex);
                Logging.Warning($"{GetType().Name}.{operation} timed out after {timeoutSeconds.ToStringInvariant()}s.{contextPart}");
                throw new TimeoutException($"{GetType().Name}.{operation} timed out after {timeoutSeconds.ToStringInvariant()}s.", ex);
            }
            catch (AmazonS3Exception ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                // A missing key is an expected outcome for DownloadFileAsync and GetFileSizeAsync.
                // The client is therefore kept, and the exception is rethrown unchanged for their
                // NotFound filters.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.{operation} - Key not found after {stopwatch.Elapsed.TotalSeconds.ToStringInvariant()}s: {ex}");
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure, including S3 errors with other status codes such as 403,
                // discards the client. The exception is then rethrown with its stack trace intact,
                // so the next operation starts from a fresh client.
                Logging.Debug(ex);
                ResetClient(operation, ex);
                Logging.Debug($"{GetType().Name}.{operation} failed after {stopwatch.Elapsed.TotalSeconds.ToStringInvariant()}s: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Adapts actions with no result to the generic version by returning a dummy true. Both
        /// forms then share the same deadline, logging and reset behavior.
        /// </summary>
        private Task ExecuteWithTimeoutAsync(Func<CancellationToken, Task> action, int timeoutSeconds, string operation, string? context = null)
        {
            return ExecuteWithTimeoutAsync(async (token) =>
            {
                await action(token);
                return true;
            }, timeoutSeconds, operation, context);
        }

        /// <summary>
        /// Drops the cached client so the next GetClientAsync rebuilds it from the current
        /// properties. Errors from Dispose are logged and swallowed, so they never replace the
        /// exception being handled. A null client returns early, so a second failure before any
        /// rebuild logs no second reset.
        /// </summary>
        private void ResetClient(string operation, Exception ex)
        {
            if (_client == null)
            {
                return;
            }

            try
            {
                _client.Dispose();
            }
            catch (Exception disposeEx)
            {
                Logging.Debug(disposeEx);
                Logging.Debug($"{GetType().Name}.ResetClient - Error disposing client after failure in {operation}: {disposeEx}");
            }

            // The field is declared non-nullable, so null! is needed; null here means no client is
            // cached.
            _client = null!;
            Logging.Warning($"{GetType().Name}.{operation} - Resetting B2 client due to error: {ex}");
        }

        /// <summary>
        /// Gets or creates an Amazon S3 client configured for Backblaze B2.
        /// </summary>
        protected virtual async Task<IAmazonS3> GetClientAsync(int timeoutSeconds)
        {
            // Returns the cached client when there is one; otherwise it checks the credentials and
            // builds a client. The timeout of the call that builds the client is written into its
            // config and stays until the client is reset. Later calls with other timeouts keep
            // that HTTP timeout, while ExecuteWithTimeoutAsync applies their own token deadline.
            try
            {
                if (this._client == null)
                {
                    // Empty KeyId or ApplicationKey throws InvalidOperationException; every caller
                    // catches it and reports it in its FailableReturn.
                    if (string.IsNullOrEmpty(KeyId) || string.IsNullOrEmpty(ApplicationKey))
                    {
                        throw new InvalidOperationException("Backblaze B2 credentials not configured");
                    }

                    var endpoint = $"https://s3.{Region}.backblazeb2.com";
                    // ForcePathStyle puts the bucket name in the URL path instead of the host
                    // name, so every bucket is reached through this one regional endpoint.
                    var config = new AmazonS3Config
                    {
                        ServiceURL = endpoint,
                        ForcePathStyle = true,
                    };

                    // Zero or negative leaves the SDK's default HTTP timeout in place, matching
                    // the no-deadline meaning in ExecuteWithTimeoutAsync.
                    if (timeoutSeconds > 0)
                    {
                        config.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                    }

                    // The key ID and application key serve as the S3 access key and secret key.
                    this._client = new AmazonS3Client(KeyId, ApplicationKey, config);
                    Logging.Debug($"{GetType().Name}.GetClientAsync - Client created successfully for region {Region}");
                }

                return this._client;
            }
            catch (Exception ex)
            {
                // Creation errors are logged and rethrown unchanged. The field stays null because
                // the assignment never ran, so the next call tries again.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GetClientAsync - Error creating client: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Authenticates with Backblaze B2 using the provided credentials.
        /// </summary>
        public async Task<FailableReturn<bool>> AuthenticateAsync()
        {
            // Failures are collected here and returned inside the FailableReturn instead of being
            // thrown.
            var exceptionList = new List<Exception>();

            try
            {
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Starting authentication");
                // Zero disables both the client's HTTP timeout override and the
                // ExecuteWithTimeoutAsync deadline for this check.
                var timeoutSeconds = 0;

                // Checked here so that missing credentials give a specific message and no network
                // call.
                if (string.IsNullOrEmpty(KeyId) || string.IsNullOrEmpty(ApplicationKey))
                {
                    exceptionList.Add(new InvalidOperationException("KeyId and ApplicationKey must be configured"));
                    return new FailableReturn<bool>(false, exceptionList);
                }

                // Create new client with authenticated credentials
                this._client?.Dispose();
                // Disposing and clearing first forces GetClientAsync to build a client from the
                // current KeyId, ApplicationKey and Region, instead of reusing one built from
                // older values.
                this._client = null;
                var client = await GetClientAsync(timeoutSeconds);

                // Test authentication by listing buckets
                var response = await ExecuteWithTimeoutAsync(
                    token => client.ListBucketsAsync(token),
                    timeoutSeconds,
                    "AuthenticateAsync.ListBuckets",
                    BucketName);

                // A successful ListBuckets call is taken as proof that the key pair works.
                // BucketName is passed only as log context for a timeout.
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication successful, found {response.Buckets.Count} buckets");

                // Check if the specified bucket exists and is accessible
                if (!response.Buckets.Any(b => b.BucketName == BucketName) && !string.IsNullOrEmpty(BucketName))
                {
                    // A missing bucket is only logged, and authentication still reports success.
                    // An empty BucketName skips this warning entirely.
                    Logging.Debug($"{GetType().Name}.AuthenticateAsync - Warning: Bucket '{BucketName}' not found");
                }

                // Save the authenticated state
                GlobalShelf.TryGetFromShelf<IAppRuntime>()?.SavePersistenceObjectState();

                // Returned after the persistence save. When no IAppRuntime is on the shelf, the
                // save is skipped and success is still reported.
                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (AmazonS3Exception ex)
            {
                // Any S3 rejection is replaced by a user-facing message, with the SDK exception
                // kept as inner exception for diagnosis.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - S3 authentication failed: {ex}");

                string errorMessage = "Authentication failed. Please check your Key ID and Application Key are correct and still valid.";
                exceptionList.Add(new InvalidOperationException(errorMessage, ex));
                return new FailableReturn<bool>(false, exceptionList);
            }
            catch (Exception ex)
            {
                // Other failures, such as errors from disposing or building the client, are
                // returned as they are.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication failed: {ex}");

                exceptionList.Add(ex);
                return new FailableReturn<bool>(false, exceptionList);
            }
        }

        /// <summary>
        /// Clears stored B2 credentials.
        /// </summary>
        public void ClearStoredCredentials()
        {
            // Setting each property raises PropertyChanged. The cached client is disposed and
            // cleared so no later call keeps using the old credentials, and the emptied values are
            // then persisted.
            try
            {
                this.KeyId = "";
                this.ApplicationKey = "";
                this._client?.Dispose();
                this._client = null;

                // Save the cleared state
                GlobalShelf.TryGetFromShelf<IAppRuntime>()?.SavePersistenceObjectState();

                Logging.Debug($"{GetType().Name}.ClearStoredCredentials - Credentials cleared");
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed because the method has no result to report
                // them. Steps completed before the failure stay applied.
                Logging.Debug(ex);
                Logging.Error($"{GetType().Name}.ClearStoredCredentials - Error: {ex}");
            }
        }

        /// <summary>
        /// Stores a file to Backblaze B2 from an existing local path.
        /// </summary>
        public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
        {
            // Captured by the lambda below and handed back inside the FailableReturn.
            var exceptionList = new List<Exception>();

            // The file check and upload run on the thread pool. Failures come back inside the
            // result rather than as a faulted task.
            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"{GetType().Name}.StoreFileAsync - Source: {source}, Destination: {destination}");
                    var timeoutSeconds = timeoutInSeconds;

                    // A missing source fails before any client is built or any network call is
                    // made.
                    if (!File.Exists(source))
                    {
                        exceptionList.Add(new FileNotFoundException("Source file not found: " + source));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    // Construct the full key with folder path
                    var key = string.IsNullOrEmpty(FolderPath)
                        ? destination
                        : Path.Combine(FolderPath, destination).Replace('\\', '/');

                    // Example: FolderPath "rec" and destination "cam1/a.mp4" give the key
                    // "rec/cam1/a.mp4". Path.Combine may join with a backslash on Windows, which
                    // Replace turns into a slash. A rooted destination makes Path.Combine ignore
                    // FolderPath.
                    Logging.Debug($"{GetType().Name}.StoreFileAsync - File transfer to bucket: {BucketName}, key: {key}");

                    // Upload the file
                    using Stream fileStream = TargetTransferSpeedLimitedStream.Wrap(File.OpenRead(source));

                    // The local stream is passed through TargetTransferSpeedLimitedStream.Wrap
                    // before upload. The using declaration disposes it when the lambda exits,
                    // after the upload has finished or failed.
                    var putRequest = new PutObjectRequest
                    {
                        BucketName = BucketName,
                        Key = key,
                        InputStream = fileStream
                    };

                    // The deadline covers the whole PutObject call, so a large file needs a
                    // timeout long enough for its full transfer.
                    var response = await ExecuteWithTimeoutAsync(
                        token => client.PutObjectAsync(putRequest, token),
                        timeoutSeconds,
                        "StoreFileAsync.PutObject",
                        $"{BucketName}/{key}");

                    // Only HTTP 200 counts as success; any other status that arrives without an
                    // exception becomes a generic failure.
                    if (response.HttpStatusCode == HttpStatusCode.OK)
                    {
                        Logging.Debug($"{GetType().Name}.StoreFileAsync - File transfer successful");
                        return new FailableReturn<bool>(true, exceptionList);
                    }
                    else
                    {
                        exceptionList.Add(new Exception($"File transfer failed with status: {response.HttpStatusCode}"));
                        return new FailableReturn<bool>(false, exceptionList);
                    }
                }
                catch (Exception ex)
                {
                    // Timeouts, credential errors and S3 errors all end here as a false result.
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.StoreFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Checks if Backblaze B2 storage is available.
        /// </summary>
        public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();

            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"{GetType().Name}.IsStorageAvailableAsync - Checking availability");
                    var timeoutSeconds = timeoutInSeconds;

                    // Check authentication
                    if (string.IsNullOrEmpty(KeyId) || string.IsNullOrEmpty(ApplicationKey))
                    {
                        // Missing credentials report the storage as unavailable without building a
                        // client.
                        exceptionList.Add(new InvalidOperationException("Not authenticated. Please configure credentials."));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // Try to access the bucket
                    var client = await GetClientAsync(timeoutSeconds);

                    // With no bucket configured, success only means that a client could be built,
                    // since no request is sent.
                    if (!string.IsNullOrEmpty(BucketName))
                    {
                        // Check if bucket exists and is accessible
                        var listRequest = new ListObjectsV2Request
                        {
                            BucketName = BucketName,
                            MaxKeys = 1
                        };

                        // MaxKeys = 1 keeps the probe to one small listing. Only whether the call
                        // throws matters; its result is discarded.
                        await ExecuteWithTimeoutAsync(
                            token => client.ListObjectsV2Async(listRequest, token),
                            timeoutSeconds,
                            "IsStorageAvailableAsync.ListObjects",
                            BucketName);
                    }

                    // Reached only when neither client creation nor the probe threw.
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.IsStorageAvailableAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Gets the total size of all recording files stored in the B2 bucket.
        /// </summary>
        public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();

            return Task.Run(async () =>
            {
                // Declared outside the try so the sum gathered before a failure is still returned.
                long totalSize = 0;

                try
                {
                    Logging.Debug($"{GetType().Name}.GetUsedStorageAsync - Starting calculation");
                    var timeoutSeconds = timeoutInSeconds;

                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    // List all objects in the bucket with continuation token for pagination
                    var request = new ListObjectsV2Request
                    {
                        BucketName = BucketName,
                        Prefix = GetNormalizedFolderPrefix(),
                    };

                    ListObjectsV2Response response;
                    // Pages through the listing: each NextContinuationToken goes into the next
                    // request until IsTruncated is no longer true. With pages of 1,000, a folder
                    // of 2,500 objects takes three calls.
                    do
                    {
                        response = await ExecuteWithTimeoutAsync(
                            token => client.ListObjectsV2Async(request, token),
                            timeoutSeconds,
                            "GetUsedStorageAsync.ListObjects",
                            BucketName);

                        // Null pages, null entries and null sizes add nothing, so the sum counts
                        // only reported sizes.
                        if (response.S3Objects != null)
                        {
                            foreach (var obj in response.S3Objects)
                            {
                                if (obj != null)
                                {
                                    totalSize += obj.Size ?? 0; // Handle null Size
                                }
                            }
                        }

                        // Check if there are more objects to fetch
                        request.ContinuationToken = response.NextContinuationToken;
                    } while (response.IsTruncated == true);

                    Logging.Debug($"{GetType().Name}.GetUsedStorageAsync - Total size: {totalSize} bytes");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.GetUsedStorageAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                }

                // After a failure, the bytes counted so far are still returned next to the
                // exception. For example, one page of three 1,000-byte objects returns 3,000.
                // Callers must look at the exceptions to tell a partial total from a complete one.
                return new FailableReturn<Bytes>(new Bytes(totalSize), exceptionList);
            });
        }

        /// <summary>
        /// Cleans up old files based on modification date.
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            // Captured by the lambda so that batches deleted before a failure are still counted in
            // the result.
            var deletedFilesCount = 0;

            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Starting cleanup, oldest permitted: {oldestPermittedCreationTime:yyyy-MM-dd HH:mm:ss}");
                    var timeoutSeconds = timeoutInSeconds;

                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    // Only keys under the normalized folder prefix are listed, so objects outside
                    // FolderPath are never considered.
                    var request = new ListObjectsV2Request
                    {
                        BucketName = BucketName,
                        Prefix = GetNormalizedFolderPrefix(),
                    };
                    // Keys waiting to be deleted; the list is flushed every 1,000 entries and once
                    // more after the last page.
                    var objectsToDelete = new List<KeyVersion>();

                    ListObjectsV2Response response;
                    do
                    {
                        // Fetched again for each page because a failed batch delete on the
                        // previous page clears the cached client. This picks up a rebuilt client
                        // instead of the disposed local one.
                        client = await GetClientAsync(timeoutSeconds);
                        response = await ExecuteWithTimeoutAsync(
                            token => client.ListObjectsV2Async(request, token),
                            timeoutSeconds,
                            "CleanupOldFilesAsync.ListObjects",
                            BucketName);

                        if (response.S3Objects != null)
                        {
                            foreach (var obj in response.S3Objects)
                            {
                                // An object qualifies when its GetFileDateTime value is strictly
                                // earlier than the cutoff. An object with neither a filename date
                                // nor LastModified resolves to the current time, so a cutoff in
                                // the past keeps it.
                                if (obj != null && !string.IsNullOrEmpty(obj.Key) && GetFileDateTime(obj) < oldestPermittedCreationTime)
                                {
                                    objectsToDelete.Add(new KeyVersion { Key = obj.Key });

                                    // B2 supports batch delete of up to 1000 objects
                                    if (objectsToDelete.Count >= 1000)
                                    {
                                        // DeleteObjectsBatch reports its failures in the list
                                        // instead of throwing. A failed batch therefore adds
                                        // exceptions and counts 0 while listing carries on.
                                        deletedFilesCount += await DeleteObjectsBatch(client, objectsToDelete, exceptionList, timeoutSeconds);
                                        // The list is cleared whether or not the batch succeeded,
                                        // so failed keys are not retried.
                                        objectsToDelete.Clear();
                                    }
                                }
                            }
                        }

                        // Check if there are more objects to fetch
                        request.ContinuationToken = response.NextContinuationToken;
                    } while (response.IsTruncated == true);

                    // Delete remaining objects
                    if (objectsToDelete.Count > 0)
                    {
                        // Example: 2,500 matching objects are deleted as two batches of 1,000
                        // during listing and the last 500 here.
                        deletedFilesCount += await DeleteObjectsBatch(await GetClientAsync(timeoutSeconds), objectsToDelete, exceptionList, timeoutSeconds);
                    }

                    Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Deleted {deletedFilesCount} files");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                }

                // The flag is true only when at least one object was actually deleted. A cutoff
                // that matches nothing reports false with an empty exception list.
                return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
            });
        }

        /// <summary>
        /// Cleans up old files to free up a specific amount of storage space.
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();
            return Task.Run(async () =>
            {
                try
                {
                    var timeoutSeconds = timeoutInSeconds;
                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    long targetBytesToFree = storageSpaceToBeFreedUp.ToLong();
                    Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Starting cleanup to free {targetBytesToFree} bytes");

                    long freedBytes = 0;
                    int deletedCount = 0;
                    // Every object under the prefix is loaded into memory before any delete, so
                    // the oldest can be chosen across all pages. Ordering then uses
                    // GetFileDateTime, so a date parsed from the key takes precedence over
                    // LastModified.
                    var allObjects = new List<S3Object>();

                    // List all objects with pagination
                    var request = new ListObjectsV2Request
                    {
                        BucketName = BucketName,
                        Prefix = GetNormalizedFolderPrefix(),
                    };

                    ListObjectsV2Response response;
                    do
                    {
                        response = await ExecuteWithTimeoutAsync(
                            token => client.ListObjectsV2Async(request, token),
                            timeoutSeconds,
                            "CleanupOldFilesAsync.ListObjectsBySize",
                            BucketName);

                        if (response.S3Objects != null)
                        {
                            allObjects.AddRange(response.S3Objects);
                        }

                        request.ContinuationToken = response.NextContinuationToken;
                    } while (response.IsTruncated == true);

                    // Sort by last modified (oldest first)
                    var sortedObjects = allObjects.OrderBy(obj => GetFileDateTime(obj)).ToList();

                    // Delete objects until we've freed enough space
                    foreach (var obj in sortedObjects)
                    {
                        try
                        {
                            // Fetched again for each object because a failed delete resets the
                            // cached client; the next iteration then uses a rebuilt client.
                            client = await GetClientAsync(timeoutSeconds);
                            // obj.Key is the full key from the listing and already includes the
                            // folder prefix, so FolderPath is not joined again as it is in
                            // DeleteFileAsync.
                            var deleteRequest = new DeleteObjectRequest
                            {
                                BucketName = BucketName,
                                Key = obj.Key
                            };

                            await ExecuteWithTimeoutAsync(
                                token => client.DeleteObjectAsync(deleteRequest, token),
                                timeoutSeconds,
                                "CleanupOldFilesAsync.DeleteObject",
                                obj.Key);

                            // Bytes are counted only after the delete call returns without an
                            // exception, so a failed delete adds nothing toward the target.
                            freedBytes += obj.Size ?? 0; // Handle null Size
                            deletedCount++;

                            Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Deleted {obj.Key}. Total freed: {freedBytes} bytes");

                            // Check if we've freed enough space
                            if (freedBytes >= targetBytesToFree)
                            {
                                // The check follows each delete, so the walk stops at the first
                                // object that reaches the target. With a target of 300 and oldest
                                // sizes 100, 150 and 200, the running totals are 100, 250 and 450,
                                // stopping after the third. A target of zero or less still removes
                                // the oldest object.
                                Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Target space freed. Deleted {deletedCount} files");
                                return new FailableReturn<CleanupResult>(new CleanupResult(deletedCount > 0, deletedCount), exceptionList);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed delete is recorded, and the walk moves on to the next
                            // oldest object instead of aborting.
                            Logging.Debug(ex);
                            Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Exception deleting file: {ex}");
                            exceptionList.Add(ex);
                        }
                    }

                    // If we didn't free enough space, return what we managed to free
                    return new FailableReturn<CleanupResult>(new CleanupResult(deletedCount > 0, deletedCount), exceptionList);
                }
                catch (Exception ex)
                {
                    // Failures in client creation, listing or sorting arrive here before any
                    // delete has run, so zero deleted is reported.
                    Logging.Debug(ex);
                    exceptionList.Add(ex);
                    return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Lists all files in the Backblaze B2 bucket and returns an async enumerable of file names.
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
        {
            // Builds the lazy sequence and returns at once; no client is built and no request is
            // sent until the caller enumerates. The list is empty at return, and
            // GetFilesWithSizesAsync adds to this same List instance only during enumeration.
            Logging.Debug($"{GetType().Name}.ListFilesAsync started - BucketName: {BucketName}, FolderPath: {FolderPath}");
            var exceptionList = new List<Exception>();

            var timeoutSeconds = timeoutInSeconds;

            var filesWithSizesEnumerable = GetFilesWithSizesAsync(exceptionList, timeoutSeconds);
            // Drops the sizes; enumerating this sequence is what drives the underlying listing.
            var fileNameEnumerable = EnumerateFileNames(filesWithSizesEnumerable);

            Logging.Debug($"{GetType().Name}.ListFilesAsync completed - Created async enumerable");

            return Task.FromResult(new FailableReturn<IAsyncEnumerable<string>>(fileNameEnumerable, exceptionList));
        }

        /// <summary>
        /// Gets a list of files with their file sizes from Backblaze B2 storage as a streaming tuple of (name, size) pairs.
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
        {
            // Same lazy behavior as ListFilesAsync, but the sizes are kept in the sequence.
            Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync started - BucketName: {BucketName}, FolderPath: {FolderPath}");
            var exceptionList = new List<Exception>();

            var timeoutSeconds = timeoutInSeconds;

            var enumerable = GetFilesWithSizesAsync(exceptionList, timeoutSeconds);

            Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync completed - Created async enumerable");

            // Tuple element names are not part of the type, so the (Name, Size) sequence passes as
            // the declared (FileName, FileSize) type.
            return Task.FromResult(new FailableReturn<IAsyncEnumerable<(string Name, Bytes Size)>>(enumerable, exceptionList));
        }

        /// <summary>
        /// Turns FolderPath into a listing prefix: backslashes become slashes, outer slashes are
        /// trimmed, and one trailing slash is added. For example, \rec\cam1\ gives "rec/cam1/",
        /// while "/" or a whitespace-only path gives an empty prefix. The trailing slash stops a
        /// folder "rec" from also matching keys under "recordings".
        /// </summary>
        private string GetNormalizedFolderPrefix()
        {
            if (string.IsNullOrWhiteSpace(FolderPath))
            {
                return string.Empty;
            }

            var folderPath = FolderPath.Replace('\\', '/').Trim('/');
            return string.IsNullOrEmpty(folderPath) ? string.Empty : $"{folderPath}/";
        }

        /// <summary>
        /// Async iterator that lists keys under the folder prefix page by page. It yields each
        /// file's path relative to that prefix, with its size. Failures never escape to the caller:
        /// they are logged, added to exceptions, and end the sequence. Items already yielded from
        /// earlier pages stay delivered.
        /// </summary>
        private async IAsyncEnumerable<(string Name, Bytes Size)> GetFilesWithSizesAsync(List<Exception> exceptions, int timeoutSeconds)
        {
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync started - BucketName: {BucketName}, FolderPath: {FolderPath}");

            // null! satisfies definite assignment only; the catch below ends the sequence, so the
            // loop always runs with a real client.
            IAmazonS3 client = null!;
            var folderPrefix = GetNormalizedFolderPrefix();

            try
            {
                client = await GetClientAsync(timeoutSeconds);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Exception: {ex}");
                exceptions.Add(ex);
                yield break;
            }

            // An empty prefix is sent as null so that the listing is not filtered.
            var request = new ListObjectsV2Request
            {
                BucketName = BucketName,
                Prefix = string.IsNullOrEmpty(folderPrefix) ? null : folderPrefix
            };

            int fileCount = 0;
            // null! for definite assignment; the loop body either sets it or ends the sequence
            // before the condition is checked.
            ListObjectsV2Response response = null!;

            do
            {
                // Only the listing call sits in the try because C# forbids yield return inside a
                // try block that has a catch clause; items are yielded after it.
                try
                {
                    response = await ExecuteWithTimeoutAsync(
                        token => client.ListObjectsV2Async(request, token),
                        timeoutSeconds,
                        "GetFilesWithSizesAsync.ListObjects",
                        BucketName);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Exception during enumeration: {ex}");
                    exceptions.Add(ex);
                    yield break;
                }

                if (response.S3Objects != null)
                {
                    foreach (var obj in response.S3Objects)
                    {
                        // Entries without a key cannot be named and are skipped.
                        if (obj == null || string.IsNullOrEmpty(obj.Key))
                        {
                            continue;
                        }

                        var normalizedKey = obj.Key.Replace('\\', '/');
                        // Keys ending in a slash are treated as folder markers, such as
                        // "rec/cam1/", and are not yielded as files.
                        if (normalizedKey.EndsWith("/", StringComparison.Ordinal))
                        {
                            continue;
                        }

                        string fileName;
                        if (!string.IsNullOrEmpty(folderPrefix))
                        {
                            // Keys are compared after backslashes become slashes. This check also
                            // protects the Substring below from any key that does not start with
                            // the prefix.
                            if (!normalizedKey.StartsWith(folderPrefix, StringComparison.Ordinal))
                            {
                                continue;
                            }

                            // Example: prefix "rec/" and key "rec/cam1/a.mp4" yield "cam1/a.mp4",
                            // so files in subfolders keep their relative path.
                            fileName = normalizedKey.Substring(folderPrefix.Length).TrimStart('/');
                        }
                        else
                        {
                            fileName = normalizedKey.TrimStart('/');
                        }

                        // A key equal to the prefix, or made only of slashes, leaves nothing and
                        // is skipped.
                        if (string.IsNullOrEmpty(fileName))
                        {
                            continue;
                        }

                        Bytes fileSize;
                        // If building the Bytes value fails, the error is recorded and the file is
                        // still yielded with size 0 instead of ending the sequence.
                        try
                        {
                            fileSize = new Bytes(obj.Size ?? 0L);
                        }
                        catch (Exception ex)
                        {
                            Logging.Debug(ex);
                            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Failed to obtain size for {obj.Key}: {ex}");
                            exceptions.Add(ex);
                            fileSize = new Bytes(0);
                        }

                        yield return (fileName, fileSize);
                        // Advances only when the consumer asks for the next item. The completion
                        // log below never runs if the consumer stops early.
                        fileCount++;
                    }
                }

                // Feeds the next page request; the loop ends once a response is not truncated.
                request.ContinuationToken = response.NextContinuationToken;
            }
            while (response?.IsTruncated == true);

            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync completed - Processed {fileCount} files");
        }

        /// <summary>
        /// Forwards only the names, lazily. Each item pulled here pulls one item from the listing
        /// sequence, so listing errors still reach the same exception list.
        /// </summary>
        private async IAsyncEnumerable<string> EnumerateFileNames(IAsyncEnumerable<(string Name, Bytes Size)> source)
        {
            await foreach (var (Name, Size) in source)
            {
                yield return Name;
            }
        }

        /// <summary>
        /// Picks the date used for age decisions in both cleanup methods. The order is: a date
        /// parsed from the key by TargetStorage.ExtractDateTimeFromFileName, then LastModified when
        /// it is set and not DateTime.MinValue, then the current UTC time. Falling back to now
        /// makes an undated object look newest, so a past cutoff keeps it and size-based cleanup
        /// deletes it last.
        /// </summary>
        private DateTime GetFileDateTime(S3Object obj)
        {
            if (obj == null || string.IsNullOrEmpty(obj.Key))
            {
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Null object or key, returning current time");
                return DateTime.UtcNow;
            }

            Logging.Debug($"{GetType().Name}.GetFileDateTime started - Key: {obj.Key}");

            // Try to extract datetime from filename first (using standard extraction logic)
            var filenameDate = TargetStorage.ExtractDateTimeFromFileName(obj.Key);
            // The full key, including any folder part, is what gets handed to the extractor.
            if (filenameDate.HasValue)
            {
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Using filename date: {filenameDate.Value:yyyy-MM-dd HH:mm:ss}");
                return filenameDate.Value;
            }

            // Fallback to LastModified from S3 metadata
            if (obj.LastModified.HasValue && obj.LastModified.Value != DateTime.MinValue)
            {
                // DateTime.MinValue is treated as missing, so a default timestamp does not make
                // the object look oldest of all.
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Using last modified date: {obj.LastModified.Value:yyyy-MM-dd HH:mm:ss}");
                return obj.LastModified.Value;
            }

            var now = DateTime.UtcNow;
            Logging.Debug($"{GetType().Name}.GetFileDateTime - No date found, using current time: {now:yyyy-MM-dd HH:mm:ss}");
            return now;
        }

        /// <summary>
        /// Deletes the given keys in one multi-object request and returns how many the service
        /// reports as deleted. Per-key failures and whole-request failures are both added to
        /// exceptions. Nothing is rethrown, so a failed request returns 0.
        /// </summary>
        private async Task<int> DeleteObjectsBatch(IAmazonS3 client, List<KeyVersion> objects, List<Exception> exceptions, int timeoutSeconds)
        {
            try
            {
                var deleteRequest = new DeleteObjectsRequest
                {
                    BucketName = BucketName,
                    Objects = objects
                };

                var response = await ExecuteWithTimeoutAsync(
                    token => client.DeleteObjectsAsync(deleteRequest, token),
                    timeoutSeconds,
                    "DeleteObjectsBatch.DeleteObjects",
                    BucketName);

                // Each key the service could not delete becomes its own exception, carrying the
                // key and the service's message.
                if (response.DeleteErrors != null && response.DeleteErrors.Count > 0)
                {
                    foreach (var error in response.DeleteErrors)
                    {
                        exceptions.Add(new Exception($"Failed to delete {error.Key}: {error.Message}"));
                    }
                }

                // The count comes from DeletedObjects rather than the number requested, so keys
                // listed in DeleteErrors are not counted. A null list counts as 0.
                return response.DeletedObjects?.Count ?? 0;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.DeleteObjectsBatch - Exception: {ex}");
                exceptions.Add(ex);
                return 0;
            }
        }

        /// <summary>
        /// Downloads a single file from Backblaze B2 to a local temporary path.
        /// </summary>
        public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();

            return Task.Run(async () =>
            {
                try
                {
                    // The key is built from FolderPath the same way as in StoreFileAsync, so a
                    // name passed here addresses the object uploaded under that name.
                    Logging.Debug($"{GetType().Name}.DownloadFileAsync - Downloading {fileName} to {localTempPath}");
                    var timeoutSeconds = timeoutInSeconds;

                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    // Construct the full key with folder path
                    var key = string.IsNullOrEmpty(FolderPath)
                        ? fileName
                        : Path.Combine(FolderPath, fileName).Replace('\\', '/');

                    // Ensure the local directory exists
                    var localDirectory = Path.GetDirectoryName(localTempPath);
                    // Creates any missing parent folders of the target. A bare file name has an
                    // empty directory part and skips this step.
                    if (!string.IsNullOrEmpty(localDirectory))
                    {
                        Directory.CreateDirectory(localDirectory);
                    }

                    // Download the file
                    var getRequest = new GetObjectRequest
                    {
                        BucketName = BucketName,
                        Key = key
                    };

                    // Downloads go to a unique sibling file, such as "x.mp4.<32 hex
                    // digits>.download", so a partial transfer never appears at localTempPath.
                    // CreateNew throws rather than overwrite if that name already exists.
                    var temporaryDownloadPath = $"{localTempPath}.{Guid.NewGuid():N}.download";
                    try
                    {
                        // The response, its stream and the file are disposed in reverse order
                        // before the move, so the file handle is closed when File.Move runs.
                        using (var response = await ExecuteWithTimeoutAsync(
                            token => client.GetObjectAsync(getRequest, token),
                            timeoutSeconds,
                            "DownloadFileAsync.GetObject",
                            $"{BucketName}/{key}"))
                        using (var responseStream = response.ResponseStream)
                        using (var fileStream = new FileStream(temporaryDownloadPath, FileMode.CreateNew, FileAccess.Write))
                        {
                            // The copy has its own deadline, separate from GetObject, so a full
                            // download can take up to roughly twice timeoutSeconds. 81920 is the
                            // copy buffer size in bytes.
                            await ExecuteWithTimeoutAsync(
                                token => responseStream.CopyToAsync(fileStream, 81920, token),
                                timeoutSeconds,
                                "DownloadFileAsync.CopyTo",
                                $"{BucketName}/{key}");
                        }

                        // Only a complete copy is moved into place, replacing any file already at
                        // localTempPath.
                        File.Move(temporaryDownloadPath, localTempPath, overwrite: true);
                    }
                    finally
                    {
                        // Runs on every path. After a successful move the temporary name no longer
                        // exists and File.Delete does nothing; after a failure it removes the
                        // partial file.
                        File.Delete(temporaryDownloadPath);
                    }

                    Logging.Debug($"{GetType().Name}.DownloadFileAsync - File downloaded successfully");
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (AmazonS3Exception ex) when (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    // The 404 passes through ExecuteWithTimeoutAsync without a client reset. It is
                    // reported as a FileNotFoundException naming the requested file.
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.DownloadFileAsync - File not found: {fileName}");
                    exceptionList.Add(new FileNotFoundException($"File not found on B2: {fileName}", ex));
                    return new FailableReturn<bool>(false, exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.DownloadFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Gets the size of a file in the Backblaze B2 bucket without downloading it.
        /// </summary>
        public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();

            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"{GetType().Name}.GetFileSizeAsync - Getting size for: {fileName}");
                    var timeoutSeconds = timeoutInSeconds;

                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    // Construct the full key with folder path
                    var key = string.IsNullOrEmpty(FolderPath)
                        ? fileName
                        : Path.Combine(FolderPath, fileName).Replace('\\', '/');

                    // Get object metadata (HEAD request)
                    var headRequest = new GetObjectMetadataRequest
                    {
                        BucketName = BucketName,
                        Key = key
                    };

                    // A metadata (HEAD) request returns the size without transferring the object's
                    // content.
                    var response = await ExecuteWithTimeoutAsync(
                        token => client.GetObjectMetadataAsync(headRequest, token),
                        timeoutSeconds,
                        "GetFileSizeAsync.GetObjectMetadata",
                        $"{BucketName}/{key}");

                    Logging.Debug($"{GetType().Name}.GetFileSizeAsync - File size: {response.ContentLength} bytes");
                    // ContentLength from the metadata response is the stored object size in bytes.
                    return new FailableReturn<Bytes>(new Bytes(response.ContentLength), exceptionList);
                }
                catch (AmazonS3Exception ex) when (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.GetFileSizeAsync - File not found: {fileName}");
                    exceptionList.Add(new FileNotFoundException($"File not found on B2: {fileName}", ex));
                    // Failures return size 0 along with the exception. A zero size alone cannot
                    // tell an empty file from a missing one; the exception list can.
                    return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.GetFileSizeAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<Bytes>(new Bytes(0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Deletes a file from the Backblaze B2 bucket.
        /// </summary>
        public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();

            return Task.Run(async () =>
            {
                try
                {
                    Logging.Debug($"{GetType().Name}.DeleteFileAsync - Deleting {fileName}");
                    var timeoutSeconds = timeoutInSeconds;

                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    // Construct the full key with folder path
                    var key = string.IsNullOrEmpty(FolderPath)
                        ? fileName
                        : Path.Combine(FolderPath, fileName).Replace('\\', '/');

                    // Delete the file
                    var deleteRequest = new DeleteObjectRequest
                    {
                        BucketName = BucketName,
                        Key = key
                    };

                    // Success means only that the delete call returned without an exception; the
                    // response is not inspected.
                    await ExecuteWithTimeoutAsync(
                        token => client.DeleteObjectAsync(deleteRequest, token),
                        timeoutSeconds,
                        "DeleteFileAsync.DeleteObject",
                        $"{BucketName}/{key}");

                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.DeleteFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Moves or renames a file within the same Backblaze B2 bucket.
        /// </summary>
        public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
        {
            var exceptionList = new List<Exception>();

            return Task.Run(async () =>
            {
                try
                {
                    // A move is a copy followed by a delete, each with its own deadline. If the
                    // copy fails, nothing changes. If the delete fails after a successful copy,
                    // the object exists under both keys and false is returned.
                    Logging.Debug($"{GetType().Name}.MoveFileAsync - Source: {sourceFileName}, Destination: {destinationFileName}");
                    var timeoutSeconds = timeoutInSeconds;

                    // Check authentication
                    var client = await GetClientAsync(timeoutSeconds);

                    // Construct the full keys with folder path
                    var sourceKey = string.IsNullOrEmpty(FolderPath)
                        ? sourceFileName
                        : Path.Combine(FolderPath, sourceFileName).Replace('\\', '/');

                    // Both names get the same FolderPath, so a rename changes only the part after
                    // the folder.
                    var destinationKey = string.IsNullOrEmpty(FolderPath)
                        ? destinationFileName
                        : Path.Combine(FolderPath, destinationFileName).Replace('\\', '/');

                    // Copy the object to the new location
                    var copyRequest = new CopyObjectRequest
                    {
                        SourceBucket = BucketName,
                        SourceKey = sourceKey,
                        DestinationBucket = BucketName,
                        DestinationKey = destinationKey
                    };

                    // Source and destination are in the same bucket, so only the key changes.
                    await ExecuteWithTimeoutAsync(
                        token => client.CopyObjectAsync(copyRequest, token),
                        timeoutSeconds,
                        "MoveFileAsync.CopyObject",
                        $"{BucketName}/{sourceKey} -> {BucketName}/{destinationKey}");

                    // Delete the original object
                    var deleteRequest = new DeleteObjectRequest
                    {
                        BucketName = BucketName,
                        Key = sourceKey
                    };

                    // Reached only after the copy succeeded, since a failed copy throws before
                    // this point.
                    await ExecuteWithTimeoutAsync(
                        token => client.DeleteObjectAsync(deleteRequest, token),
                        timeoutSeconds,
                        "MoveFileAsync.DeleteObject",
                        $"{BucketName}/{sourceKey}");

                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.MoveFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Disposes the cached client, if there is one.
        /// </summary>
        public void Dispose()
        {
            _client?.Dispose();
        }
    }
}
