namespace LordeVo.Shared.Player;

/// <summary>
/// Represents the web player settings payload.
/// </summary>
public sealed record PlayerSettingsDto(
    bool DebugMode,
    bool ExtendedLogging,
    double GlobalUiScale,
    double MaximumTempSizeGiB,
    bool RememberEncryptionPasswordInSession,
    int StorageAutoRefreshIntervalMinutes,
    bool IsConfigurationEncrypted,
    bool IsConfigurationLocked,
    bool IsConfigurationInvalid,
    string TempDirectoryPath,
    double TempUsageGiB,
    double TempUsagePercent);
