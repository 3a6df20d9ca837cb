/*
 * Declares the contracts and enums shared across the core. They cover devices, device groups and
 * their streams and credentials, recording configuration pieces and the IIniConfiguration
 * settings. They also cover event logging, configuration import, export and backups, and the
 * Google Drive, Dropbox and FTP adapters. The rest cover license slot usage, file synchronization
 * from temp folders to stored files to target storages, PTZ actions and triggers, floor plans and
 * audio detection. Devices and groups share IDeviceOrDeviceGroup, so a group's collection can nest
 * further groups. Many interfaces extend INotifyPropertyChanged so bound views can follow their
 * changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Numerics;
using Avalonia.Media;
using Avalonia.Media.Imaging;

namespace EvvaZa.Core;

/// <summary>
/// Provides latitude and longitude information.
/// </summary>
public interface IGPSCoordinates
{
    /// <summary>
    /// Gets or sets the latitude of the entity in decimal degrees.
    /// </summary>
    /// <remarks>Latitude values typically range from -90 (south pole) to 90 (north pole).</remarks>
    Latitude Latitude { get; set; }
    /// <summary>
    /// Gets or sets the longitude coordinate of the entity.
    /// Positive values are east of the prime meridian (0°), negative values are west.
    /// </summary>
    /// <remarks>Longitude values typically range from -180° (west) to +180° (east).</remarks>
    Longitude Longitude { get; set; }
}

/// <summary>
/// Create builds a configuration around a specific configuration; CreateCopy builds a new
/// configuration from an existing one.
/// </summary>
public interface IRecordingConfigurationFactory
{
    IRecordingConfiguration Create(ISpecificRecordingConfiguration specificRecordingConfiguration);
    IRecordingConfiguration CreateCopy(IRecordingConfiguration recordingConfiguration);
}

/// <summary>
/// A recording setup that is a hierarchy node, has a Guid identifier, can be enabled and raises
/// change notifications; its owning device is reached through GetParentDevice.
/// </summary>
public interface IRecordingConfiguration : IHierarchyNode, IHasIdentifier, IIdentifiable, IIsEnabled, INotifyPropertyChanged
{
    ISpecificRecordingConfiguration SpecificRecordingConfiguration { get; set; }
    /// <summary>
    /// TargetStorages is an ObservableCollection, so adding or removing a storage raises collection
    /// change notifications.
    /// </summary>
    ObservableCollection<ITargetStorage> TargetStorages { get; set; }
    IDeviceStream SelectedDeviceStream { get; set; }
    /// <summary>
    /// ShouldCurrentlyRecord and IsCurrentlyRecording are separate get-only members, so callers can
    /// read both but set neither through this interface.
    /// </summary>
    bool ShouldCurrentlyRecord { get; }
    bool IsCurrentlyRecording { get; }
    IDevice GetParentDevice();
    void OnPropertyChangedEveryProperty();
}

public interface IDurationFormatting
{
    string DurationFormatString { get; set; }
}

public interface IDateAndTimeFormatString
{
    string DateAndTimeFormatString { get; set; }
}

public interface ITranslationProvider
{
    String GetKey(string resource);
    /// <summary>
    /// GetKeyFormatted adds a firstToUpper switch that defaults to false; LanguageHasBeenChanged
    /// lets holders of translated text know when to fetch it again.
    /// </summary>
    String GetKeyFormatted(string key, bool firstToUpper = false);
    event EventHandler LanguageHasBeenChanged;
}

/// <summary>
/// Holds an Avalonia Media Color in a settable Value and reports changes through
/// INotifyPropertyChanged.
/// </summary>
public interface ISelectableColor : INotifyPropertyChanged
{
    Color Value { get; set; }
}

public interface ICameraImageSetting
{
    string Name { get; }
    event EventHandler? SettingsHaveBeenChanged;
}

/// <summary>
/// CustomName is nullable and Name is not, so code choosing a label must handle a null CustomName.
/// </summary>
public interface IHasCustomName : INotifyPropertyChanged
{
    string? CustomName { get; set; }
    string Name { get; set; }
}

public interface IHasRawData
{
    string? RawData { get; set; }
}

/// <summary>
/// Common base of IDevice and IDeviceGroup, which lets a group's Devices collection hold devices
/// and subgroups side by side.
/// </summary>
public interface IDeviceOrDeviceGroup : IHierarchyNode, IHasCustomName, INotifyPropertyChanged, IHasIdentifier { }

#region Device related

public interface IDeviceFactory
{
    IDevice Create();
}

public interface IDeviceStreamFactory
{
    IDeviceStream Create(string URL);
}

/// <summary>
/// Create takes only an address and a port; the other IDiscoveredDevice members are settable and
/// can be filled in after creation.
/// </summary>
public interface IDiscoveredDeviceFactory
{
    IDiscoveredDevice Create(IPAddress IPAddress, Port Port);
}

public interface IDeviceCredentialsFactory
{
    IDeviceCredentials Create(string Username, SecretString Password);
}

/// <summary>
/// DiscoveredDeviceType tells ONVIF from RTSP, with NotSpecified as the default; RawData from
/// IHasRawData is nullable.
/// </summary>
public interface IDiscoveredDevice : IHasRawData
{
    string Manufacturer { get; set; }
    string Model { get; set; }
    IPAddress IPAddress { get; set; }
    Port Port { get; set; }
    MACAddress MACAddress { get; set; }
    string OnvifServiceAddress { get; set; }
    DiscoveredDeviceType DiscoveredDeviceType { get; set; }
}

/// <summary>
/// Combines raw data, the device-or-group hierarchy role and change notifications with credentials,
/// streams, recording configurations and PTZ settings. It also carries restream options,
/// online-test results and thumbnails.
/// </summary>
public interface IDevice : IHasRawData, IDeviceOrDeviceGroup, INotifyPropertyChanged
{
    // accepted new device is a device that has been discovered and accepted by the user
    IDiscoveredDevice DiscoveredDevice { get; set; }
    IDeviceCredentials DeviceCredentials { get; set; }
    /// <summary>
    /// DeviceStreams is a plain List, so unlike RecordingConfigurations it raises no collection
    /// change notifications; DefaultDeviceStream may be null.
    /// </summary>
    List<IDeviceStream> DeviceStreams { get; set; }
    IDeviceStream? DefaultDeviceStream { get; set; }
    ObservableCollection<IRecordingConfiguration> RecordingConfigurations { get; set; }
    PtzDeviceSettings PtzSettings { get; set; }

    // Restream configuration
    bool UseRestream { get; set; }
    /// <summary>
    /// RestreamPort pairs with UseRestream, both settable; IsRestreamActive below is get-only, so
    /// callers can read the runtime state but not set it.
    /// </summary>
    int RestreamPort { get; set; }

    // Restream state (read-only, set during runtime)
    bool IsRestreamActive { get; }

    /// <summary>
    /// Gets the URL for the given device stream, taking into account whether restreaming is active or inactive.
    /// </summary>
    string GetDeviceStreamURLWithCredentials(IDeviceStream deviceStream);

    /// <summary>
    /// All three online-test fields are nullable; a null WasOnlineInLastTest is a third value
    /// beside true and false.
    /// </summary>
    DateTime? LastOnlineTestUtc { get; set; }
    bool? WasOnlineInLastTest { get; set; }
    DateTime? LastSuccessfulContactUtc { get; set; }
    /// <summary>
    /// Both thumbnails are nullable and get-only, each with its own Is...Null flag and Load...Async
    /// method; LoadThumbnailAsync takes forceRefresh, false by default.
    /// </summary>
    Bitmap? Thumbnail { get; }
    bool IsThumbnailNull { get; }
    bool IsThumbnailOutdated { get; }
    Task LoadThumbnailAsync(bool forceRefresh = false);

    /// <summary>
    /// Gets the thumbnail with recording module indicators (REC, MOTION, etc.)
    /// </summary>
    Bitmap? ThumbnailWithModules { get; }
    bool IsThumbnailWithModulesNull { get; }

    /// <summary>
    /// Loads a thumbnail with recording module indicators overlaid.
    /// </summary>
    Task LoadThumbnailWithModulesAsync(IRecordingConfiguration recordingConfiguration);
}

public interface IDeviceGroupFactory
{
    IDeviceGroup Create();
}

public interface IDeviceGroup : IDeviceOrDeviceGroup, INotifyPropertyChanged
{
    /// <summary>
    /// Devices holds IDeviceOrDeviceGroup items, so one group can contain devices and further
    /// groups to any depth.
    /// </summary>
    ObservableCollection<IDeviceOrDeviceGroup> Devices { get; set; }

    /// <summary>
    /// Returns all devices recursively, including those in subgroups.
    /// </summary>
    IEnumerable<IDevice> GetAllDevicesRecursively();
}

/// <summary>
/// Password may be null; ReplaceCredentialsInURL takes and returns the project's URL type rather
/// than a string.
/// </summary>
public interface IDeviceCredentials
{
    string Username { get; set; }
    SecretString? Password { get; set; }

    URL ReplaceCredentialsInURL(URL url);
}

/// <summary>
/// Width, Height and FrameRateLimit are nullable, so a stream can exist with none of them known,
/// while URL is a required string.
/// </summary>
public interface IDeviceStream : IHasRawData, IHasCustomName, INotifyPropertyChanged
{
    string URL { get; set; }
    Pixel? Width { get; set; }
    Pixel? Height { get; set; }
    FrameRate? FrameRateLimit { get; set; }
}

#endregion

public interface IHasIdentifier
{
    Guid Identifier { get; set; }
}

/// <summary>
/// Application-wide settings. Units sit in the member names (seconds, minutes, hours, days, KiB per
/// second) or in the types Gibibytes and Minutes. DeviceConnectTimeout,
/// SecondsOfTheStreamUntilASnapshotIsTaken, ServiceStartupDelaySeconds, the FFmpeg timeouts and
/// RecordingActivityCheckIntervalSeconds are get-only, so they can't be written through this
/// interface.
/// </summary>
public interface IIniConfiguration
{
    bool AutomaticPreviewUpdate { get; set; }

    bool AutoSaveEnabled { get; set; }
    int AutoSaveInterval { get; set; }

    ThemeMode ThemeMode { get; set; }

    int DeleteEventLogsAfterXDays { get; set; }

    int DeviceConnectTimeout { get; }

    bool FilterKnownDevices { get; set; }

    double GlobalUIScale { get; set; }
    double CamerasPageZoomLevel { get; set; }

    bool IntroductionHasBeenShown { get; set; }

    string Language { get; set; }

    /// <summary>
    /// Three separately remembered start paths, one each for opening a file, opening a folder and
    /// saving a file.
    /// </summary>
    string LastOpenFileDialogPath { get; set; }
    string LastOpenFolderDialogPath { get; set; }
    string LastSaveFileDialogPath { get; set; }

    string LicenseComputerName { get; set; }

    int MaxAutoSaveAgeDays { get; set; }

    int MaxAutoSaveCopies { get; set; }

    int MaximumNumberOfPersistenceObjectStates { get; set; }
    int MaximumNumberOfSoftwarePageChangesSaved { get; set; }

    /// <summary>
    /// Typed as Gibibytes rather than a bare number, so the unit travels with the value.
    /// </summary>
    Gibibytes MaximumTempDirectorySize { get; set; }

    int MaxEventLogEntries { get; set; }

    bool NotifyWhenANewVersionIsAvailable { get; set; }

    bool OnvifDiscoveryEnabled { get; set; }
    /// <summary>
    /// Where ONVIF WS-Discovery probes are sent: "host" (port 3702) or "host:port".
    /// </summary>
    string OnvifDiscoveryAddress { get; set; }

    bool RtspDiscoveryEnabled { get; set; }

    int SecondsOfTheStreamUntilASnapshotIsTaken { get; }

    UpdateChannel SelectedUpdateChannel { get; set; }

    bool ShowAlwaysInTheTaskbar { get; set; }
    bool ShowWelcomeText { get; set; }
    bool ShowIdentifier { get; set; }

    bool ShowVideoWallWarning { get; set; }

    bool ShowSplashScreen { get; set; }

    string SkippedVersion { get; set; }

    bool AutoCheckIPAddressChanges { get; set; }
    /// <summary>
    /// Paired with AutoCheckIPAddressChanges; the interval is typed as Minutes.
    /// </summary>
    Minutes IPAddressCheckIntervalMinutes { get; set; }

    int VideoWallGridColumns { get; set; }

    bool CameraWorkflowInfoShown { get; set; }

    bool TargetStorageInfoShown { get; set; }

    int ThumbnailPreviewUpdateIntervalMinutes { get; set; }
    int TargetStorageFilesUpdateIntervalMinutes { get; set; }

    bool OtherInstanceSaysThisWindowShouldBeVisible { get; set; }
    bool RestartHasBeenRequested { get; set; }

    int ServiceStartupDelaySeconds { get; }

    int DashboardUpdateIntervalSeconds { get; set; }

    int TransferQueueCompletedEntriesToShow { get; set; }

    bool DashboardAutoUpdateEnabled { get; set; }
    int StorageCleanupIntervalMinutes { get; set; }

    bool AutoPlayVideoWall { get; set; }

    bool DebugMode { get; set; }
    bool ExtendedLogging { get; set; }

    int TimeBetweenReconnectionAttemptsInSeconds { get; set; }

    bool StartMinimized { get; set; }

    /// <summary>
    /// Each automatic restart switch has its own interval in hours next to it.
    /// </summary>
    bool EnableAutoRecordingRestart { get; set; }
    int AutoRecordingRestartIntervalInHours { get; set; }

    bool EnableAutoFileSynchronizationRestart { get; set; }
    int AutoFileSynchronizationRestartIntervalInHours { get; set; }

    int FileSynchronizationStallTimeoutMinutes { get; set; }

    /// <summary>
    /// A failure count paired with a cooldown given in minutes.
    /// </summary>
    int TargetStorageFailureThreshold { get; set; }
    int TargetStorageFailureCooldownMinutes { get; set; }

    /// <summary>
    /// Transfer limits: one speed cap in KiB per second, one global concurrency cap, one cap per
    /// target storage, and a timeout in seconds.
    /// </summary>
    int GlobalTargetTransferSpeedLimitKibPerSecond { get; set; }
    int MaxConcurrentTargetStorageTransfersGlobal { get; set; }
    int MaxConcurrentTargetStorageTransfersPerTargetStorage { get; set; }
    int TargetStorageTimeoutSeconds { get; set; }


    bool LicensePageAutoRefreshEnabled { get; set; }
    bool LicenseShareDeviceNames { get; set; }


    int FFmpegConnectionTestTimeoutSeconds { get; }
    int FFmpegSnapshotTimeoutSeconds { get; }
    int FFmpegFileInfoTimeoutSeconds { get; }

    int RecordingActivityCheckIntervalSeconds { get; }
    int MaxConsecutiveRecordingFailures { get; set; }
    bool AllowDirectCameraFallbackWhenRestreamFails { get; set; }

    int DeleteRecordingFileMetadataArchiveEntriesAfterXDays { get; set; }
    int RecordingStaleSegmentBufferMinutes { get; set; }

    /// <summary>
    /// Remove a key from the configuration file, this is useful for cleaning up old settings.
    /// </summary>
    /// <param name="key">The key to remove from the configuration file. "Section/key" or just "key"</param>
    /// <returns>true if key has been found and removed from the configuration file</returns>
    bool RemoveKey(string key);

    bool TerminateAllFfmpegProcessesOnTheSystemToPreventProgramErrors { get; set; }
    bool TerminateAllGo2rtcProcessesOnTheSystemToPreventProgramErrors { get; set; }

    bool RestartCLIDaemonIfRunningBeforeAndKilledByAnotherInstance { get; set; }
    bool RestartAPIServerIfRunningBeforeAndKilledByAnotherInstance { get; set; }

    bool HideAutostartInfoPanel { get; set; }
    bool HidePacemakerInfoPanel { get; set; }

    int TempFoldersToStoredFilesIntervalSeconds { get; set; }
    int TargetStoragesToStoredFilesIntervalMinutes { get; set; }

    bool RememberEncryptionPasswordInSession { get; set; }

    int WebPlayerStorageAutoRefreshIntervalMinutes { get; set; }

    string PlayerStorageOrderIdentifiers { get; set; }

    /// <summary>
    /// Both are nullable, so the mobile player can have no storage and no date selected.
    /// </summary>
    Guid? MobilePlayerSelectedStorageIdentifier { get; set; }
    System.DateTime? MobilePlayerSelectedRecordingsDate { get; set; }
}

/// <summary>
/// Single entries and bulk ranges go through separate methods. Clearing can remove everything, only
/// entries before a date, or old entries by the retention settings.
/// </summary>
public interface IEventLogService
{
    // Observable collection of every single event log entry
    ConcurrentObservableCollection<IEventLogEntry> EventLogEntries { get; }

    /// <summary>
    /// Adds the specified event log entry to the log collection, so it can be processed or persisted.
    /// </summary>
    /// <param name="eventLogEntry">The event log entry to be added. Must not be null.</param>
    void AddLogEntry(IEventLogEntry eventLogEntry);

    /// <summary>
    /// Adds a range of event log entries to the log collection in bulk, so they can be processed or persisted.
    /// </summary>
    /// <param name="entries">The event log entries to be added</param>
    void AddLogEntriesInBulk(IEnumerable<IEventLogEntry> entries);

    /// <summary>
    /// Clears all event log entries from the log file.
    /// </summary>
    void ClearEventLog();

    /// <summary>
    /// Clears all event log entries created before the specified date. Use with caution, as this operation is irreversible.
    /// </summary>
    /// <param name="date">The date.</param>
    void ClearEventLogBeforeDate(DateTime date);

    /// <summary>
    /// Remove the old event logs entries, based on the configured retention settings.
    /// </summary>
    void RemoveOldEventLogs();
}

/// <summary>
/// The import password is nullable, so one call covers plain and encrypted files;
/// IsConfigurationFileEncrypted lets a caller decide beforehand whether to ask for one.
/// </summary>
public interface IConfigurationFileMigrationService
{
    /// <summary>
    /// Determines whether the specified file is an encrypted configuration file in the expected encrypted format.
    /// </summary>
    /// <param name="filePath">The configuration file path.</param>
    /// <returns><see langword="true"/> if the file looks like an encrypted configuration file; otherwise <see langword="false"/>.</returns>
    bool IsConfigurationFileEncrypted(string filePath);

    /// <summary>
    /// Exports the currently loaded persistence object state as a plain-text JSON configuration file.
    /// </summary>
    void ExportCurrentConfiguration(FilePath destinationFilePath);

    /// <summary>
    /// Imports a configuration JSON file from disk and replaces the currently loaded persistence object state.
    /// The current state is saved before the import so no modifications are lost.
    /// </summary>
    void ImportAndOverwriteCurrentConfiguration(FilePath sourceFilePath, SecretString? password = null);
}

/// <summary>
/// Backups are keyed by configuration file path. One file, several files or whole directories can
/// be backed up, each call returning strings for the backups made. Two methods list backups as
/// metadata or as validated entries. ReadValidatedBackup needs both the configuration path and the
/// chosen backup path.
/// </summary>
public interface IConfigurationBackupService
{
    string CreatePreUpdateBackup(string configurationFilePath);
    IReadOnlyList<string> CreatePreUpdateBackups(IEnumerable<string> configurationFilePaths);
    IReadOnlyList<string> CreatePreUpdateBackupsForDirectories(IEnumerable<string> configurationDirectories);
    IReadOnlyList<ConfigurationBackupMetadata> GetBackupMetadata(string configurationFilePath);
    IReadOnlyList<ConfigurationBackupInfo> GetValidBackups(string configurationFilePath);
    ConfigurationBackupContent ReadValidatedBackup(string configurationFilePath, string backupFilePath);
}

/// <summary>
/// Reports through registered callbacks. Three of them take a pair of Guids, and reportProgress
/// adds a long. failed is asynchronous: it takes a failure reason and a CancellationToken and
/// returns Task&lt;bool&gt;.
/// </summary>
public interface ITargetStorageTransferService : IHasIdentifier
{
    double TransferSpeedKibPerSecond { get; set; }

    void RegisterCallbacks(
        Action<Guid, Guid> shouldContinue,
        Action<Guid, Guid, long> reportProgress,
        Action<Guid, Guid> completed,
        Func<TargetStorageTransferFailureReason, CancellationToken, Task<bool>> failed);

    /// <summary>
    /// Takes the stored file id first and the target storage id second, the same order as the
    /// synchronization service below.
    /// </summary>
    long GetCurrentTransferBytes(Guid storedFileId, Guid targetStorageId);
}

public interface IGoogleDriveClientAdapter : IDisposable
{
    /// <summary>
    /// query uses the Drive v3 search syntax and fields is the partial-response field selector;
    /// pageSize may be left out.
    /// </summary>
    Task<IReadOnlyList<Google.Apis.Drive.v3.Data.File>> ListFilesAsync(
        string query,
        string fields,
        int? pageSize = null);
    Task<Google.Apis.Drive.v3.Data.File> CreateFileAsync(
        Google.Apis.Drive.v3.Data.File metadata,
        string fields);
    Task<GoogleDriveUploadResult> UploadFileAsync(
        Google.Apis.Drive.v3.Data.File metadata,
        System.IO.Stream stream,
        string contentType,
        string fields);
    Task DownloadFileAsync(string fileId, System.IO.Stream output);
    Task DeleteFileAsync(string fileId);
    /// <summary>
    /// addParents and removeParents are nullable; in the Drive API a file moves between folders by
    /// adding one parent and removing another in the same update.
    /// </summary>
    Task<Google.Apis.Drive.v3.Data.File> UpdateFileAsync(
        Google.Apis.Drive.v3.Data.File metadata,
        string fileId,
        string? addParents,
        string? removeParents,
        string fields);
}

public interface IDropboxClientAdapter : IDisposable
{
    Task UploadAsync(string path, Dropbox.Api.Files.WriteMode mode, System.IO.Stream body);
    Task<DropboxAccountInfo> GetCurrentAccountAsync();
    Task DeleteAsync(string path);
    Task<Dropbox.Api.Stone.IDownloadResponse<Dropbox.Api.Files.FileMetadata>> DownloadAsync(string path);
    Task<Dropbox.Api.Files.Metadata> GetMetadataAsync(string path);
    Task MoveAsync(Dropbox.Api.Files.RelocationArg argument);

    /// <summary>
    /// Chunked uploads follow the Dropbox session order. Start with the first part, then append
    /// further parts with a cursor holding the session id and offset. Finish with the cursor and
    /// commit info naming the target path.
    /// </summary>
    Task<Dropbox.Api.Files.UploadSessionStartResult> StartUploadSessionAsync(System.IO.Stream body);
    Task FinishUploadSessionAsync(
        Dropbox.Api.Files.UploadSessionCursor cursor,
        Dropbox.Api.Files.CommitInfo commit,
        System.IO.Stream body);
    Task AppendUploadSessionAsync(
        Dropbox.Api.Files.UploadSessionCursor cursor,
        System.IO.Stream body);
    Task<Dropbox.Api.Files.ListFolderResult> ListFolderAsync(string path);
    /// <summary>
    /// Takes the cursor from a previous ListFolderResult to fetch the next page when that result
    /// reports more entries.
    /// </summary>
    Task<Dropbox.Api.Files.ListFolderResult> ListFolderContinueAsync(string cursor);
    Task CreateFolderAsync(string path, bool autorename);
}

public interface IFtpClientAdapter : IDisposable
{
    bool IsConnected { get; }

    /// <summary>
    /// Timeouts are set in whole seconds.
    /// </summary>
    void ConfigureTimeouts(int timeoutSeconds);

    Task ConnectAsync(CancellationToken cancellationToken);

    Task DisconnectAsync(CancellationToken cancellationToken);

    Task CreateDirectoryAsync(string remotePath, CancellationToken cancellationToken);

    Task UploadStreamAsync(System.IO.Stream stream, string remotePath, CancellationToken cancellationToken);

    /// <summary>
    /// FtpListingMode is a flags enum, so mode can combine options such as Recursive | Size.
    /// </summary>
    Task<IReadOnlyList<FtpRemoteItem>> GetListingAsync(
        string remotePath,
        FtpListingMode mode,
        CancellationToken cancellationToken);

    Task DeleteFileAsync(string remotePath, CancellationToken cancellationToken);

    Task DownloadFileAsync(string localPath, string remotePath, CancellationToken cancellationToken);

    /// <summary>
    /// Takes a default size value next to the path, so a size can be returned even when the remote
    /// size can't be read.
    /// </summary>
    Task<long> GetFileSizeAsync(string remotePath, long defaultValue, CancellationToken cancellationToken);

    Task MoveFileAsync(string sourcePath, string destinationPath, CancellationToken cancellationToken);
}

public interface IGoogleDriveOAuthAdapter
{
    Task<GoogleDriveOAuthTokenResponse> RefreshAccessTokenAsync(string refreshToken);
}

public interface IDropboxOAuthAdapter
{
    /// <summary>
    /// Unlike the Google Drive refresh, which yields a token response object, the Dropbox refresh
    /// yields only a string.
    /// </summary>
    Task<string> RefreshAccessTokenAsync(string refreshToken);
}

public interface IHasRecordingConfiguration
{
    IRecordingConfiguration RecordingConfiguration { get; set; }
}

public interface IRecordingTimestampConfiguration
{
    bool RecordingTimestampEnabled { get; set; }
    RecordingTimestampPosition RecordingTimestampPosition { get; set; }
    string RecordingTimestampMargin { get; set; }

    SecretString? RecordingTimestampUsername { get; set; }
    /// <summary>
    /// The CustomValidation attribute makes DataAnnotations validation call
    /// RecordingTimestampConfigurationValidation.ValidateRecordingTimestampTime with this
    /// property's value.
    /// </summary>
    [CustomValidation(typeof(RecordingTimestampConfigurationValidation), nameof(RecordingTimestampConfigurationValidation.ValidateRecordingTimestampTime))]
    IEnumerable<RecordingTimestampTime> RecordingTimestampTimes { get; set; }
    /// <summary>
    /// The three Show flags and RecordingTimestampTimesAdjusted are get-only, so they can only be
    /// read through this interface.
    /// </summary>
    bool RecordingTimestampShowLocalTime { get; }
    bool RecordingTimestampShowUTCTime { get; }
    bool RecordingTimestampShowUnixTime { get; }
    IEnumerable<RecordingTimestampTime> RecordingTimestampTimesAdjusted { get; }
}

public interface IHasRecordingLengthConfiguration
{
    /// <summary>
    /// Recording length is a mode plus a value typed as FileLengthInSeconds.
    /// </summary>
    ChunkedMatroskaLengthMode RecordingLengthMode { get; set; }
    FileLengthInSeconds RecordingLengthValue { get; set; }
}

public interface IHasRecordingQualityConfiguration
{
    RecordingQualityMode RecordingQualityMode { get; set; }
}

public interface IHasAudioRecordingConfiguration
{
    AudioMode AudioMode { get; set; }
}

/// <summary>
/// A folder tied to one Device and one Date. Its files are a fixed-size array, used space is a
/// DiskSpace and RecordingConfiguration is get-only.
/// </summary>
public interface IStoredFolder : INotifyPropertyChanged, IIdentifiable, ITempFolderPathIdentifier
{
    string Name { get; set; }
    string? CustomName { get; set; }
    IDevice Device { get; set; }
    IRecordingConfiguration RecordingConfiguration { get; }
    DateOnly Date { get; set; }
    DiskSpace UsedSpace { get; set; }
    DisplayName DisplayNameWithConfigIcon { get; }
    IStoredFile[] Files { get; set; }
    TimeOfDay TimeOfDay { get; set; }
}

/// <summary>
/// Per-device slot usage. ShouldBeInUse and HasActiveSlotForDevice are queries, while the three
/// OnBeingInUse methods report changes. LicensedSlotLimit is nullable.
/// </summary>
public interface ILicenseUsageService
{
    event EventHandler? LicenseUsageChanged;

    string CurrentComputerName { get; }
    int? LicensedSlotLimit { get; }

    bool ShouldBeInUse(IDevice device);

    bool HasActiveSlotForDevice(IDevice device);

    void OnBeingInUseStarted(IDevice device);

    void OnBeingInUseStopped(IDevice device);

    void OnBeingInUseNotRequired(IDevice device);

    void ResetSlotUnavailableReportingState(IDevice device);

    IReadOnlyList<LicenseUsageEntry> GetLocalUsageSnapshot();

    /// <summary>
    /// GetLocalUsageSnapshot returns at once; this is the awaitable, cancellable variant.
    /// </summary>
    Task<IReadOnlyList<LicenseUsageEntry>> GetUsageSnapshotAsync(CancellationToken cancellationToken = default);

    void ReloadLicenses();

    void RefreshComputerName();

    void RefreshDeviceNameSharing();
}

/// <summary>
/// Links to its device and recording configuration by Guid; GetDevice and GetRecordingConfiguration
/// return nullable objects for those links.
/// </summary>
public interface IStoredFile : IIdentifiable, ITempFilePathIdentifier
{
    Guid DeviceIdentifier { get; set; }
    Guid RecordingConfigurationIdentifier { get; set; }
    string FilePath { get; set; }
    string FileName { get; set; }
    DateTime CreatedAt { get; set; }
    Bytes Size { get; set; }
    System.Collections.ObjectModel.ObservableCollection<ITargetStorageFileProcess> TargetStorageFileProcesses { get; set; }
    /// <summary>
    /// The target storages a file listed from a storage was found on.
    /// </summary>
    System.Collections.ObjectModel.ObservableCollection<ITargetStorage> SourceTargetStorages { get; set; }
    /// <summary>
    /// Null while unknown.
    /// </summary>
    Seconds Duration { get; set; }
    string? FileHash { get; set; }
    IDevice? GetDevice();
    IRecordingConfiguration? GetRecordingConfiguration();
}

/// <summary>
/// Disposable and driven by StartOperations, with SynchronizeTempFoldersToStoredFiles as a separate
/// on-demand call.
/// </summary>
public interface IFileSynchronizationTempFoldersToStoredFilesService : IDisposable
{
    void StartOperations();
    void SynchronizeTempFoldersToStoredFiles();
}

public interface IFileSynchronizationStoredFilesToTargetStoragesService : IDisposable
{
    void StartOperations();
    void TriggerSynchronization();

    /// <summary>
    /// Returns an IDisposable the caller owns and must dispose; the reason string labels the pause.
    /// </summary>
    IDisposable PauseNewTransfers(string reason);

    /// <summary>
    /// Pending and active transfers come back as stored-file and target-storage pairs. Completed
    /// ones add the finish time and average speed in KiB per second, limited by maxCount.
    /// </summary>
    IEnumerable<(IStoredFile StoredFile, ITargetStorage TargetStorage)> GetPendingTargetStorageTransfers();

    IEnumerable<(IStoredFile StoredFile, ITargetStorage TargetStorage)> GetActiveTargetStorageTransfers();

    IEnumerable<(IStoredFile storedFile, ITargetStorage targetStorage, System.DateTime completedAt, double averageSpeedKibPerSecond)> GetCompletedTargetStorageTransfers(int maxCount);

    /// <summary>
    /// Without ids this gives one overall speed; the overload below narrows it to one stored file
    /// on one target storage.
    /// </summary>
    double GetCurrentTransferSpeedKibPerSecond();

    double GetCurrentTransferSpeedKibPerSecond(Guid storedFileId, Guid targetStorageId);

    long GetCurrentTransferBytes(Guid storedFileId, Guid targetStorageId);
}

/// <summary>
/// Configuration and ConfigurationStateHistory are get-only. Undo, redo, reset and save act on the
/// loaded configuration. Loading goes through two ClearStatesAndLoad methods, one plain and one
/// taking a password.
/// </summary>
public interface IAppRuntime
{
    Configuration Configuration { get; }
    ManagedSerializedState<Configuration> ConfigurationStateHistory { get; }

    void ClearCachedData();
    void ClearStatesAndLoadConfiguration(FilePath filePath);

    void RedoPersistenceObject();
    void ResetPersistenceObject();
    void SavePersistenceObjectState();

    /// <summary>
    /// Immediately saves the current persistence object state without debouncing or caching.
    /// Use this for critical user actions like adding devices where data loss is unacceptable.
    /// </summary>
    void SavePersistenceObjectStateImmediately();
    void UndoPersistenceObject();

    void ClearStatesAndLoadEncryptedConfiguration(FilePath filePath, SecretString password);

    /// <summary>
    /// Sets the encryption password for the currently loaded configuration only.
    /// The password is kept in memory and used when saving the persistence object
    /// to file, but it is never persisted in the configuration object itself.
    /// Pass <see langword="null"/> to clear the transient password.
    /// </summary>
    void SetTransientConfigurationEncryptionPassword(SecretString? password);
    /// <summary>
    /// Read counterpart of SetTransientConfigurationEncryptionPassword.
    /// </summary>
    SecretString? GetTransientConfigurationEncryptionPassword();

    DateTime ApplicationStartTime { get; }
}

/// <summary>
/// Each action has a fixed identifier and display name and can be duplicated. It describes itself
/// for a given culture and runs asynchronously against an IPtzController with cancellation.
/// </summary>
public interface IPtzAction
{
    Guid Identifier { get; }
    string DisplayName { get; }

    IPtzAction Duplicate();
    string Describe(CultureInfo culture);
    Task ExecuteAsync(IPtzController controller, CancellationToken cancellationToken);
}

/// <summary>
/// Trigger and Actions are get-only, so neither object can be replaced through this interface,
/// though the Actions collection's contents can still change.
/// </summary>
public interface IActionSequence : IHasIdentifier
{
    string Name { get; set; }
    bool IsEnabled { get; set; }
    int SortOrder { get; set; }
    IActionTrigger Trigger { get; }
    ObservableCollection<IPtzAction> Actions { get; }

    IActionSequence Duplicate();
    string Describe(CultureInfo culture);
}

/// <summary>
/// Triggers can be duplicated and describe themselves per culture; scheduling chains GetNextWindow
/// by feeding each returned window back as lastWindow.
/// </summary>
public interface IActionTrigger
{
    string DisplayName { get; }

    IActionTrigger Duplicate();
    string Describe(CultureInfo culture);

    /// <summary>
    /// Computes the next execution window based on the reference instant and last window.
    /// </summary>
    /// <param name="referenceInstant">The starting point for calculation (typically current time).</param>
    /// <param name="lastWindow">The previously calculated window, or null if this is the first calculation.</param>
    /// <returns>The next trigger window, or null if no window is available (execution finished).</returns>
    TriggerWindow? GetNextWindow(DateTimeOffset referenceInstant, TriggerWindow? lastWindow);
}

/// <summary>
/// Buildings hold floors and floors hold camera positions: CreateFloorAsync takes a building id and
/// CreateCameraPositionAsync a floor id with x and y. Get methods may return null, while Update,
/// Delete, link and unlink return a bool. Camera positions link to devices by Guid.
/// </summary>
public interface IFloorPlanService
{
    Task<FilePath> SaveFloorPlanImageAsync(System.IO.Stream imageStream, string fileName);

    Task<FilePath> SaveFloorPlanImageForFloorAsync(Floor floor, System.IO.Stream imageStream, string fileName);

    Task<bool> DeleteFloorPlanImageAsync(FilePath imagePath);

    Task<Bitmap?> LoadFloorPlanImageAsync(FilePath imagePath);

    /// <summary>
    /// The only synchronous check besides GetFloorPlanImagePath; it takes just a file name.
    /// </summary>
    bool IsValidImageFormat(string fileName);

    Task<Building> CreateBuildingAsync(string name);

    Task<Building?> GetBuildingAsync(Guid buildingId);

    Task<bool> UpdateBuildingAsync(Building building);

    Task<bool> DeleteBuildingAsync(Guid buildingId);

    Task<IEnumerable<Building>> GetAllBuildingsAsync();

    Task<Floor> CreateFloorAsync(Guid buildingId, string name, FilePath? imagePath = null);

    Task<Floor?> GetFloorAsync(Guid floorId);

    Task<bool> UpdateFloorAsync(Floor floor);

    Task<bool> DeleteFloorAsync(Guid floorId);

    Task<IEnumerable<Floor>> GetFloorsForBuildingAsync(Guid buildingId);

    Task<CameraPosition> CreateCameraPositionAsync(Guid floorId, double x, double y);

    Task<CameraPosition?> GetCameraPositionAsync(Guid cameraPositionId);

    Task<bool> UpdateCameraPositionAsync(CameraPosition cameraPosition);

    Task<bool> DeleteCameraPositionAsync(Guid cameraPositionId);

    Task<IEnumerable<CameraPosition>> GetCameraPositionsForFloorAsync(Guid floorId);

    Task<IEnumerable<CameraPosition>> GetUnassignedCameraPositionsAsync();

    Task<CameraPosition?> GetCameraPositionByDeviceIdAsync(Guid deviceId);

    Task<bool> LinkCameraToDeviceAsync(Guid cameraPositionId, Guid deviceId);

    Task<bool> UnlinkCameraFromDeviceAsync(Guid cameraPositionId);

    Task<bool> UpdateCameraPositionStatusAsync(Guid cameraPositionId, CameraPositionStatus status);

    Task RefreshCameraStatusesAsync();

    Task<FilePath?> ValidateAndSaveFloorPlanImageAsync(Floor floor, FilePath sourceImagePath);

    FilePath? GetFloorPlanImagePath(Floor floor);
}

/// <summary>
/// InvalidImageFormat is the first member and so the zero value, which means
/// default(FloorPlanErrorType) is InvalidImageFormat.
/// </summary>
public enum FloorPlanErrorType
{
    InvalidImageFormat,
    ImageTooLarge,
    ImageCorrupted,
    FloorPlanNotFound,
    CameraPositionOutOfBounds,
    DeviceAlreadyLinked,
    DeviceNotFound,
    BuildingNotFound,
    FloorNotFound,
    CameraPositionNotFound,
    FileSystemError
}

public interface IHasFilePath
{
    FilePath? FilePath { get; set; }
}

/// <summary>
/// Device, stream and settings are nullable and ThrowOnMissingDevice is the only settable member.
/// The connection URI also has a separate masked string form.
/// </summary>
public interface IPtzActionExecutionContext
{
    IDevice? Device { get; }
    IDeviceStream? DeviceStream { get; }
    PtzDeviceSettings? Settings { get; }
    bool ThrowOnMissingDevice { get; set; }
    string AccessKey { get; }
    Uri? ConnectionUri { get; }
    string? MaskedConnectionUri { get; }
}

/// <summary>
/// The two Refine methods return nothing, so any refinement must be written into the lists passed
/// in; GetSound maps a class index to a DetectableSound.
/// </summary>
public interface IAudioClassificationManager
{
    Task<List<DetectableSound>> LoadDetectableSoundsAsync(IAudioDetectionModel model);
    void RefineFrameDetections(float[] frameScores, List<DetectedSound> detectedSounds);
    void RefineAggregatedDetections(List<DetectedSound> aggregatedSounds, IReadOnlyList<DetectedSound> allFrameDetections);
    string GetLocalizedName(string className);
    List<string> GetSecurityRelevantClasses();
    DetectableSound GetSound(int classIndex);
}

/// <summary>
/// Describes a model: the sources of its model and labels files, extra files keyed by name, and the
/// SampleRate, FrameDuration and NumClasses it expects. It also creates its own classification
/// manager.
/// </summary>
public interface IAudioDetectionModel
{
    string Id { get; }
    string Name { get; }
    string Description { get; }
    string ModelUrl { get; }
    string LabelsUrl { get; }
    Dictionary<string, string> AdditionalFiles { get; }
    string ModelFileName { get; }
    string LabelsFileName { get; }
    int SampleRate { get; }
    float FrameDuration { get; }
    int NumClasses { get; }
    AudioModelPerformance Performance { get; }
    IAudioClassificationManager CreateClassificationManager();
    Task<List<DetectableSound>> GetDetectableSoundsAsync();
    List<string> GetSecurityRelevantClasses();
}

/// <summary>
/// InitializeAsync takes an optional model id, and both detection methods default
/// confidenceThreshold to 0.5. Continuous detection takes audio from audioProvider and hands each
/// result to onDetection. It stops through the token or StopContinuousDetectionAsync.
/// </summary>
public interface IAudioDetectionService : IDisposable
{
    Task InitializeAsync(string? modelId = null);
    bool IsInitialized { get; }
    IAudioDetectionModel? CurrentModel { get; }
    Task<AudioDetectionResult> DetectInStreamAsync(byte[] audioData, int sampleRate, int channels, float confidenceThreshold = 0.5f);
    Task<List<AudioDetectionResult>> DetectInFileAsync(string filePath, float confidenceThreshold = 0.5f);
    Task StartContinuousDetectionAsync(Func<Task<byte[]>> audioProvider, Action<AudioDetectionResult> onDetection, CancellationToken cancellationToken);
    Task StopContinuousDetectionAsync();
    event EventHandler<AudioDetectedEventArgs>? AudioDetected;
    event EventHandler<SecurityAudioEventArgs>? SecurityEventDetected;
    List<string> GetEnabledCategories();
    void SetEnabledCategories(List<string> categories);
    AudioDetectionStatistics GetStatistics();
}

/// <summary>
/// includeCameras defaults to true for both methods; a floor goes to one image file and a building
/// to a folder.
/// </summary>
public interface IImageExportService
{
    Task ExportFloorToImage(Floor floor, FilePath filePath, bool includeCameras = true);

    Task ExportBuildingToImageFolder(Building building, FilePath folderPath, bool includeCameras = true);
}

/// <summary>
/// MaterialIcon and EventText carry the Newtonsoft.Json JsonIgnore attribute. EventData is a string
/// array and Identifiers a Guid array.
/// </summary>
public interface IEventLogEntry
{
    [Newtonsoft.Json.JsonIgnore]
    string MaterialIcon { get; }
    DateTime CreateDate { get; }
    String[] EventData { get; }
    Guid[] Identifiers { get; }

    [Newtonsoft.Json.JsonIgnore]
    string EventText { get; }
    string EventName { get; }
}

public interface IIPAddressChangeMonitoringService : IDisposable
{
    Task StartOperationsAsync();
    /// <summary>
    /// force defaults to false.
    /// </summary>
    void CheckForChangedIPAddresses(bool force = false);
}

/// <summary>
/// Both methods stream results as IAsyncEnumerable with a timeout typed as Seconds and an optional
/// cancellation token; each validation result comes wrapped in a FailableReturn.
/// </summary>
public interface INetworkProtocolDiscoveryService
{
    IAsyncEnumerable<FailableReturn<ValidateOrUpdateDeviceIPsAsyncReturn>> ValidateOrUpdateDeviceIPsAsync(
        IEnumerable<IDevice> devices,
        Seconds timeoutInSeconds,
        CancellationToken cancellationToken = default);

    IAsyncEnumerable<IDiscoveredDevice> DiscoverAsync(Seconds timeoutInSeconds, CancellationToken cancellationToken = default);

    /// <summary>
    /// IsReachable and IPHasBeenChanged are nullable bools, and both addresses are nullable too.
    /// </summary>
    public struct ValidateOrUpdateDeviceIPsAsyncReturn
    {
        public IDevice Device { get; set; }
        public bool? IsReachable { get; set; }
        public bool? IPHasBeenChanged { get; set; }
        public IPAddress? OldIPAddress { get; set; }
        public IPAddress? NewIPAddress { get; set; }
    }
}

/// <summary>
/// Invalid is the zero value, so default(ConfigurationFileKind) is Invalid.
/// </summary>
public enum ConfigurationFileKind
{
    Invalid,
    Plain,
    Encrypted,
}

/// <summary>
/// NotSpecified is the zero value and so the default.
/// </summary>
public enum DiscoveredDeviceType
{
    NotSpecified,
    ONVIF,
    RTSP
}

/// <summary>
/// Unassigned is the zero value and so the default.
/// </summary>
public enum CameraPositionStatus
{
    Unassigned,
    Online,
    Offline,
    Error
}

/// <summary>
/// NotSpecified is the zero value and so the default.
/// </summary>
public enum AppRuntimeType
{
    NotSpecified,
    GUI,
    CLI,
    Player,
    API,
}

/// <summary>
/// Declared in EvvaZa.Core, so inside this namespace an unqualified ConsoleColor means this enum,
/// not System.ConsoleColor.
/// </summary>
public enum ConsoleColor
{
    DefaultForeground,
    Red,
    Yellow,
    Info
}

/// <summary>
/// Explicit values run from 0 for VerySlow to 5 for UltraFast, so a larger number means a faster
/// setting, and each name keeps its number if members are reordered.
/// </summary>
public enum CompressionSpeedType
{
    VerySlow = 0,
    Slow = 1,
    Medium = 2,
    Fast = 3,
    VeryFast = 4,
    UltraFast = 5
}

/// <summary>
/// Each value is a distinct bit so they combine: Recursive | Size is 3, and all three together make
/// 7.
/// </summary>
[Flags]
public enum FtpListingMode
{
    Recursive = 1,
    Size = 2,
    Modified = 4
}

public enum FtpRemoteItemType
{
    File,
    Directory,
    Other
}

/// <summary>
/// PrefixDateSuffix is the zero value and so the default.
/// </summary>
public enum FileNameMode
{
    PrefixDateSuffix,
    FixedName
}

/// <summary>
/// SevenZip is the only named member and the zero value.
/// </summary>
public enum EncryptionMethod
{
    SevenZip
}

public enum CameraIconType
{
    Camera,
    Cctv,
    Webcam
}

public enum FocusDirection
{
    Near,
    Far
}

public enum AudioModelPerformance
{
    Fast,
    Balanced,
    Accurate
}

/// <summary>
/// AAC is the zero value; Copy sits in the same list as the codecs.
/// </summary>
public enum AudioCodecType
{
    AAC,
    MP3,
    Opus,
    FLAC,
    ALAC,
    WAV,
    Copy
}
