namespace LordeVo.Shared.Player;

/// <summary>
/// Identifies the client request that unlocks the configuration.
/// </summary>
/// <param name="Password">The configuration encryption password.</param>
/// <param name="RememberPasswordInSession">Whether Coordinator may temporarily cache the password.</param>
public sealed record UnlockConfigurationRequestDto(
    string Password,
    bool RememberPasswordInSession
);
