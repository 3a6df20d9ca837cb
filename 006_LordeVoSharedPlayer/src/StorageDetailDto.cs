using System;
using System.Collections.Generic;

namespace LordeVo.Shared.Player
{
    /// <summary>
    /// Provides detailed information about a storage configuration.
    /// </summary>
    /// <param name="Id">The unique identifier of the storage.</param>
    /// <param name="Name">The name of the storage.</param>
    /// <param name="IsEnabled">Whether the storage is enabled.</param>
    /// <param name="DeviceName">The name of the device this storage belongs to.</param>
    /// <param name="DeviceId">The unique identifier of the device this storage belongs to.</param>
    /// <param name="RecordingConfigurationName">The name of the recording configuration this storage uses.</param>
    /// <param name="RecordingConfigurationId">The unique identifier of the recording configuration this storage uses.</param>
    /// <param name="HandlerTypeId">The handler type identifier.</param>
    /// <param name="HandlerDisplayName">The handler's display name.</param>
    /// <param name="SupportsPathInfo">Whether the handler supports path information.</param>
    /// <param name="Settings">Handler-specific settings as a dictionary of key/value pairs.</param>
    public sealed record StorageDetailDto(Guid Id, string Name, bool IsEnabled, string DeviceName, Guid DeviceId, string RecordingConfigurationName, Guid RecordingConfigurationId, string HandlerTypeId, string HandlerDisplayName, bool SupportsPathInfo, IReadOnlyDictionary<string, string> Settings);
}
