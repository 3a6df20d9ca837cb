using System;

namespace LordeVo.Shared.Player;

/// <summary>
/// Provides access information for streaming a recording.
/// </summary>
/// <param name="StreamUrl">The URL to access the recording stream.</param>
/// <param name="ExpiresAtUtc">The expiration timestamp of the URL in UTC.</param>
public sealed record RecordingStreamAccessDto(string StreamUrl, DateTimeOffset ExpiresAtUtc);
