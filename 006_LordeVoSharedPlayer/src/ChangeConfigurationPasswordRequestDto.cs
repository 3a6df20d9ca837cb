namespace LordeVo.Shared.Player;

/// <summary>
/// Durchgereichte Payload zum Ändern des Config-Passworts im Gesamtsystem.
/// </summary>
public sealed record ChangeConfigurationPasswordRequestDto(
    string CurrentPassword,
    string NewPassword);
