/*
 * Storage OAuth records. A start response carries an authorization URL and a state value. A
 * manual-complete request pairs a state with a code. A status record reports completion and
 * success.
 */
namespace LordeVo.Shared.Player;

public sealed record StorageOAuthStartResponseDto(
    string Provider,
    StorageOAuthFlowMode Mode,
    string AuthorizationUrl,
    string State,
    string? VerificationUri = null,
    string? VerificationUriComplete = null,
    string? UserCode = null,
    string? Message = null);

public sealed record StorageOAuthStatusDto(
    bool Completed,
    bool Success,
    string? Message,
    Guid? StorageId,
    string? StorageName);

public sealed record StorageOAuthManualCompleteRequestDto(
    string State,
    string Code);
