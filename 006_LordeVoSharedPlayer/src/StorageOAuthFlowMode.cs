namespace LordeVo.Shared.Player;

/// <summary>
/// Identifies the interface representation of a storage OAuth callback method.
/// </summary>
public enum StorageOAuthFlowMode
{
    /// <summary>
    /// The Web Player retrieves an authorization URL and navigates to the provider.
    /// </summary>
    Redirect = 0,

    /// <summary>
    /// The Web Player displays the authorization URL and asks for the resulting code.
    /// </summary>
    ManualCode = 1,

    /// <summary>
    /// The Web Player displays a user code and verification URI for polling.
    /// </summary>
    DeviceCode = 2
}
