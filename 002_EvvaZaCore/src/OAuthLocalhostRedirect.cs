using System.Diagnostics;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// The browser sign-in of the Dropbox and Google Drive handlers, as StorageHandlerOneDrive does
    /// its own: PKCE parameters, the listener on the redirect address that takes the authorization
    /// code, and the post of that code to the provider's token endpoint.
    /// </summary>
    internal static class OAuthLocalhostRedirect
    {
        public const string RedirectUri = "http://localhost:12345/";

        /// <summary>
        /// A base64url code verifier of 32 random bytes and its S256 challenge.
        /// </summary>
        public static (string CodeVerifier, string CodeChallenge) GeneratePKCEParameters()
        {
            static string Base64Url(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var codeVerifier = Base64Url(RandomNumberGenerator.GetBytes(32));
            return (codeVerifier, Base64Url(SHA256.HashData(Encoding.UTF8.GetBytes(codeVerifier))));
        }

        /// <summary>
        /// Opens the provider's sign-in page in the browser and returns the code that the redirect
        /// brings; no code (an error or another state) throws.
        /// </summary>
        public static async Task<string> SignInInBrowserAsync(string authUrl, string authState)
        {
            try
            {
                if (GlobalShelf.TryGetFromShelf<IPlatformHelper>(out var platform) && platform != null)
                {
                    platform.TryOpenWebsite(authUrl);
                }
                else
                {
                    Process.Start(new ProcessStartInfo { FileName = authUrl, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"{nameof(OAuthLocalhostRedirect)}.SignInInBrowserAsync - Failed to open browser: {ex}");
            }

            var authCode = await GetAuthorizationCodeAsync(authState);
            if (string.IsNullOrEmpty(authCode))
            {
                throw new Exception("No authorization code received");
            }

            return authCode;
        }

        /// <summary>
        /// Waits for the first request on the redirect address and returns its code, or null when
        /// it carries an error or a state other than <paramref name="authState"/>. The listener
        /// stops afterwards, so the port is free again. None within 5 minutes throws a
        /// TimeoutException, and the listener is disposed.
        /// </summary>
        private static async Task<string?> GetAuthorizationCodeAsync(string authState)
        {
            using var listener = new HttpListener();
            listener.Prefixes.Add(RedirectUri);
            listener.Start();

            Logging.Debug($"{nameof(OAuthLocalhostRedirect)}.GetAuthorizationCodeAsync - Waiting for authorization callback");

            var context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromMinutes(5));
            var code = context.Request.QueryString["code"];
            var error = context.Request.QueryString["error"];
            if (!string.IsNullOrEmpty(code) && !string.Equals(context.Request.QueryString["state"], authState, StringComparison.Ordinal))
            {
                code = null;
                error = "state_mismatch";
            }

            var responseString = !string.IsNullOrEmpty(code)
                ? "<html><body><h1>Authentication successful!</h1><p>You can close this window and return to EvvaZa.</p></body></html>"
                : $"<html><body><h1>Authentication failed</h1><p>Error: {WebUtility.HtmlEncode(error ?? "Unknown error")}</p></body></html>";
            var buffer = Encoding.UTF8.GetBytes(responseString);
            context.Response.ContentLength64 = buffer.Length;
            await context.Response.OutputStream.WriteAsync(buffer);
            context.Response.OutputStream.Close();
            listener.Stop();

            return code;
        }

        /// <summary>
        /// Posts the authorization code form to the token endpoint and returns the tokens and the
        /// expiry it hands out (one hour when it names none).
        /// </summary>
        public static async Task<(SecretString AccessToken, SecretString RefreshToken, DateTime TokenExpiry)> ExchangeCodeForTokensAsync(string tokenEndpoint, Dictionary<string, string> tokenForm)
        {
            using var httpClient = new HttpClient();
            using var tokenRequest = new FormUrlEncodedContent(tokenForm);
            using var tokenResponse = await httpClient.PostAsync(tokenEndpoint, tokenRequest);
            var responseContent = await tokenResponse.Content.ReadAsStringAsync();
            if (!tokenResponse.IsSuccessStatusCode)
            {
                throw new Exception($"Token exchange failed: {tokenResponse.StatusCode} - {responseContent}");
            }

            var tokenData = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseContent) ?? throw new InvalidOperationException("Failed to parse token response");

            // A response without access_token or refresh_token throws KeyNotFoundException, which
            // the handler's AuthenticateAsync turns into a false result.
            var expiry = tokenData.TryGetValue("expires_in", out var expiresIn) && int.TryParse(expiresIn.ToString(), out var seconds)
                ? DateTime.UtcNow.AddSeconds(seconds)
                : DateTime.UtcNow.AddHours(1);
            return ((SecretString)tokenData["access_token"].ToString()!, (SecretString)tokenData["refresh_token"].ToString()!, expiry);
        }
    }
}
