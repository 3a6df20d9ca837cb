/*
 * Keeps files in a bucket on an S3-compatible service through the AWS SDK, using settings (service
 * URL, access key, secret, bucket, folder, path style) that raise change notifications when set.
 * All operations share one cached client that GetClientAsync builds lazily from the current
 * settings; authentication and credential clearing dispose it, and a failed usage listing drops
 * it. Most public operations run on the thread pool and wrap each SDK call in
 * ExecuteWithTimeoutAsync. They report errors through a FailableReturn holding the collected
 * exceptions instead of throwing. Object keys join FolderPath and a file name with forward
 * slashes. Listing and cleanup page through results with continuation tokens, and cleanup judges
 * an object's age by a date in its key or else its last-modified time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;

namespace EvvaZa.Core;

public class StorageHandlerS3Compatible : IStorageHandler, System.ComponentModel.INotifyPropertyChanged
{
  /// <summary>
  /// Static, so one count-of-one lock is shared by every instance of this handler; JsonIgnore keeps
  /// it out of JSON.
  /// </summary>
  [JsonIgnore] static private readonly SemaphoreSlim _folderCreationLock = new SemaphoreSlim(1, 1);
  /// <summary>
  /// Cached SDK client shared by all operations of this instance; null until GetClientAsync first
  /// succeeds, and set back to null whenever it must be rebuilt with new settings.
  /// </summary>
  [JsonIgnore] private IAmazonS3? _client;

  public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
  /// <summary>
  /// Raises PropertyChanged only when a handler is attached; the property setters below pass their
  /// names explicitly and raise it on every assignment, even when the value did not change.
  /// </summary>
  public void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
  {
      if (PropertyChanged != null)
          PropertyChanged(this, e);
  }

  /// <summary>
  /// CallerMemberName fills in the calling member's name when no name is given.
  /// </summary>
  public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
  {
      OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
  }

  [JsonIgnore] 
  public string Name => Properties.Resources.S3_Compatible_API;
  
  private string _ServiceUrl = "";
  public string ServiceUrl
  {
    get { return _ServiceUrl; }
    set { _ServiceUrl = value; OnPropertyChanged("ServiceUrl"); }
  }

  private string _AccessKeyId = "";
  public string AccessKeyId
  {
    get { return _AccessKeyId; }
    set { _AccessKeyId = value; OnPropertyChanged("AccessKeyId"); }
  }

  /// <summary>
  /// SecretString converts explicitly to and from string; the cast from an empty string gives the
  /// initial value, and the cast back is what the credential checks test.
  /// </summary>
  private SecretString _SecretAccessKey = (SecretString)"";
  public SecretString SecretAccessKey
  {
    get { return _SecretAccessKey; }
    set { _SecretAccessKey = value; OnPropertyChanged("SecretAccessKey"); }
  }

  private string _BucketName = "";
  public string BucketName
  {
    get { return _BucketName; }
    set { _BucketName = value; OnPropertyChanged("BucketName"); }
  }

  private string _FolderPath = "";
  public string FolderPath
  {
    get { return _FolderPath; }
    set { _FolderPath = value; OnPropertyChanged("FolderPath"); }
  }

  /// <summary>
  /// Path-style addressing puts the bucket name in the URL path instead of the host name, which
  /// many S3-compatible servers need; on by default.
  /// </summary>
  private bool _ForcePathStyle = true;
  public bool ForcePathStyle
  {
    get { return _ForcePathStyle; }
    set { _ForcePathStyle = value; OnPropertyChanged("ForcePathStyle"); }
  }

  public StorageHandlerS3Compatible()
  {
  }

  /// <summary>
  /// Runs one SDK call with a cancellation token that fires after timeoutSeconds. A value of zero
  /// or less means no limit and passes CancellationToken.None.
  /// </summary>
  private static async Task<T> ExecuteWithTimeoutAsync<T>(
    Func<CancellationToken, Task<T>> action,
    int timeoutSeconds,
    string operation,
    string? context = null)
  {
    if (timeoutSeconds <= 0)
      return await action(CancellationToken.None);

    using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds));
    try
    {
      // Await inside the try so that a cancellation raised while the call is running is caught
      // here and not by the caller.
      return await action(cts.Token);
    }
    catch (OperationCanceledException ex)
    {
      Logging.Debug(ex);
      // The context (bucket, key or URL) goes only into the log line. With timeoutSeconds 30 and
      // operation "StoreFileAsync.PutObject" the thrown message is
      // "StorageHandlerS3Compatible.StoreFileAsync.PutObject timed out after 30s.".
      var contextSuffix = string.IsNullOrWhiteSpace(context) ? string.Empty : $" Context: {context}.";
      var exceptionMessage = $"{nameof(StorageHandlerS3Compatible)}.{operation} timed out after {CoreHelper.ToStringInvariant(timeoutSeconds)}s.";
      Logging.Warning($"{exceptionMessage}{contextSuffix}");
      // Turns the cancellation into a TimeoutException, keeping the original as inner exception,
      // so callers see a timeout instead of a cancellation they never asked for.
      throw new TimeoutException(exceptionMessage, ex);
    }
  }

  /// <summary>
  /// Overload for calls with no result: it wraps the action so it returns a dummy true and reuses
  /// the generic version's timeout and logging.
  /// </summary>
  private static Task ExecuteWithTimeoutAsync(
    Func<CancellationToken, Task> action,
    int timeoutSeconds,
    string operation,
    string? context = null)
  {
    return ExecuteWithTimeoutAsync(async token =>
    {
      await action(token);
      return true;
    }, timeoutSeconds, operation, context);
  }

  /// <summary>
  /// Returns the cached client, or creates one after checking that the credentials and service URL
  /// are set. The timeout is applied only when the client is created. Later calls with a different
  /// timeout reuse the first client and its timeout until the cache is cleared.
  /// </summary>
  protected virtual async Task<IAmazonS3> GetClientAsync(int timeoutSeconds)
  {
    try
    {
      if (_client == null)
      {
        // Validate configuration before creating client
        if (string.IsNullOrEmpty(AccessKeyId) || string.IsNullOrEmpty((string)SecretAccessKey))
        {
          throw new InvalidOperationException("S3-Compatible API credentials not configured");
        }

        if (string.IsNullOrEmpty(ServiceUrl))
        {
          throw new InvalidOperationException("S3-Compatible API service URL not configured");
        }

        // Built from the properties as they are now; changes made later do not reach this client
        // until _client is cleared.
        var config = new AmazonS3Config
        {
          ServiceURL = ServiceUrl,
          ForcePathStyle = this.ForcePathStyle,
          // S3-compatible servers need not take the SDK's default trailing checksums.
          RequestChecksumCalculation = Amazon.Runtime.RequestChecksumCalculation.WHEN_REQUIRED
        };

        // Zero or less leaves the SDK's default HTTP timeout in place.
        if (timeoutSeconds > 0)
          config.Timeout = TimeSpan.FromSeconds(timeoutSeconds);

        _client = new AmazonS3Client(AccessKeyId, (string)SecretAccessKey, config);
        Logging.Debug($"{GetType().Name}.GetClientAsync - Client created successfully for service URL {ServiceUrl}");
      }
      return _client;
    }
    catch (Exception ex)
    {
      Logging.Debug(ex);
      Logging.Debug($"{GetType().Name}.GetClientAsync - Error creating client: {ex}");
      // Re-throw the exception instead of returning null
      throw;
    }
  }

  /// <summary>
  /// True for every failure except an AmazonS3Exception with status 404. A timeout or a credential
  /// error therefore resets the client, while a missing bucket or key keeps it.
  /// </summary>
  private static bool ShouldResetCachedClient(Exception exception)
  {
    return exception is not AmazonS3Exception amazonS3Exception || amazonS3Exception.StatusCode != HttpStatusCode.NotFound;
  }

  /// <summary>
  /// Takes the cached client and clears the field before disposing it, so a failing Dispose still
  /// leaves the field null and the next call builds a fresh client.
  /// </summary>
  private void ResetCachedClient()
  {
    var client = _client;
    _client = null;

    if (client == null)
      return;

    try
    {
      client.Dispose();
    }
    catch (Exception ex)
    {
      Logging.Debug(ex);
      Logging.Debug($"{GetType().Name}.ResetCachedClient - Error disposing client: {ex}");
    }
  }

  /// <summary>
  /// Checks the settings, rebuilds the client and lists buckets to prove the credentials work. It
  /// returns true on success and false with reasons otherwise, without throwing.
  /// </summary>
  public async Task<FailableReturn<bool>> AuthenticateAsync()
  {
    List<Exception> exceptionList = new List<Exception>();

    try
    {
      Logging.Debug($"{GetType().Name}.AuthenticateAsync - Starting authentication");
      // Zero disables both the client timeout and the per-call timeout for this check.
      int timeoutSeconds = 0;

      // Validate required configuration
      if (string.IsNullOrEmpty(AccessKeyId) || string.IsNullOrEmpty((string)SecretAccessKey))
      {
        exceptionList.Add(new InvalidOperationException("Access Key ID and Secret Access Key must be configured"));
        return new FailableReturn<bool>(false, exceptionList);
      }

      if (string.IsNullOrEmpty(ServiceUrl))
      {
        exceptionList.Add(new InvalidOperationException("Service URL must be configured"));
        return new FailableReturn<bool>(false, exceptionList);
      }

      // Force recreation of client with current settings
      _client?.Dispose();
      _client = null;

      // Throws only if configuration is missing, which the checks above already rule out, or if
      // the SDK constructor fails; either lands in the general catch.
      var client = await GetClientAsync(timeoutSeconds);

      // Try to list buckets or perform a simple operation to verify credentials
      var listResponse = await ExecuteWithTimeoutAsync(token => client.ListBucketsAsync(token), timeoutSeconds, nameof(AuthenticateAsync) + ".ListBuckets", ServiceUrl);
      Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication successful, found {listResponse.Buckets.Count} buckets");

      // Verify the configured bucket exists
      if (!listResponse.Buckets.Any(b => b.BucketName == BucketName) && !string.IsNullOrEmpty(BucketName))
      {
        Logging.Debug($"{GetType().Name}.AuthenticateAsync - Warning: Bucket '{BucketName}' not found");
      }

      // Persists the settings once they have proved valid, if an app runtime is registered;
      // without one, nothing is saved.
      var appRuntime = GlobalShelf.TryGetFromShelf<IAppRuntime>();
      appRuntime?.SavePersistenceObjectState();
      return new FailableReturn<bool>(true, exceptionList);
    }
    catch (AmazonS3Exception ex)
    {
      Logging.Debug(ex);
      Logging.Debug($"{GetType().Name}.AuthenticateAsync - S3 authentication failed: {ex}");
      // Any S3 service error is reported as this one generic credential message, with the SDK
      // exception kept as the inner exception for details.
      var errorMessage = $"Authentication failed. Please check your Access Key ID, Secret Access Key, and Service URL are correct.";
      exceptionList.Add(new InvalidOperationException(errorMessage, ex));
      return new FailableReturn<bool>(false, exceptionList);
    }
    catch (Exception ex)
    {
      Logging.Debug(ex);
      Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication failed: {ex}");
      exceptionList.Add(ex);
      return new FailableReturn<bool>(false, exceptionList);
    }
  }

  /// <summary>
  /// Blanks both credentials, which raises PropertyChanged for each, drops the client and persists
  /// the cleared state. Errors are logged and swallowed.
  /// </summary>
  public void ClearStoredCredentials()
  {
    try
    {
      AccessKeyId = "";
      SecretAccessKey = (SecretString)"";
      _client?.Dispose();
      _client = null;

      var appRuntime = GlobalShelf.TryGetFromShelf<IAppRuntime>();
      appRuntime?.SavePersistenceObjectState();
      Logging.Debug($"{GetType().Name}.ClearStoredCredentials - Credentials cleared");
    }
    catch (Exception ex)
    {
      Logging.Debug(ex);
      Logging.Error($"{GetType().Name}.ClearStoredCredentials - Error: {ex}");
    }
  }

  /// <summary>
  /// Uploads a local file to FolderPath/destination in the configured bucket. The exception list is
  /// created before Task.Run and returned in the result.
  /// </summary>
  public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();

    return Task.Run<FailableReturn<bool>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.StoreFileAsync - Source: {source}, Destination: {destination}");
        int timeoutSeconds = timeoutInSeconds;

        // A missing source is reported before any client is created, so this check works even with
        // no credentials set.
        if (!File.Exists(source))
        {
          exceptionList.Add(new FileNotFoundException("Source file not found: " + source));
          return new FailableReturn<bool>(false, exceptionList);
        }

        var client = await GetClientAsync(timeoutSeconds);
        var effectiveFolder = FolderPath;

        // Build destination key
        var key = string.IsNullOrEmpty(effectiveFolder) ? destination : Path.Combine(effectiveFolder, destination).Replace('\\', '/');
        // S3 folders are implicit; ensure folders not required explicitly
        Logging.Debug($"{GetType().Name}.StoreFileAsync - File transfer to bucket: {BucketName}, key: {key}");

        // The file stream is passed through TargetTransferSpeedLimitedStream.Wrap before upload;
        // the using disposes the wrapper when the request ends or fails.
        using (Stream sourceStream = TargetTransferSpeedLimitedStream.Wrap(File.OpenRead(source)))
        {
          var putRequest = new PutObjectRequest
          {
            BucketName = BucketName,
            Key = key,
            InputStream = sourceStream
          };

          var response = await ExecuteWithTimeoutAsync(token => client.PutObjectAsync(putRequest, token), timeoutSeconds, nameof(StoreFileAsync) + ".PutObject", BucketName + "/" + key);

          // Only status 200 counts as success; any other status the SDK returns without throwing
          // becomes a failure carrying that status.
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
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        Logging.Debug($"{GetType().Name}.StoreFileAsync - Exception: {ex}");
        exceptionList.Add(ex);
        return new FailableReturn<bool>(false, exceptionList);
      }
    });
  }

  /// <summary>
  /// Reports whether the service can be reached with the current settings. With no bucket
  /// configured, creating the client is the only check made.
  /// </summary>
  public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();

    return Task.Run<FailableReturn<bool>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.IsStorageAvailableAsync - Checking availability");
        int timeoutSeconds = timeoutInSeconds;

        // Check if we have the required configuration
        if (string.IsNullOrEmpty(AccessKeyId) || string.IsNullOrEmpty((string)SecretAccessKey))
        {
          exceptionList.Add(new InvalidOperationException("Not authenticated. Please configure credentials."));
          return new FailableReturn<bool>(false, exceptionList);
        }

        var client = await GetClientAsync(timeoutSeconds);
        // Try to list a small number of objects to test connectivity
        if (!string.IsNullOrEmpty(BucketName))
        {
          var listRequest = new ListObjectsV2Request
          {
            BucketName = BucketName,
            MaxKeys = 1
          };

          await ExecuteWithTimeoutAsync(token => client.ListObjectsV2Async(listRequest, token), timeoutSeconds, nameof(IsStorageAvailableAsync) + ".ListObjects", BucketName);
        }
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
  /// Adds up the sizes of all objects whose key starts with FolderPath, page by page. totalSize
  /// lives outside the try, so a failure part way returns the sum so far together with the
  /// exception.
  /// </summary>
  public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();
    long totalSize = 0;

    return Task.Run<FailableReturn<Bytes>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.GetUsedStorageAsync - Starting calculation");
        int timeoutSeconds = timeoutInSeconds;

        var client = await GetClientAsync(timeoutSeconds);
        var request = new ListObjectsV2Request
        {
          BucketName = BucketName,
          Prefix = FolderPath
        };

        ListObjectsV2Response response;
        do
        {
          try
          {
            response = await ExecuteWithTimeoutAsync(token => client.ListObjectsV2Async(request, token), timeoutSeconds, nameof(GetUsedStorageAsync) + ".ListObjects", BucketName);
          }
          catch (Exception ex) when (ShouldResetCachedClient(ex))
          {
            ResetCachedClient();
            throw;
          }

          if (response.S3Objects != null)
          {
            foreach (var obj in response.S3Objects)
            {
              if (obj != null)
                totalSize += obj.Size ?? 0;
            }
          }

          // Each page hands over the token for the next one; the loop ends when the service says
          // the listing is not truncated.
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

      return new FailableReturn<Bytes>(new Bytes(totalSize), exceptionList);
    });
  }

  /// <summary>
  /// Deletes every object under the folder prefix whose date is earlier than
  /// oldestPermittedCreationTime. It returns how many the service confirmed as deleted; the result
  /// is marked as having deleted files when that count is above zero.
  /// </summary>
  public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();
    int deletedFilesCount = 0;

    return Task.Run<FailableReturn<CleanupResult>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Starting cleanup, oldest permitted: {oldestPermittedCreationTime:yyyy-MM-dd HH:mm:ss}");
        int timeoutSeconds = timeoutInSeconds;

        var client = await GetClientAsync(timeoutSeconds);
        var request = new ListObjectsV2Request
        {
          BucketName = BucketName,
          Prefix = GetStoredKeyFolderPrefix()
        };

        var objectsToDelete = new List<KeyVersion>();

        ListObjectsV2Response response;
        do
        {
          response = await ExecuteWithTimeoutAsync(token => client.ListObjectsV2Async(request, token), timeoutSeconds, nameof(CleanupOldFilesAsync) + ".ListObjects", BucketName);
          if (response.S3Objects != null)
          {
            foreach (var obj in response.S3Objects)
            {
              if (obj != null && !string.IsNullOrEmpty(obj.Key))
              {
                var fileDateTime = GetFileDateTime(obj);
                // An object with no usable date gets the current time from GetFileDateTime, so it
                // is deleted only when the threshold lies in the future.
                if (fileDateTime < oldestPermittedCreationTime)
                {
                  objectsToDelete.Add(new KeyVersion { Key = obj.Key });

                  // Delete in batches of 1000 (S3 limit)
                  if (objectsToDelete.Count >= 1000)
                  {
                    deletedFilesCount += await DeleteObjectsBatch(client, objectsToDelete, exceptionList, timeoutSeconds);
                    objectsToDelete.Clear();
                  }
                }
              }
            }
          }

          request.ContinuationToken = response.NextContinuationToken;
        } while (response.IsTruncated == true);

        // Delete remaining objects
        if (objectsToDelete.Count > 0)
        {
          deletedFilesCount += await DeleteObjectsBatch(client, objectsToDelete, exceptionList, timeoutSeconds);
        }
        Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Deleted {deletedFilesCount} files");
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Exception: {ex}");
        exceptionList.Add(ex);
      }

      // Per-key delete failures and a failure part way through both come back in the exception
      // list, along with the count reached so far.
      return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
    });
  }

  /// <summary>
  /// Deletes objects under the folder prefix, oldest first, one at a time, until the bytes deleted
  /// reach storageSpaceToBeFreedUp or no objects are left.
  /// </summary>
  public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();

    return Task.Run<FailableReturn<CleanupResult>>(async () =>
    {
      try
      {
        var timeoutSeconds = timeoutInSeconds;
        var client = await GetClientAsync(timeoutSeconds);

        long spaceToFree = storageSpaceToBeFreedUp.ToLong();
        Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Starting cleanup to free {spaceToFree} bytes");

        long deletedBytes = 0;
        int deletedFilesCount = 0;

        // Collect all objects with their sizes and ages (including all objects)
        var request = new ListObjectsV2Request
        {
          BucketName = BucketName,
          Prefix = GetStoredKeyFolderPrefix()
        };

        // The whole listing is gathered before anything is deleted, so the sort covers every page
        // and not just the first.
        var allObjects = new List<S3Object>();

        ListObjectsV2Response response;
        do
        {
          response = await ExecuteWithTimeoutAsync(token => client.ListObjectsV2Async(request, token), timeoutSeconds, nameof(CleanupOldFilesAsync) + ".ListObjectsBySize", BucketName);
          if (response.S3Objects != null)
          {
            allObjects.AddRange(response.S3Objects);
          }

          request.ContinuationToken = response.NextContinuationToken;
        } while (response.IsTruncated == true);

        // Sort by age (oldest first) and delete until we reach the target
        foreach (var obj in allObjects.OrderBy(GetFileDateTime).ToList())
        {
          try
          {
            var deleteRequest = new DeleteObjectRequest
            {
              BucketName = BucketName,
              Key = obj.Key
            };

            await ExecuteWithTimeoutAsync(token => client.DeleteObjectAsync(deleteRequest, token), timeoutSeconds, nameof(CleanupOldFilesAsync) + ".DeleteObject", obj.Key);

            // Bytes are counted only after a delete succeeds; a failed delete adds nothing and the
            // loop moves on to the next object.
            deletedBytes += obj.Size ?? 0;
            deletedFilesCount++;

            Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Deleted {obj.Key}. Total freed: {deletedBytes} bytes");

            // Check if we've freed enough space
            if (deletedBytes >= spaceToFree)
            {
              Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Target space freed. Deleted {deletedFilesCount} files");
              return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
            }
          }
          catch (Exception ex)
          {
            Logging.Debug(ex);
            Logging.Debug($"{GetType().Name}.CleanupOldFilesAsync - Exception deleting file: {ex}");
            exceptionList.Add(ex);
          }
        }

        // Reached when the objects run out before the target is met; the result shows only what
        // was actually deleted.
        return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        exceptionList.Add(ex);
        // Reached only when the client cannot be created or the listing fails, so nothing has been
        // deleted yet.
        return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
      }
    });
  }

  /// <summary>
  /// Returns at once with a lazy sequence of names relative to the folder. No request is sent until
  /// the caller enumerates it.
  /// </summary>
  public Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
  {
    Logging.Debug($"{GetType().Name}.ListFilesAsync started - BucketName: {BucketName}, FolderPath: {FolderPath}");
    var exceptionList = new List<Exception>();
    int timeoutSeconds = timeoutInSeconds;

    var filesWithSizes = GetFilesWithSizesAsync(exceptionList, timeoutSeconds);
    var enumerable = EnumerateFileNames(filesWithSizes);
    Logging.Debug($"{GetType().Name}.ListFilesAsync completed - Created async enumerable");
    // The exception list is still empty here; errors are added to this same list during
    // enumeration, so callers learn of them only after they have read the sequence.
    return Task.FromResult(new FailableReturn<IAsyncEnumerable<string>>(enumerable, exceptionList));
  }

  /// <summary>
  /// Same lazy listing as ListFilesAsync, but it keeps each object's size; each enumeration runs a
  /// fresh listing from the first page.
  /// </summary>
  public Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
  {
    Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync started - BucketName: {BucketName}, FolderPath: {FolderPath}");
    var exceptionList = new List<Exception>();
    int timeoutSeconds = timeoutInSeconds;

    var enumerable = GetFilesWithSizesAsync(exceptionList, timeoutSeconds);
    Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync completed - Created async enumerable");
    return Task.FromResult(new FailableReturn<IAsyncEnumerable<(string, Bytes)>>(enumerable, exceptionList));
  }

  /// <summary>
  /// Downloads FolderPath/fileName to localTempPath, creating the parent directory if needed. The
  /// data goes to a uniquely named side file first, so an existing file at localTempPath is
  /// replaced only after a complete copy.
  /// </summary>
  public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();

    return Task.Run<FailableReturn<bool>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.DownloadFileAsync - Downloading {fileName} to {localTempPath}");
        int timeoutSeconds = timeoutInSeconds;

        var client = await GetClientAsync(timeoutSeconds);
        var key = string.IsNullOrEmpty(FolderPath) ? fileName : Path.Combine(FolderPath, fileName).Replace('\\', '/');

        var directoryPath = Path.GetDirectoryName(localTempPath);
        if (!string.IsNullOrEmpty(directoryPath))
        {
          Directory.CreateDirectory(directoryPath);
        }
        
        var getRequest = new GetObjectRequest
        {
          BucketName = BucketName,
          Key = key
        };

        // The GUID in "N" format makes the side file name unique, and FileMode.CreateNew below
        // fails instead of overwriting if that file already exists.
        var temporaryDownloadPath = $"{localTempPath}.{Guid.NewGuid():N}.download";

        try
        {
          using (var response = await ExecuteWithTimeoutAsync(token => client.GetObjectAsync(getRequest, token), timeoutSeconds, nameof(DownloadFileAsync) + ".GetObject", BucketName + "/" + key))
          using (var responseStream = response.ResponseStream)
          using (var fileStream = new FileStream(temporaryDownloadPath, FileMode.CreateNew, FileAccess.Write))
          {
            // The copy has its own timeout, separate from GetObject, so a slow download can take
            // up to twice timeoutSeconds in total.
            await ExecuteWithTimeoutAsync(token => responseStream.CopyToAsync(fileStream, 81920, token), timeoutSeconds, nameof(DownloadFileAsync) + ".CopyTo", BucketName + "/" + key);
          }

          File.Move(temporaryDownloadPath, localTempPath, overwrite: true);
        }
        finally
        {
          // Runs on success as well; by then the side file has been moved away, and File.Delete
          // does not throw for a path that no longer exists.
          File.Delete(temporaryDownloadPath);
        }
        Logging.Debug($"{GetType().Name}.DownloadFileAsync - File downloaded successfully");
        return new FailableReturn<bool>(true, exceptionList);
      }
      catch (AmazonS3Exception ex) when (ex.StatusCode == HttpStatusCode.NotFound)
      {
        Logging.Debug(ex);
        Logging.Debug($"{GetType().Name}.DownloadFileAsync - File not found: {fileName}");
        exceptionList.Add(new FileNotFoundException($"File not found in S3: {fileName}", ex));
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
  /// Reads the object's size with a metadata request, without downloading the body.
  /// </summary>
  public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();

    return Task.Run<FailableReturn<Bytes>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.GetFileSizeAsync - Getting size for: {fileName}");
        int timeoutSeconds = timeoutInSeconds;

        var client = await GetClientAsync(timeoutSeconds);
        var key = string.IsNullOrEmpty(FolderPath) ? fileName : Path.Combine(FolderPath, fileName).Replace('\\', '/');

        var headRequest = new GetObjectMetadataRequest
        {
          BucketName = BucketName,
          Key = key
        };

        var response = await ExecuteWithTimeoutAsync(token => client.GetObjectMetadataAsync(headRequest, token), timeoutSeconds, nameof(GetFileSizeAsync) + ".GetObjectMetadata", BucketName + "/" + key);
        Logging.Debug($"{GetType().Name}.GetFileSizeAsync - File size: {response.ContentLength} bytes");
        return new FailableReturn<Bytes>(new Bytes(response.ContentLength), exceptionList);
      }
      catch (AmazonS3Exception ex) when (ex.StatusCode == HttpStatusCode.NotFound)
      {
        Logging.Debug(ex);
        Logging.Debug($"{GetType().Name}.GetFileSizeAsync - File not found: {fileName}");
        exceptionList.Add(new FileNotFoundException($"File not found in S3: {fileName}", ex));
        // A missing object gives size 0 together with a FileNotFoundException, so callers must
        // check the exceptions to tell it apart from an empty object.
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
  /// Deletes FolderPath/fileName with a single request; the result is true whenever the service
  /// does not return an error.
  /// </summary>
  public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();

    return Task.Run<FailableReturn<bool>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.DeleteFileAsync - Deleting {fileName}");
        int timeoutSeconds = timeoutInSeconds;

        var client = await GetClientAsync(timeoutSeconds);
        var key = string.IsNullOrEmpty(FolderPath) ? fileName : Path.Combine(FolderPath, fileName).Replace('\\', '/');

        var deleteRequest = new DeleteObjectRequest
        {
          BucketName = BucketName,
          Key = key
        };

        await ExecuteWithTimeoutAsync(token => client.DeleteObjectAsync(deleteRequest, token), timeoutSeconds, nameof(DeleteFileAsync) + ".DeleteObject", BucketName + "/" + key);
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
  /// Moves an object within the bucket by copying it to the new key and then deleting the source.
  /// There is no single rename call.
  /// </summary>
  public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
  {
    var exceptionList = new List<Exception>();

    return Task.Run<FailableReturn<bool>>(async () =>
    {
      try
      {
        Logging.Debug($"{GetType().Name}.MoveFileAsync - Source: {sourceFileName}, Destination: {destinationFileName}");
        int timeoutSeconds = timeoutInSeconds;

        var client = await GetClientAsync(timeoutSeconds);

        var sourceKey = string.IsNullOrEmpty(FolderPath) ? sourceFileName : Path.Combine(FolderPath, sourceFileName).Replace('\\', '/');
        var destinationKey = string.IsNullOrEmpty(FolderPath) ? destinationFileName : Path.Combine(FolderPath, destinationFileName).Replace('\\', '/');

        // Copy object to new key
        var copyRequest = new CopyObjectRequest
        {
          SourceBucket = BucketName,
          SourceKey = sourceKey,
          DestinationBucket = BucketName,
          DestinationKey = destinationKey
        };

        // If the copy fails, nothing has changed and the source remains.
        await ExecuteWithTimeoutAsync(token => client.CopyObjectAsync(copyRequest, token), timeoutSeconds, nameof(MoveFileAsync) + ".CopyObject", $"{BucketName}/{sourceKey} -> {BucketName}/{destinationKey}");

        // Delete original
        var deleteRequest = new DeleteObjectRequest
        {
          BucketName = BucketName,
          Key = sourceKey
        };

        // If this delete fails after a successful copy, the object exists under both keys and the
        // result is false.
        await ExecuteWithTimeoutAsync(token => client.DeleteObjectAsync(deleteRequest, token), timeoutSeconds, nameof(MoveFileAsync) + ".DeleteObject", BucketName + "/" + sourceKey);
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
  /// Builds the prefix used to list files: backslashes become forward slashes, slashes at either
  /// end are trimmed, and one slash is appended. For example, "\backups\daily\" gives
  /// "backups/daily/"; blank input or "/" gives an empty string.
  /// </summary>
  private string GetNormalizedFolderPrefix()
  {
    if (string.IsNullOrWhiteSpace(FolderPath))
      return string.Empty;

    var normalized = FolderPath.Replace('\\', '/').Trim('/');
    return string.IsNullOrEmpty(normalized) ? string.Empty : normalized + "/";
  }

  /// <summary>
  /// Gives the folder prefix as the stored keys begin, with forward slashes and one trailing
  /// slash, so sibling folders sharing leading text are not matched. An empty path stays empty.
  /// </summary>
  private string GetStoredKeyFolderPrefix()
  {
    // Null or empty FolderPath is returned unchanged, which leaves the listing unfiltered.
    if (string.IsNullOrEmpty(FolderPath))
      return FolderPath;

    // Unlike GetNormalizedFolderPrefix, leading slashes are kept: "a\b" gives "a/b/" and "/a"
    // gives "/a/".
    var prefix = FolderPath.Replace('\\', '/');
    return prefix.EndsWith("/", StringComparison.Ordinal) ? prefix : prefix + "/";
  }

  /// <summary>
  /// Pages through the bucket and yields each object's path relative to the folder along with its
  /// size. Any client or listing error is added to the shared exceptions list and ends the sequence
  /// early instead of throwing to the consumer.
  /// </summary>
  private async IAsyncEnumerable<(string FileName, Bytes FileSize)> GetFilesWithSizesAsync(List<Exception> exceptions, int timeoutSeconds)
  {
    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync started - BucketName: {BucketName}, FolderPath: {FolderPath}");
    IAmazonS3? client = null;

    try
    {
      // Get client in a separate scope to avoid yield issues
      client = await GetClientAsync(timeoutSeconds);
    }
    catch (Exception ex)
    {
      Logging.Debug(ex);
      Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Exception: {ex}");
      exceptions.Add(ex);
      yield break;
    }

    var folderPrefix = GetNormalizedFolderPrefix();

    // Build request without yielding inside try-catch
    var request = new ListObjectsV2Request
    {
      BucketName = BucketName,
      Prefix = string.IsNullOrEmpty(folderPrefix) ? null : folderPrefix
    };

    int fileCount = 0;
    ListObjectsV2Response? response = null;

    do
    {
      try
      {
        // Get the response in a try-catch (no yields)
        response = await ExecuteWithTimeoutAsync(token => client.ListObjectsV2Async(request, token), timeoutSeconds, nameof(GetFilesWithSizesAsync) + ".ListObjects", BucketName);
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
          if (obj == null || string.IsNullOrEmpty(obj.Key))
            continue;

          var normalizedKey = obj.Key.Replace('\\', '/');

          if (normalizedKey.EndsWith("/", StringComparison.Ordinal))
            continue; // Skip folder placeholders

          string relativeName;
          if (!string.IsNullOrEmpty(folderPrefix))
          {
            // Compared after backslashes are turned into slashes, so a key stored with backslashes
            // still matches the normalised prefix.
            if (!normalizedKey.StartsWith(folderPrefix, StringComparison.Ordinal))
              continue; // Safety: ignore unexpected keys outside the configured folder

            // Subfolders are kept in the name: prefix "backups/" and key "backups/sub/a.zip" give
            // "sub/a.zip".
            relativeName = normalizedKey.Substring(folderPrefix.Length).TrimStart('/');
          }
          else
          {
            relativeName = normalizedKey.TrimStart('/');
          }

          if (string.IsNullOrEmpty(relativeName))
            continue;

          Bytes fileSize;
          // If Bytes cannot be built from the reported size, the file is still listed with size 0
          // and the exception is recorded.
          try
          {
            fileSize = new Bytes(obj.Size ?? 0);
          }
          catch (Exception sizeEx)
          {
            Logging.Debug(sizeEx);
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Failed to obtain size for {obj.Key}: {sizeEx}");
            exceptions.Add(sizeEx);
            fileSize = new Bytes(0);
          }

          yield return (relativeName, fileSize);
          // This runs only when the consumer asks for the next item, so if enumeration stops
          // early, the count and the completion log below are never reached.
          fileCount++;
        }
      }

      request.ContinuationToken = response.NextContinuationToken;

    } while (response?.IsTruncated == true);

    Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync completed - Processed {fileCount} files");
  }

  /// <summary>
  /// Projects the sized listing to names only; errors still flow into the exception list that the
  /// sized listing writes to.
  /// </summary>
  private async IAsyncEnumerable<string> EnumerateFileNames(IAsyncEnumerable<(string FileName, Bytes FileSize)> source)
  {
    await foreach (var entry in source)
    {
      yield return entry.FileName;
    }
  }

  /// <summary>
  /// Picks the date used for age decisions: first a date parsed from the key by
  /// TargetStorage.ExtractDateTimeFromFileName, then LastModified unless it is missing or
  /// DateTime.MinValue, and otherwise the current UTC time. That last choice makes undated objects
  /// look newest.
  /// </summary>
  private DateTime GetFileDateTime(S3Object obj)
  {
    if (obj == null || string.IsNullOrEmpty(obj.Key))
      {
        Logging.Debug($"{GetType().Name}.GetFileDateTime - Null object or key, returning current time");
        return DateTime.UtcNow;
      }

    Logging.Debug($"{GetType().Name}.GetFileDateTime started - Key: {obj.Key}");

    var fileNameDateTime = TargetStorage.ExtractDateTimeFromFileName(obj.Key);
    if (fileNameDateTime.HasValue)
    {
      Logging.Debug($"{GetType().Name}.GetFileDateTime - Using filename date: {fileNameDateTime.Value:yyyy-MM-dd HH:mm:ss}");
      return fileNameDateTime.Value;
    }

    if (obj.LastModified.HasValue && obj.LastModified.Value != DateTime.MinValue)
    {
      Logging.Debug($"{GetType().Name}.GetFileDateTime - Using last modified date: {obj.LastModified.Value:yyyy-MM-dd HH:mm:ss}");
      return obj.LastModified.Value;
    }

    var now = DateTime.UtcNow;
    Logging.Debug($"{GetType().Name}.GetFileDateTime - No date found, using current time: {now:yyyy-MM-dd HH:mm:ss}");
    return now;
  }

  /// <summary>
  /// Sends one multi-object delete and returns how many objects the service reports as deleted.
  /// Each per-key error becomes an exception, and a failure of the whole request returns 0 and adds
  /// that exception.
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

      var response = await ExecuteWithTimeoutAsync(token => client.DeleteObjectsAsync(deleteRequest, token), timeoutSeconds, nameof(DeleteObjectsBatch) + ".DeleteObjects", BucketName);

      if (response.DeleteErrors != null && response.DeleteErrors.Count > 0)
      {
        foreach (var error in response.DeleteErrors)
        {
          exceptions.Add(new Exception($"Failed to delete {error.Key}: {error.Message}"));
        }
      }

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
  /// Disposes the cached client if one was created; the static lock shared by all instances is left
  /// alone.
  /// </summary>
  public void Dispose()
  {
    _client?.Dispose();
  }
}
