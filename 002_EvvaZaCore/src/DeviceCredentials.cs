/*
 * Holds a device's username and password and substitutes them, escaped for RTSP, into URL
 * templates containing username and password placeholders.
 */
namespace EvvaZa.Core;

public class DeviceCredentials : IDeviceCredentials
{
    private const string URLVariableUsername = "{{USERNAME}}";
    private const string URLVariablePassword = "{{PASSWORD}}";
    public required string Username { get; set; }
    public required SecretString Password { get; set; }

    public URL ReplaceCredentialsInURL(URL url)
    {
        var escapedUsername = CoreHelper.EscapeRTSPCredentials(Username);
        var escapedPassword = CoreHelper.EscapeRTSPCredentials(Password);

        // Every occurrence of each placeholder is replaced; a URL without placeholders keeps its
        // text.
        return url.ToString()
            .Replace(URLVariableUsername, escapedUsername)
            .Replace(URLVariablePassword, escapedPassword);
    }
}
