/*
 * Holds one recording configuration node of the device hierarchy: its specific recording rules,
 * the target storages beneath it and the selected device stream, and it decides on each read
 * whether recording should run right now. Changes are reported through PropertyChanged, and
 * derived property names are raised whenever a property they depend on changes. The constructor
 * and Json.NET deserialization both pass through OnDeserializedMethod, which makes TargetStorages
 * a ConcurrentObservableCollection and wires its change events. The parent device is found by
 * searching the global hierarchy, and ShouldCurrentlyRecord combines it with the specific
 * configuration and a license usage service taken from GlobalShelf. The UIOnly members hold
 * statistics that callers push in through the UIOnly_Set methods, and they format those statistics
 * as text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace EvvaZa.Core
{
    /// <summary>
    /// A recording configuration contains all the different kind of recording target it should be saved to (e.g. local file, FTP and so on ...) and is bound to a specific device (in which it will then be located in the hirarchy below
    /// </summary>
    public class RecordingConfiguration : IRecordingConfiguration
    {
        /// <summary>
        /// Backing value for SelectedDeviceStream; null means no stream has been chosen yet, and
        /// the getter then fills it from the parent device's default stream.
        /// </summary>
        [JsonIgnore]
        private IDeviceStream _selectedDeviceStream;
        private bool _isEnabled;
        private int _uiOnly_TargetFilesCount;
        private int _uiOnly_TempFilesCount;
        /// <summary>
        /// Kept finite and non-negative by its property setter, which turns NaN, infinity and
        /// negative input into 0.
        /// </summary>
        private double _uiOnly_RecordedBytesPerHour;
        /// <summary>
        /// These start at zero so that the text properties and the half-unit change checks have a
        /// value before the first statistics arrive.
        /// </summary>
        private Bytes _uiOnly_TargetUsedStorage = new Bytes(0);
        private Bytes _uiOnly_TempUsedStorage = new Bytes(0);

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The delegate is copied to a local first, so a handler that unsubscribes between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no argument is given; the
        /// members here pass nameof explicitly.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public Guid Identifier { get; set; }

        public string CustomName { get; set; }

        public bool IsExpanded { get; set; }

        [JsonIgnore]
        public string Name
        {
            // Only null triggers the resource fallback; an empty CustomName is shown as empty.
            get { return CustomName ?? Core.Properties.Resources.New_recording_configuration; }
            set
            {
                CustomName = value;
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(CustomName));
            }
        }

        public ObservableCollection<ITargetStorage> TargetStorages { get; set; }

        [JsonIgnore]
        public ObservableCollection<IHierarchyNode> SubHierarchyNodes
        {
            get
            {
                // A new snapshot is built on every read, so adding to or removing from the
                // returned collection leaves TargetStorages untouched.
                return new ObservableCollection<IHierarchyNode>(TargetStorages.Cast<IHierarchyNode>());
            }
            set
            {
                // Clearing and refilling raises CollectionChanged on TargetStorages for each step.
                // The cast throws InvalidCastException on the first node that is not an
                // ITargetStorage, and the nodes added before that point stay in the collection.
                TargetStorages.Clear();
                foreach (var targetStorage in value)
                {
                    TargetStorages.Add((ITargetStorage)targetStorage);
                }
            }
        }

        public ISpecificRecordingConfiguration SpecificRecordingConfiguration { get; set; }

        public IDeviceStream SelectedDeviceStream
        {
            get
            {
                // The value is cached only once the parent yields a stream. While this node has no
                // parent device, or the device has no default stream, the getter returns null and
                // searches again on the next read. After a stream is cached, later changes to the
                // device's default stream are not picked up.
                if (_selectedDeviceStream == null)
                {
                    //Ooopsie, seems like this configuration has no custom stream wanted let's assume the default stream of device
                    _selectedDeviceStream = GetParentDevice()?.DefaultDeviceStream;
                }
                return _selectedDeviceStream;
            }
            set
            {
                _selectedDeviceStream = value;
                OnPropertyChanged(nameof(SelectedDeviceStream));
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Setting the same value returns early, so no notifications go out for a
                // non-change.
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
                // UIOnly_IsSpecificRecordingConfigurationSingleImage reads IsEnabled, and
                // UIOnly_IsCurrentlyRecording reads that property. Both are computed and have no
                // setter, so they are raised here.
                OnPropertyChanged(nameof(UIOnly_IsCurrentlyRecording));
                OnPropertyChanged(nameof(UIOnly_IsSpecificRecordingConfigurationSingleImage));
            }
        }

        public RecordingConfiguration(ISpecificRecordingConfiguration specificRecordingConfiguration)
        {
            Identifier = Guid.NewGuid();
            TargetStorages = new ConcurrentObservableCollection<ITargetStorage>();
            SpecificRecordingConfiguration = specificRecordingConfiguration;
            IsExpanded = true;
            // This runs the same wiring that deserialization runs. Here TargetStorages is already
            // concurrent, so only the event handlers get attached.
            OnDeserializedMethod(default);
        }

        /// <summary>
        /// Records the collection instance that the CollectionChanged handlers were attached to. It
        /// lets OnDeserializedMethod tell whether deserialization left the constructor's collection
        /// in place or replaced it.
        /// </summary>
        private ObservableCollection<ITargetStorage>? _observedTargetStorages;

        /// <summary>
        /// Json.NET honours OnDeserialized. Runs from the constructor too, so instances created by
        /// the factory raise these notifications; handlers are attached once per collection.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Must run before the reference check, because it may swap TargetStorages for a new
            // concurrent copy that still needs handlers.
            EnsureConcurrentTargetStorages();
            // This is true when deserialization kept the constructor's collection, which already
            // carries handlers; without the check every item change would raise each notification
            // twice. Replacing TargetStorages later through its public setter attaches no handlers
            // by itself.
            if (ReferenceEquals(_observedTargetStorages, TargetStorages))
            {
                return;
            }
            _observedTargetStorages = TargetStorages;
            // Every add, remove, move, replace or clear raises three notifications in this order:
            // HasAnySubHierarchyNodes, then sortability upward, then sortability downward.
            TargetStorages.CollectionChanged += (sender, e) =>
            {
                OnPropertyChanged(nameof(IHierarchyNode.HasAnySubHierarchyNodes));
            };
            TargetStorages.CollectionChanged += (sender, e) =>
            {
                OnPropertyChanged(nameof(IHierarchyNode.IsSortableUnderCurrentParentUp));
            };
            TargetStorages.CollectionChanged += (sender, e) =>
            {
                OnPropertyChanged(nameof(IHierarchyNode.IsSortableUnderCurrentParentDown));
            };
        }

        private void EnsureConcurrentTargetStorages()
        {
            // A collection that is already concurrent is kept as it is, along with any handlers
            // attached to it.
            if (TargetStorages is ConcurrentObservableCollection<ITargetStorage>)
            {
                return;
            }

            // A null collection becomes an empty concurrent one. Otherwise the items are copied in
            // enumeration order into a new instance, so handlers on the old collection do not
            // carry over.
            var items = TargetStorages != null
                ? new List<ITargetStorage>(TargetStorages)
                : new List<ITargetStorage>();

            TargetStorages = new ConcurrentObservableCollection<ITargetStorage>(items);
        }

        public IDevice GetParentDevice()
        {
            // The casts reach members that are accessible only through IHierarchyNode. The parent
            // is looked up within GlobalNodeHierarchy, and null is returned when no parent is
            // found or the parent is not an IDevice.
            if (((IHierarchyNode)this).GetParentHierarchyNode(((IHierarchyNode)this).GlobalNodeHierarchy, this, out var node))
            {
                if (node is IDevice device)
                {
                    return device;
                }
            }

            return null;
        }

        public void OnPropertyChangedEveryProperty()
        {
            // Raises only these three recording-state names. Their values are computed and have no
            // setter of their own to raise them.
            OnPropertyChanged(nameof(IsCurrentlyRecording));
            OnPropertyChanged(nameof(UIOnly_IsSpecificRecordingConfigurationSingleImage));
            OnPropertyChanged(nameof(UIOnly_IsCurrentlyRecording));
        }

        /// <summary>
        /// Do recompute the status upon each request, because if recording scheduling / alike settings change, we which to update the results also during a current recording!
        /// </summary>
        [JsonIgnore]
        public bool ShouldCurrentlyRecord
        {
            get
            {
                // Without specific rules there is nothing to evaluate, so recording is always off.
                if (SpecificRecordingConfiguration == null)
                {
                    Logging.Debug($"{GetType().Name}.ShouldCurrentlyRecord - SpecificRecordingConfiguration is null, returning false");
                    return false;
                }

                // The specific configuration gives the base answer. The remaining steps can only
                // keep it or turn it into false; for example, base true with a device and a
                // license service present returns whatever ShouldBeInUse(device) decides.
                var baseShouldRecord = SpecificRecordingConfiguration.ShouldCurrentlyRecord;
                var device = GetParentDevice();
                var deviceName = device?.CustomName ?? device?.Name ?? "UnknownDevice";
                var configName = CustomName ?? Name ?? "UnknownRecordingConfiguration";
                var specificType = SpecificRecordingConfiguration.GetType().Name;
                var settingsDebug = (SpecificRecordingConfiguration as ASpecificRecordingConfiguration)?.GetLastRecordingSettingsEvaluationSummary() ?? "n/a";

                Logging.Debug($"{GetType().Name}.ShouldCurrentlyRecord - Device: {deviceName}, Config: {configName}, IsEnabled: {IsEnabled}, SpecificType: {specificType}, BaseResult: {baseShouldRecord}, Settings: {settingsDebug}");

                // A false base result also tells the license usage service, when one is on the
                // shelf and a parent device exists, that this device need not count as in use.
                if (!baseShouldRecord)
                {
                    Logging.Debug($"{GetType().Name}.ShouldCurrentlyRecord - BaseResult is false, returning false for Device: {deviceName}, Config: {configName}");

                    // Signal to license service that this device should not be counted as being in use
                    if (device != null && GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var inUseService) && inUseService != null)
                        inUseService.OnBeingInUseNotRequired(device);

                    return false;
                }

                // Without a parent device, recording proceeds only in test mode. In that mode a
                // null device skips the license check and the base result true is returned.
                if (device == null && !CoreInitializer.TESTMODE)
                {
                    Logging.Debug($"{GetType().Name}.ShouldCurrentlyRecord - Parent device is null and not in test mode, returning false for Config: {configName}");
                    return false;
                }

                // Check license permission
                if (device != null && GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var globalInUseService) && globalInUseService != null)
                {
                    // The license decision is returned as the final answer and can veto a true
                    // base result.
                    var licensePermission = globalInUseService.ShouldBeInUse(device);
                    Logging.Debug($"{GetType().Name}.ShouldCurrentlyRecord - License decision: {licensePermission} for Device: {deviceName}, Config: {configName}");
                    return licensePermission;
                }

                // This is reached only with base true and either no device in test mode or no
                // license service on the shelf.
                return baseShouldRecord;
            }
        }

        [JsonIgnore]
        public bool IsCurrentlyRecording // used to show a red round dot next to the file name as indication that the recording has started
        {
            get
            {
                // Without a parent device there is no key for the recording service lookup, so the
                // result is false.
                var parent = GetParentDevice();
                if (parent == null)
                    return false;
                // && short-circuits, so ShouldCurrentlyRecord, with its logging and license calls,
                // runs only when a recording instance exists for this device and configuration.
                return (GlobalShelf.GetFromShelf<IRecordingService>().GetRecordingInstance(parent, this) != null) && ShouldCurrentlyRecord;
            }
        }

        /// <summary>
        /// True only for an enabled configuration whose specific rules are single-image ones.
        /// </summary>
        [JsonIgnore]
        public bool UIOnly_IsSpecificRecordingConfigurationSingleImage => SpecificRecordingConfiguration is SingleImageRecordingConfiguration && IsEnabled;

        /// <summary>
        /// Hides the recording indicator for single-image configurations even while a recording
        /// instance is active.
        /// </summary>
        [JsonIgnore]
        public bool UIOnly_IsCurrentlyRecording => IsCurrentlyRecording && !UIOnly_IsSpecificRecordingConfigurationSingleImage;

        /// <summary>
        /// Statistics for each target storage have been summarized and are presented as an item on this level (as this is the element in the UI represented)
        /// </summary>
        [JsonIgnore]
        public int UIOnly_TargetFilesCount
        {
            get { return _uiOnly_TargetFilesCount; }
            private set
            {
                if (_uiOnly_TargetFilesCount == value)
                {
                    return;
                }

                _uiOnly_TargetFilesCount = value;
                OnPropertyChanged(nameof(UIOnly_TargetFilesCount));
            }
        }

        /// <summary>
        /// Statistics for each target storage have been summarized and are presented as an item on this level (as this is the element in the UI represented)
        /// </summary>
        [JsonIgnore]
        public Bytes UIOnly_TargetUsedStorage
        {
            get { return _uiOnly_TargetUsedStorage; }
            private set
            {
                // A difference in Value of under 0.5 counts as no change, so pushing the same
                // statistics again raises no notifications.
                if (Math.Abs(_uiOnly_TargetUsedStorage.Value - value.Value) < 0.5)
                    return;

                _uiOnly_TargetUsedStorage = value;
                OnPropertyChanged(nameof(UIOnly_TargetUsedStorage));
                OnPropertyChanged(nameof(UIOnly_TargetUsedStorageText));
            }
        }

        [JsonIgnore]
        public string UIOnly_TargetUsedStorageText
        {
            get
            {
                try
                {
                    // The first unit whose value reaches 1 is used. For example, a Gibibytes value
                    // of 0.4 fails the first test and a Mebibytes value of 409.6 passes the
                    // second, giving "409.6 MiB". Invariant culture keeps the decimal point fixed
                    // regardless of the UI locale.
                    double gib = new Gibibytes(UIOnly_TargetUsedStorage).Value;
                    if (gib >= 1)
                        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F2} GiB", gib);

                    double mib = new Mebibytes(UIOnly_TargetUsedStorage).Value;
                    if (mib >= 1)
                        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F1} MiB", mib);

                    double kib = new Kibibytes(UIOnly_TargetUsedStorage).Value;
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F0} KiB", kib);
                }
                catch (Exception e)
                {
                    // Any failure while converting or formatting is logged and shown as "-"
                    // instead of propagating into the UI binding.
                    Logging.Debug(e);
                    return "-";
                }
            }
        }

        public void UIOnly_SetTargetStats(int filesCount, Bytes usedStorage)
        {
            // Each setter checks and notifies on its own, so only the value that actually changed
            // raises events.
            UIOnly_TargetFilesCount = filesCount;
            UIOnly_TargetUsedStorage = usedStorage;
        }

        /// <summary>
        /// Statistics for each temp storage have been summarized and are presented as an item on this level (as this is the element in the UI represented)
        /// </summary>
        [JsonIgnore]
        public int UIOnly_TempFilesCount
        {
            get { return _uiOnly_TempFilesCount; }
            private set
            {
                if (_uiOnly_TempFilesCount == value)
                {
                    return;
                }

                _uiOnly_TempFilesCount = value;
                OnPropertyChanged(nameof(UIOnly_TempFilesCount));
            }
        }

        /// <summary>
        /// Statistics for each temp storage have been summarized and are presented as an item on this level (as this is the element in the UI represented)
        /// </summary>
        [JsonIgnore]
        public Bytes UIOnly_TempUsedStorage
        {
            get { return _uiOnly_TempUsedStorage; }
            private set
            {
                // Follows the same half-unit rule as the target storage value, and also notifies
                // the matching text property.
                if (Math.Abs(_uiOnly_TempUsedStorage.Value - value.Value) < 0.5)
                    return;

                _uiOnly_TempUsedStorage = value;
                OnPropertyChanged(nameof(UIOnly_TempUsedStorage));
                OnPropertyChanged(nameof(UIOnly_TempUsedStorageText));
            }
        }

        [JsonIgnore]
        public string UIOnly_TempUsedStorageText
        {
            get
            {
                try
                {
                    double gib = new Gibibytes(UIOnly_TempUsedStorage).Value;
                    if (gib >= 1)
                        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F2} GiB", gib);

                    double mib = new Mebibytes(UIOnly_TempUsedStorage).Value;
                    if (mib >= 1)
                        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F1} MiB", mib);

                    double kib = new Kibibytes(UIOnly_TempUsedStorage).Value;
                    // Values below 1 MiB are shown as whole KiB, including zero, which shows as "0
                    // KiB".
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F0} KiB", kib);
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    return "-";
                }
            }
        }

        public void UIOnly_SetTempStats(int filesCount, Bytes usedStorage)
        {
            UIOnly_TempFilesCount = filesCount;
            UIOnly_TempUsedStorage = usedStorage;
        }

        [JsonIgnore]
        public double UIOnly_RecordedBytesPerHour
        {
            get { return _uiOnly_RecordedBytesPerHour; }
            private set
            {
                // Input is sanitized before the comparison. For example, -5 becomes 0, and if 0 is
                // already stored, no notification is raised.
                if (double.IsNaN(value) || double.IsInfinity(value) || value < 0)
                    value = 0;

                // Changes smaller than half a byte per hour are ignored.
                if (Math.Abs(_uiOnly_RecordedBytesPerHour - value) < 0.5)
                    return;

                _uiOnly_RecordedBytesPerHour = value;
                OnPropertyChanged(nameof(UIOnly_RecordedBytesPerHour));
                OnPropertyChanged(nameof(UIOnly_RecordedPerHourText));
            }
        }

        [JsonIgnore]
        public string UIOnly_RecordedPerHourText => FormatRecordedPerHourText(UIOnly_RecordedBytesPerHour);

        public void UIOnly_SetRecordedPerHourStats(double bytesPerHour)
        {
            UIOnly_RecordedBytesPerHour = bytesPerHour;
        }

        private static string FormatRecordedPerHourText(double bytesPerHour)
        {
            // The same sanitizing is repeated here because this static helper does not rely on the
            // property setter having run.
            if (double.IsNaN(bytesPerHour) || double.IsInfinity(bytesPerHour) || bytesPerHour < 0)
                bytesPerHour = 0;

            return BinarySizeFormatter.FormatBytesPerHour(bytesPerHour, "0.##");
        }
    }
}
