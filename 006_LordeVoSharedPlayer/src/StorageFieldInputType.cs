namespace LordeVo.Shared.Player;

/// <summary>
/// Identifies the web configuration editor used for a storage configuration field.
/// </summary>
public enum StorageFieldInputType
{
    /// <summary>
    /// A one-line text value.
    /// </summary>
    Text = 0,

    /// <summary>
    /// A secret or encrypted password value.
    /// </summary>
    Password = 1,

    /// <summary>
    /// A numeric value.
    /// </summary>
    Number = 2,

    /// <summary>
    /// A true or false value.
    /// </summary>
    Checkbox = 3,

    /// <summary>
    /// A path value that may be handled specially by a client.
    /// </summary>
    Path = 4
}
