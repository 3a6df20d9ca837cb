/*
 * Provides the shared base for a recorder bound to one device and one recording configuration,
 * which derived recorders build on. The constructor rejects null arguments and creates a
 * per-instance temp directory under the shared temp root, named by the composite identifier.
 * Derived classes use the protected helpers to throttle reconnects, test the device connection
 * before starting, and judge progress from the newest file in that directory. They report state
 * through the Mark methods, which set the public health flags. Tuning values are read from the INI
 * configuration on the global shelf at every access, and restream reports are best-effort.
 */
using Avalonia.Controls;
using EvvaZa.Core;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace EvvaZa.Core;

public abstract class ARecordingInstance : IRecordingInstance, IDisposable, IRecordingInstanceHealth
{
    /// <summary>
    /// Guards Dispose(bool) so DisposeExtra runs at most once, however often Dispose is called.
    /// </summary>
    private bool _disposedValue;

    /// <summary>
    /// Set by the first MarkRecordingFailedAndShouldLogEvent call and cleared by
    /// MarkRecordingHealthy or MarkRecordingInactive, so one failure streak logs once.
    /// </summary>
    private bool _hasLoggedRecordingFailedEvent;

    /// <summary>
    /// Size of the newest temp file seen by the previous CheckRecordingActivity call;
    /// ResetMonitoring sets it to 0, so the first check after a reset treats any non-empty file as
    /// growing.
    /// </summary>
    protected long _lastFileSize;

    /// <summary>
    /// Not incremented in this class; ResetMonitoring sets it back to 0.
    /// </summary>
    protected int _stalledCheckCount;

    /// <summary>
    /// MinValue means no attempt is recorded, so the next ShouldThrottleConnectionAttempt call is
    /// never throttled.
    /// </summary>
    private DateTime _lastConnectionAttemptUtc = DateTime.MinValue;

    /// <summary>
    /// Timestamp of the last monitor activity check
    /// </summary>
    protected DateTime _lastFileActivityCheck = DateTime.Now;

    /// <summary>
    /// Local time, left at MinValue until ResetMonitoring first runs.
    /// </summary>
    private DateTime _lastRecordingStartLocal = DateTime.MinValue;

    /// <summary>
    /// Initializes a new instance of the ARecordingInstance class
    /// </summary>
    public ARecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration)
    {
        // Uses null-conditional access because this log runs before the null checks below.
        Logging.Debug($"{GetType().Name}.Constructor started - Device: {device?.CustomName}, RecordingConfiguration: {recordingConfiguration?.CustomName}");
        Device = device ?? throw new ArgumentNullException(nameof(device));
        RecordingConfiguration = recordingConfiguration ?? throw new ArgumentNullException(nameof(recordingConfiguration));
        
        // Must follow the assignments, since TempDirectoryPath is built from CompositeIdentifier,
        // which reads Device and RecordingConfiguration.
        CreateTempFolderIfNotExists();
        Logging.Debug($"{GetType().Name}.Constructor completed - CompositeIdentifier: {CompositeIdentifier}, TempDirectoryPath: {TempDirectoryPath}");
    }

    /// <summary>
    /// Recomputed on each access rather than cached.
    /// </summary>
    public string CompositeIdentifier => RecordingServiceHelper.GetCompositeIdentifier(Device, RecordingConfiguration);

    public IDevice Device { get; }

    public IRecordingConfiguration RecordingConfiguration { get; }

    /// <summary>
    /// Event that is triggered when the record indicator has changed
    /// </summary>
    public event EventHandler ShouldCurrentlyRecordHasBeenChanged;

    /// <summary>Temp directory for recording files</summary>
    public string TempDirectoryPath => Path.Combine(CoreHelper.TempDirectoryPath, CompositeIdentifier);

    /// <summary>
    /// Defaults to false; derived recorders that own a process override it.
    /// </summary>
    public virtual bool IsProcessRunning => false;

    /// <summary>
    /// This and the next two flags change only through the Mark methods below.
    /// </summary>
    public bool HasStartBeenAttempted { get; private set; }

    public bool HasFailure { get; private set; }

    public bool IsHealthy { get; private set; }

    /// <summary>
    /// Read on each access, so changed configuration values apply to the next check.
    /// </summary>
    protected TimeSpan ReconnectionInterval => TimeSpan.FromSeconds(GlobalShelf.GetFromShelf<IIniConfiguration>().TimeBetweenReconnectionAttemptsInSeconds);

    /// <summary>
    /// Backed by the MaxConsecutiveRecordingFailures setting.
    /// </summary>
    protected int MaxStalledChecks => GlobalShelf.GetFromShelf<IIniConfiguration>().MaxConsecutiveRecordingFailures;

    protected int ActivityCheckIntervalSeconds => GlobalShelf.GetFromShelf<IIniConfiguration>().RecordingActivityCheckIntervalSeconds;

    /// <summary>
    /// Returns true with the time left if the last recorded attempt is inside the interval;
    /// otherwise it records now as the attempt and returns false. Throttled calls do not move the
    /// timestamp. Example: interval 30 s, last attempt 10 s ago gives true with 20 s left; 35 s ago
    /// gives false and a new timestamp. It uses UTC so local clock shifts do not affect the math.
    /// </summary>
    protected bool ShouldThrottleConnectionAttempt(out TimeSpan remaining)
    {
        var now = DateTime.UtcNow;
        var interval = ReconnectionInterval;

        if (_lastConnectionAttemptUtc != DateTime.MinValue)
        {
            var elapsed = now - _lastConnectionAttemptUtc;
            if (elapsed < interval)
            {
                remaining = interval - elapsed;
                return true;
            }
        }

        _lastConnectionAttemptUtc = now;
        remaining = TimeSpan.Zero;
        return false;
    }

    /// <summary>
    /// Lets the next ShouldThrottleConnectionAttempt call pass at once and start a fresh interval.
    /// </summary>
    protected void ResetConnectionAttemptThrottle()
    {
        _lastConnectionAttemptUtc = DateTime.MinValue;
    }

    /// <summary>
    /// Ensures the temp directory exists for this recording instance
    /// </summary>
    protected void CreateTempFolderIfNotExists()
    {
        Logging.Debug(GetType().Name + ".CreateTempFolderIfNotExists started - TempDirectoryPath: " + TempDirectoryPath);
        
        if (!Directory.Exists(CoreHelper.TempDirectoryPath))
        {
            Logging.Debug(GetType().Name + ".CreateTempFolderIfNotExists - Creating root temp directory: " + CoreHelper.TempDirectoryPath);
            Directory.CreateDirectory(CoreHelper.TempDirectoryPath);
        }

        if (!Directory.Exists(TempDirectoryPath))
        {
            Logging.Debug(GetType().Name + ".CreateTempFolderIfNotExists - Creating instance temp directory: " + TempDirectoryPath);
            Directory.CreateDirectory(TempDirectoryPath);
        }
        
        Logging.Debug(GetType().Name + ".CreateTempFolderIfNotExists completed - Both directories exist");
    }

    /// <summary>
    /// Tests device connection before starting recording to avoid ERR_CONNECTION_REFUSED spam
    /// </summary>
    protected bool TestDeviceConnection()
    {
        Logging.Debug($"{GetType().Name}.TestDeviceConnection started - Device: {Device.CustomName} (IP: {Device.DiscoveredDevice?.IPAddress})");
        
        try
        {
            var videoBackendService = GlobalShelf.GetFromShelf<IVideoBackendService>();
            if (videoBackendService == null)
            {
                Logging.Debug(GetType().Name + ".TestDeviceConnection - VideoBackendService not available");
                return false;
            }

            var restreamService = GlobalShelf.TryGetFromShelf<IRestreamService>();
            // True only when the device uses restream, a restream service exists, and that service
            // says to bypass it for this device; the test then targets the device directly.
            var forceDirect = Device.UseRestream && restreamService != null && restreamService.ShouldBypassRestream(Device);
            if (forceDirect)
            {
                Logging.Debug(GetType().Name + ".TestDeviceConnection - Forcing direct connection test because restream bypass is active");
            }

            var connectionResult = videoBackendService.TestConnectionWithFFmpeg(Device, forceDirect);
            Logging.Debug($"{GetType().Name}.TestDeviceConnection completed - Connection test result: {connectionResult}, ForcedDirect: {forceDirect}");
            return connectionResult;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"Error testing device connection: {ex}");
            Logging.Debug($"{GetType().Name}.TestDeviceConnection - Exception: {ex}");
            return false;
        }
    }

    /// <summary>
    /// Checks if recording activity is detected in the temp directory
    /// </summary>
    protected bool CheckRecordingActivity()
    {
        Logging.Debug(GetType().Name + ".CheckRecordingActivity started - TempDirectoryPath: " + TempDirectoryPath);
        
        try
        {
            var dir = new DirectoryInfo(TempDirectoryPath);
            if (!dir.Exists)
            {
                Logging.Debug(GetType().Name + ".CheckRecordingActivity - Temp directory does not exist");
                return false;
            }

            var files = dir.GetFiles("*.*")
                           .Where(f => !f.Name.StartsWith(".") && f.Length > 0)
                           .ToList();

            Logging.Debug($"{GetType().Name}.CheckRecordingActivity - Found {files.Count} non-empty files in temp directory");

            // Get the most recently modified file
            var latestFile = files.OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
            if (latestFile == null)
            {
                Logging.Debug(GetType().Name + ".CheckRecordingActivity - No files found in temp directory");
                return false;
            }

            // Check if file size is growing
            var currentSize = latestFile.Length;
            var isGrowing = currentSize > _lastFileSize;
            Logging.Debug($"{GetType().Name}.CheckRecordingActivity - File: {latestFile.Name}, CurrentSize: {currentSize}, LastSize: {_lastFileSize}, IsGrowing: {isGrowing}");
            
            // Updated on every call that finds a file, so growth is measured between consecutive
            // checks; when no file is found it keeps its old value.
            _lastFileSize = currentSize;

            // Check if file was modified recently (within last 60 seconds)
            var timeSinceModified = DateTime.Now - latestFile.LastWriteTime;
            // Both sides are local time, since FileInfo.LastWriteTime is local.
            var recentlyModified = timeSinceModified < TimeSpan.FromSeconds(60);
            Logging.Debug($"{GetType().Name}.CheckRecordingActivity - TimeSinceModified: {timeSinceModified.TotalSeconds:F1}s, RecentlyModified: {recentlyModified}");

            var result = isGrowing || recentlyModified;
            Logging.Debug($"{GetType().Name}.CheckRecordingActivity completed - Activity detected: {result}");
            
            return result;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"Error checking recording activity: {ex}");
            Logging.Debug($"{GetType().Name}.CheckRecordingActivity - Exception: {ex}");
            return false;
        }
    }

    /// <summary>
    /// Resets monitoring values to initial state
    /// </summary>
    protected void ResetMonitoring()
    {
        // Besides clearing the counters, it stamps _lastRecordingStartLocal with now, so
        // LastRecordingStartLocal reflects the latest reset.
        Logging.Debug($"{GetType().Name}.ResetMonitoring started - Previous values: LastFileActivityCheck={_lastFileActivityCheck:HH:mm:ss}, LastFileSize={_lastFileSize}, StalledCheckCount={_stalledCheckCount}, LastRecordingStartLocal={_lastRecordingStartLocal:yyyy-MM-dd HH:mm:ss}");
        
        _lastFileActivityCheck = DateTime.Now;
        _lastFileSize = 0;
        _stalledCheckCount = 0;
        _lastRecordingStartLocal = DateTime.Now;
        
        Logging.Debug($"{GetType().Name}.ResetMonitoring completed - All monitoring values reset, LastRecordingStartLocal={_lastRecordingStartLocal:yyyy-MM-dd HH:mm:ss}");
    }

    /// <summary>
    /// Tracks the last time recording start should have been attempted.
    /// Used by recorders as a health signal for watchdog recovery.
    /// </summary>
    public DateTime LastRecordingStartLocal => _lastRecordingStartLocal;

    /// <summary>
    /// Marks a start attempt for health tracking.
    /// A running state does not imply healthy output yet.
    /// </summary>
    protected void MarkRecordingStartAttempted()
    {
        // Leaves HasFailure and IsHealthy unchanged.
        HasStartBeenAttempted = true;
    }

    /// <summary>
    /// Marks this recording instance as healthy.
    /// A process can be alive while health checks still fail, so this is explicit.
    /// </summary>
    protected void MarkRecordingHealthy()
    {
        HasStartBeenAttempted = true;
        HasFailure = false;
        IsHealthy = true;
        // Clearing this flag re-arms failure logging for the next failure streak.
        _hasLoggedRecordingFailedEvent = false;
    }

    /// <summary>
    /// Does not touch _hasLoggedRecordingFailedEvent, so repeated failures keep the
    /// one-log-per-streak rule.
    /// </summary>
    protected void MarkRecordingFailed()
    {
        HasStartBeenAttempted = true;
        HasFailure = true;
        IsHealthy = false;
    }

    /// <summary>
    /// Marks startup as failed and returns true only for the first failure per instance lifecycle.
    /// Callers can use the return value to avoid duplicate failure logging while still updating state.
    /// </summary>
    protected bool MarkRecordingFailedAndShouldLogEvent()
    {
        MarkRecordingFailed();
        if (_hasLoggedRecordingFailedEvent)
        {
            return false;
        }

        _hasLoggedRecordingFailedEvent = true;
        return true;
    }

    /// <summary>
    /// Leaves HasStartBeenAttempted as it is, so a stopped instance still shows that a start was
    /// tried.
    /// </summary>
    protected void MarkRecordingInactive()
    {
        HasFailure = false;
        IsHealthy = false;
        _hasLoggedRecordingFailedEvent = false;
    }

    protected virtual void DisposeExtra()
    {
        // Intentionally empty - override in derived classes for additional cleanup
    }

    /// <summary>
    /// DisposeExtra runs only on the first call with disposing true; a call with false marks the
    /// object disposed without running it.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        Logging.Debug($"{GetType().Name}.Dispose started - Disposing: {disposing}, AlreadyDisposed: {_disposedValue}");
        
        if (!_disposedValue)
        {
            if (disposing)
            {
                Logging.Debug(GetType().Name + ".Dispose - Calling DisposeExtra");
                DisposeExtra();
            }
            _disposedValue = true;
            Logging.Debug(GetType().Name + ".Dispose completed - Object disposed");
        }
        else
        {
            Logging.Debug(GetType().Name + ".Dispose - Object already disposed, skipping");
        }
    }

    public void Dispose()
    {
        Logging.Debug(GetType().Name + ".Dispose() started - CompositeIdentifier: " + CompositeIdentifier);
        Dispose(disposing: true);
        // Tells the runtime not to finalize this object, since cleanup has already run.
        GC.SuppressFinalize(this);
        Logging.Debug(GetType().Name + ".Dispose() completed - Finalization suppressed");
    }

    protected void InvokeShouldCurrentlyRecordHasBeenChanged()
    {
        Logging.Debug(GetType().Name + ".InvokeShouldCurrentlyRecordHasBeenChanged started - CompositeIdentifier: " + CompositeIdentifier);
        
        var hasSubscribers = ShouldCurrentlyRecordHasBeenChanged != null;
        Logging.Debug($"{GetType().Name}.InvokeShouldCurrentlyRecordHasBeenChanged - Event subscribers: {hasSubscribers}");
        
        // Does nothing when there are no subscribers; handlers run synchronously on the caller's
        // thread.
        ShouldCurrentlyRecordHasBeenChanged?.Invoke(this, EventArgs.Empty);
        
        Logging.Debug(GetType().Name + ".InvokeShouldCurrentlyRecordHasBeenChanged completed - Event invoked");
    }

    /// <summary>
    /// Any exception from the restream service is logged as a warning and swallowed, so failure
    /// reporting cannot interrupt the recorder; the call is skipped when no restream service is on
    /// the shelf.
    /// </summary>
    protected void NotifyRestreamRecordingFailure()
    {
        try
        {
            GlobalShelf.TryGetFromShelf<IRestreamService>()?.ReportRecordingFailure(Device, RecordingConfiguration);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"{GetType().Name}.NotifyRestreamRecordingFailure failed: {ex}");
        }
    }

    /// <summary>
    /// Mirrors NotifyRestreamRecordingFailure, with the same swallow-and-warn handling and the same
    /// skip when no restream service exists.
    /// </summary>
    protected void NotifyRestreamRecordingSuccess()
    {
        try
        {
            GlobalShelf.TryGetFromShelf<IRestreamService>()?.ReportRecordingSuccess(Device, RecordingConfiguration);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"{GetType().Name}.NotifyRestreamRecordingSuccess failed: {ex}");
        }
    }

}
