namespace LordeVo.Shared.Player;

/// <summary>
/// Identifies the configuration values submitted by the player interface.
/// </summary>
/// <param name="DebugMode">Whether debug mode is enabled.</param>
/// <param name="ExtendedLogging">Whether extended logging is enabled.</param>
/// <param name="GlobalUiScale">The player interface scale factor.</param>
/// <param name="MaximumTempSizeGiB">The managed temporary storage limit expressed in GiB.</param>
/// <param name="RememberEncryptionPasswordInSession">Whether the configuration password may be cached temporarily.</param>
/// <param name="StorageAutoRefreshIntervalMinutes">The storage availability refresh interval in minutes.</param>
public sealed record UpdatePlayerSettingsRequestDto(
    bool DebugMode,
    bool ExtendedLogging,
    double GlobalUiScale,
    double MaximumTempSizeGiB,
    bool RememberEncryptionPasswordInSession,
    int StorageAutoRefreshIntervalMinutes
);
