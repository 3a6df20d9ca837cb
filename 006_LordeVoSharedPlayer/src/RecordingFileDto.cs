using System;
using System.Collections.Generic;

namespace LordeVo.Shared.Player
{
    /// <summary>
    /// Represents a recording with metadata and storage availability information.
    /// </summary>
    /// <param name="Id">The unique identifier of the recording.</param>
    /// <param name="FileName">The name of the recording file.</param>
    /// <param name="MediaType">The type of media (video or audio).</param>
    /// <param name="CreatedAtUtc">The creation timestamp in UTC.</param>
    /// <param name="CreatedAtLocal">The creation timestamp in local time.</param>
    /// <param name="SizeBytes">The size of the recording in bytes.</param>
    /// <param name="DurationSeconds">The duration of the recording in seconds (null if not available).</param>
    /// <param name="DeviceId">The unique identifier of the device that created the recording.</param>
    /// <param name="DeviceName">The name of the device that created the recording.</param>
    /// <param name="RecordingConfigurationId">The identifier of the recording configuration used.</param>
    /// <param name="RecordingConfigurationName">The name of the recording configuration used.</param>
    /// <param name="SourceStorages">The list of storage references where this recording exists.</param>
    /// <param name="IsAvailableLocally">Whether the recording is available locally.</param>
    /// <param name="MimeType">The MIME type of the recording file (e.g., "video/mp4", "audio/wav").</param>
    public sealed record RecordingFileDto(string Id, string FileName, RecordingMediaType MediaType, DateTime CreatedAtUtc, DateTime CreatedAtLocal, double SizeBytes, double? DurationSeconds, Guid DeviceId, string DeviceName, Guid RecordingConfigurationId, string RecordingConfigurationName, IReadOnlyList<StorageRefDto> SourceStorages, bool IsAvailableLocally, string MimeType);
}
