/*
 * Wraps cloud-storage and SFTP operations behind the adapter interfaces: HTTP refresh-token calls
 * for Google Drive and OneDrive, Microsoft Graph drive and item calls, raw HTTP uploads to
 * OneDrive, and SSH.NET file operations. Most failures (an error status, a null or unparsable
 * body, a missing id) become InvalidOperationException; the chunked upload instead returns null.
 * The OneDrive calls depend on ids from earlier calls: GetDriveIdAsync supplies the drive id for
 * the other calls, GetRootIdAsync supplies a starting folder, and the UploadUrl of the session
 * from CreateUploadSessionAsync is what UploadLargeFileAsync sends its chunks to.
 */
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Drives.Item.Items.Item.CreateUploadSession;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Renci.SshNet;

namespace EvvaZa.Core
{
    public sealed class GoogleDriveOAuthAdapter : IGoogleDriveOAuthAdapter
    {
        /// <summary>
        /// Posts the refresh token as a form to Google's token endpoint and parses the JSON reply
        /// into a loose dictionary. Both access_token and a whole-number expires_in are required,
        /// and either one missing throws. A reply with expires_in 3599 yields ExpiresInSeconds
        /// 3599.
        /// </summary>
        public async Task<GoogleDriveOAuthTokenResponse> RefreshAccessTokenAsync(string refreshToken)
        {
            using var httpClient = new HttpClient();
            using var refreshRequest = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["refresh_token"] = refreshToken,
                ["grant_type"] = "refresh_token",
                ["client_id"] = "YOUR_GOOGLE_CLIENT_ID",
                ["client_secret"] = StorageHandlerGoogleDrive.ClientSecret
            });

            using var response = await httpClient.PostAsync("https://oauth2.googleapis.com/token", refreshRequest);
            // The body is read before the status check so that the failure message can include the
            // server's error text.
            var responseContent = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException($"Token refresh failed: {response.StatusCode} - {responseContent}");
            }

            var tokenResponse = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseContent);
            if (tokenResponse == null)
            {
                throw new InvalidOperationException("Failed to parse refresh token response");
            }

            var accessToken = tokenResponse.GetValueOrDefault("access_token")?.ToString();
            if (string.IsNullOrEmpty(accessToken))
            {
                throw new InvalidOperationException("Refresh token response did not contain an access token");
            }

            // Dictionary values are boxed objects, so expiry is turned into text and parsed again;
            // a missing key gives null, which TryParse rejects, and a non-integer such as 3599.5
            // is rejected as well.
            if (!int.TryParse(tokenResponse.GetValueOrDefault("expires_in")?.ToString(), out var expiresInSeconds))
            {
                throw new InvalidOperationException("Refresh token response did not contain a valid expiry");
            }

            return new GoogleDriveOAuthTokenResponse
            {
                AccessToken = accessToken,
                ExpiresInSeconds = expiresInSeconds
            };
        }
    }

    /// <summary>
    /// Result of a Google refresh: the new access token and its lifetime in seconds, counted from
    /// when the reply was received.
    /// </summary>
    public sealed class GoogleDriveOAuthTokenResponse
    {
        public required string AccessToken
        {
            get;
            init;
        }

        public required int ExpiresInSeconds
        {
            get;
            init;
        }
    }

    /// <summary>
    /// Outcome of a Google Drive upload; IsCompleted must be set at construction, while Exception
    /// stays null unless a creator sets it.
    /// </summary>
    public sealed class GoogleDriveUploadResult
    {
        public required bool IsCompleted
        {
            get;
            init;
        }

        public Exception? Exception
        {
            get;
            init;
        }
    }

    public sealed class OneDriveAvailabilityAdapter : IOneDriveAvailabilityAdapter
    {
        private readonly GraphServiceClient _client;

        public OneDriveAvailabilityAdapter(GraphServiceClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Throws when the drive itself cannot be read, but returns null when the drive has no
        /// quota data or no total.
        /// </summary>
        public async Task<long?> GetQuotaTotalAsync()
        {
            var drive = await _client.Me.Drive.GetAsync() ?? throw new InvalidOperationException("Unable to access OneDrive drive");
            return drive.Quota?.Total;
        }
    }

    public sealed class OneDriveClientAdapter : IOneDriveClientAdapter
    {
        private readonly GraphServiceClient _client;

        public OneDriveClientAdapter(GraphServiceClient client)
        {
            _client = client;
        }

        public async Task<string> GetDriveIdAsync()
        {
            var drive = await _client.Me.Drive.GetAsync() ?? throw new InvalidOperationException("Unable to access OneDrive drive");
            return RequireId(drive.Id, "OneDrive drive id missing");
        }

        public async Task<string> GetRootIdAsync(string driveId)
        {
            var root = await _client.Drives[driveId].Root.GetAsync() ?? throw new InvalidOperationException("Unable to access OneDrive root folder");
            return RequireId(root.Id, "OneDrive root id missing");
        }

        /// <summary>
        /// Gathers every child of a folder by following OdataNextLink across pages. If the service
        /// returns three pages, three requests are made and all items end up in one list. A page
        /// with a null Value adds nothing, but its next link is still followed. The loop ends on a
        /// null page or an empty link.
        /// </summary>
        public async Task<IReadOnlyList<DriveItem>> GetChildrenAsync(string driveId, string itemId)
        {
            var result = await _client.Drives[driveId].Items[itemId].Children.GetAsync();
            var items = new List<DriveItem>();
            while (result != null)
            {
                if (result.Value != null)
                {
                    items.AddRange(result.Value);
                }

                if (string.IsNullOrEmpty(result.OdataNextLink))
                {
                    break;
                }

                result = await _client.Drives[driveId].Items[itemId].Children.WithUrl(result.OdataNextLink).GetAsync();
            }

            return items;
        }

        /// <summary>
        /// The caller builds the folder DriveItem, including any folder facet or conflict setting,
        /// and it is posted as is; the result may be null.
        /// </summary>
        public Task<DriveItem?> CreateFolderAsync(string driveId, string parentId, DriveItem folder)
        {
            return _client.Drives[driveId].Items[parentId].Children.PostAsync(folder);
        }

        /// <summary>
        /// Addresses the file by name under the parent folder and opens a resumable session with an
        /// empty body, so the service's default session settings apply.
        /// </summary>
        public Task<UploadSession?> CreateUploadSessionAsync(string driveId, string parentId, string fileName)
        {
            var requestBody = new CreateUploadSessionPostRequestBody();
            return _client
                .Drives[driveId]
                .Items[parentId]
                .ItemWithPath(fileName)
                .CreateUploadSession
                .PostAsync(requestBody);
        }

        /// <summary>
        /// The returned stream may be null, and the caller owns and disposes it.
        /// </summary>
        public Task<Stream?> DownloadFileAsync(string driveId, string fileId)
        {
            return _client.Drives[driveId].Items[fileId].Content.GetAsync();
        }

        public Task DeleteFileAsync(string driveId, string fileId)
        {
            return _client.Drives[driveId].Items[fileId].DeleteAsync();
        }

        public Task<DriveItem?> UpdateFileAsync(string driveId, string fileId, DriveItem update)
        {
            // PATCH sends only the properties set on the update object, so unset fields keep their
            // values on the server.
            return _client.Drives[driveId].Items[fileId].PatchAsync(update);
        }

        /// <summary>
        /// Whitespace-only ids count as missing, the same as null or empty.
        /// </summary>
        private static string RequireId(string? id, string message)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new InvalidOperationException(message);
            }

            return id;
        }
    }

    public sealed class OneDriveOAuthAdapter : IOneDriveOAuthAdapter
    {
        /// <summary>
        /// Differs from the Google refresh: no client secret is sent, the OneDrive scopes are sent
        /// joined by spaces, the expiry is optional, and the reply may carry a rotated refresh
        /// token.
        /// </summary>
        public async Task<OneDriveOAuthTokenResponse> RefreshAccessTokenAsync(string refreshToken)
        {
            using var httpClient = new HttpClient();
            using var request = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
                new KeyValuePair<string, string>("client_id", "YOUR_ONEDRIVE_CLIENT_ID"),
                new KeyValuePair<string, string>("refresh_token", refreshToken),
                new KeyValuePair<string, string>("scope", string.Join(" ", StorageHandlerOneDrive.Scopes))
            });

            using var response = await httpClient.PostAsync("https://login.microsoftonline.com/common/oauth2/v2.0/token", request);
            var content = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException($"Token refresh failed: {response.StatusCode} - {content}");
            }

            var tokenResponse = JsonConvert.DeserializeObject<Dictionary<string, object>>(content)
                ?? throw new InvalidOperationException("Failed to parse refresh token response");

            var accessToken = tokenResponse.GetValueOrDefault("access_token")?.ToString();
            if (string.IsNullOrEmpty(accessToken))
            {
                throw new InvalidOperationException("Refresh token response did not contain an access token");
            }

            // A missing or non-numeric expires_in leaves the expiry null instead of throwing.
            int? expiresInSeconds = null;
            if (tokenResponse.TryGetValue("expires_in", out var expiresInValue) && int.TryParse(expiresInValue.ToString(), out var parsedExpiresIn))
            {
                expiresInSeconds = parsedExpiresIn;
            }

            // RefreshToken is null when the service did not send a new one.
            return new OneDriveOAuthTokenResponse
            {
                AccessToken = accessToken,
                RefreshToken = tokenResponse.GetValueOrDefault("refresh_token")?.ToString(),
                ExpiresInSeconds = expiresInSeconds
            };
        }
    }

    public sealed class OneDriveOAuthTokenResponse
    {
        public required string AccessToken
        {
            get;
            init;
        }

        public string? RefreshToken
        {
            get;
            init;
        }

        public int? ExpiresInSeconds
        {
            get;
            init;
        }
    }

    public sealed class OneDriveTransferAdapter : IOneDriveTransferAdapter
    {
        /// <summary>
        /// Uploads the whole stream in one PUT to the path-based content endpoint, authorised with
        /// the given bearer token, and returns the DriveItem parsed from the reply.
        /// </summary>
        public async Task<DriveItem?> UploadSmallFileAsync(string accessToken, string driveId, string folderId, string fileName, Stream stream)
        {
            using var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            // Each path segment is escaped on its own so that slashes stay as folder separators:
            // "a b/c#d.txt" becomes "a%20b/c%23d.txt".
            var escapedFileName = string.Join("/", fileName.Split('/').Select(Uri.EscapeDataString));
            var uploadUrl = $"https://graph.microsoft.com/v1.0/drives/{driveId}/items/{folderId}:/{escapedFileName}:/content";
            // Rewinds so the upload always starts at byte 0 whatever was read before, which
            // requires a seekable stream.
            stream.Position = 0;

            using var content = new StreamContent(stream);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

            using var response = await httpClient.PutAsync(uploadUrl, content);
            var responseContent = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException($"File transfer failed: {response.StatusCode} - {responseContent}");
            }

            return JsonConvert.DeserializeObject<DriveItem>(responseContent);
        }

        /// <summary>
        /// Sends the stream to the session URL in sequential chunks, each labelled with a
        /// Content-Range; no Authorization header is added. Reading starts at the stream's current
        /// position, unlike the small upload, which rewinds.
        /// </summary>
        public async Task<DriveItem?> UploadLargeFileAsync(UploadSession uploadSession, Stream stream)
        {
            // For a 1,000,000-byte file this gives three chunks of 327,680 bytes and a last one of
            // 16,960, with ranges 0-327679, 327680-655359, 655360-983039 and 983040-999999, each
            // out of 1000000.
            const int chunkSize = 320 * 1024;
            var buffer = new byte[chunkSize];
            var totalSize = stream.Length;
            long transferredBytes = 0;
            var uploadUrl = uploadSession.UploadUrl ?? throw new InvalidOperationException("File transfer session URL missing");

            using var httpClient = new HttpClient();
            while (transferredBytes < totalSize)
            {
                var bytesToRead = (int)Math.Min(chunkSize, totalSize - transferredBytes);
                var bytesRead = await stream.ReadAsync(buffer, 0, bytesToRead);
                // If the stream ends before its stated Length, the loop stops and null is
                // returned.
                if (bytesRead == 0)
                {
                    break;
                }

                using var content = new ByteArrayContent(buffer, 0, bytesRead);
                // The range end is inclusive, hence the minus one.
                content.Headers.ContentRange = new ContentRangeHeaderValue(transferredBytes, transferredBytes + bytesRead - 1, totalSize);

                using var response = await httpClient.PutAsync(uploadUrl, content);
                // An error status returns null rather than throwing, so the caller sees the
                // failure only as a null result.
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                transferredBytes += bytesRead;
                // A 200 or 201 marks the finished upload and carries the created item; any other
                // success status, such as 202, only lets the loop send the next chunk.
                if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.Created)
                {
                    var finalContent = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<DriveItem>(finalContent);
                }
            }

            // Reached when every byte was sent without a 200 or 201 reply, or when the stream ran
            // short.
            return null;
        }
    }

    /// <summary>
    /// A plain copy of one directory-listing entry, so callers never handle SSH.NET types.
    /// </summary>
    public sealed class SftpRemoteItem
    {
        public required string Name
        {
            get;
            init;
        }

        public required string FullName
        {
            get;
            init;
        }

        public bool IsDirectory
        {
            get;
            init;
        }

        public long Length
        {
            get;
            init;
        }

        public DateTime LastWriteTime
        {
            get;
            init;
        }

        public DateTime LastAccessTime
        {
            get;
            init;
        }
    }

    /// <summary>
    /// Forwards each ISftpClientAdapter call straight to one SSH.NET SftpClient.
    /// </summary>
    public sealed class SshNetSftpClientAdapter : ISftpClientAdapter, IDisposable
    {
        private readonly SftpClient _client;
        /// <summary>
        /// Connecting is delegated to this callback, so the code that creates the adapter decides
        /// how the client is connected.
        /// </summary>
        private readonly Action<SftpClient> _connectClient;

        public SshNetSftpClientAdapter(SftpClient client, Action<SftpClient> connectClient)
        {
            _client = client;
            _connectClient = connectClient;
        }

        public bool IsConnected => _client.IsConnected;

        public void Connect()
        {
            _connectClient(_client);
        }

        public void Disconnect()
        {
            _client.Disconnect();
        }

        public bool Exists(string path)
        {
            return _client.Exists(path);
        }

        public void CreateDirectory(string path)
        {
            _client.CreateDirectory(path);
        }

        public void UploadFile(Stream input, string path)
        {
            _client.UploadFile(input, path);
        }

        public void DownloadFile(string path, Stream output)
        {
            _client.DownloadFile(path, output);
        }

        public long GetFileSize(string path)
        {
            // The size comes from the remote file's attributes, fetched by a separate request for
            // each call.
            return _client.GetAttributes(path).Size;
        }

        public void DeleteFile(string path)
        {
            _client.DeleteFile(path);
        }

        public void RenameFile(string sourcePath, string destinationPath)
        {
            _client.RenameFile(sourcePath, destinationPath);
        }

        public IReadOnlyList<SftpRemoteItem> ListDirectory(string path)
        {
            // ToList runs the listing and the copying right away, so the result does not depend on
            // the connection after this call returns.
            return _client.ListDirectory(path).Select(item => new SftpRemoteItem
            {
                Name = item.Name,
                FullName = item.FullName,
                IsDirectory = item.IsDirectory,
                Length = item.Length,
                LastWriteTime = item.LastWriteTime,
                LastAccessTime = item.LastAccessTime
            }).ToList();
        }

        public void Dispose()
        {
            // Disposes the client given to the constructor, so the adapter owns it from then on.
            _client.Dispose();
        }
    }
}
