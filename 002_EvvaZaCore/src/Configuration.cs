using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace EvvaZa.Core;

/// <summary>
/// The persisted root of the program's state: the device tree, the recorded files and the
/// settings the services read. ConfigurationFileSerializer writes it as JSON and requires the
/// NodeHierarchy, StoredRecordingFiles and TargetStorageRecordingFiles arrays when reading.
/// </summary>
public class Configuration
{
    /// <summary>
    /// Devices and device groups at the top of the tree; groups hold further nodes.
    /// </summary>
    public ObservableCollection<IHierarchyNode> NodeHierarchy { get; set; } = new();

    /// <summary>
    /// Recorded files known locally, moved here from the temp folders.
    /// </summary>
    public ConcurrentObservableCollection<IStoredFile> StoredRecordingFiles { get; set; } = new();

    /// <summary>
    /// Files found on the target storages, refreshed from their listings.
    /// </summary>
    public ConcurrentObservableCollection<IStoredFile> TargetStorageRecordingFiles { get; set; } = new();

    /// <summary>
    /// PIDs of ffmpeg, ffprobe and go2rtc processes this program started, so leftovers can be
    /// ended after a crash.
    /// </summary>
    public ConcurrentObservableCollection<int> SubProcessPIDs { get; set; } = new();

    /// <summary>
    /// Buildings with their floors and the camera positions on each floor plan.
    /// </summary>
    public ObservableCollection<Building> Buildings { get; set; } = new();

    /// <summary>
    /// When set, the configuration file is saved encrypted with this password.
    /// </summary>
    public SecretString? ConfigurationEncryptionPassword { get; set; }

    /// <summary>
    /// True while no device or group has been added; an empty configuration is not saved.
    /// </summary>
    [JsonIgnore]
    public bool IsEmpty => NodeHierarchy.Count == 0;

    /// <summary>
    /// Every device in the tree, including those inside nested groups.
    /// </summary>
    public IEnumerable<IDevice> GetAllDevicesRecursively()
    {
        foreach (var node in NodeHierarchy.ToList())
        {
            if (node is IDevice device)
            {
                yield return device;
            }
            else if (node is IDeviceGroup deviceGroup)
            {
                foreach (var groupDevice in deviceGroup.GetAllDevicesRecursively())
                {
                    yield return groupDevice;
                }
            }
        }
    }

    /// <summary>
    /// Each device with each of its recording configurations.
    /// </summary>
    public IEnumerable<(IDevice device, IRecordingConfiguration recordingConfiguration)> GetAllDevicesAndRecordingConfigurationsPairsRecursively()
    {
        foreach (var device in GetAllDevicesRecursively())
        {
            foreach (var recordingConfiguration in device.RecordingConfigurations.ToList())
            {
                yield return (device, recordingConfiguration);
            }
        }
    }

    /// <summary>
    /// Every camera position on every floor of every building.
    /// </summary>
    public IEnumerable<CameraPosition> GetAllCameraPositionsRecursively()
    {
        return Buildings.ToList()
            .SelectMany(building => building.Floors.ToList())
            .SelectMany(floor => floor.CameraPositions.ToList());
    }

    /// <summary>
    /// The camera position linked to this device, or null when the device is on no floor plan.
    /// </summary>
    public CameraPosition? GetCameraPositionByDeviceId(Guid deviceId)
    {
        return GetAllCameraPositionsRecursively().FirstOrDefault(cameraPosition => cameraPosition.DeviceId == deviceId);
    }

    /// <summary>
    /// Nodes anywhere in the tree (groups, devices, recording configurations) with this
    /// identifier; empty when none has it.
    /// </summary>
    public IEnumerable<IHierarchyNode> GetHierarchyNodeByIdentifier(Guid identifier)
    {
        var pending = new Stack<IHierarchyNode>(NodeHierarchy.ToList());
        while (pending.Count > 0)
        {
            var node = pending.Pop();
            if (node.Identifier == identifier)
            {
                yield return node;
            }

            foreach (var subNode in node.SubHierarchyNodes?.ToList() ?? new List<IHierarchyNode>())
            {
                pending.Push(subNode);
            }
        }
    }
}
