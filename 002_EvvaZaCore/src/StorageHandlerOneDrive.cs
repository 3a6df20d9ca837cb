/*
 * Stores, lists, downloads, moves, deletes and prunes files inside one folder at the root of a
 * user's OneDrive, using Microsoft Graph. Sign-in is an OAuth authorization-code flow with PKCE:
 * AuthenticateAsync opens a browser, a local HttpListener catches the redirect, and the code is
 * exchanged for access and refresh tokens kept in serializable properties, while the PKCE values,
 * state, Graph client and cached folder id are excluded from JSON. The storage operations build a
 * client adapter over a cached GraphServiceClient, resolve the root folder id through
 * GetOrCreateFolderAsync, which a static semaphore serializes, and then walk relative paths
 * segment by segment below that folder. Tokens are refreshed once they come within five minutes of
 * TokenExpiry, both when the client is built and before each Graph request. The public storage
 * methods run on the thread pool and report failures in a FailableReturn exception list.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a OneDrive storage handler.
    /// </summary>
    public class StorageHandlerOneDrive : IStorageHandler, INotifyPropertyChanged
    {
        /// <summary>
        /// OneDrive // Ask for these scopes matching the required actions
        /// </summary>
        public static readonly string[] Scopes = { "Files.ReadWrite.All", "User.Read", "offline_access" };

        /// <summary>
        /// Sent as client_id both in the authorization URL and in the token exchange form, so the
        /// two requests identify the same application.
        /// </summary>
        public const string ClientId = "YOUR_CLIENT_ID";  // Replace with actual Client ID
        /// <summary>
        /// Inserted only into the path of the authorization URL; ExchangeCodeForTokensAsync posts
        /// to the common token endpoint.
        /// </summary>
        public const string TenantId = "common"; // You can change to your specific tenant ID , or use "common" for multiple tenants
        /// <summary>
        /// Cached client, reused by CreateGraphClientAsync while the access token is not expired;
        /// ClearStoredCredentials and Dispose drop it.
        /// </summary>
        [JsonIgnore] private GraphServiceClient? _graphClient;
        /// <summary>
        /// Cached id of the root folder named FolderName; null means the next
        /// GetOrCreateFolderAsync call looks it up or creates it again.
        /// </summary>
        [JsonIgnore] private string? _folderId;
        /// <summary>
        /// Random value made fresh for each AuthenticateAsync call and sent with the token
        /// exchange; its SHA-256 hash is _codeChallenge, which goes in the authorization URL.
        /// </summary>
        [JsonIgnore] private string? _codeVerifier;
        [JsonIgnore] private string? _codeChallenge;
        /// <summary>
        /// Random state of the current sign-in; the callback is accepted only when it returns
        /// exactly this value.
        /// </summary>
        [JsonIgnore] private string? _authState;
        /// <summary>
        /// Static with one permit, so the lookup-or-create of the root folder runs one at a time
        /// across all instances in the process.
        /// </summary>
        [JsonIgnore] private static readonly SemaphoreSlim _folderCreationLock = new(1, 1);

        /// <summary>
        /// INotifyPropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this handler as sender; nothing is raised when no one
        /// subscribes.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// With no argument, CallerMemberName fills in the name of the calling property.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Display name from the resources; marked JsonIgnore so it is not written out with the
        /// settings.
        /// </summary>
        [JsonIgnore]
        public string Name => Properties.Resources.OneDrive;

        /// <summary>
        /// OneDrive refresh token for authentication
        /// </summary>
        public SecretString? RefreshToken { get; set; }

        /// <summary>
        /// OneDrive access token for API calls
        /// </summary>
        public SecretString? AccessToken { get; set; }

        /// <summary>
        /// OneDrive folder name where files should be stored (always at root level)
        /// </summary>
        [JsonIgnore]
        private string _FolderName = "EvvaZa";
        /// <summary>
        /// Changing the name invalidates the cached folder id, so the next operation resolves or
        /// creates the folder under the new name.
        /// </summary>
        public string FolderName 
        { 
            // Returns the stored name; the default is set on the backing field above.
            get => _FolderName;
            set 
            { 
                // The notification is raised even when the new value equals the old one.
                _FolderName = value; 
                _folderId = null; 
                OnPropertyChanged(nameof(FolderName));
            }
        }

        /// <summary>
        /// Token expiry time
        /// </summary>
        public DateTime TokenExpiry { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Tokens start null and TokenExpiry at MinValue, so the handler counts as expired until it
        /// authenticates or a refresh token is restored.
        /// </summary>
        public StorageHandlerOneDrive() { }

        /// <summary>
        /// Authenticate with OneDrive using internal OAuth flow with localhost callback
        /// </summary>
        public async Task<FailableReturn<bool>> AuthenticateAsync()
        {
            // Stays empty on success; on failure it holds the single exception caught below.
            List<Exception?> exceptionList = [];
            try
            {
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Starting authentication");

                // Generate PKCE parameters
                GeneratePKCEParameters();

                // Create authorization URL
                var state = Guid.NewGuid().ToString("N");
                // Stored so GetAuthorizationCodeAsync can compare the callback's state; the "N"
                // format gives 32 hex digits with no dashes.
                _authState = state;
                // The redirect_uri must match both the listener prefix and the redirect_uri sent
                // in the token exchange. The scopes are joined with spaces and then escaped, so
                // the spaces go out as %20; offline_access is the scope that asks for a refresh
                // token. S256 tells the server that the challenge is the SHA-256 of the verifier.
                var authUrl = $"https://login.microsoftonline.com/{TenantId}/oauth2/v2.0/authorize" +
                             $"?client_id={ClientId}&response_type=code" +
                             $"&redirect_uri={Uri.EscapeDataString("http://localhost:12345/")}&response_mode=query" +
                             $"&scope={Uri.EscapeDataString(string.Join(" ", Scopes))}&state={state}" +
                             $"&code_challenge={_codeChallenge}&code_challenge_method=S256";

                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Opening browser for authentication");

                // Open browser
                try
                {
                    // Uses the platform helper when one is registered in GlobalShelf; otherwise
                    // the URL is shell-executed, which on desktop opens the default browser.
                    if (GlobalShelf.TryGetFromShelf<IPlatformHelper>(out var platform) && platform != null)
                    {
                        // The result of TryOpenWebsite is not checked; the flow goes on to the
                        // listener either way.
                        platform.TryOpenWebsite(authUrl);
                    }
                    else
                    {
                        // UseShellExecute is needed for Process.Start to open a URL rather than
                        // look for an executable with that name.
                        System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = authUrl, UseShellExecute = true });
                    }
                }
                catch (Exception ex)
                {
                    // A failure to open the browser is only logged; the listener below still waits
                    // for a callback for up to five minutes.
                    Logging.Debug(ex);
                    Logging.Warning($"{GetType().Name}.AuthenticateAsync - Failed to open browser via platform helper: {ex}");
                }

                // Start local HTTP listener
                var authCode = await GetAuthorizationCodeAsync();

                // An empty code means the callback carried an error or a state mismatch; throwing
                // sends the flow to the catch, which returns false.
                if (string.IsNullOrEmpty(authCode))
                {
                    throw new Exception("No authorization code received");
                }

                // Exchange code for tokens
                await ExchangeCodeForTokensAsync(authCode);

                // Create Graph client and test connection
                var graphClient = await CreateGraphClientAsync();
                // A real Graph call proves that the new token works; if it fails the result is
                // false, although the tokens have already been stored.
                var user = await graphClient.Me.GetAsync();
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication successful for user: {user?.DisplayName}");

                return new FailableReturn<bool>(true, exceptionList);
            }
            catch (Exception ex)
            {
                // The exception becomes the only entry in the returned list; any tokens already
                // obtained stay set.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication failed: {ex}");
                exceptionList.Add(ex);
                return new FailableReturn<bool>(false, exceptionList);
            }
        }

        /// <summary>
        /// Clear stored credentials
        /// </summary>
        public void ClearStoredCredentials()
        {
            try
            {
                // With both tokens null, CreateGraphClientAsync throws until AuthenticateAsync
                // runs again.
                RefreshToken = null;
                AccessToken = null;
                // MinValue makes the expiry check report expired immediately.
                TokenExpiry = DateTime.MinValue;
                // Dropping the client and folder id forces both to be rebuilt for the next
                // sign-in, which may be a different account.
                _graphClient = null;
                _folderId = null;
                // Only logging follows; the assignments above cannot throw on their own.
                Logging.Debug($"{GetType().Name}.ClearStoredCredentials - Cleared stored credentials");
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers get no failure signal from this
                // method.
                Logging.Debug(ex);
                Logging.Error($"{GetType().Name}.ClearStoredCredentials - Error clearing credentials: {ex}");
            }
        }

        /// <summary>
        /// Create Microsoft Graph client with pure HTTP authentication
        /// </summary>
        private async Task<GraphServiceClient> CreateGraphClientAsync()
        {
            // The cached client is reused only while the token is outside the five-minute expiry
            // margin; otherwise tokens are checked and a new client is built.
            if (_graphClient != null && !await IsTokenExpiredAsync())
            {
                return _graphClient;
            }

            // Reached on first use, after ClearStoredCredentials, or once the token is near
            // expiry.
            Logging.Debug($"{GetType().Name}.CreateGraphClientAsync started");

            // Three cases: an unexpired access token is used as is; an expired or missing one is
            // renewed from the refresh token; with neither token the call throws.
            if (!string.IsNullOrEmpty((string?)AccessToken) && !await IsTokenExpiredAsync())
            {
                // Token is valid, use it
            }
            else if (!string.IsNullOrEmpty((string?)RefreshToken))
            {
                // Any refresh failure propagates to the caller, which turns it into a failed
                // FailableReturn.
                await RefreshAccessTokenAsync();
            }
            else
            {
                // Reached when no access token is usable and no refresh token is stored.
                throw new InvalidOperationException("No valid authentication tokens available. Please authenticate first.");
            }

            // Create custom authentication provider
            var authProvider = new TokenAuthenticationProvider(this);

            // The client is replaced rather than mutated; the provider reads the token at request
            // time, so older instances still send the current token.
            _graphClient = new GraphServiceClient(authProvider);
            // Logged only after the token check above succeeded.
            Logging.Debug($"{GetType().Name}.CreateGraphClientAsync completed - Client created");
            // The returned client is also cached for the next call.
            return _graphClient;
        }

        /// <summary>
        /// Custom authentication provider that uses our stored tokens
        /// </summary>
        private class TokenAuthenticationProvider : Microsoft.Kiota.Abstractions.Authentication.IAuthenticationProvider
        {
            /// <summary>
            /// Holds the handler rather than a token string, so each request reads whatever
            /// AccessToken holds at that moment.
            /// </summary>
            private readonly StorageHandlerOneDrive _handler;

            /// <summary>
            /// Created once per Graph client in CreateGraphClientAsync.
            /// </summary>
            public TokenAuthenticationProvider(StorageHandlerOneDrive handler)
            {
                // A reference back to the handler whose tokens this provider reads and refreshes.
                _handler = handler;
            }

            /// <summary>
            /// The Graph SDK calls this for each request; a token inside the expiry margin is
            /// renewed first, so long-lived clients keep working.
            /// </summary>
            public async Task AuthenticateRequestAsync(Microsoft.Kiota.Abstractions.RequestInformation request, Dictionary<string, object>? additionalAuthenticationContext = null, CancellationToken cancellationToken = default)
            {
                // Ensure token is valid before making request
                if (await _handler.IsTokenExpiredAsync())
                {
                    // Renewing here updates the handler's properties, so the header below carries
                    // the new token.
                    await _handler.RefreshAccessTokenAsync();
                }

                // The header is added after any refresh so the request carries the current token.
                request.Headers.Add("Authorization", new[] { $"Bearer {_handler.AccessToken}" });
            }
        }

        /// <summary>
        /// Virtual methods for adapter injection
        /// </summary>
        protected virtual async Task<IOneDriveAvailabilityAdapter> CreateAvailabilityAdapterAsync()
        {
            // Building the adapter goes through CreateGraphClientAsync, so the token check and any
            // refresh happen here. Subclasses can override these factories to supply other
            // implementations.
            var graphClient = await CreateGraphClientAsync();
            // Wraps the same cached Graph client used by the other operations.
            return new OneDriveAvailabilityAdapter(graphClient);
        }

        /// <summary>
        /// A new OAuth adapter is created for each refresh call.
        /// </summary>
        protected virtual IOneDriveOAuthAdapter CreateOAuthAdapter()
        {
            // Returns a fresh default adapter; subclasses override this method to substitute
            // another one.
            return new OneDriveOAuthAdapter();
        }

        /// <summary>
        /// Called at the start of most storage operations, so each operation gets a fresh adapter
        /// over the cached client.
        /// </summary>
        protected virtual async Task<IOneDriveClientAdapter> CreateClientAdapterAsync()
        {
            // Can throw when no tokens exist, and the calling operation reports that as a failure.
            var graphClient = await CreateGraphClientAsync();
            // The adapter is what the storage methods below use for drive, folder and file calls.
            return new OneDriveClientAdapter(graphClient);
        }

        /// <summary>
        /// Uploads use a new transfer adapter each time; it is given the raw access token or an
        /// upload session rather than the Graph client.
        /// </summary>
        protected virtual IOneDriveTransferAdapter CreateTransferAdapter()
        {
            // Returns a fresh default adapter; subclasses override this method to substitute
            // another one.
            return new OneDriveTransferAdapter();
        }

        /// <summary>
        /// Check if the current access token is expired
        /// </summary>
        private async Task<bool> IsTokenExpiredAsync()
        {
            // Add 5 minute buffer before expiry
            return await Task.FromResult(DateTime.UtcNow >= TokenExpiry.AddMinutes(-5));
        }

        /// <summary>
        /// Get authorization code via local HTTP listener
        /// </summary>
        private async Task<string?> GetAuthorizationCodeAsync()
        {
            // Listens on the same address as the redirect_uri; Start throws if another process
            // holds the port, and that failure ends in AuthenticateAsync's catch. The using
            // disposes the listener on every exit, including the timeout.
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:12345/");
            // Started only after the browser was asked to open, but a redirect cannot arrive
            // before the user signs in.
            listener.Start();

            // From here the call blocks for up to five minutes waiting for the redirect.
            Logging.Debug($"{GetType().Name}.GetAuthorizationCodeAsync - Waiting for authorization callback");

            // Only the first request that reaches the prefix is handled. Whatever it carries, the
            // listener stops afterwards, so a second callback needs a new AuthenticateAsync call.
            // None within 5 minutes throws a TimeoutException, and the listener is disposed.
            var context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromMinutes(5));
            // The query string of this request carries the code or error sent back by the sign-in
            // page.
            var request = context.Request;
            var response = context.Response;

            // Query values missing from the callback come back as null.
            var code = request.QueryString["code"];
            var error = request.QueryString["error"];
            var returnedState = request.QueryString["state"];

            // A code is kept only when a state was stored and the returned state matches it
            // exactly (ordinal). For example, a callback with a code but no state yields code null
            // and error "state_mismatch".
            if (!string.IsNullOrEmpty(code) &&
                (string.IsNullOrEmpty(_authState) || !string.Equals(returnedState, _authState, StringComparison.Ordinal)))
            {
                // Clearing the code makes AuthenticateAsync fail instead of exchanging a code from
                // an unverified callback.
                code = null;
                error = "state_mismatch";
            }

            // Send response to browser
            var responseString = !string.IsNullOrEmpty(code)
                ? "<html><body><h1>Authentication successful!</h1><p>You can close this window and return to EvvaZa.</p></body></html>"
                : $"<html><body><h1>Authentication failed</h1><p>Error: {WebUtility.HtmlEncode(error ?? "Unknown error")}</p></body></html>";

            // The error text was HTML-encoded above before being placed in the page.
            var buffer = System.Text.Encoding.UTF8.GetBytes(responseString);
            // The length is set before writing so the browser knows when the page is complete.
            response.ContentLength64 = buffer.Length;
            await response.OutputStream.WriteAsync(buffer, 0, buffer.Length);
            // Closing the output stream finishes the response; the listener is stopped only after
            // that, so the browser still gets the page.
            response.OutputStream.Close();
            // No further callbacks are served after this point.
            listener.Stop();

            // Null on error or state mismatch; otherwise the one-time code for
            // ExchangeCodeForTokensAsync.
            return code;
        }

        /// <summary>
        /// Exchange authorization code for access and refresh tokens
        /// </summary>
        private async Task ExchangeCodeForTokensAsync(string authCode)
        {
            // A short-lived HttpClient, disposed when the method returns.
            using var httpClient = new System.Net.Http.HttpClient();
            // The redirect_uri must match the one in the authorization URL; the code_verifier lets
            // the server check it against the earlier code_challenge. A missing verifier means
            // GeneratePKCEParameters did not run, and the call throws before any request is sent.
            var tokenRequest = new System.Net.Http.FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("client_id", ClientId),
                new KeyValuePair<string, string>("code", authCode),
                new KeyValuePair<string, string>("redirect_uri", "http://localhost:12345/"),
                new KeyValuePair<string, string>("scope", string.Join(" ", Scopes)),
                new KeyValuePair<string, string>("code_verifier", _codeVerifier ?? throw new InvalidOperationException("PKCE code verifier missing"))
            });

            // Sent as form-encoded data; the response is JSON.
            var tokenResponse = await httpClient.PostAsync("https://login.microsoftonline.com/common/oauth2/v2.0/token", tokenRequest);

            // A non-success status throws with the response body included, so the server's error
            // description reaches the log.
            if (!tokenResponse.IsSuccessStatusCode)
            {
                var errorContent = await tokenResponse.Content.ReadAsStringAsync();
                // The exception reaches AuthenticateAsync's catch, which reports it.
                throw new Exception($"Token exchange failed: {tokenResponse.StatusCode} - {errorContent}");
            }

            // Parsed into a loose dictionary; a null result throws.
            var tokenData = JsonConvert.DeserializeObject<Dictionary<string, object>>(await tokenResponse.Content.ReadAsStringAsync()) ?? throw new InvalidOperationException("Failed to parse token response");

            // Indexing throws KeyNotFoundException when the response lacks access_token, and the
            // same holds for refresh_token on the next line, so both must be present.
            AccessToken = (SecretString)tokenData["access_token"]?.ToString()!;
            // The refresh token is what later lets RefreshAccessTokenAsync renew access without
            // the browser.
            RefreshToken = (SecretString)tokenData["refresh_token"]?.ToString()!;

            // Calculate expiry time
            if (tokenData.TryGetValue("expires_in", out var expiresIn) && int.TryParse(expiresIn.ToString(), out var seconds))
            {
                // expires_in is a JSON number that Newtonsoft reads as a long; its text parses as
                // int. For example, 3600 gives an expiry one hour from now, which the five-minute
                // margin treats as expired after 55 minutes.
                TokenExpiry = DateTime.UtcNow.AddSeconds(seconds);
            }
            else
            {
                // Used when expires_in is missing or not a whole number.
                TokenExpiry = DateTime.UtcNow.AddHours(1); // Default 1 hour
            }

            // Both tokens and the expiry have been set by this point.
            Logging.Debug($"{GetType().Name}.ExchangeCodeForTokensAsync - Tokens obtained successfully");
        }

        /// <summary>
        /// Refresh access token using refresh token
        /// </summary>
        protected virtual async Task RefreshAccessTokenAsync()
        {
            // Without a refresh token there is nothing to exchange, so the call throws and the
            // caller reports the failure.
            if (string.IsNullOrEmpty((string?)RefreshToken))
            {
                throw new InvalidOperationException("No refresh token available");
            }

            // A new OAuth adapter performs the refresh request with the stored refresh token.
            var tokenResponse = await CreateOAuthAdapter().RefreshAccessTokenAsync((string)RefreshToken!);

            // An empty access token throws before any property is assigned, so the previous tokens
            // and expiry stay as they were.
            if (string.IsNullOrWhiteSpace(tokenResponse.AccessToken))
            {
                // The message names the empty access token, which sets this case apart from a
                // failed request.
                throw new InvalidOperationException("OneDrive refresh response did not contain an access token.");
            }

            // Values are copied to locals first so the properties change only after the checks
            // above pass.
            var accessToken = tokenResponse.AccessToken;
            var refreshToken = tokenResponse.RefreshToken;
            // A missing lifetime defaults to 3600 seconds. For example, ExpiresInSeconds 1800
            // gives now plus 30 minutes, which counts as expired after 25 minutes because of the
            // five-minute margin.
            var tokenExpiry = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresInSeconds ?? 3600);

            // Set before TokenExpiry; a request made between the two assignments may still see the
            // old expiry.
            AccessToken = (SecretString)accessToken;
            // The refresh token is replaced only when the response includes a new one; otherwise
            // the stored one is kept.
            if (!string.IsNullOrEmpty(refreshToken))
            {
                RefreshToken = (SecretString)refreshToken;
            }

            // Updating the expiry ends the expired state, so the cached Graph client is reused
            // again.
            TokenExpiry = tokenExpiry;
            // Reached only after the new access token and expiry are stored.
            Logging.Debug($"{GetType().Name}.RefreshAccessTokenAsync - Access token refreshed successfully");
        }

        /// <summary>
        /// Turns a null or whitespace id into an InvalidOperationException with the caller's
        /// message, so a missing id fails with context instead of a later null reference.
        /// </summary>
        private static string EnsureId(string? id, string errorMessage)
        {
            // Whitespace-only ids are treated the same as null or empty.
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new InvalidOperationException(errorMessage);
            }

            // Non-empty ids pass through unchanged.
            return id;
        }

            /// <summary>
            /// A thin wrapper kept so every operation fetches the drive id the same way.
            /// </summary>
            private static Task<string> GetDriveIdAsync(IOneDriveClientAdapter client)
            {
                // The adapter asks the service on each call; nothing is cached here.
                return client.GetDriveIdAsync();
            }

            /// <summary>
            /// Fast path: once the id is cached, no lock is taken and no request is made.
            /// </summary>
            private async Task<string> GetOrCreateFolderAsync(IOneDriveClientAdapter client)
            {
                if (!string.IsNullOrEmpty(_folderId)) return _folderId;

                // Only one caller at a time may search for or create the folder, so concurrent
                // first calls do not race to create it.
                await LockHelper.WaitAsync(_folderCreationLock);
                // The finally below releases the lock on every path, including the early returns.
                try
                {
                    // Double-check inside lock
                    if (!string.IsNullOrEmpty(_folderId)) return _folderId;

                    // Reached only by the caller that found no cached id while holding the lock.
                    Logging.Debug($"{GetType().Name}.GetOrCreateFolderAsync started - FolderName: {FolderName}");

                    // The folder is placed under the drive's root item.
                    var driveId = await client.GetDriveIdAsync();

                    // Resolved here for this lookup; only the folder id itself is cached.
                    var rootId = await client.GetRootIdAsync(driveId);
                    // Matches the exact name and requires a folder facet, so a file with the same
                    // name at the root is ignored.
                    var existingFolder = (await client.GetChildrenAsync(driveId, rootId))
                        .FirstOrDefault(item => item.Name == FolderName && item.Folder != null);

                    // Reusing an existing folder keeps files from earlier runs visible.
                    if (existingFolder != null)
                    {
                        // A match without an id throws rather than caching null.
                        _folderId = existingFolder.Id ?? throw new InvalidOperationException("OneDrive folder id missing");
                        Logging.Debug($"{GetType().Name}.GetOrCreateFolderAsync - Found existing folder: {_folderId}");
                        // Later calls take the fast path with this id.
                        return _folderId;
                    }

                    // conflictBehavior "fail" makes the server refuse the creation when the name
                    // already exists, instead of creating a renamed copy.
                    var folder = new DriveItem
                    {
                        Name = FolderName,
                        Folder = new Folder(),
                        AdditionalData = new Dictionary<string, object>
                        {
                            { "@microsoft.graph.conflictBehavior", "fail" }
                        }
                    };
                    // Creation can fail when another process made the folder since the listing
                    // above.
                    try
                    {
                        // The adapter sends the create request under the root item.
                        var createdFolder = await client.CreateFolderAsync(driveId, rootId, folder);
                        // A null result or a missing id throws and is handled by the catch below
                        // like any other failure.
                        _folderId = createdFolder?.Id ?? throw new InvalidOperationException("OneDrive did not return a folder id after creation");
                        Logging.Debug($"{GetType().Name}.GetOrCreateFolderAsync - Created new folder: {_folderId}");
                        // The new id is cached for later calls.
                        return _folderId;
                    }
                    catch (Exception folderException)
                    {
                        // Any creation failure, including a name conflict, leads to one more
                        // listing of the root.
                        Logging.Debug(folderException);
                        Logging.Debug($"{GetType().Name}.GetOrCreateFolderAsync - Folder creation failed, searching again: {folderException}");
                        // Searches again with the same name and folder-facet rule as before.
                        var retriedFolder = (await client.GetChildrenAsync(driveId, rootId))
                            .FirstOrDefault(item => item.Name == FolderName && item.Folder != null);

                        // A folder found now is used, even though this call did not create it.
                        if (retriedFolder != null)
                        {
                            // A match without an id throws; the outer catch logs it and rethrows.
                            _folderId = retriedFolder.Id ?? throw new InvalidOperationException("OneDrive folder id missing after retry");
                            Logging.Debug($"{GetType().Name}.GetOrCreateFolderAsync - Found existing folder after retry: {_folderId}");
                            // The retried id is cached so later calls take the fast path.
                            return _folderId;
                        }

                        // Rethrows the original creation error when the folder still cannot be
                        // found.
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // Logs at error level and rethrows; each public caller turns the exception
                    // into a failed FailableReturn.
                    Logging.Debug(ex);
                    Logging.Error($"{GetType().Name}.GetOrCreateFolderAsync - Error: {ex}");
                    throw;
                }
                finally
                {
                    // Runs on every exit path so a failure here cannot leave the semaphore held.
                    LockHelper.Release(_folderCreationLock);
                }
            }

        /// <summary>
        /// Upload a file to OneDrive
        /// </summary>
        public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
        {
            // Captured by the lambda below, so exceptions added inside end up in the returned
            // result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool; the returned task completes with a FailableReturn even when
            // something throws.
            return Task.Run(async () =>
            {
                try
                {
                    // Both paths are logged as the caller passed them.
                    Logging.Debug("OneDrive StoreFileAsync started - Source: " + source + ", Destination: " + destination);

                    // Validate source file exists first
                    if (!System.IO.File.Exists(source))
                    {
                        // A missing source file is reported without contacting OneDrive.
                        exceptionList.Add(new System.IO.FileNotFoundException($"Source file not found: {source}"));
                        // Returns before any client is created or any token is refreshed.
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // Can throw when no tokens exist; the outer catch reports it.
                    var client = await CreateClientAdapterAsync();
                    // The destination path is resolved relative to this root folder.
                    var folderId = await GetOrCreateFolderAsync(client);

                    // Create directory structure if needed
                    var finalFolderId = await EnsureDirectoryStructureAsync(client, folderId, destination);

                    // Opened read-only; FileMode.Open throws if the file disappeared after the
                    // existence check.
                    var fileStream = new System.IO.FileStream(source, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    // The file stream is wrapped in TargetTransferSpeedLimitedStream, and the
                    // wrapper is disposed when the lambda returns.
                    using var stream = TargetTransferSpeedLimitedStream.Wrap(fileStream);
                    // The length is read from the wrapper and decides between the two upload paths
                    // below.
                    var fileSize = stream.Length;
                    // Only the last segment of destination is used as the name. For example,
                    // "daily/backup.zip" is stored as "backup.zip" inside the folder "daily"
                    // resolved above.
                    var fileName = System.IO.Path.GetFileName(destination);
                    // Logged with the name only; the directories were handled by
                    // EnsureDirectoryStructureAsync.
                    Logging.Debug($"OneDrive StoreFileAsync - File transfer of file: {fileName}");
                    // The same size decides the upload path below.
                    Logging.Debug($"OneDrive StoreFileAsync - File size: {fileSize} bytes");

                    // Used by both upload paths.
                    var driveId = await client.GetDriveIdAsync();

                    // For small files (< 4MB), use simple transfer via Microsoft Graph
                    if (fileSize < 4 * 1024 * 1024)
                    {
                        try
                        {
                            // The small upload uses the raw access token rather than the Graph
                            // client, whose provider would refresh it, so the expiry is checked
                            // here.
                            if (await IsTokenExpiredAsync())
                            {
                                await RefreshAccessTokenAsync();
                            }

                            // Throws when no access token exists even after the check above.
                            var accessToken = AccessToken ?? throw new InvalidOperationException("Access token missing for file transfer");
                            // The limit is 4 * 1024 * 1024 = 4,194,304 bytes; a file of exactly
                            // that size takes the session path instead.
                            await CreateTransferAdapter().UploadSmallFileAsync((string)accessToken, driveId, finalFolderId, fileName, stream);
                        }
                        catch (Exception ex)
                        {
                            // The upload error is logged here and again by the outer catch.
                            Logging.Debug(ex);
                            Logging.Debug($"OneDrive StoreFileAsync - Simple file transfer failed: {ex}");
                            // Rethrown so the outer catch adds it to the result.
                            throw;
                        }
                    }
                    else
                    {
                        // For large files, use transfer session with Microsoft Graph API
                        var transferSession = await client.CreateUploadSessionAsync(driveId, finalFolderId, fileName)
                            ?? throw new InvalidOperationException("Failed to create OneDrive file transfer session");

                        // The session upload goes through the Graph client's session, so it does
                        // not need the manual token check of the small path.
                        var driveItem = await CreateTransferAdapter().UploadLargeFileAsync(transferSession, stream);
                        // A null item is treated as a failed upload even when no exception was
                        // thrown.
                        if (driveItem is null)
                        {
                            // The failure goes into the list rather than being thrown.
                            exceptionList.Add(new Exception("Large file transfer failed"));
                            // Returns false without throwing, so the outer catch does not log this
                            // case.
                            return new FailableReturn<bool>(false, exceptionList);
                        }
                    }

                    // Reached after either upload path succeeds.
                    Logging.Debug("OneDrive StoreFileAsync - File transfer completed successfully");
                    // Success returns an empty exception list.
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    // Logs the type, message, stack and any inner exception before recording the
                    // failure.
                    Logging.Debug(ex);
                    Logging.Debug($"OneDrive StoreFileAsync - Exception: {ex.GetType().Name}: {ex}");
                    Logging.Debug($"OneDrive StoreFileAsync - StackTrace: {ex.StackTrace}");
                    // Inner exceptions often carry the service's own error.
                    if (ex.InnerException != null)
                    {
                        // Only one level of inner exception is logged.
                        Logging.Debug($"OneDrive StoreFileAsync - Inner Exception: {ex.InnerException.GetType().Name}: {ex.InnerException}");
                    }
                    // The exception is recorded and false is returned; nothing is rethrown to the
                    // caller.
                    exceptionList.Add(ex);
                    // The failure result carries the caught exception.
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Check if the OneDrive storage is available and accessible
        /// </summary>
        public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool; the returned task completes with a FailableReturn even when
            // something throws.
            return Task.Run(async () =>
            {
                // Any failure in the steps below turns into false with its exception.
                try
                {
                    // Check if we have valid tokens
                    if (string.IsNullOrEmpty((string?)RefreshToken) && string.IsNullOrEmpty((string?)AccessToken))
                    {
                        // With neither token stored, the check fails without any network call.
                        exceptionList.Add(new InvalidOperationException("Not authenticated. Please authenticate first."));
                        // The returned list holds only this InvalidOperationException.
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // From here on the check contacts the service.
                    Logging.Debug("OneDrive IsStorageAvailableAsync - Checking availability");

                    // Try to get drive information
                    var quotaTotal = await (await CreateAvailabilityAdapterAsync()).GetQuotaTotalAsync();

                    // If FolderName is set, ensure the folder exists
                    if (!string.IsNullOrEmpty(FolderName))
                    {
                        // Availability includes the folder: this check creates it when it is
                        // missing.
                        Logging.Debug($"OneDrive IsStorageAvailableAsync - Ensuring folder exists: {FolderName}");
                        // Reuses the cached Graph client unless the token expired meanwhile.
                        var client = await CreateClientAdapterAsync();
                        // The root folder id is resolved and cached as a side effect of this
                        // check.
                        await GetOrCreateFolderAsync(client);
                    }

                    // Only the total quota is logged; no minimum free space is required.
                    Logging.Debug($"OneDrive IsStorageAvailableAsync - Service available, quota: {quotaTotal} bytes");
                    // Success needs the quota call and, when a name is set, the folder step to
                    // complete.
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    // Any failure, including a missing folder that could not be created, gives
                    // false with the exception.
                    Logging.Debug(ex);
                    Logging.Debug($"OneDrive IsStorageAvailableAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Get the amount of storage used by EvvaZa files in OneDrive
        /// </summary>
        public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool and reports failures through the returned list.
            return Task.Run(async () =>
            {
                // Declared outside the try so a failure before the sum returns zero alongside the
                // exception.
                long totalSize = 0;
                // Failures before the sum start are caught below.
                try
                {
                    // Measures only the files below the root folder, not the whole drive.
                    Logging.Debug($"OneDrive GetUsedStorageAsync - Starting calculation");

                    // Building the client checks and refreshes the tokens.
                    var client = await CreateClientAdapterAsync();
                    // Resolves the root folder, creating it when it does not exist.
                    var folderId = await GetOrCreateFolderAsync(client);
                    // The drive id is needed by every child listing in the recursion.
                    var driveId = await GetDriveIdAsync(client);
                    // Failures in individual folders are recorded in the list while the rest is
                    // still summed, so the total can be partial.
                    totalSize = await GetFolderSizeRecursiveAsync(client, driveId, folderId, exceptionList);
                    // Logged after the whole tree under the root folder was walked.
                    Logging.Debug($"OneDrive GetUsedStorageAsync - Total size: {totalSize} bytes");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    // Setup failures leave totalSize at zero.
                    Logging.Debug($"OneDrive GetUsedStorageAsync - Exception: {ex}");
                    // The exception joins any recorded during the walk.
                    exceptionList.Add(ex);
                }

                // A size is returned even on failure; callers must check the exception list to
                // tell a partial or zero total from a real one.
                return new FailableReturn<Bytes>(new Bytes(totalSize), exceptionList);
            });
        }

        /// <summary>
        /// Cleanup old files in OneDrive for time-based retention
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Kept outside the lambda's try so the count is still reported after a failure.
            int deletedFilesCount = 0;
            // Runs on the thread pool and reports failures through the returned list.
            return Task.Run(async () =>
            {
                try
                {
                    // The cutoff is compared against the date that GetFileDateTime picks for each
                    // file.
                    Logging.Debug($"OneDrive CleanupOldFilesAsync - Starting cleanup, oldest permitted: {oldestPermittedCreationTime:yyyy-MM-dd HH:mm:ss}");

                    // Building the client checks and refreshes the tokens.
                    var client = await CreateClientAdapterAsync();
                    // Resolves the root folder, creating it when it does not exist.
                    var folderId = await GetOrCreateFolderAsync(client);
                    // The drive id is needed by every listing and delete in the recursion.
                    var driveId = await GetDriveIdAsync(client);
                    // Walks every folder below the root and deletes files dated strictly before
                    // the cutoff; failures per item are collected instead of stopping the walk.
                    deletedFilesCount = await DeleteOldFilesRecursiveAsync(client, driveId, folderId, oldestPermittedCreationTime, exceptionList);

                    // The count includes only deletions that succeeded.
                    Logging.Debug($"OneDrive CleanupOldFilesAsync - Deleted {deletedFilesCount} files");
                }
                catch (Exception ex)
                {
                    // Only failures before the walk starts arrive here.
                    Logging.Debug(ex);
                    Logging.Debug($"OneDrive CleanupOldFilesAsync - Exception: {ex}");
                    // The exception joins any recorded during the walk.
                    exceptionList.Add(ex);
                }

                // The success flag is true only when at least one file was deleted, so a run with
                // nothing old enough returns false even without errors.
                return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
            });
        }

        /// <summary>
        /// Cleanup old files in OneDrive when storage space is running low
        /// </summary>
        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool and reports failures through the returned list.
            return Task.Run(async () =>
            {
                // Any failure in the setup below returns a zero count.
                try
                {
                    // Building the client checks and refreshes the tokens.
                    var client = await CreateClientAdapterAsync();
                    // Resolves the root folder, creating it when it does not exist.
                    var folderId = await GetOrCreateFolderAsync(client);
                    // Deletion stops as soon as the freed total reaches this value.
                    var targetSize = storageSpaceToBeFreedUp.ToLong();

                    // The target is the amount to free, not a size to keep.
                    Logging.Debug($"OneDrive CleanupOldFilesAsync - Starting cleanup to free {targetSize} bytes");

                    // The sum of the sizes of the files deleted so far, compared with targetSize
                    // after each deletion.
                    long currentFreedSpace = 0;
                    // Counts only deletions that succeeded.
                    int deletedFilesCount = 0;

                    // Get all files sorted by creation time (oldest first)
                    var driveId = await GetDriveIdAsync(client);
                    // Collects files from every folder below the root into one flat list; the
                    // relative paths are not used here.
                    var allFiles = await GetAllFilesRecursiveAsync(client, driveId, folderId, string.Empty, exceptionList);
                    // Sorted oldest first by GetFileDateTime; files with no usable date get
                    // DateTime.MaxValue and are deleted last.
                    var sortedFiles = allFiles
                        .Select(entry => entry.Item1)
                        .Where(f => f.Folder == null) // Only files, not folders
                        .OrderBy(f => GetFileDateTime(f))
                        .ToList();

                    // Files are deleted one by one until the target is met or the list runs out.
                    foreach (var file in sortedFiles)
                    {
                        // Each file has its own try so one failed delete does not stop the loop.
                        try
                        {
                            // A missing size counts as zero, which frees nothing toward the
                            // target.
                            var fileSize = file.Size ?? 0;
                            // Logged before the delete so a failure can be matched to its file.
                            Logging.Debug($"OneDrive CleanupOldFilesAsync - Attempting to delete: {file.Name} ({fileSize} bytes)");

                            // A file without an id throws here and is recorded by the inner catch.
                            await client.DeleteFileAsync(driveId, EnsureId(file.Id, "OneDrive file id missing during cleanup"));
                            // A size is counted only after the delete call returned.
                            currentFreedSpace += fileSize;
                            deletedFilesCount++;

                            // The running total is logged after each deletion.
                            Logging.Debug($"OneDrive CleanupOldFilesAsync - Deleted successfully. Total freed: {currentFreedSpace} bytes");

                            // Checked after each deletion. For example, with a target of 10 MB and
                            // files of 4, 4 and 3 MB, the third delete brings the total to 11 MB
                            // and the loop stops; a target of zero or less stops after the first
                            // deletion.
                            if (currentFreedSpace >= targetSize)
                            {
                                // Only the files needed to reach the target are removed.
                                Logging.Debug($"OneDrive CleanupOldFilesAsync - Target space freed. Deleted {deletedFilesCount} files");
                                // Returns early once the target is met; later, newer files are
                                // kept.
                                return new FailableReturn<CleanupResult>(new CleanupResult(true, deletedFilesCount), exceptionList);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The failed file is skipped and the next one is tried.
                            Logging.Debug(ex);
                            Logging.Debug($"OneDrive CleanupOldFilesAsync - Exception deleting file: {ex}");
                            // The exception is recorded and the loop goes on.
                            exceptionList.Add(ex);
                        }
                    }

                    // Reached when the files ran out before the target; still true when anything
                    // was deleted.
                    return new FailableReturn<CleanupResult>(new CleanupResult(deletedFilesCount > 0, deletedFilesCount), exceptionList);
                }
                catch (Exception ex)
                {
                    // Setup failures, such as missing tokens, end here.
                    Logging.Debug(ex);
                    exceptionList.Add(ex);
                    // Returns false with a zero count.
                    return new FailableReturn<CleanupResult>(new CleanupResult(false, 0), exceptionList);
                }
            });
        }

        /// <summary>
        /// Enumerates all files in the OneDrive storage
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
        {
            // Nothing is fetched here: the enumerable is lazy, so the network calls start when the
            // caller begins enumerating.
            Logging.Debug($"{GetType().Name}.ListFilesAsync started - FolderName: {FolderName}");

            // The list is handed to the generator and is filled only while the caller enumerates,
            // not before this method returns.
            List<Exception?> exceptionList = [];
            // Lazy sequence of relative paths and sizes for every file under the root folder.
            var filesWithSizes = GetFilesWithSizesAsync(exceptionList);
            // Projects the same lazy sequence down to the paths.
            var filesAsync = EnumerateFileNames(filesWithSizes);

            // At this point only the enumerable exists; no request has been made.
            Logging.Debug($"{GetType().Name}.ListFilesAsync completed - Created async enumerable");
            // Completes at once; errors met later during enumeration appear only in the list
            // passed to the generator.
            return Task.FromResult(new FailableReturn<IAsyncEnumerable<string>>(filesAsync, exceptionList));
        }

        /// <summary>
        /// Enumerates all files in the OneDrive storage
        /// </summary>
        public Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
        {
            // Nothing is fetched here: the enumerable is lazy, so the network calls start when the
            // caller begins enumerating.
            Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync started - FolderName: {FolderName}");

            // The list is handed to the generator and is filled only while the caller enumerates.
            List<Exception?> exceptionList = [];
            // The returned sequence yields paths relative to the root folder, joined with '/'.
            var filesWithSizes = GetFilesWithSizesAsync(exceptionList);

            // At this point only the enumerable exists; no request has been made.
            Logging.Debug($"{GetType().Name}.ListFilesWithByteSizeAsync completed - Created async enumerable");
            // Tuple element names differ from the interface's (Path/Size against
            // FileName/FileSize), but tuples convert by position, so the types match.
            return Task.FromResult(new FailableReturn<IAsyncEnumerable<(string Path, Bytes Size)>>(filesWithSizes, exceptionList));
        }

        /// <summary>
        /// Downloads a file from OneDrive storage to local temporary location
        /// </summary>
        public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool and reports failures through the returned list.
            return Task.Run(async () =>
            {
                // Any failure below becomes false with its exception.
                try
                {
                    // fileName is a path relative to the root folder.
                    Logging.Debug($"OneDrive DownloadFileAsync - Downloading {fileName} to {localTempPath}");

                    // Building the client checks and refreshes the tokens.
                    var client = await CreateClientAdapterAsync();
                    // Resolves the root folder, creating it when it does not exist.
                    var folderId = await GetOrCreateFolderAsync(client);
                    // Needed for the lookup and the download request.
                    var driveId = await GetDriveIdAsync(client);
                    // Walks the relative path below the root folder without creating anything; a
                    // missing segment or file gives null.
                    var driveItem = await FindFileAsync(client, driveId, folderId, fileName);

                    // A missing remote file is reported without touching the local disk.
                    if (driveItem == null)
                    {
                        // The list holds a FileNotFoundException naming the remote path.
                        exceptionList.Add(new FileNotFoundException($"File not found: {fileName}"));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // Ensure local directory exists
                    var localDirectory = System.IO.Path.GetDirectoryName(localTempPath);
                    // GetDirectoryName returns an empty string for a bare file name, which needs
                    // no directory.
                    if (!string.IsNullOrEmpty(localDirectory))
                    {
                        // CreateDirectory does nothing when the directory already exists.
                        System.IO.Directory.CreateDirectory(localDirectory);
                    }

                    // Download file content
                    var fileStream = await client.DownloadFileAsync(driveId, EnsureId(driveItem.Id, "OneDrive file id missing during download"));
                    // A null stream is reported as a failure rather than producing an empty file.
                    if (fileStream == null)
                    {
                        // The message names the file whose content could not be read.
                        exceptionList.Add(new InvalidOperationException($"Failed to download {fileName}: no content stream returned"));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // The data goes to a unique sibling file first, for example "backup.zip.<32
                    // hex digits>.download", so localTempPath only ever holds a complete copy.
                    var temporaryDownloadPath = $"{localTempPath}.{Guid.NewGuid():N}.download";
                    // The finally below removes the temporary file on every path.
                    try
                    {
                        // CreateNew throws if the temporary name exists; the using closes the file
                        // before the move below.
                        using (var targetStream = new System.IO.FileStream(temporaryDownloadPath, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write))
                        {
                            // The whole remote stream is copied before the move.
                            await fileStream.CopyToAsync(targetStream);
                        }

                        // overwrite: true replaces any existing file at the target path.
                        System.IO.File.Move(temporaryDownloadPath, localTempPath, overwrite: true);
                    }
                    finally
                    {
                        // After a successful move the temporary path no longer exists and
                        // File.Delete does nothing; after a failed copy it removes the partial
                        // file.
                        System.IO.File.Delete(temporaryDownloadPath);
                    }

                    // The logged size is read back from the local file.
                    Logging.Debug($"OneDrive DownloadFileAsync - File downloaded successfully, size: {new System.IO.FileInfo(localTempPath).Length} bytes");
                    // Success returns an empty exception list.
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    // Both lookup and disk errors end here.
                    Logging.Debug(ex);
                    Logging.Debug($"OneDrive DownloadFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Gets the size of a file in OneDrive storage in bytes
        /// </summary>
        public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool and reports failures through the returned list.
            return Task.Run(async () =>
            {
                // Any failure below returns a zero size with the exception.
                try
                {
                    // fileName is a path relative to the root folder.
                    Logging.Debug($"OneDrive GetFileSizeAsync - Getting size for: {fileName}");

                    // Building the client checks and refreshes the tokens.
                    var client = await CreateClientAdapterAsync();
                    // Resolves the root folder, creating it when it does not exist.
                    var folderId = await GetOrCreateFolderAsync(client);
                    // Needed for the lookup below.
                    var driveId = await GetDriveIdAsync(client);
                    // Lookup only; no folders are created on the way.
                    var driveItem = await FindFileAsync(client, driveId, folderId, fileName);

                    // A missing file returns zero together with a FileNotFoundException, so
                    // callers must check the list to tell it from an empty file.
                    if (driveItem == null)
                    {
                        exceptionList.Add(new FileNotFoundException($"File not found: {fileName}"));
                        // Zero is paired with the FileNotFoundException.
                        return new FailableReturn<Bytes>(new Bytes(0L), exceptionList);
                    }

                    // A missing size is reported as zero bytes.
                    var fileSize = driveItem.Size ?? 0;
                    // The size comes from the remote metadata; no content is downloaded.
                    Logging.Debug($"OneDrive GetFileSizeAsync - File size: {fileSize} bytes");
                    return new FailableReturn<Bytes>(new Bytes(fileSize), exceptionList);
                }
                catch (Exception ex)
                {
                    // Any failure returns zero together with its exception.
                    Logging.Debug(ex);
                    Logging.Debug($"OneDrive GetFileSizeAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<Bytes>(new Bytes(0L), exceptionList);
                }
            });
        }

        /// <summary>
        /// Deletes a file from OneDrive storage
        /// </summary>
        public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool and reports failures through the returned list.
            return Task.Run(async () =>
            {
                // Any failure below returns false with its exception.
                try
                {
                    // fileName is a path relative to the root folder.
                    Logging.Debug($"OneDrive DeleteFileAsync - Deleting {fileName}");

                    // Building the client checks and refreshes the tokens.
                    var client = await CreateClientAdapterAsync();
                    // Resolves the root folder, creating it when it does not exist.
                    var folderId = await GetOrCreateFolderAsync(client);
                    // Needed for the lookup and the delete request.
                    var driveId = await GetDriveIdAsync(client);
                    // Lookup only; no folders are created on the way.
                    var driveItem = await FindFileAsync(client, driveId, folderId, fileName);

                    // Deleting something already absent counts as success, so repeating a delete
                    // is harmless; MoveFileAsync relies on this.
                    if (driveItem == null || string.IsNullOrWhiteSpace(driveItem.Id))
                    {
                        // File doesn't exist, consider it successful
                        return new FailableReturn<bool>(true, exceptionList);
                    }

                    // The id was checked for whitespace above, so it is passed without EnsureId.
                    await client.DeleteFileAsync(driveId, driveItem.Id);
                    // Success returns an empty exception list.
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    // A failed delete returns false with the exception.
                    Logging.Debug(ex);
                    Logging.Debug($"OneDrive DeleteFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Moves a file within OneDrive storage
        /// </summary>
        public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
        {
            // Captured by the lambda, so exceptions added inside end up in the returned result.
            List<Exception?> exceptionList = [];
            // Runs on the thread pool and reports failures through the returned list.
            return Task.Run(async () =>
            {
                // Any failure below returns false with its exception.
                try
                {
                    // Both names are paths relative to the root folder.
                    Logging.Debug($"OneDrive MoveFileAsync - Source: {sourceFileName}, Destination: {destinationFileName}");

                    // Building the client checks and refreshes the tokens.
                    var client = await CreateClientAdapterAsync();
                    // Resolves the root folder, creating it when it does not exist.
                    var folderId = await GetOrCreateFolderAsync(client);
                    // Needed for the lookup and the update request.
                    var driveId = await GetDriveIdAsync(client);
                    // The source lookup happens before anything is deleted, so a missing source
                    // leaves the destination untouched.
                    var sourceFile = await FindFileAsync(client, driveId, folderId, sourceFileName);

                    // A source without an id is treated as missing.
                    if (sourceFile == null || string.IsNullOrWhiteSpace(sourceFile.Id))
                    {
                        // The list holds a FileNotFoundException naming the source path.
                        exceptionList.Add(new FileNotFoundException($"Source file not found: {sourceFileName}"));
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // Delete destination file if it exists
                    var deleteResult = await DeleteFileAsync(destinationFileName, timeoutInSeconds);
                    // DeleteFileAsync returns true when the destination is absent, so only real
                    // delete failures stop the move. The destination is removed before the move,
                    // so a failure of the update below leaves it deleted.
                    if (!deleteResult.HasNoExceptions || !deleteResult.Data)
                    {
                        // Copies the delete's exceptions into this call's list.
                        if (deleteResult.Exceptions != null)
                            exceptionList.AddRange(deleteResult.Exceptions);
                        // The move is abandoned before any folder is created.
                        return new FailableReturn<bool>(false, exceptionList);
                    }

                    // Ensure destination directory structure exists
                    var destinationFolderId = await EnsureDirectoryStructureAsync(client, folderId, destinationFileName);

                    // Extract filename from destination path
                    var newFileName = System.IO.Path.GetFileName(destinationFileName);

                    // Update file name and move it
                    var updateItem = new DriveItem
                    {
                        Name = newFileName,
                        ParentReference = new ItemReference { Id = destinationFolderId }
                    };

                    // One update sets both the new name and the new parent folder, so renaming and
                    // moving happen in a single request.
                    await client.UpdateFileAsync(driveId, EnsureId(sourceFile.Id, "OneDrive source file id missing during move"), updateItem);
                    // Success returns an empty exception list.
                    return new FailableReturn<bool>(true, exceptionList);
                }
                catch (Exception ex)
                {
                    // Any failure below the lookup, including the update, returns false with its
                    // exception.
                    Logging.Debug(ex);
                    Logging.Debug($"OneDrive MoveFileAsync - Exception: {ex}");
                    exceptionList.Add(ex);
                    return new FailableReturn<bool>(false, exceptionList);
                }
            });
        }

        /// <summary>
        /// Ensures directory structure exists for the given file path
        /// </summary>
        private async Task<string> EnsureDirectoryStructureAsync(IOneDriveClientAdapter client, string parentFolderId, string filePath)
        {
            // For example, "daily/sub/file.zip" gives "daily/sub", or "daily\sub" on Windows,
            // where GetDirectoryName normalizes the separators.
            var directoryPath = System.IO.Path.GetDirectoryName(filePath) ?? string.Empty;
            // A bare file name needs no folders and stays in the parent.
            if (string.IsNullOrEmpty(directoryPath))
                return parentFolderId;

            // Both separators are accepted and empty parts dropped, so "daily//sub" still yields
            // ["daily", "sub"].
            var pathSegments = directoryPath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            // Starts at the parent and moves one level down per segment.
            var currentFolderId = parentFolderId;

            // Fetched once and used for every segment.
            var driveId = await GetDriveIdAsync(client);

            // Segments are handled in order, each one inside the folder resolved by the previous
            // one.
            foreach (var segment in pathSegments)
            {
                // Each missing folder on the way is created.
                currentFolderId = await GetOrCreateSubfolderAsync(client, driveId, currentFolderId, segment);
            }

            // The id of the deepest folder, where the file is placed.
            return currentFolderId;
        }

        /// <summary>
        /// Gets or creates a subfolder within a parent folder
        /// </summary>
        private async Task<string> GetOrCreateSubfolderAsync(IOneDriveClientAdapter client, string driveId, string parentFolderId, string folderName)
        {
            // Only folders with the exact name count; a file with that name does not block
            // creating a folder.
            var existingFolder = (await client.GetChildrenAsync(driveId, parentFolderId))
                .FirstOrDefault(item => item.Name == folderName && item.Folder != null);

            // An existing folder is reused.
            if (existingFolder != null)
            {
                // A match without an id throws.
                return EnsureId(existingFolder.Id, "OneDrive subfolder id missing");
            }

            // conflictBehavior "fail" makes the server reject a duplicate name instead of creating
            // a renamed copy; this method takes no lock and relies on that plus the retry below.
            var folder = new DriveItem
            {
                Name = folderName,
                Folder = new Folder(),
                AdditionalData = new Dictionary<string, object>
                {
                    { "@microsoft.graph.conflictBehavior", "fail" }
                }
            };

            // Creation can fail when another caller made the same folder since the listing above.
            try
            {
                // A null result throws, and the catch below handles it like any other failure.
                var createdFolder = await client.CreateFolderAsync(driveId, parentFolderId, folder)
                    ?? throw new InvalidOperationException("Failed to create OneDrive subfolder");
                // A created folder without an id throws.
                return EnsureId(createdFolder.Id, "OneDrive subfolder id missing after creation");
            }
            catch (Exception ex)
            {
                // The error is logged and then one more lookup follows.
                Logging.Debug(ex);
                // Another caller may have created the folder meanwhile; use it if it now exists.
                var retriedFolder = await FindSubfolderAsync(client, driveId, parentFolderId, folderName);
                // A folder found now is used, even though this call did not create it.
                if (retriedFolder != null)
                {
                    // A match without an id throws.
                    return EnsureId(retriedFolder.Id, "OneDrive subfolder id missing after retry");
                }

                // Rethrows the original error when the folder still does not exist.
                throw;
            }
        }

        /// <summary>
        /// Recursively calculates folder size
        /// </summary>
        private async Task<long> GetFolderSizeRecursiveAsync(IOneDriveClientAdapter client, string driveId, string folderId, List<Exception?> exceptions)
        {
            // Sum of file sizes in this folder and all of its subfolders.
            long totalSize = 0;

            // A failed listing records its exception and returns the partial sum, so sibling
            // folders are still counted by the caller.
            try
            {
                // Only one page of children is seen unless the adapter collects all pages.
                foreach (var item in await client.GetChildrenAsync(driveId, folderId))
                {
                    // Items without an id cannot be listed or sized and are skipped.
                    if (string.IsNullOrEmpty(item.Id))
                    {
                        // The skipped item adds nothing to the sum.
                        continue;
                    }

                    // Folders are descended into; their own size field is not used, so no bytes
                    // are counted twice.
                    if (item.Folder != null)
                    {
                        // Errors in the subtree are recorded in the shared list, and its partial
                        // sum is still added.
                        totalSize += await GetFolderSizeRecursiveAsync(client, driveId, item.Id, exceptions);
                    }
                    else
                    {
                        // A missing size counts as zero.
                        totalSize += item.Size ?? 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception joins the shared list passed down from GetUsedStorageAsync.
                Logging.Debug(ex);
                exceptions.Add(ex);
            }

            // May be partial when any folder failed.
            return totalSize;
        }

        /// <summary>
        /// Recursively deletes old files
        /// </summary>
        private async Task<int> DeleteOldFilesRecursiveAsync(IOneDriveClientAdapter client, string driveId, string folderId, DateTime oldestPermittedCreationTime, List<Exception?> exceptions)
        {
            // Number of files deleted in this folder and all of its subfolders.
            int deletedCount = 0;

            // The outer try covers the listing itself.
            try
            {
                // Each child is handled in its own try, so one failed delete does not stop the
                // rest.
                foreach (var item in await client.GetChildrenAsync(driveId, folderId))
                {
                    // Errors for this item are recorded and the loop goes on.
                    try
                    {
                        // Items without an id cannot be deleted or listed and are skipped.
                        if (string.IsNullOrEmpty(item.Id))
                        {
                            // The skipped item adds nothing to the count.
                            continue;
                        }

                        // Folders are descended into but never deleted, even when they end up
                        // empty.
                        if (item.Folder != null)
                        {
                            // The subfolder's count is added even when some of its items failed.
                            deletedCount += await DeleteOldFilesRecursiveAsync(client, driveId, item.Id, oldestPermittedCreationTime, exceptions);
                        }
                        else
                        {
                            // The date comes from the file name when one can be read from it,
                            // otherwise from the metadata.
                            var itemDateTime = GetFileDateTime(item);
                            // Strictly older than the cutoff; a file dated exactly at the cutoff
                            // is kept, and one with no date (MaxValue) never qualifies.
                            if (itemDateTime < oldestPermittedCreationTime)
                            {
                                // Logged before the delete so a failure can be matched to its
                                // file.
                                Logging.Debug($"OneDrive DeleteOldFilesRecursiveAsync - Deleting old file: {item.Name} (Date: {itemDateTime:yyyy-MM-dd HH:mm:ss})");
                                // The delete is sent with the item id checked above.
                                await client.DeleteFileAsync(driveId, item.Id);
                                // Counted only after the delete call returned.
                                deletedCount++;
                                Logging.Debug($"OneDrive DeleteOldFilesRecursiveAsync - Deleted successfully");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failure is recorded and the next child is tried.
                        Logging.Debug(ex);
                        exceptions.Add(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed listing returns the count gathered so far.
                Logging.Debug(ex);
                exceptions.Add(ex);
            }

            // The total includes the subfolders.
            return deletedCount;
        }

        /// <summary>
        /// Gets all files recursively from a folder
        /// </summary>
        private async Task<List<(DriveItem, string RelativePath)>> GetAllFilesRecursiveAsync(IOneDriveClientAdapter client, string driveId, string folderId, string currentRelativePath, List<Exception?> exceptions)
        {
            // Flat list of files paired with their paths relative to the folder where the walk
            // began.
            var result = new List<(DriveItem, string)>();

            // A failed listing records its exception and returns what was collected so far.
            try
            {
                // Each child is checked for a name and an id before use.
                foreach (var item in await client.GetChildrenAsync(driveId, folderId))
                {
                    // The id is read with a null check because the list could contain null
                    // entries.
                    var itemId = item?.Id;
                    // Items without a name or an id are skipped, since they cannot form a path or
                    // be acted on.
                    if (item is null || string.IsNullOrEmpty(item.Name) || string.IsNullOrEmpty(itemId))
                    {
                        // The skipped item adds nothing to the result.
                        continue;
                    }

                    // Folders add only their files to the result, never themselves.
                    if (item.Folder != null)
                    {
                        // Paths are joined with '/' on every platform, for example "daily/sub" for
                        // a folder "sub" inside "daily".
                        var folderPath = string.IsNullOrEmpty(currentRelativePath)
                            ? item.Name
                            : currentRelativePath + "/" + item.Name;
                        // The subfolder's files come back with paths already prefixed by
                        // folderPath.
                        var subFolderFiles = await GetAllFilesRecursiveAsync(client, driveId, itemId, folderPath, exceptions);
                        // Its files are appended after the entries already collected.
                        result.AddRange(subFolderFiles);
                    }
                    else
                    {
                        // A file at the top level gets its bare name, for example "backup.zip";
                        // one inside "daily" gets "daily/backup.zip".
                        var filePath = string.IsNullOrEmpty(currentRelativePath)
                            ? item.Name
                            : currentRelativePath + "/" + item.Name;
                        // Only files are added, each paired with its path.
                        result.Add((item, filePath));
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception joins the shared list, and the partial result is returned.
                Logging.Debug(ex);
                exceptions.Add(ex);
            }

            // May be partial when any folder failed.
            return result;
        }

        /// <summary>
        /// Enumerates all files in the OneDrive storage recursively
        /// </summary>
        private async IAsyncEnumerable<(string Path, Bytes Size)> GetFilesWithSizesAsync(List<Exception?> exceptions)
        {
            // Runs only when the caller begins enumerating, not when ListFilesAsync is called.
            Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync started - FolderName: {FolderName}");

            // Declared outside the try because C# does not allow yield return inside a try that
            // has a catch clause; fetching and yielding are therefore separate stages.
            IOneDriveClientAdapter? client = null;
            string? folderId = null;
            // Stays null when setup fails, which the check below relies on.
            List<(DriveItem Item, string RelativePath)>? files = null;

            // Setup failures end the sequence early instead of reaching the caller.
            try
            {
                // Building the client checks and refreshes the tokens.
                client = await CreateClientAdapterAsync();
                // Resolves the root folder, creating it when it does not exist.
                folderId = await GetOrCreateFolderAsync(client);
                // Needed for the listings in the walk below.
                var driveId = await GetDriveIdAsync(client);
                // The whole tree is read before the first item is yielded, so a large tree delays
                // the first result.
                files = await GetAllFilesRecursiveAsync(client, driveId, folderId, string.Empty, exceptions);
                // The count includes every file found below the root folder.
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Retrieved {files.Count} files");
            }
            catch (Exception ex)
            {
                // The setup error is recorded instead of thrown.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Exception: {ex}");
                // The exception goes into the list shared with the caller's FailableReturn.
                exceptions.Add(ex);
                // After a setup failure the sequence is empty and the exception is in the shared
                // list.
                yield break;
            }

            // Always set when setup succeeded.
            if (files != null)
            {
                // Used only for the closing log line.
                int processedCount = 0;
                foreach (var (item, relativePath) in files)
                {
                    // Entries without a path are skipped.
                    if (string.IsNullOrEmpty(relativePath)) continue;

                    // Assigned in the try below or in its catch, so it is always set before the
                    // yield.
                    Bytes size;
                    // A Bytes construction failure yields zero for that file instead of ending the
                    // sequence.
                    try
                    {
                        // A missing size is reported as zero.
                        size = new Bytes(item.Size ?? 0);
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged with the file name.
                        Logging.Debug(ex);
                        Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync - Failed to obtain size for {item.Name}: {ex}");
                        exceptions.Add(ex);
                        // The file is still listed, with size zero.
                        size = new Bytes(0L);
                    }

                    // Each file is yielded as its relative path and size.
                    yield return (relativePath, size);

                    // Allow CPU to process other tasks periodically to prevent blocking
                    processedCount++;
                    // Yields control once per file so a long list does not hold up the caller's
                    // context.
                    await Task.Yield(); // This allows other async operations to run
                }
                // Runs only when the caller enumerates to the end.
                Logging.Debug($"{GetType().Name}.GetFilesWithSizesAsync completed - Processed {processedCount} files");
            }
        }

        /// <summary>
        /// Finds a file in OneDrive
        /// </summary>
        private async Task<DriveItem?> FindFileAsync(IOneDriveClientAdapter client, string driveId, string folderId, string fileName)
        {
            // The last path segment is the name to look for.
            var searchFileName = System.IO.Path.GetFileName(fileName);
            // An empty directory part means the file sits directly in folderId.
            var directoryPath = System.IO.Path.GetDirectoryName(fileName) ?? string.Empty;

            // If directory path is provided, traverse to that directory first
            if (!string.IsNullOrEmpty(directoryPath))
            {
                // Both separators are accepted and empty parts dropped, as in
                // EnsureDirectoryStructureAsync.
                var pathSegments = directoryPath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
                // Starts at the given folder and moves one level down per segment.
                var currentFolderId = folderId;

                foreach (var segment in pathSegments)
                {
                    // Lookup only: a missing segment returns null instead of creating it.
                    var folder = await FindSubfolderAsync(client, driveId, currentFolderId, segment);
                    if (folder == null)
                        return null;
                    // A matched folder without an id throws.
                    currentFolderId = EnsureId(folder.Id, "OneDrive subfolder id missing during file lookup");
                }

                // Search for file in the target directory
                var children = await client.GetChildrenAsync(driveId, currentFolderId);
                // Matches by name only, with no folder check, so a subfolder with that name is
                // returned as well.
                return children.FirstOrDefault(item => item.Name == searchFileName);
            }
            else
            {
                // Search in root folder
                var children = await client.GetChildrenAsync(driveId, folderId);
                // Same name-only match, inside the starting folder.
                return children.FirstOrDefault(item => item.Name == searchFileName);
            }
        }

        /// <summary>
        /// Finds a subfolder within a parent folder
        /// </summary>
        private async Task<DriveItem?> FindSubfolderAsync(IOneDriveClientAdapter client, string driveId, string parentFolderId, string folderName)
        {
            // One listing of the parent folder.
            var children = await client.GetChildrenAsync(driveId, parentFolderId);
            // The exact name and a folder facet are required; a file with that name does not
            // match.
            return children.FirstOrDefault(item => item.Name == folderName && item.Folder != null);
        }

        /// <summary>
        /// Gets DateTime from file, using filename timestamp if available, otherwise file metadata
        /// </summary>
        private DateTime GetFileDateTime(DriveItem item)
        {
            // Called for each file during sorting and cleanup, so it logs once per file.
            Logging.Debug($"{GetType().Name}.GetFileDateTime started - File: {item.Name}");

            // First try to extract DateTime from filename using standard extraction logic
            var fileNameDateTime = TargetStorage.ExtractDateTimeFromFileName(item.Name ?? string.Empty);
            // A timestamp in the file name takes priority over the service metadata.
            if (fileNameDateTime.HasValue)
            {
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Using filename date: {fileNameDateTime.Value:yyyy-MM-dd HH:mm:ss}");
                // The file-name date decides the order even when the metadata differs.
                return fileNameDateTime.Value;
            }

            // Fallback to OneDrive file metadata
            if (item.LastModifiedDateTime.HasValue)
            {
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Using last modified time: {item.LastModifiedDateTime.Value:yyyy-MM-dd HH:mm:ss}");
                // .DateTime drops the offset and gives a value of unspecified kind, which is
                // compared directly with the caller's cutoff.
                return item.LastModifiedDateTime.Value.DateTime;
            }

            // Used only when the last-modified time is missing.
            if (item.CreatedDateTime.HasValue)
            {
                Logging.Debug($"{GetType().Name}.GetFileDateTime - Using created time: {item.CreatedDateTime.Value:yyyy-MM-dd HH:mm:ss}");
                // The offset is dropped here as well.
                return item.CreatedDateTime.Value.DateTime;
            }

            Logging.Debug($"{GetType().Name}.GetFileDateTime - Using fallback MaxValue");
            // With no date at all, the file sorts last and never counts as older than a cutoff.
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Dispose of resources
        /// </summary>
        public void Dispose()
        {
            // Drops the cached client reference only; tokens and the folder id stay set.
            _graphClient = null;
        }

        /// <summary>
        /// Generate PKCE code verifier and challenge for secure OAuth
        /// </summary>
        private void GeneratePKCEParameters()
        {
            // Generate a cryptographically random code verifier
            var rng = RandomNumberGenerator.Create();
            // 32 random bytes encode to 44 Base64 characters with one '=' pad, which becomes a
            // 43-character verifier after trimming.
            var bytes = new byte[32];
            // Filled by a cryptographic random number generator.
            rng.GetBytes(bytes);
            // Converts to Base64url: the padding is removed and '+' and '/' become '-' and '_', so
            // the value fits in a URL and a form without escaping.
            _codeVerifier = Convert.ToBase64String(bytes)
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');

            // Generate code challenge from verifier
            using var sha256 = SHA256.Create();
            // The verifier is hashed with SHA-256; the 32-byte hash again encodes to 43 Base64url
            // characters.
            var challengeBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(_codeVerifier));
            // This challenge goes in the authorization URL, and the server later checks the
            // verifier sent in the token exchange against it.
            _codeChallenge = Convert.ToBase64String(challengeBytes)
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');

            // The values themselves are not logged.
            Logging.Debug($"{GetType().Name}.GeneratePKCEParameters - Generated PKCE parameters");
        }

        /// <summary>
        /// Helper method to convert async enumerable of (Path, Size) to just Path
        /// </summary>
        private async IAsyncEnumerable<string> EnumerateFileNames(IAsyncEnumerable<(string Path, Bytes Size)> source)
        {
            // Passes the paths through as they arrive; the shared exception list fills as the
            // underlying sequence runs.
            await foreach (var file in source)
            {
                // The size is discarded and only the relative path is yielded.
                yield return file.Path;
            }
        }
    }
}
