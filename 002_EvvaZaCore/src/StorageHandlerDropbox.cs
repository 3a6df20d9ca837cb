using System.ComponentModel;
using System.Runtime.CompilerServices;
using Dropbox.Api;
using Dropbox.Api.Files;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvvaZa.Core
{
    /// <summary>
    /// Stores recordings in one Dropbox folder, through the Dropbox client and OAuth adapters. Files
    /// above the single-request limit go up in an upload session. Without tokens every call fails until
    /// the sign-in in the browser (AuthenticateAsync) has been done.
    /// </summary>
    public class StorageHandlerDropbox : IStorageHandler, INotifyPropertyChanged
    {
        public const string ClientId = "YOUR_DROPBOX_CLIENT_ID";
        private const int UploadChunkBytes = 8 * 1024 * 1024;

        public event PropertyChangedEventHandler? PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [JsonIgnore]
        public string Name => "Dropbox";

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
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Signs in through Dropbox's page in the browser: the redirect to localhost:12345 brings the
        /// code, which is exchanged for the tokens, and reading the account proves them.
        /// </summary>
        public async Task<FailableReturn<bool>> AuthenticateAsync()
        {
            var exceptions = new List<Exception>();
            try
            {
                var (codeVerifier, codeChallenge) = OAuthLocalhostRedirect.GeneratePKCEParameters();
                var state = Guid.NewGuid().ToString("N");
                string authUrl = "https://www.dropbox.com/oauth2/authorize" +
                    $"?client_id={ClientId}&response_type=code&token_access_type=offline" +
                    $"&redirect_uri={Uri.EscapeDataString(OAuthLocalhostRedirect.RedirectUri)}&state={state}" +
                    $"&code_challenge={codeChallenge}&code_challenge_method=S256";
                var authCode = await OAuthLocalhostRedirect.SignInInBrowserAsync(authUrl, state);

                await ExchangeCodeForTokensAsync(authCode, codeVerifier);

                using var client = await CreateClientAdapterAsync();
                var account = await client.GetCurrentAccountAsync();
                Logging.Debug($"{GetType().Name}.AuthenticateAsync - Authentication successful for account: {account.DisplayName}");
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
            (AccessToken, RefreshToken, TokenExpiry) = await OAuthLocalhostRedirect.ExchangeCodeForTokensAsync("https://api.dropboxapi.com/oauth2/token", new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code",
                ["client_id"] = ClientId,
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
        }

        protected virtual IDropboxOAuthAdapter CreateOAuthAdapter() => new DropboxOAuthAdapter();

        protected virtual async Task<IDropboxClientAdapter> CreateClientAdapterAsync()
        {
            if (string.IsNullOrEmpty((string?)AccessToken) || DateTime.UtcNow >= TokenExpiry.AddMinutes(-5))
            {
                if (string.IsNullOrEmpty((string?)RefreshToken))
                {
                    throw new InvalidOperationException("No valid authentication tokens available. Please authenticate first.");
                }

                // The OAuth adapter hands back the token endpoint's JSON answer.
                var token = JObject.Parse(await CreateOAuthAdapter().RefreshAccessTokenAsync((string)RefreshToken!));
                AccessToken = new SecretString((string?)token["access_token"] ?? throw new InvalidOperationException("Refresh token response did not contain an access token"));
                TokenExpiry = DateTime.UtcNow.AddSeconds((int?)token["expires_in"] ?? 3600);
            }

            return new DropboxClientAdapter(new DropboxClient((string)AccessToken!));
        }

        private string FolderPath => "/" + FolderName.Trim('/');

        private string PathOf(string fileName) => FolderPath + "/" + fileName.Replace('\\', '/').TrimStart('/');

        private async Task<List<FileMetadata>> ListFolderAsync(IDropboxClientAdapter client)
        {
            var files = new List<FileMetadata>();
            ListFolderResult page;
            try
            {
                page = await client.ListFolderAsync(FolderPath);
            }
            catch (DropboxException ex) when (ex.Message.Contains("not_found", StringComparison.Ordinal))
            {
                // A folder that was never written to holds nothing.
                return files;
            }

            files.AddRange(page.Entries.Where(e => e.IsFile).Select(e => e.AsFile));
            while (page.HasMore)
            {
                page = await client.ListFolderContinueAsync(page.Cursor);
                files.AddRange(page.Entries.Where(e => e.IsFile).Select(e => e.AsFile));
            }

            return files;
        }

        private async Task<FailableReturn<T>> RunAsync<T>(string operation, T failedValue, int timeoutInSeconds, Func<IDropboxClientAdapter, Task<T>> action)
        {
            var exceptions = new List<Exception>();
            try
            {
                using var client = await CreateClientAdapterAsync();
                var work = action(client);
                if (timeoutInSeconds > 0 && await Task.WhenAny(work, Task.Delay(TimeSpan.FromSeconds(timeoutInSeconds))) != work)
                {
                    throw new TimeoutException($"{nameof(StorageHandlerDropbox)}.{operation} timed out after {timeoutInSeconds}s.");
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

        private static DateTime GetFileDateTime(FileMetadata file)
        {
            return TargetStorage.ExtractDateTimeFromFileName(file.Name) ?? file.ServerModified.ToLocalTime();
        }

        public Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds)
        {
            return RunAsync(nameof(StoreFileAsync), false, timeoutInSeconds, async client =>
            {
                string path = PathOf(destination);
                using Stream stream = TargetTransferSpeedLimitedStream.Wrap(File.OpenRead(source));
                long length = stream.Length;
                if (length <= UploadChunkBytes)
                {
                    await client.UploadAsync(path, WriteMode.Overwrite.Instance, stream);
                    return true;
                }

                // Start, append the middle chunks, finish with the last one.
                var buffer = new byte[UploadChunkBytes];
                int read = await stream.ReadAsync(buffer);
                var session = await client.StartUploadSessionAsync(new MemoryStream(buffer, 0, read));
                ulong offset = (ulong)read;
                while (true)
                {
                    read = await stream.ReadAsync(buffer);
                    var cursor = new UploadSessionCursor(session.SessionId, offset);
                    if ((long)offset + read >= length)
                    {
                        await client.FinishUploadSessionAsync(cursor, new CommitInfo(path, WriteMode.Overwrite.Instance), new MemoryStream(buffer, 0, read));
                        return true;
                    }

                    await client.AppendUploadSessionAsync(cursor, new MemoryStream(buffer, 0, read));
                    offset += (ulong)read;
                }
            });
        }

        public Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds)
        {
            return RunAsync(nameof(IsStorageAvailableAsync), false, timeoutInSeconds, async client =>
            {
                await client.GetCurrentAccountAsync();
                return true;
            });
        }

        public Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds)
        {
            return RunAsync(nameof(GetUsedStorageAsync), new Bytes(0), timeoutInSeconds, async client =>
                new Bytes((await ListFolderAsync(client)).Sum(f => (double)f.Size)));
        }

        public Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds)
        {
            return RunAsync(nameof(CleanupOldFilesAsync), new CleanupResult(false), timeoutInSeconds, async client =>
            {
                int deleted = 0;
                foreach (var file in (await ListFolderAsync(client)).Where(f => GetFileDateTime(f) < oldestPermittedCreationTime))
                {
                    await client.DeleteAsync(PathOf(file.Name));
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

                    await client.DeleteAsync(PathOf(file.Name));
                    freed += file.Size;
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
            var listed = await RunAsync(nameof(ListFilesWithByteSizeAsync), new List<FileMetadata>(), timeoutInSeconds, ListFolderAsync);
            return new FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>(
                listed.Data.Select(f => (f.Name, new Bytes(f.Size))).ToAsyncEnumerable(),
                listed.Exceptions);
        }

        public Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds)
        {
            return RunAsync(nameof(DownloadFileAsync), false, timeoutInSeconds, async client =>
            {
                using var response = await client.DownloadAsync(PathOf(fileName));
                await using var content = await response.GetContentAsStreamAsync();
                await using var output = File.Create(localTempPath);
                await content.CopyToAsync(output);
                return true;
            });
        }

        public Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds)
        {
            return RunAsync(nameof(GetFileSizeAsync), new Bytes(0), timeoutInSeconds, async client =>
            {
                var metadata = await client.GetMetadataAsync(PathOf(fileName));
                return new Bytes(metadata.IsFile ? metadata.AsFile.Size : 0);
            });
        }

        public Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds)
        {
            return RunAsync(nameof(DeleteFileAsync), false, timeoutInSeconds, async client =>
            {
                await client.DeleteAsync(PathOf(fileName));
                return true;
            });
        }

        public Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds)
        {
            return RunAsync(nameof(MoveFileAsync), false, timeoutInSeconds, async client =>
            {
                try
                {
                    await client.DeleteAsync(PathOf(destinationFileName));
                }
                catch (DropboxException ex)
                {
                    // Nothing to replace.
                    Logging.Debug(ex);
                }

                await client.MoveAsync(new RelocationArg(PathOf(sourceFileName), PathOf(destinationFileName)));
                return true;
            });
        }
    }
}
