using EvvaZa.Core;

namespace LordeVo.Server;

/// <summary>
/// The target storages of the configuration, each with its device and recording configuration,
/// in the player's order (PlayerStorageOrderHelper).
/// </summary>
public static class PlayerStorages
{
    public readonly record struct Entry(IDevice Device, IRecordingConfiguration Configuration, ITargetStorage Storage);

    public static IReadOnlyList<Entry> All() => PlayerStorageOrderHelper.OrderItems(
        PlayerCore.Runtime.Configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively()
            .SelectMany(pair => pair.recordingConfiguration.TargetStorages.Select(storage => new Entry(pair.device, pair.recordingConfiguration, storage))),
        entry => entry.Storage.Identifier);

    public static Entry? Find(Guid storageId) => All().Where(entry => entry.Storage.Identifier == storageId).Select(entry => (Entry?)entry).FirstOrDefault();

    /// <summary>
    /// The recording configuration that new storages of the named device go into: the device (the
    /// first one when no name is given) is made when missing, and so is its configuration.
    /// </summary>
    public static IRecordingConfiguration ConfigurationFor(string? deviceName)
    {
        var configuration = PlayerCore.Runtime.Configuration;
        var device = configuration.GetAllDevicesRecursively().FirstOrDefault(candidate => deviceName is null || candidate.Name == deviceName);
        if (device is null)
        {
            device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
            device.CustomName = deviceName;
            configuration.NodeHierarchy.Add(device);
        }

        if (device.RecordingConfigurations.FirstOrDefault() is not { } recordingConfiguration)
        {
            recordingConfiguration = GlobalShelf.GetFromShelf<IRecordingConfigurationFactory>().Create(new VideoRecordingConfiguration());
            device.RecordingConfigurations.Add(recordingConfiguration);
        }

        return recordingConfiguration;
    }
}
