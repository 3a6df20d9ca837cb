/*
 * Exchanges a Dropbox refresh token for a new access token by posting an OAuth2 refresh_token
 * grant form to the Dropbox token endpoint.
 */
using System.Net.Http;

namespace EvvaZa.Core;

public sealed class DropboxOAuthAdapter : IDropboxOAuthAdapter
{
    public async Task<string> RefreshAccessTokenAsync(string refreshToken)
    {
        using var httpClient = new HttpClient();
        using var refreshRequest = new FormUrlEncodedContent(
        [
            new KeyValuePair<string, string>("refresh_token", refreshToken),
            new KeyValuePair<string, string>("grant_type", "refresh_token"),
            new KeyValuePair<string, string>("client_id", "YOUR_DROPBOX_CLIENT_ID"),
        ]);

        using var response = await httpClient.PostAsync("https://api.dropboxapi.com/oauth2/token", refreshRequest);
        var responseContent = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
        {
            // A failed request throws, with the status code and response body in the message.
            throw new InvalidOperationException($"Dropbox token refresh failed: {response.StatusCode} - {responseContent}");
        }

        // Returns the raw JSON response body without parsing it, so the caller must extract the
        // access token from it.
        return responseContent;
    }
}
