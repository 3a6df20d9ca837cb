/*
 * Abstract base for a stored recording file. It holds identity, origin, size, duration and hash
 * metadata, plus the per-storage transfer processes and the storages the file came from. The
 * device and recording configuration are looked up from the app runtime configuration by
 * identifier on each call, not cached. The identifier is created lazily, and the transfer-process
 * collection is always held as a concurrent collection, whatever type the caller supplies.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public abstract class AStoredFile : IStoredFile
{
    /// <summary>
    /// Only the backing field is excluded from JSON; the Identifier property itself is still
    /// serialized, and on load its setter restores the stored value.
    /// </summary>
    [JsonIgnore]
    protected Guid? _identifier;

    private ObservableCollection<ITargetStorageFileProcess>? _targetStorageFileProcesses;
    private ObservableCollection<ITargetStorage>? _sourceTargetStorages;

    public Guid Identifier
    {
        // The first read creates and keeps a Guid, so an instance that was never assigned an
        // identifier still returns the same value on every later read.
        get => _identifier ??= Guid.NewGuid();
        set => _identifier = value;
    }

    public Guid DeviceIdentifier { get; set; }

    public Guid RecordingConfigurationIdentifier { get; set; }

    public required string FilePath { get; set; }

    public required string FileName { get; set; }

    public DateTime CreatedAt { get; set; }

    public required Bytes Size { get; set; }

    public required ObservableCollection<ITargetStorageFileProcess> TargetStorageFileProcesses
    {
        get => _targetStorageFileProcesses ??= new ConcurrentObservableCollection<ITargetStorageFileProcess>();
        set
        {
            // An existing concurrent collection is kept as the same instance, so other holders of
            // that reference see its changes.
            if (value is ConcurrentObservableCollection<ITargetStorageFileProcess> concurrentCollection)
            {
                _targetStorageFileProcesses = concurrentCollection;
            }
            else
            {
                // Null becomes an empty collection; any other collection is used to build a new
                // concurrent collection.
                _targetStorageFileProcesses = value == null ? new ConcurrentObservableCollection<ITargetStorageFileProcess>() : new ConcurrentObservableCollection<ITargetStorageFileProcess>(value);
            }
        }
    }

    public required ObservableCollection<ITargetStorage> SourceTargetStorages
    {
        get => _sourceTargetStorages ??= [];
        set => _sourceTargetStorages = value;
    }

    public virtual Seconds Duration { get; set; }

    public string? FileHash { get; set; }

    public IDevice? GetDevice()
    {
        var config = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
        // Returns the first matching node as a device, or null when no node has this identifier.
        return config.GetHierarchyNodeByIdentifier(DeviceIdentifier).Cast<IDevice>().FirstOrDefault();
    }

    public IRecordingConfiguration? GetRecordingConfiguration() => GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.GetHierarchyNodeByIdentifier(RecordingConfigurationIdentifier).Cast<IRecordingConfiguration>().FirstOrDefault();
}
