/*
 * Holds one camera or sensor device: its identity, display name, stream list, credentials,
 * recording configurations, PTZ and restream settings, and the runtime online status.
 * LoadThumbnailAsync and LoadThumbnailWithModulesAsync ask the IVideoBackendService from
 * GlobalShelf for a quarter-resolution snapshot of the chosen stream. They write it to a temp
 * bitmap file and read it back into Avalonia bitmaps. Each capture attempt also records an
 * online-test result through the UTC tracking properties. Most state changes are announced through
 * PropertyChanged so bound views refresh. GetDeviceStreamURLWithCredentials builds a playable
 * stream URL by inserting or substituting the stored credentials.
 */
using Avalonia.Media.Imaging;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a camera or sensor device in the EvvaZa system.
    /// </summary>
    public class Device : IDevice
    {
        /// <summary>
        /// Local wall-clock time (DateTime.Now) of the last successful live capture. It is not set
        /// when a cached file is loaded from disk, so a cached image still counts as outdated until
        /// a capture succeeds.
        /// </summary>
        [JsonIgnore]
        protected DateTime? _thumbnailLastUpdated;
        [JsonIgnore]
        protected Bitmap? _thumbnail;
        [JsonIgnore]
        protected Bitmap? _thumbnailWithModules;
        /// <summary>
        /// Restream settings; a port of 0 means none assigned yet, and RestreamPort then derives
        /// one on first read.
        /// </summary>
        private bool _useRestream = false;
        private int _restreamPort = 0;

        // Online/reachability tracking
        private DateTime? _lastOnlineTestUtc;
        /// <summary>
        /// Null until the first capture attempt, so the UI can tell "never tested" apart from
        /// "failed".
        /// </summary>
        private bool? _wasOnlineInLastTest;
        private DateTime? _lastSuccessfulContactUtc;

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread; the async loaders below call
        /// it after awaits, so listeners may run on whatever thread resumes the method.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Fixed per-device cache path: each capture overwrites the same file, which later calls
        /// load as a cached image.
        /// </summary>
        [JsonIgnore]
        protected string thumbnailFilePath => Path.Combine(CoreHelper.TempDirectoryPath, $"Thumbnail-{Identifier}.bmp");
        [JsonIgnore]
        public Bitmap? Thumbnail
        {
            get
            {
                return _thumbnail;
            }
        }

        /// <summary>
        /// Returns true when no thumbnail is available.
        /// </summary>
        [JsonIgnore]
        public bool IsThumbnailNull => _thumbnail == null;

        /// <summary>
        /// True when no capture has succeeded yet, or when the last one is older than the
        /// configured interval. With a 5-minute interval and a capture 6 minutes ago, 6 &gt; 5
        /// gives true.
        /// </summary>
        [JsonIgnore]
        public bool IsThumbnailOutdated
        {
            get
            {
                if (!_thumbnailLastUpdated.HasValue)
                {
                    // No thumbnail updated yet, so clearly outdated
                    return true;
                }

                // Reads the interval from configuration on every access, so a changed setting
                // applies without reloading the device.
                return DateTime.Now - _thumbnailLastUpdated > TimeSpan.FromMinutes(GlobalShelf.GetFromShelf<IIniConfiguration>().ThumbnailPreviewUpdateIntervalMinutes);
            }
        }

        /// <summary>
        /// Shows any cached file at once, then tries a fresh capture in the background. The new
        /// bitmap and timestamp are kept only on success. Each attempt counts as an online test.
        /// Exceptions are logged and swallowed, so callers never see a failure except through
        /// WasOnlineInLastTest.
        /// </summary>
        public async Task LoadThumbnailAsync(bool forceRefresh = false)
        {
            Logging.Debug($"{GetType().Name}.LoadThumbnailAsync started - Device: {Name} (ID: {Identifier}), ForceRefresh: {forceRefresh}");
            try
            {

                // Skip update if thumbnail is still fresh (unless forced refresh)
                var configurationInstance = GlobalShelf.GetFromShelf<IIniConfiguration>();
                var updateIntervalMinutes = configurationInstance.ThumbnailPreviewUpdateIntervalMinutes;
                var updateInterval = TimeSpan.FromMinutes(updateIntervalMinutes);
                // Used only for the log line; the actual skip decision is the next condition.
                var isUpdateNeeded = !_thumbnailLastUpdated.HasValue || DateTime.Now - _thumbnailLastUpdated > updateInterval;
                
                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Thumbnail last updated: {_thumbnailLastUpdated?.ToString("yyyy-MM-dd HH:mm:ss") ?? "never"}, Update interval: {updateIntervalMinutes}min, Is outdated: {isUpdateNeeded}");
                
                // forceRefresh bypasses the freshness window. Otherwise a capture younger than the
                // interval returns early, and in that case no online-test state is touched.
                if (!forceRefresh && _thumbnailLastUpdated.HasValue && DateTime.Now - _thumbnailLastUpdated < updateInterval)
                {
                    Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Thumbnail is still fresh, skipping update");
                    return;
                }

                // Load existing thumbnail from file if it exists (including stale ones)
                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Checking for existing thumbnail file: {thumbnailFilePath}");
                // Loading the cached file first gives the UI an image right away, even a stale
                // one, while the slower capture below runs.
                if (File.Exists(thumbnailFilePath))
                {
                    Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Loading existing thumbnail from file");
                    // Reading all bytes into a MemoryStream means the file handle is closed once
                    // ReadAllBytes returns, so the file can later be overwritten by File.Move.
                    _thumbnail = new Bitmap(new MemoryStream(File.ReadAllBytes(thumbnailFilePath)));
                    OnPropertyChanged(nameof(Thumbnail));
                    OnPropertyChanged(nameof(IsThumbnailNull));
                    Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Loaded existing thumbnail, size: {_thumbnail?.PixelSize}");
                }
                else
                {
                    Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - No existing thumbnail file found");
                }

                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Starting thumbnail capture task");
                // DefaultDeviceStream already falls back to the first stream when no default is
                // set, so this is null only when the device has no streams at all.
                var streamToUse = DefaultDeviceStream ?? DeviceStreams.FirstOrDefault();
                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Using stream: {streamToUse?.ToString() ?? "none"}, Available streams: {DeviceStreams.Count}");
                // A unique GUID-named capture file keeps concurrent captures for the same device
                // from writing to one file. Only a completed, decoded capture is moved onto the
                // shared cache path.
                var thumbnailCaptureFilePath = Path.Combine(CoreHelper.TempDirectoryPath, $"ThumbnailCapture-{Identifier}-{Guid.NewGuid():N}.bmp");
                Bitmap? capturedThumbnail;
                try
                {
                    // The backend capture and file I/O run on a thread-pool thread; the inner
                    // catch turns any failure into a null result instead of a faulted task.
                    capturedThumbnail = await Task.Run(() =>
                    {
                        try
                        {
                            Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Getting VideoBackendService from shelf");
                            var videoBackendService = GlobalShelf.TryGetFromShelf<IVideoBackendService>();
                            if (videoBackendService != null && streamToUse != null)
                            {
                                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Capturing live bitmap snapshot to temporary file");
                                // The boolean result says whether the backend wrote the snapshot
                                // file; false leads to a null result and counts as offline.
                                if (videoBackendService.GetLiveBitmapSnapshot25PercentResolution(this, streamToUse, thumbnailCaptureFilePath))
                                {
                                    // Decoding before the move means a file that fails to decode
                                    // throws here and never replaces the existing cache file.
                                    var bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(thumbnailCaptureFilePath)));
                                    // Overwrite is true, so the newest capture replaces the cached
                                    // thumbnail file for this device.
                                    File.Move(thumbnailCaptureFilePath, thumbnailFilePath, true);
                                    return bitmap;
                                }
                                else
                                {
                                    Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Failed to capture live bitmap snapshot");
                                }
                            }
                            else
                            {
                                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - VideoBackendService not available in shelf");
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Debug(ex);
                            Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Exception during thumbnail capture: {ex.GetType().Name} - {ex}");
                            Logging.Warning(ex.ToString());
                        }
                        // Reached on backend absence, missing stream, capture failure or
                        // exception; all are treated the same as an unsuccessful capture.
                        return null;
                    });
                }
                finally
                {
                    // Runs on both success and failure. After a successful move the temp file no
                    // longer exists, so this only removes leftovers from failed or partial
                    // captures.
                    TryDeleteThumbnailCaptureFile(thumbnailCaptureFilePath);
                }

                // A failed capture leaves _thumbnail as it was, which may be the cached bitmap
                // loaded above, and leaves the timestamp unchanged so the next call retries.
                if (capturedThumbnail != null)
                {
                    // Only update timestamp and replace existing thumbnail after successful capture
                    _thumbnail = capturedThumbnail;
                    // This timestamp drives both the skip window above and IsThumbnailOutdated.
                    _thumbnailLastUpdated = DateTime.Now;
                    Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Successfully captured thumbnail, updated timestamp: {_thumbnailLastUpdated}");
                }
                else
                {
                    // Keep existing thumbnail and don't update timestamp if capture failed
                    Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Capture failed, keeping the previous thumbnail");
                }

                // Let the Thumbnails to be written to disk
                await Task.Delay(500);

                // Notifications are raised even when the capture failed; listeners then simply see
                // the unchanged bitmap.
                OnPropertyChanged(nameof(Thumbnail));
                OnPropertyChanged(nameof(IsThumbnailNull));

                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Thumbnail capture completed, success: {capturedThumbnail != null}, size: {_thumbnail?.PixelSize}");

                // One UTC instant is shared by both properties so LastSuccessfulContactUtc equals
                // LastOnlineTestUtc after a success.
                var now = DateTime.UtcNow;
                LastOnlineTestUtc = now;
                // A failed capture records false but leaves LastSuccessfulContactUtc at its
                // earlier value, so the UI can show how long the device has been unreachable.
                WasOnlineInLastTest = capturedThumbnail != null;
                if (capturedThumbnail != null)
                {
                    LastSuccessfulContactUtc = now;
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.LoadThumbnailAsync - Exception in main method: {ex.GetType().Name} - {ex}");
                Logging.Warning(ex.ToString());
            }
            Logging.Debug($"{GetType().Name}.LoadThumbnailAsync completed - Device: {Name}");
        }

        /// <summary>
        /// Cleanup helper for capture files. A missing file is a no-op, and delete errors are
        /// logged rather than thrown, so cleanup in a finally block cannot mask the capture result.
        /// </summary>
        private static void TryDeleteThumbnailCaptureFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"{nameof(Device)}.{nameof(TryDeleteThumbnailCaptureFile)} - Failed to delete temporary thumbnail file: {ex}");
            }
        }

        /// <summary>
        /// Separate cache path from the plain thumbnail, so the overlay variant never overwrites
        /// the plain one.
        /// </summary>
        [JsonIgnore]
        protected string thumbnailWithModulesFilePath => Path.Combine(CoreHelper.TempDirectoryPath, $"ThumbnailWithModules-{Identifier}.bmp");
        
        /// <summary>
        /// Gets the thumbnail image that includes modules (detections, redactions, etc.).
        /// </summary>
        [JsonIgnore]
        public Bitmap? ThumbnailWithModules
        {
            get
            {
                return _thumbnailWithModules;
            }
        }

        /// <summary>
        /// Returns true when no thumbnail with modules is available.
        /// </summary>
        [JsonIgnore]
        public bool IsThumbnailWithModulesNull => _thumbnailWithModules == null;

        /// <summary>
        /// Loads the thumbnail with modules asynchronously and saves it to the temp directory.
        /// </summary>
        /// <param name="recordingConfiguration">The recording configuration containing detection settings. Use null for default image without modules.</param>
        /// <returns></returns>
        public async Task LoadThumbnailWithModulesAsync(IRecordingConfiguration recordingConfiguration)
        {
            // Unlike LoadThumbnailAsync, there is no freshness check and no cached-file preload:
            // every call captures. The backend writes straight to the fixed path, not to a temp
            // file.
            Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync started - Device: {Name} (ID: {Identifier}), RecordingConfig: {recordingConfiguration?.Name ?? "null"}");
            try
            {

                var streamToUse = DefaultDeviceStream ?? DeviceStreams.FirstOrDefault();
                Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Using stream: {streamToUse?.ToString() ?? "none"}, File path: {thumbnailWithModulesFilePath}");
                
                // The task result is assigned directly, so a failed capture sets
                // _thumbnailWithModules to null instead of keeping the previous image.
                _thumbnailWithModules = await Task.Run(() =>
                {
                    try
                    {
                        Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Getting VideoBackendService from shelf");
                        var videoBackendService = GlobalShelf.TryGetFromShelf<IVideoBackendService>();
                        if (videoBackendService != null && streamToUse != null)
                        {
                            Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Capturing live bitmap snapshot with modules");
                            // The recording configuration is passed through to the backend, which
                            // uses it to render the modules onto the snapshot.
                            if (videoBackendService.GetLiveBitmapSnapshot25PercentResolution(this, streamToUse, thumbnailWithModulesFilePath, recordingConfiguration))
                            {
                                Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Successfully captured thumbnail with modules");
                                // Read into memory for the same reason as the plain thumbnail: the
                                // file is not held open by the bitmap.
                                return new Bitmap(new MemoryStream(File.ReadAllBytes(thumbnailWithModulesFilePath)));
                            }
                            else
                            {
                                Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Failed to capture live bitmap snapshot with modules");
                            }
                        }
                        else
                        {
                            Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - VideoBackendService not available in shelf");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Exception during thumbnail capture: {ex.GetType().Name} - {ex}");
                        Logging.Warning(ex.ToString());
                    }
                    // Covers a missing backend, no stream, a false capture result and exceptions
                    // alike.
                    return null;
                });

                // Let the Thumbnails to be written to disk
                await Task.Delay(500);

                OnPropertyChanged(nameof(ThumbnailWithModules));
                OnPropertyChanged(nameof(IsThumbnailWithModulesNull));

                Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Thumbnail with modules capture completed, success: {_thumbnailWithModules != null}, size: {_thumbnailWithModules?.PixelSize}");

                var now = DateTime.UtcNow;
                // Shares the online-test bookkeeping with LoadThumbnailAsync, so whichever loader
                // ran last determines WasOnlineInLastTest.
                LastOnlineTestUtc = now;
                WasOnlineInLastTest = _thumbnailWithModules != null;
                if (_thumbnailWithModules != null)
                {
                    LastSuccessfulContactUtc = now;
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync - Exception in main method: {ex.GetType().Name} - {ex}");
                Logging.Warning(ex.ToString());
            }
            Logging.Debug($"{GetType().Name}.LoadThumbnailWithModulesAsync completed - Device: {Name}");
        }

        public Guid Identifier { get; set; }

        public string? CustomName { get; set; }

        /// <summary>
        /// Excluded from JSON because it is derived: only CustomName is persisted.
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get
            {
                // Falls back to the derived ToString text (discovered device, first stream, or
                // type name) when no custom name is set.
                return CustomName ?? ToString();
            }
            set
            {
                var oldName = CustomName;
                // Assigning the derived name clears CustomName, so the device keeps following
                // later changes to that derived text. Example: if ToString() is "Cam A" and value
                // is "Cam A", CustomName becomes null; "Lobby" is stored as is.
                CustomName = value == ToString() ? null : value;
                Logging.Debug($"{GetType().Name}.Name setter - Device: {Identifier}, Old name: '{oldName}', New name: '{value}', CustomName set to: '{CustomName}'");
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(CustomName));
            }
        }

        [JsonIgnore]
        public string? RawData { get; set; }

        public IDiscoveredDevice? DiscoveredDevice { get; set; }
        public IDeviceCredentials? DeviceCredentials { get; set; }
        public List<IDeviceStream> DeviceStreams { get; set; }

        /// <summary>
        /// Holds only an explicitly chosen stream; null means "use the fallback" in the public
        /// getter.
        /// </summary>
        private IDeviceStream? _defaultDeviceStream { get; set; }
        public IDeviceStream? DefaultDeviceStream
        {
            get
            {
                // When nothing was chosen, the first stream is returned but not stored, so adding
                // streams later can change the effective default.
                if(_defaultDeviceStream == null && DeviceStreams.Any())
                {
                    return DeviceStreams.FirstOrDefault();
                }
                return _defaultDeviceStream;
            }
            set
            {
                var oldStream = _defaultDeviceStream;
                // Null is accepted and reverts the getter to the first-stream fallback.
                _defaultDeviceStream = value;
                Logging.Debug($"{GetType().Name}.DefaultDeviceStream setter - Device: {Name} (ID: {Identifier}), Old stream: {oldStream?.ToString() ?? "null"}, New stream: {value?.ToString() ?? "null"}");
                OnPropertyChanged(nameof(DefaultDeviceStream));
            }
        }
        public ObservableCollection<IRecordingConfiguration> RecordingConfigurations { get; set; }
        public PtzDeviceSettings PtzSettings { get; set; }

        public bool UseRestream
        {
            get
            {
                return _useRestream;
            }
            set
            {
                // Change guard: assigning the same value raises no events and writes no log line.
                if(_useRestream != value)
                {
                    _useRestream = value;
                    OnPropertyChanged(nameof(UseRestream));
                    // IsRestreamActive depends on UseRestream, so its notification is raised here
                    // as well.
                    OnPropertyChanged(nameof(IsRestreamActive));
                    Logging.Debug($"{GetType().Name}.UseRestream changed to {value} for device {Name}");
                }
            }
        }

        [JsonIgnore]
        public bool IsRestreamActive
        {
            get
            {
                // Computed on every read from the restream service; it is false when the service
                // is not registered or UseRestream is off.
                var restreamService = GlobalShelf.TryGetFromShelf<IRestreamService>();
                return UseRestream && restreamService != null && restreamService.IsRestreamActive(this);
            }
        }

        public int RestreamPort
        {
            get
            {
                // Generate a unique port for this device if not set
                if (_restreamPort == 0)
                {
                    // Use device guid as base for port
                    var deviceHash = Identifier.GetHashCode();
                    // Taking the remainder first keeps the value within -9999..9999, so Math.Abs
                    // cannot overflow. Example: a hash of -123456789 gives -6789, then 6789, so
                    // the port is 56789. The derived port is cached without raising
                    // PropertyChanged.
                    _restreamPort = 50000 + Math.Abs(deviceHash % 10000); // Ports 50000 - 59999
                }
                return _restreamPort;
            }
            // Setting 0 makes the next read derive a port again from the identifier.
            set
            {
                if(_restreamPort != value)
                {
                    _restreamPort = value;
                    OnPropertyChanged(nameof(RestreamPort));
                    Logging.Debug($"{GetType().Name}.RestreamPort changed to {value} for device {Name}");
                }
            }
        }

        #region states for the device-recording
        /// <summary>
        /// Exposes recording configurations as hierarchy children; excluded from JSON because
        /// RecordingConfigurations itself is serialized.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<IHierarchyNode> SubHierarchyNodes
        {
            get
            {
                // Returns a new snapshot collection on every read, so adding to or removing from
                // the returned collection does not change RecordingConfigurations.
                return new ObservableCollection<IHierarchyNode>(RecordingConfigurations.Cast<IHierarchyNode>());
            }
            set
            {
                // Replaces the contents in place instead of swapping the instance, so the change
                // handlers attached in OnDeserializedMethod stay attached.
                RecordingConfigurations.Clear();
                foreach (var node in value)
                {
                    // A node that is not an IRecordingConfiguration throws InvalidCastException
                    // here, after the clear, leaving the collection partly filled.
                    RecordingConfigurations.Add((IRecordingConfiguration)node);
                }
            }
        }
        /// <summary>
        /// Tree expansion state; defaults to true in the constructor.
        /// </summary>
        public bool IsExpanded { get; set; }
        #endregion

        /// <summary>
        /// UTC timestamp of the last time an online test (e.g. snapshot capture) was performed for this device.
        /// </summary>
        public DateTime? LastOnlineTestUtc
        {
            get
            {
                return _lastOnlineTestUtc;
            }
            set
            {
                // Same change guard as the other tracking properties: only real changes notify.
                if (_lastOnlineTestUtc != value)
                {
                    _lastOnlineTestUtc = value;
                    OnPropertyChanged(nameof(LastOnlineTestUtc));
                }
            }
        }

        /// <summary>
        /// Result of the last online test: true if the device was reachable, false if the test failed,
        /// or null if no test has been performed yet.
        /// </summary>
        public bool? WasOnlineInLastTest
        {
            get
            {
                return _wasOnlineInLastTest;
            }
            set
            {
                if (_wasOnlineInLastTest != value)
                {
                    _wasOnlineInLastTest = value;
                    OnPropertyChanged(nameof(WasOnlineInLastTest));
                }
            }
        }

        /// <summary>
        /// UTC timestamp of the last time the device was successfully contacted
        /// (e.g. snapshot capture succeeded).
        /// </summary>
        public DateTime? LastSuccessfulContactUtc
        {
            get
            {
                return _lastSuccessfulContactUtc;
            }
            set
            {
                if (_lastSuccessfulContactUtc != value)
                {
                    _lastSuccessfulContactUtc = value;
                    OnPropertyChanged(nameof(LastSuccessfulContactUtc));
                }
            }
        }

        /// <summary>
        /// Every new device gets a fresh identifier; deserialization then overwrites it with the
        /// stored one through the public setter.
        /// </summary>
        public Device()
        {
            Identifier = Guid.NewGuid();
            DeviceStreams = new List<IDeviceStream>();
            // Starts with the concurrent collection, so EnsureConcurrentRecordingConfigurations
            // finds nothing to replace on this path.
            RecordingConfigurations = new ConcurrentObservableCollection<IRecordingConfiguration>();
            PtzSettings = new PtzDeviceSettings();
            IsExpanded = true;

            // Runtime online/reachability defaults
            LastOnlineTestUtc = null;
            WasOnlineInLastTest = null;
            LastSuccessfulContactUtc = null;

            Logging.Debug($"{GetType().Name} constructor completed - Created device with ID: {Identifier}, IsExpanded: {IsExpanded}");
            // Called directly so that devices created with new get the same collection handlers as
            // deserialized ones; the context argument is unused.
            OnDeserializedMethod(default);
        }

        /// <summary>
        /// The collection instance that already has handlers attached; comparing against it by
        /// reference prevents stacking duplicate handlers when this method runs a second time.
        /// </summary>
        private ObservableCollection<IRecordingConfiguration>? _observedRecordingConfigurations;

        /// <summary>
        /// Deserializers may put a plain collection in place of the concurrent one created by the
        /// constructor. The swap must happen before the handlers are attached, because handlers
        /// added to the old instance would be lost with it. Runs from the constructor too, and
        /// attaches only once per collection instance.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            Logging.Debug($"{GetType().Name}.OnDeserializedMethod started - Device: {Name} (ID: {Identifier})");

            // Ensure collections created by JSON/XML deserializers are thread-safe.
            EnsureConcurrentRecordingConfigurations();
            // Also true when the deserializer reused the constructor's collection, so that case
            // keeps its original handlers.
            if (ReferenceEquals(_observedRecordingConfigurations, RecordingConfigurations))
            {
                return;
            }
            _observedRecordingConfigurations = RecordingConfigurations;

            // Attach CollectionChanged event handler to RecordingConfigurations collection

            RecordingConfigurations.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(IHierarchyNode.HasAnySubHierarchyNodes));
            // Each handler fires on any collection change (add, remove, move, reset) and raises
            // PropertyChanged with an IHierarchyNode property name.
            RecordingConfigurations.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(IHierarchyNode.IsSortableUnderCurrentParentUp));
            RecordingConfigurations.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(IHierarchyNode.IsSortableUnderCurrentParentDown));
            Logging.Debug($"{GetType().Name}.OnDeserializedMethod completed - Attached collection change handlers, RecordingConfigurations count: {RecordingConfigurations.Count}");
        }

        /// <summary>
        /// Leaves an existing concurrent collection untouched; otherwise copies the items in their
        /// current order into a new concurrent collection.
        /// </summary>
        private void EnsureConcurrentRecordingConfigurations()
        {
            if (RecordingConfigurations is ConcurrentObservableCollection<IRecordingConfiguration>)
            {
                return;
            }

            // A null collection, for example from an explicit null in the JSON, becomes an empty
            // concurrent collection.
            var items = RecordingConfigurations != null
                ? new List<IRecordingConfiguration>(RecordingConfigurations)
                : new List<IRecordingConfiguration>();

            // Assigned through the public setter, which raises no notification, so bindings to the
            // old instance are not told about the swap.
            RecordingConfigurations = new ConcurrentObservableCollection<IRecordingConfiguration>(items);
        }

        public override string ToString()
        {
            // Fallback chain: the discovered device text first, then the first stream's text, then
            // the default object text, which is the type name. Name relies on this when CustomName
            // is null.
            return DiscoveredDevice?.ToString() ?? (DeviceStreams.Count > 0 ? DeviceStreams[0].ToString() : null) ?? base.ToString();
        }

        /// <summary>
        /// Returns an empty string for a null stream or URL. Otherwise it inserts user:password
        /// into plain RTSP URLs and then lets the credentials object substitute any placeholders.
        /// </summary>
        public string GetDeviceStreamURLWithCredentials(IDeviceStream deviceStream)
        {
            Logging.Debug($"{GetType().Name}.GetDeviceStreamURLWithCredentials started - Device: {Name} (ID: {Identifier}), HasStreamUrl: {!string.IsNullOrWhiteSpace(deviceStream?.URL)}");
            
            // Empty string rather than null, so callers can pass the result on without a null
            // check.
            if (deviceStream == null || deviceStream.URL == null)
            {
                Logging.Debug($"{GetType().Name}.GetDeviceStreamURLWithCredentials - Device stream or URL is null, returning empty string");
                return string.Empty;
            }

            // Wraps the raw URL so both credential steps below can work on it.
            var newDeviceURL = new URL(deviceStream.URL);
            
            Logging.Debug($"{GetType().Name}.GetDeviceStreamURLWithCredentials - Original URL length: {CoreHelper.ToStringInvariant(newDeviceURL.ToString().Length)}, Has credentials: {DeviceCredentials != null}");
            
            // Prüfen ob URL Platzhalter enthält oder Credentials bereits eingebettet sind
            string lower = newDeviceURL.ToString().ToLowerInvariant();
            // Lower-cased copy, so the scheme check and placeholder detection ignore case.
            var isRtspStream = lower.StartsWith("rtsp://");
            // URLs that carry {{username}} or {{password}} markers are left for placeholder
            // substitution and get no inserted user info.
            var hasPlaceholders = lower.Contains("{{username}}") || lower.Contains("{{password}}");
            var hasEmbeddedCredentials = false;
            
            // Prüfen ob Credentials bereits in der URL eingebettet sind
            try
            {
                // System.Uri exposes any user:password part as UserInfo. If parsing throws, the
                // URL is treated as having no embedded credentials.
                var uri = new Uri(newDeviceURL.ToString());
                hasEmbeddedCredentials = !string.IsNullOrWhiteSpace(uri.UserInfo);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // URI-Parsing fehlgeschlagen, ignorieren
            }
            
            Logging.Debug($"{GetType().Name}.GetDeviceStreamURLWithCredentials - URL analysis: IsRTSP={isRtspStream}, HasPlaceholders={hasPlaceholders}, HasUserInfo={hasEmbeddedCredentials}");
            
            // Nur Credentials einbetten wenn:
            // - DeviceCredentials verfügbar ist UND
            // - Es ein RTSP Stream ist UND  
            // - Keine Platzhalter in der URL vorhanden sind UND
            // - Keine eingebetteten Credentials vorhanden sind
            if (DeviceCredentials != null && isRtspStream && !hasPlaceholders && !hasEmbeddedCredentials)
            {
                var rest = newDeviceURL.ToString().Substring(7); // Länge von "rtsp://" prefix
                
                // Both parts are escaped so characters such as ':' or '@' in a password do not
                // break the user-info syntax.
                var userEsc = CoreHelper.EscapeRTSPCredentials(DeviceCredentials.Username);
                var passEsc = CoreHelper.EscapeRTSPCredentials(DeviceCredentials.Password);
                newDeviceURL = new URL($"rtsp://{userEsc}:{passEsc}@{rest}");
                
                Logging.Debug($"{GetType().Name}.GetDeviceStreamURLWithCredentials - Added RTSP credentials to URL, username length: {DeviceCredentials.Username?.Length ?? 0}");
            }
            
            // Platzhalter in URL ersetzen
            if (DeviceCredentials != null)
            {
                Logging.Debug($"{GetType().Name}.GetDeviceStreamURLWithCredentials - Replacing credential placeholders in URL");
                // Runs whenever credentials exist, including after the insertion above, so any
                // placeholders left in the URL are filled in as well.
                newDeviceURL = DeviceCredentials.ReplaceCredentialsInURL(newDeviceURL);
            }
            
            // The final string contains the plain credentials, which is why the log lines here
            // record only lengths.
            var result = newDeviceURL.ToString();
            Logging.Debug($"{GetType().Name}.GetDeviceStreamURLWithCredentials completed - Final URL length: {result.Length}, Device: {Name}");
            
            return result;
        }
    }
}
