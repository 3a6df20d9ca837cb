/*
 * Turns the files on a remote storage handler into image, audio and video stored-file objects,
 * fetches single files into a local playback cache, and keeps UI statistics that raise change
 * notifications. FetchStoredRecordingFiles blocks while the handler lists every file with its
 * size, then keeps only names that carry a timestamp and a supported extension.
 * GetLocalPlaybackPathAsync downloads a file into a per-storage temp folder through a ".tmp"
 * sibling and reuses a cached copy when its size matches the remote one. A static map of
 * semaphores, shared by all instances, allows one download per local path at a time. Both entry
 * points log failures and return an empty list or null instead of throwing.
 */
using Newtonsoft.Json;
using EvvaZa.Core.Properties;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a target storage that contains recording files.
    /// </summary>
    public class TargetStorage : ITargetStorage
    {
        // Caches downloaded playback files to avoid repeatedly downloading the same file during a playback session.
        // Key is the local full path in the temp directory and value is a locking object ensuring single download per file path.
        private static readonly ConcurrentDictionary<string, SemaphoreSlim> _downloadGuards = new ConcurrentDictionary<string, SemaphoreSlim>();
        // Shared regex instance for better performance when parsing filenames
        private static readonly Regex DateTimePattern = new Regex(@"(\d{4})-(\d{2})-(\d{2})_(\d{2})-(\d{2})-(\d{2})", RegexOptions.Compiled);

        /// <summary>
        /// Looked up on every call, so a configuration put on the shelf after this object was built
        /// still takes effect. If no configuration is registered, or the registered one is null,
        /// the built-in default applies.
        /// </summary>
        private static int GetTargetStorageTimeoutSeconds()
        {
            IIniConfiguration iniConfiguration;
            if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out iniConfiguration) && iniConfiguration != null)
            {
                return iniConfiguration.TargetStorageTimeoutSeconds;
            }

            return IniConfiguration.DefaultTargetStorageTimeoutSeconds;
        }

        /// <summary>
        /// Returns null for a blank name or for any name that resolves outside the playback folder.
        /// GetFullPath collapses ".." segments before the check, so a root of "/tmp/Playback/abc"
        /// with "../x.mp4" resolves to "/tmp/Playback/x.mp4" and is rejected. An absolute fileName
        /// replaces the root in Path.Combine and is then rejected unless it already lies under the
        /// root.
        /// </summary>
        private static string TryResolvePlaybackPath(string playbackDirectoryPath, string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            string rootPath = Path.GetFullPath(playbackDirectoryPath);
            string candidatePath = Path.GetFullPath(Path.Combine(rootPath, fileName));
            if (!IsPathInsideDirectory(candidatePath, rootPath))
            {
                return null;
            }

            return candidatePath;
        }

        /// <summary>
        /// Appending the separator before the prefix test stops "/a/bc" from counting as inside
        /// "/a/b", and it means the directory itself is not treated as inside itself. On Windows
        /// the comparison ignores case, to match that file system. On other platforms it is case
        /// sensitive.
        /// </summary>
        private static bool IsPathInsideDirectory(string filePath, string directoryPath)
        {
            StringComparison comparison = OperatingSystem.IsWindows()
                ? StringComparison.OrdinalIgnoreCase
                : StringComparison.Ordinal;
            string normalizedDirectoryPath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(directoryPath));
            string normalizedFilePath = Path.GetFullPath(filePath);
            return normalizedFilePath.StartsWith(normalizedDirectoryPath + Path.DirectorySeparatorChar, comparison);
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a property changes.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The null-conditional call lets notifications be raised safely when no handler is
            // subscribed.
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Called when a property changes.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Gets or sets the identifier of the target storage.
        /// </summary>
        public Guid Identifier { get; set; }

        /// <summary>
        /// Custom name.
        /// </summary>
        public string? CustomName { get; set; }

        /// <summary>
        /// Whether the node is expanded by the UI.
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Gets the display name for UI purposes.
        /// Uses custom name if available, otherwise falls back to the default target storage name.
        /// </summary>
        [JsonIgnore]
        public string Name
        { 
            // A null CustomName falls back to the localized default name. An empty string is not
            // null, so it is shown as empty. Setting CustomName directly raises no notification,
            // so UI bindings only refresh when the change goes through this setter.
            get => this.CustomName ?? Resources.New_target_storage;
            set
            {
                this.CustomName = value;
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(CustomName));
            }
        }

        /// <summary>
        /// Gets or sets the sub-hierarchy nodes.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<IHierarchyNode> SubHierarchyNodes
        {
            get
            {
                // A new, empty collection is built on every read and the setter discards its
                // value. A target storage is therefore always a leaf in the hierarchy, and
                // anything added to the returned collection is lost.
                return new ObservableCollection<IHierarchyNode>();
            }
            set
            {
                // no op
            }
        }

        /// <summary>
        /// Gets or sets the optional storage handler.
        /// </summary>
        public IStorageHandler? StorageHandler { get; set; }

        /// <summary>
        /// Starts disabled. Until this is set to true, FetchStoredRecordingFiles returns nothing
        /// and GetLocalPlaybackPathAsync returns null.
        /// </summary>
        private bool _isEnabled = false;
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        private int _uiOnly_FileCount = 0;
        /// <summary>
        /// JsonProperty lets Newtonsoft.Json deserialize through the private setter, so the last
        /// known statistics survive a save and reload. At runtime they can only change through
        /// UIOnly_SetStats.
        /// </summary>
        [JsonProperty]
        public int UIOnly_FileCount
        {
            get => _uiOnly_FileCount;
            private set
            {
                if (_uiOnly_FileCount == value)
                {
                    return;
                }

                _uiOnly_FileCount = value;
                OnPropertyChanged(nameof(this.UIOnly_FileCount));
            }
        }

        private Bytes _uiOnly_UsedStorage = new Bytes(0);
        [JsonProperty]
        public Bytes UIOnly_UsedStorage
        {
            get => _uiOnly_UsedStorage;
            private set
            {
                // A change of less than half a byte is ignored, so repeated equal values do not
                // raise events. The text property is notified as well because its value is derived
                // from this one.
                if (Math.Abs(_uiOnly_UsedStorage.Value - value.Value) < 0.5)
                {
                    return;
                }

                _uiOnly_UsedStorage = value;
                OnPropertyChanged(nameof(this.UIOnly_UsedStorage));
                OnPropertyChanged(nameof(this.UIOnly_UsedStorageText));
            }
        }

        private DateTime? _uiOnly_LastRefreshDateTime = null;
        [JsonProperty]
        public DateTime? UIOnly_LastRefreshDateTime
        {
            get => _uiOnly_LastRefreshDateTime;
            private set
            {
                if (_uiOnly_LastRefreshDateTime == value)
                {
                    return;
                }

                _uiOnly_LastRefreshDateTime = value;
                OnPropertyChanged(nameof(UIOnly_LastRefreshDateTime));
            }
        }

        [JsonIgnore]
        public string UIOnly_UsedStorageText 
        { 
            get
            {
                try
                {
                    // The largest unit whose value reaches 1 is chosen: GiB with two decimals,
                    // then MiB with one, else KiB with none. With invariant culture the decimal
                    // separator is always a point. A conversion failure is logged and shown as
                    // "-".
                    double gibibytes = new Gibibytes(UIOnly_UsedStorage).Value;
                    if (gibibytes >= 1)
                    {
                        return string.Format(CultureInfo.InvariantCulture, "{0:F2} GiB", gibibytes);
                    }
                    double mebibytes = new Mebibytes(UIOnly_UsedStorage).Value;
                    if (mebibytes >= 1)
                    {
                        return string.Format(CultureInfo.InvariantCulture, "{0:F1} MiB", mebibytes);
                    }
                    double kibibytes = new Kibibytes(UIOnly_UsedStorage).Value;
                    return string.Format(CultureInfo.InvariantCulture, "{0:F0} KiB", kibibytes);
                } 
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    return "-";
                }
            }
        }

        /// <summary>
        /// Each setter compares against its current value, so only the statistics that actually
        /// changed raise notifications.
        /// </summary>
        public void UIOnly_SetStats(int fileCount, Bytes usedStorage)
        {
            UIOnly_FileCount = fileCount;
            UIOnly_UsedStorage = usedStorage;
        }

        public void UIOnly_SetLastRefreshDateTime(DateTime? refreshDateTime)
        {
            UIOnly_LastRefreshDateTime = refreshDateTime;
        }

        private double _uiOnly_TransferredBytesPerHour = 0;
        [JsonIgnore]
        public double UIOnly_TransferredBytesPerHour
        {
            get => _uiOnly_TransferredBytesPerHour;
            private set
            {
                // NaN, infinite and negative rates are stored as 0 before the comparison, so
                // invalid input shows as zero and does not leave a stale value on screen.
                if (double.IsNaN(value) || double.IsInfinity(value) || value < 0)
                {
                    value = 0;
                }

                if (Math.Abs(_uiOnly_TransferredBytesPerHour - value) < 0.5)
                {
                    return;
                }

                _uiOnly_TransferredBytesPerHour = value;
                OnPropertyChanged(nameof(UIOnly_TransferredBytesPerHour));
                OnPropertyChanged(nameof(UIOnly_TransferredPerHourText));
            }
        }

        [JsonIgnore]
        public string UIOnly_TransferredPerHourText
        {
            get => FormatTransferredPerHourText(UIOnly_TransferredBytesPerHour);
        }

        public void UIOnly_SetTransferredPerHourStats(double bytesPerHour)
        {
            UIOnly_TransferredBytesPerHour = bytesPerHour;
        }

        /// <summary>
        /// Sanitizes again because it is static and could receive any value. The "0.##" format
        /// prints at most two decimal places.
        /// </summary>
        private static string FormatTransferredPerHourText(double bytesPerHour)
        {
            if (double.IsNaN(bytesPerHour) || double.IsInfinity(bytesPerHour) || bytesPerHour < 0)
            {
                bytesPerHour = 0;
            }

            return BinarySizeFormatter.FormatBytesPerHour(bytesPerHour, "0.##");
        }

        /// <summary>
        /// Initializes a new instance with a storage handler.
        /// </summary>
        public TargetStorage(IStorageHandler storageHandler)
        {
            // Each new instance gets a fresh identifier, which later names its playback cache
            // folder. The handler must not be null here, but the property stays settable and
            // nullable, which is why the other methods check it again.
            Logging.Debug($"{GetType().Name}.Constructor started - StorageHandler: {storageHandler?.GetType().Name}");
            this.Identifier = Guid.NewGuid();
            this.StorageHandler = storageHandler ?? throw new ArgumentNullException(nameof(storageHandler));
            this.IsExpanded = true;
            Logging.Debug($"{GetType().Name}.Constructor completed - Identifier: {Identifier}, IsExpanded: {IsExpanded}");
        }

        /// <summary>
        /// Extract DateTime from filename using a regex pattern
        /// </summary>
        public static DateTime? ExtractDateTimeFromFileName(string fileName)
        {
            // Returns the first yyyy-MM-dd_HH-mm-ss match found anywhere in the name, as a
            // DateTime of unspecified kind. Any directory part and the extension are dropped
            // first.
            Logging.Debug($"TargetStorage.ExtractDateTimeFromFileName started - FileName: {fileName}");
            try
            {
                var fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);

                var match = DateTimePattern.Match(fileNameWithoutExt);
                Logging.Debug($"TargetStorage.ExtractDateTimeFromFileName - FileNameWithoutExt: {fileNameWithoutExt}, Match success: {match.Success}");

                // The regex only checks digit counts, so a month of 13 still matches. The DateTime
                // constructor then throws, the exception is caught below, and the method returns
                // null. A null file name throws inside Match and also ends in null.
                if (match.Success)
                {
                    int year = int.Parse(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
                    int month = int.Parse(match.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
                    int day = int.Parse(match.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture);
                    int hour = int.Parse(match.Groups[4].Value, System.Globalization.CultureInfo.InvariantCulture);
                    int minute = int.Parse(match.Groups[5].Value, System.Globalization.CultureInfo.InvariantCulture);
                    int second = int.Parse(match.Groups[6].Value, System.Globalization.CultureInfo.InvariantCulture);

                    DateTime result = new DateTime(year, month, day, hour, minute, second);
                    Logging.Debug($"TargetStorage.ExtractDateTimeFromFileName completed - Extracted DateTime: {result:yyyy-MM-dd HH:mm:ss}");
                    return result;
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"TargetStorage.ExtractDateTimeFromFileName - Exception during parsing: {ex}");
            }

            Logging.Debug($"TargetStorage.ExtractDateTimeFromFileName - Unable to extract DateTime from filename: {fileName}");
            return null;
        }

        /// <summary>
        /// Gets all recording files from the target storage.
        /// Returns an empty collection if the target storage doesn't support file listing or is not enabled.
        /// </summary>
        /// <returns>List of stored recording files</returns>
        public IEnumerable<IStoredFile> FetchStoredRecordingFiles()
        {
            Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles started - Name: {Name}, StorageHandler: {StorageHandler?.GetType().Name}");
            try
            {
                // A disabled storage or a missing handler counts as having no files. It is not
                // treated as an error.
                if (!IsEnabled || StorageHandler == null)
                {
                    Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - IsEnabled={IsEnabled}, StorageHandler is null={StorageHandler == null}, returning empty");
                    return [];
                }

                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Calling StorageHandler.ListFilesWithByteSizeAsync()");
                // Blocks the calling thread until the handler has started the listing. An
                // exception thrown here arrives wrapped in an AggregateException and is handled by
                // the outer catch, which returns an empty list.
                var result = StorageHandler.ListFilesWithByteSizeAsync(GetTargetStorageTimeoutSeconds()).Result;
                // If the handler reports any exception, all of them are logged as one warning and
                // no files are returned.
                if (!result.HasNoExceptions)
                {
                    Logging.Warning($"Failed to list files from target storage '{Name}': {string.Join(", ", result.Exceptions.Select(e => e.ToString()))}");
                    Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - ListFilesWithByteSizeAsync failed, returning empty");
                    return [];
                }

                List<IStoredFile> storedFiles = new List<IStoredFile>();
                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - ListFilesWithByteSizeAsync succeeded, processing files");

                // Process each file in the returned stream
                IAsyncEnumerable<(string, Bytes)> fileList = result.Data;
                List<(string, Bytes)> files = new List<(string, Bytes)>();

                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Starting file enumeration");

                // The async stream is drained on a thread pool thread while this thread waits.
                // Only that single loop adds to the list, so the adds never run concurrently. If
                // the stream fails partway, the outer catch discards the items already read and
                // returns an empty list.
                Task.Run(async () =>
                {
                    await foreach (var item in fileList.ConfigureAwait(false))
                    {
                        files.Add(item);
                    }
                }).ConfigureAwait(false).GetAwaiter().GetResult();

                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - File enumeration completed, found {files.Count} files");

                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Processing {files.Count} files");
                // Each entry has its own try block, so one malformed entry is logged and skipped
                // without losing the rest.
                foreach (var (filePath, size) in files)
                {
                    try
                    {
                        Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Processing file: {filePath}");

                        // Extract date/time from filename
                        var createdAt = ExtractDateTimeFromFileName(filePath);
                        // Files with no timestamp in their name are skipped. This is the only
                        // filter applied before the extension check.
                        if (createdAt.HasValue)
                        {
                            // Determine file type based on extension
                            var deviceId = Guid.Empty;
                            // The listing supplies only a path and a size, so the device and
                            // recording configuration identifiers stay Guid.Empty on every object
                            // built here.
                            var configId = Guid.Empty;


                            // The extension is lowercased and compared with EndsWith ignoring
                            // case, so entries in the supported lists match whether or not they
                            // include the leading dot. Images are tested first, then audio, then
                            // video, so an extension that appears in more than one list takes the
                            // first type that matches.
                            var ext = Path.GetExtension(filePath).ToLowerInvariant();
                            Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - File extension: {ext}, CreatedAt: {createdAt.Value:yyyy-MM-dd HH:mm:ss}");

                            IStoredFile storedFile = null;

                            if (ImageStoredFile.SupportedFileExtensions.Any(x => ext.EndsWith(x, StringComparison.OrdinalIgnoreCase)))
                            {
                                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Creating ImageStoredFile for: {filePath}");
                                // FilePath and FileName both hold the path exactly as the handler
                                // returned it. Duration is left null, and this storage is recorded
                                // as the only source of the file.
                                storedFile = new ImageStoredFile
                                {
                                    DeviceIdentifier = deviceId,
                                    RecordingConfigurationIdentifier = configId,
                                    FilePath = filePath,
                                    FileName = filePath,
                                    CreatedAt = createdAt.Value,
                                    Size = size,
                                    TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(),
                                    Duration = null,
                                    SourceTargetStorages = new ObservableCollection<ITargetStorage>() { this }
                                };
                            }
                            else if (AudioStoredFile.SupportedFileExtensions.Any(x => ext.EndsWith(x, StringComparison.OrdinalIgnoreCase)))
                            {
                                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Creating AudioStoredFile for: {filePath}");
                                storedFile = new AudioStoredFile
                                {
                                    DeviceIdentifier = deviceId,
                                    RecordingConfigurationIdentifier = configId,
                                    FilePath = filePath,
                                    FileName = filePath,
                                    CreatedAt = createdAt.Value,
                                    Size = size,
                                    TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(),
                                    Duration = null,
                                    SourceTargetStorages = new ObservableCollection<ITargetStorage>() { this }
                                };
                            }
                            else if (VideoStoredFile.SupportedFileExtensions.Any(x => ext.EndsWith(x, StringComparison.OrdinalIgnoreCase)))
                            {
                                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Creating VideoStoredFile for: {filePath}");
                                storedFile = new VideoStoredFile
                                {
                                    DeviceIdentifier = deviceId,
                                    RecordingConfigurationIdentifier = configId,
                                    FilePath = filePath,
                                    FileName = filePath,
                                    CreatedAt = createdAt.Value,
                                    Size = size,
                                    TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(),
                                    Duration = null,
                                    SourceTargetStorages = new ObservableCollection<ITargetStorage>() { this }
                                };
                            }
                            else
                            {
                                // Timestamped files whose extension is not supported are dropped
                                // and produce only a debug log.
                                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Unsupported file extension for: {filePath} (ext: {ext})");
                            }

                            if (storedFile != null)
                            {
                                storedFiles.Add(storedFile);
                                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Added {storedFile.GetType().Name} to collection");
                            }
                        }
                        else
                        {
                            Logging.Debug($"Skipping file '{filePath}' in target storage '{Name}': Unable to extract date/time from filename");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Warning($"Failed to parse file information from '{filePath}' in target storage '{Name}': {ex}");
                        Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Exception processing file {filePath}: {ex}");
                    }
                }

            // The count covers only the objects that were built, which can be fewer than the
            // listed files reported in the next line.
            Logging.Info($"Fetched {storedFiles.Count} recording files from target storage '{Name}'");
            Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles completed - Processed {files.Count} files, created {storedFiles.Count} StoredFile objects");
            return storedFiles;
            }
            catch (Exception ex)
            {
                // Any failure outside the per-file loop, such as a listing or enumeration error,
                // ends in an empty result rather than an exception.
                Logging.Debug(ex);
                Logging.Error($"Error fetching stored recording files from target storage '{Name}': {ex}");
                Logging.Debug($"{GetType().Name}.FetchStoredRecordingFiles - Fatal exception: {ex}");
                return [];
            }
        }

        /// <summary>
        /// Returns a local path that holds the complete file, or null if the storage is unusable,
        /// the name escapes the cache, or the download or its validation fails. The outer catch
        /// means the method never throws to its caller.
        /// </summary>
        public async Task<string?> GetLocalPlaybackPathAsync(string fileName)
        {
            Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync started - FileName: {fileName}, Name: {Name}, IsEnabled: {IsEnabled}");
            try
            {
                if (!IsEnabled || StorageHandler == null)
                {
                    Logging.Warning($"Cannot get local playback path: Target storage '{Name}' is disabled or has no storage handler");
                    Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - Precondition failed: IsEnabled={IsEnabled}, StorageHandler={StorageHandler?.GetType().Name}");
                    return null;
                }

                // Create temp directory for this target storage if it doesn't exist
                string storageFolderName = Identifier.ToString("N");
                // The storage identifier becomes a folder name, so each storage caches under its own
                // directory and the same relative file name does not collide across storages.
                string tempDir = Path.Combine(CoreHelper.TempDirectoryPath, "Playback", storageFolderName);
                Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - TempDir: {tempDir}");
                // CreateDirectory does nothing if the folder already exists, so repeated calls are
                // cheap.
                Directory.CreateDirectory(tempDir);

                // Determine local temp file path (fileName may be a relative or absolute path from the storage root)
                // We'll preserve the path structure under the storage root where possible
                if (TryResolvePlaybackPath(tempDir, fileName) is not string localTempPath)
                {
                    Logging.Warning($"Cannot get local playback path: file name '{fileName}' would escape playback cache for target storage '{Name}'");
                    return null;
                }

                // The download is written to this sibling file and moved onto the final name only
                // once it is complete. A file found at the final name can therefore be assumed
                // whole, apart from the size check below.
                string localTempPathTmp = localTempPath + ".tmp";
                Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - LocalTempPath: {localTempPath}");

                // Ensure directory exists
                string? dirPath = Path.GetDirectoryName(localTempPath);
                // Subfolders in the name are recreated under the cache, so "cam1/clip.mp4" is
                // stored at tempDir/cam1/clip.mp4.
                if (!string.IsNullOrEmpty(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                // Acquire per-file guard to avoid concurrent downloads to the same file
                var guard = _downloadGuards.GetOrAdd(localTempPath, _ => new SemaphoreSlim(1, 1));
                // The semaphore has a count of 1, so a second request for the same local path
                // waits here. Once the first request finishes, the second usually finds the cached
                // file and skips the download. The key includes the storage identifier, so two
                // storages never share a guard for the same name.
                await LockHelper.WaitAsync(guard);
                try
                {
                    // Retrieve expected remote size (best-effort) so we can validate or detect incomplete downloads
                    long expectedSize = 0;
                    // The size lookup is best-effort. A failure, an exception or a size of zero
                    // leaves expectedSize at 0, which turns off both size checks below.
                    try
                    {
                        var sizeResult = await StorageHandler.GetFileSizeAsync(fileName, GetTargetStorageTimeoutSeconds());
                        if (sizeResult.HasNoExceptions && sizeResult.Data.Value > 0)
                        {
                            // The cast to long drops any fractional part of the reported size.
                            expectedSize = (long)sizeResult.Data.Value;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                    }

                    // If already downloaded, validate local file size matches expected (if expectedSize known)
                    if (File.Exists(localTempPath))
                    {
                        try
                        {
                            if (expectedSize > 0)
                            {
                                // When the cached length differs from the remote size, for example
                                // 900,000 bytes against an expected 1,048,576, the cached file is
                                // deleted and control falls through to a fresh download.
                                long localSize = new FileInfo(localTempPath).Length;
                                if (localSize != expectedSize)
                                {
                                    Logging.Warning($"Cached file size mismatch for '{fileName}' in target storage '{Name}': expected {expectedSize} bytes, got {localSize} bytes – re-downloading");
                                    File.Delete(localTempPath);
                                }
                                else
                                {
                                    Logging.Info($"Using cached file for playback: {localTempPath}");
                                    Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - Cached file validated by size, returning existing path");
                                    return localTempPath;
                                }
                            }
                            else
                            {
                                // No reliable remote size - assume existing file is complete
                                Logging.Info($"Using cached file for playback: {localTempPath}");
                                // Without a remote size there is no way to compare, so any
                                // existing file is trusted. This relies on the final name only
                                // ever appearing through the move at the end of a download.
                                Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - File already cached (no remote size available), returning existing path");
                                return localTempPath;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A cached file that cannot be inspected is deleted, ignoring any
                            // delete error, and downloaded again.
                            Logging.Warning($"Failed to validate cached file '{localTempPath}': {ex} – re-downloading");
                            try { File.Delete(localTempPath); } catch (Exception ex1) { Logging.Debug(ex1); }
                        }
                    }

                    // Download to temporary file first to avoid leaving partial files on cancellation
                    try
                    {
                        // A leftover ".tmp" file from an earlier interrupted attempt is removed
                        // first, so the new download starts clean. A failure to delete it is only
                        // logged.
                        if (File.Exists(localTempPathTmp))
                        {
                            File.Delete(localTempPathTmp);
                        }
                    }
                    catch (Exception ex) { Logging.Debug(ex); }

                    Logging.Info($"Downloading file for playback: {fileName} from target storage '{Name}'");
                    Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - Starting download from StorageHandler to temporary file {localTempPathTmp}");

                    FailableReturn<bool> downloadResult;
                    try
                    {
                        // The handler throwing is handled separately from it returning failures.
                        // In this case the partial temp file is removed and null is returned.
                        downloadResult = await StorageHandler.DownloadFileAsync(fileName, localTempPathTmp, GetTargetStorageTimeoutSeconds());
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Warning($"Download threw for file '{fileName}' from target storage '{Name}': {ex}");
                        try { if (File.Exists(localTempPathTmp)) File.Delete(localTempPathTmp); } catch (Exception ex1) { Logging.Debug(ex1); }
                        return null;
                    }

                    // Every exception the handler reported is joined into one warning line.
                    if (!downloadResult.HasNoExceptions)
                    {
                        Logging.Warning($"Failed to download file '{fileName}' from target storage '{Name}': {string.Join(", ", downloadResult.Exceptions.Select(e => e.ToString()))}");
                        Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - Download failed with {downloadResult.Exceptions.Count()} exceptions");
                        return null; // finally will handle cleanup if guard empty
                    }

                    // Data is the handler's success flag. False means the download completed
                    // without exceptions but did not produce the file.
                    if (downloadResult.Data)
                    {
                        try
                        {
                            // Validate downloaded file size if expectedSize is known
                            long actualSize = new FileInfo(localTempPathTmp).Length;
                            // With an expected size of 1,048,576 and 1,000,000 bytes on disk, the
                            // temp file is deleted and null returned. The final path is never
                            // written, so any earlier cached copy was already deleted or never
                            // existed.
                            if (expectedSize > 0 && actualSize != expectedSize)
                            {
                                Logging.Warning($"Downloaded size mismatch for '{fileName}' in target storage '{Name}': expected {expectedSize} bytes, got {actualSize} bytes");
                                try { File.Delete(localTempPathTmp); } catch (Exception ex) { Logging.Debug(ex); }
                                return null;
                            }

                            // Move temp file to final destination
                            File.Move(localTempPathTmp, localTempPath, overwrite: true);

                            // This point is reached only after File.Move, with overwrite enabled,
                            // has replaced any file at the final path with the fully written
                            // download.
                            Logging.Info($"Successfully downloaded file for playback: {localTempPath} (size {actualSize} bytes)");
                            Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync completed successfully - LocalPath: {localTempPath}");
                            return localTempPath;
                        }
                        catch (Exception ex)
                        {
                            Logging.Warning($"Failed to finalize downloaded file '{fileName}' from target storage '{Name}': {ex}");
                            Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - Finalize exception: {ex}");
                            try { if (File.Exists(localTempPathTmp)) File.Delete(localTempPathTmp); } catch (Exception ex1) { Logging.Debug(ex1); }
                            return null;
                        }
                    }
                    else
                    {
                        // The handler reported no exceptions but did not succeed, so the temp file
                        // is cleaned up and no path is returned.
                        Logging.Warning($"Download indicated failure for file '{fileName}' from target storage '{Name}'");
                        Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - Download result data was false");
                        try { if (File.Exists(localTempPathTmp)) File.Delete(localTempPathTmp); } catch (Exception ex) { Logging.Debug(ex); }
                        return null;
                    }
                }
                finally
                {
                    // Release guard and cleanup map entry if no other thread is waiting
                    try
                    {
                        // Releasing the guard lets the next waiter for this path proceed.
                        // Afterwards a CurrentCount of 1 means nobody holds the guard, so its
                        // dictionary entry is removed to keep the static map from growing without
                        // bound. A later request then creates a new semaphore.
                        LockHelper.Release(guard);
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                    }

                    // If no waiters remain, remove the guard from the dictionary to prevent unbounded growth
                    if (guard.CurrentCount == 1)
                        _downloadGuards.TryRemove(localTempPath, out _);
                }
            }
            catch (Exception ex)
            {
                // Covers failures outside the guarded block, such as creating directories or
                // resolving paths. They are logged as errors and null is returned.
                Logging.Debug(ex);
                Logging.Error($"Error getting local playback path for file '{fileName}' from target storage '{Name}': {ex}");
                Logging.Debug($"{GetType().Name}.GetLocalPlaybackPathAsync - Exception: {ex}");
                return null;
            }
        }
    }
}
