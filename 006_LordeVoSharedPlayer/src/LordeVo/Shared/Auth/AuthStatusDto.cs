using System.Text.Json.Serialization;

namespace LordeVo.Shared.Auth;

/// <summary>
/// Identifies the current Web Player authentication state.
/// </summary>
/// <param name="IsAuthenticated"><see langword="true"/> when the browser session is authorized.</param>
/// <param name="Mode">The authentication mode enforced by Coordinator.</param>
/// <param name="OAuthDisplayName">The authenticated OAuth identity display name, if available.</param>
public sealed record AuthStatusDto(
    bool IsAuthenticated,
    WebPlayerAuthenticationMode Mode = WebPlayerAuthenticationMode.Password,
    string? OAuthDisplayName = null
);

/// <summary>
/// Identifies the credential system enforced by Coordinator.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum WebPlayerAuthenticationMode
{
    /// <summary>
    /// Browser access requires the shared password.
    /// </summary>
    Password,

    /// <summary>
    /// Browser access requires OpenID Connect authentication.
    /// </summary>
    OAuth
}
