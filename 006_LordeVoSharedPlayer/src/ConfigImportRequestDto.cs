namespace LordeVo.Shared.Player;

/// <summary>
/// Payload für den Import einer passwortgeschützten Configdatei über den Player.
/// Der Buffer wird als Base64-String übertragen.
/// </summary>
public sealed record ConfigImportRequestDto(
    string FileName,
    string Base64Payload,
    string? Password);
