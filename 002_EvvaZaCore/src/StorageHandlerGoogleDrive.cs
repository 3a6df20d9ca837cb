using System.ComponentModel;
using System.Runtime.CompilerServices;
using Google.Apis.Drive.v3;
using Google.Apis.Http;
using Google.Apis.Services;
using Newtonsoft.Json;
using DriveFile = Google.Apis.Drive.v3.Data.File;

namespace EvvaZa.Core
{
    /// <summary>
    /// Stores recordings in one folder at the root of a Google Drive, through the Drive client and
    /// OAuth adapters. Without tokens every call fails until the sign-in in the browser
    /// (AuthenticateAsync) has been done.
    /// </summary>
    public class StorageHandlerGoogleDrive : IStorageHandler, INotifyPropertyChanged
    {
        public const string ClientId = "YOUR_GOOGLE_CLIENT_ID";
        internal const string ClientSecret = "YOUR_GOOGLE_CLIENT_SECRET";
        private const string FolderMimeType = "application/vnd.google-apps.folder";
        [JsonIgnore] private string? _folderId;

        public event PropertyChangedEventHandler? PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [JsonIgnore]
        public string Name => Properties.Resources.GoogleDrive;

        public SecretString? RefreshToken { get; set; }

        public SecretString? AccessToken { get; set; }

        public DateTime TokenExpiry { get; set; } = DateTime.MinValue;

        private string _folderName = "EvvaZa";
        public string FolderName
        {
            get => _folderName;
            set
            {
                _folderName = value;
                _folderId = null;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Signs in through Google's page in the browser: the redirect to localhost:12345 brings the
        /// code, which is exchanged for the tokens, and one file listing proves them.
        /// </summary>
        public async Task<FailableReturn<bool>> AuthenticateAsync()
        {
            var exceptions = new List<Exception>();
            try
            {
                var (codeVerifier, codeChallenge) = OAuthLocalhostRedirect.GeneratePKCEParameters();
                var state = Guid.NewGuid().ToString("N");
                // prompt=consent: Google hands out a refresh token again when the account had
                // already allowed the app before.
                string authUrl = "https://accounts.google.com/o/oauth2/v2/auth" +
                    $"?client_id={ClientId}&response_type=code&access_type=offline&prompt=consent" +
                    $"&redirect_uri={Uri.EscapeDataString(OAuthLocalhostRedirect.RedirectUri)}&state={state}" +
                    $"&scope={Uri.EscapeDataString(DriveService.Scope.DriveFile)}" +
                    $"&code_challenge={codeChallenge}&code_challenge_method=S256";
                var authCode = await OAuthLocalhostRedirect.SignInInBrowserAsync(authUrl, state);

                await ExchangeCodeForTokensAsync(authCode, codeVerifier);

                using var client = await CreateClientAdapterAsync();
                await client.ListFilesAsync("trashed = false", "files(id)", 1);
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication successful");
                return new FailableReturn<bool>(true, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        private async Task ExchangeCodeForTokensAsync(string authCode, string codeVerifier)
        {
            (AccessToken, RefreshToken, TokenExpiry) = await OAuthLocalhostRedirect.ExchangeCodeForTokensAsync("https://oauth2.googleapis.com/token", new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code",
                ["client_id"] = ClientId,
                ["client_secret"] = ClientSecret,
                ["code"] = authCode,
                ["redirect_uri"] = OAuthLocalhostRedirect.RedirectUri,
                ["code_verifier"] = codeVerifier,
            });
            Logging.Debug($"{GetType().Name}.ExchangeCodeForTokensAsync - Tokens obtained successfully");
        }

        public void ClearStoredCredentials()
        {
            RefreshToken = null;
            AccessToken = null;
            TokenExpiry = DateTime.MinValue;
            _folderId = null;
        }

        protected virtual IGoogleDriveOAuthAdapter CreateOAuthAdapter() => new GoogleDriveOAuthAdapter();

        protected virtual async Task<IGoogleDriveClientAdapter> CreateClientAdapterAsync()
        {
            if (string.IsNullOrEmpty((string?)AccessToken) || DateTime.UtcNow >= TokenExpiry.AddMinutes(-5))
            {
                if (string.IsNullOrEmpty((string?)RefreshToken))
                {
                    throw new InvalidOperationException("No valid authentication tokens available. Please authenticate first.");
                }

                var token = await CreateOAuthAdapter().RefreshAccessTokenAsync((string)RefreshToken!);
                AccessToken = new SecretString(token.AccessToken);
                TokenExpiry = DateTime.UtcNow.AddSeconds(token.ExpiresInSeconds);
            }

            var service = new DriveService(new BaseClientService.Initializer
            {
                HttpClientInitializer = new BearerTokenInitializer((string)AccessToken!),
                ApplicationName = "EvvaZa",
            });
            return new GoogleDriveClientAdapter(service);
        }

        private sealed class BearerTokenInitializer : IConfigurableHttpClientInitializer
        {
            private readonly string _token;

            public BearerTokenInitializer(string token)
            {
                _token = token;
            }

            public void Initialize(ConfigurableHttpClient httpClient)
            {
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _token);
            }
        }

        private static string Quote(string value) => "'" + value.Replace("\\", "\\\\").Replace("'", "\\'") + "'";

        private async Task<string> GetFolderIdAsync(IGoogleDriveClientAdapter client)
        {
            if (_folderId != null)
            {
                return _folderId;
            }

            var existing = await client.ListFilesAsync($"name = {Quote(FolderName)} and mimeType = '{FolderMimeType}' and 'root' in parents and trashed = false", "files(id)");
            _folderId = existing.FirstOrDefault()?.Id
                ?? (await client.CreateFileAsync(new DriveFile { Name = FolderName, MimeType = FolderMimeType, Parents = new List<string> { "root" } }, "id")).Id;
            return _folderId;
        }

        private async Task<IReadOnlyList<DriveFile>> ListFolderAsync(IGoogleDriveClientAdapter client)
        {
            string folderId = await GetFolderIdAsync(client);
            return await client.ListFilesAsync($"{Quote(folderId)} in parents and trashed = false", "files(id,name,size,createdTime)", 1000);
        }

        private async Task<DriveFile?> FindFileAsync(IGoogleDriveClientAdapter client, string fileName)
        {
            string folderId = await GetFolderIdAsync(client);
            var files = await client.ListFilesAsync($"name = {Quote(fileName)} and {Quote(folderId)} in parents and trashed = false", "files(id,name,size,createdTime)");
            return files.FirstOrDefault();
        }

        /// <summary>
        /// Runs one operation with its own client and timeout; failures come back in the exceptions.
        /// </summary>
        private async Task<FailableReturn<T>> RunAsync<T>(string operation, T failedValue, int timeoutInSeconds, Func<IGoogleDriveClientAdapter, Task<T>> action)
        {
            var exceptions = new List<Exception>();
            try
            {
                using var client = await CreateClientAdapterAsync();
                var work = action(client);
                if (timeoutInSeconds > 0 && await Task.WhenAny(work, Task.Delay(TimeSpan.FromSeconds(timeoutInSeconds))) != work)
                {
                    throw new TimeoutException($"{nameof(StorageHandlerGoogleDrive)}.{operation} timed out after {timeoutInSeconds}s.");
                }

                return new FailableReturn<T>(await work, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"{GetType().Name}.{operation} failed: {ex.Message}");
                exceptions.Add(ex);
                return new FailableReturn<T>(failedValue, exceptions);
            }
        }

        private static DateTime GetFileDateTime(DriveFile file)
        {
            return TargetStorage.ExtractDateTimeFromFileName(file.Name) ?? file.CreatedTimeDateTimeOffset?.LocalDateTime ?? DateTime.MaxValue;
        }

        public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
        {
            return RunAsync(nameof(StoreFileAsync), false, timeoutInSeconds, async client =>
            {
                string fileName = destination.Replace('\\', '/');
                // An upload of an existing name replaces it, as on the other targets.
                var existing = await FindFileAsync(client, fileName);
                if (existing != null)
                {
                    await client.DeleteFileAsync(existing.Id);
                }

                using Stream stream = TargetTransferSpeedLimitedStream.Wrap(File.OpenRead(source));
                var result = await client.UploadFileAsync(new DriveFile { Name = fileName, Parents = new List<string> { await GetFolderIdAsync(client) } }, stream, "application/octet-stream", "id");
                if (!result.IsCompleted)
                {
                    throw result.Exception ?? new IOException($"Upload of '{fileName}' did not complete.");
                }

                return true;
            });
        }

        public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
        {
            return RunAsync(nameof(IsStorageAvailableAsync), false, timeoutInSeconds, async client => !string.IsNullOrEmpty(await GetFolderIdAsync(client)));
        }

        public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
        {
            return RunAsync(nameof(GetUsedStorageAsync), new Bytes(0), timeoutInSeconds, async client =>
                new Bytes((await ListFolderAsync(client)).Sum(f => f.Size ?? 0)));
        }

        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
        {
            return RunAsync(nameof(CleanupOldFilesAsync), new CleanupResult(false), timeoutInSeconds, async client =>
            {
                int deleted = 0;
                foreach (var file in (await ListFolderAsync(client)).Where(f => GetFileDateTime(f) < oldestPermittedCreationTime))
                {
                    await client.DeleteFileAsync(file.Id);
                    deleted++;
                }

                return new CleanupResult(true, deleted);
            });
        }

        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds)
        {
            return RunAsync(nameof(CleanupOldFilesAsync), new CleanupResult(false), timeoutInSeconds, async client =>
            {
                int deleted = 0;
                double freed = 0;
                foreach (var file in (await ListFolderAsync(client)).OrderBy(GetFileDateTime))
                {
                    if (freed >= storageSpaceToBeFreedUp.Value)
                    {
                        break;
                    }

                    await client.DeleteFileAsync(file.Id);
                    freed += file.Size ?? 0;
                    deleted++;
                }

                return new CleanupResult(true, deleted);
            });
        }

        public async Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds)
        {
            var listed = await ListFilesWithByteSizeAsync(timeoutInSeconds);
            return new FailableReturn<IAsyncEnumerable<string>>(listed.Data.Select(f => f.FileName), listed.Exceptions);
        }

        public async Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds)
        {
            var listed = await RunAsync(nameof(ListFilesWithByteSizeAsync), (IReadOnlyList<DriveFile>)Array.Empty<DriveFile>(), timeoutInSeconds, ListFolderAsync);
            return new FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>(
                listed.Data.Select(f => (f.Name, new Bytes(f.Size ?? 0))).ToAsyncEnumerable(),
                listed.Exceptions);
        }

        public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
        {
            return RunAsync(nameof(DownloadFileAsync), false, timeoutInSeconds, async client =>
            {
                var file = await FindFileAsync(client, fileName) ?? throw new FileNotFoundException($"'{fileName}' is not in the Google Drive folder.", fileName);
                await using var output = File.Create(localTempPath);
                await client.DownloadFileAsync(file.Id, output);
                return true;
            });
        }

        public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
        {
            return RunAsync(nameof(GetFileSizeAsync), new Bytes(0), timeoutInSeconds, async client =>
            {
                var file = await FindFileAsync(client, fileName) ?? throw new FileNotFoundException($"'{fileName}' is not in the Google Drive folder.", fileName);
                return new Bytes(file.Size ?? 0);
            });
        }

        public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
        {
            return RunAsync(nameof(DeleteFileAsync), false, timeoutInSeconds, async client =>
            {
                var file = await FindFileAsync(client, fileName) ?? throw new FileNotFoundException($"'{fileName}' is not in the Google Drive folder.", fileName);
                await client.DeleteFileAsync(file.Id);
                return true;
            });
        }

        public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
        {
            return RunAsync(nameof(MoveFileAsync), false, timeoutInSeconds, async client =>
            {
                var file = await FindFileAsync(client, sourceFileName) ?? throw new FileNotFoundException($"'{sourceFileName}' is not in the Google Drive folder.", sourceFileName);
                var existing = await FindFileAsync(client, destinationFileName);
                if (existing != null)
                {
                    await client.DeleteFileAsync(existing.Id);
                }

                await client.UpdateFileAsync(new DriveFile { Name = destinationFileName }, file.Id, null, null, "id");
                return true;
            });
        }
    }
}
