namespace EvvaZa.Core;

/// <summary>
/// Knows the secrets in use (passwords, keys) and masks them in text before it is logged.
/// </summary>
public interface ISecretDataService
{
    void RegisterSecret(SecretString secret);

    void RegisterSecret(string secret);

    /// <summary>
    /// Returns the message with every known secret replaced by "SECRET".
    /// </summary>
    string ReplaceSecrets(string message);
}
