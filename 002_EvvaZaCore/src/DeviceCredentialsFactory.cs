/*
 * Builds DeviceCredentials, turning a null username into an empty string and a null password into
 * an empty SecretString.
 */
namespace EvvaZa.Core;

public class DeviceCredentialsFactory : IDeviceCredentialsFactory
{
    public IDeviceCredentials Create(string Username, SecretString Password)
    {
        // Logs only the username length and whether the password is empty, never their values.
        Logging.Debug(
            $"{GetType().Name}.Create started - Username: {Username?.Length ?? 0} chars, Password: {(string.IsNullOrEmpty(Password) ? "empty" : "***")}");
        var credentials = new DeviceCredentials
        {
            Username = Username ?? "",
            Password = Password ?? new SecretString("")
        };
        Logging.Debug($"{GetType().Name}.Create completed - Created DeviceCredentials");
        return credentials;
    }
}
