// Stand-in, not part of the program: DropboxClient with the Files and Users routes the core calls,
// each one a request to Dropbox's HTTP API v2 with the account's access token.
using System.Net.Http.Headers;
using System.Text;
using Dropbox.Api.Files;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dropbox.Api
{
    public class DropboxException : Exception
    {
        public DropboxException(string message) : base(message) { }
    }

    public class Name
    {
        public string DisplayName { get; set; } = string.Empty;
    }

    public class FullAccount
    {
        public Name Name { get; set; } = new();
        public string Email { get; set; } = string.Empty;
    }

    public class DropboxClient : IDisposable
    {
        private readonly HttpClient _http = new();

        public DropboxClient(string oauth2AccessToken)
        {
            _http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", oauth2AccessToken);
            Files = new Routes.FilesUserRoutes(this);
            Users = new Routes.UsersUserRoutes(this);
        }

        public Routes.FilesUserRoutes Files { get; }
        public Routes.UsersUserRoutes Users { get; }

        internal const string ApiHost = "https://api.dropboxapi.com/2/";
        internal const string ContentHost = "https://content.dropboxapi.com/2/";

        /// <summary>An RPC call: JSON argument in the body, JSON result.</summary>
        internal async Task<JObject> RpcAsync(string route, object? argument)
        {
            using var content = new StringContent(argument == null ? "null" : JsonConvert.SerializeObject(argument), Encoding.UTF8, "application/json");
            using HttpResponseMessage response = await _http.PostAsync(ApiHost + route, content).ConfigureAwait(false);
            return await ReadResultAsync(route, response).ConfigureAwait(false);
        }

        /// <summary>An upload call: JSON argument in the Dropbox-API-Arg header, the bytes in the body.</summary>
        internal async Task<JObject> UploadAsync(string route, object argument, Stream? body)
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, ContentHost + route)
            {
                Content = new StreamContent(body ?? Stream.Null),
            };
            request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            request.Headers.Add("Dropbox-API-Arg", JsonConvert.SerializeObject(argument));
            using HttpResponseMessage response = await _http.SendAsync(request).ConfigureAwait(false);
            return await ReadResultAsync(route, response).ConfigureAwait(false);
        }

        /// <summary>A download call: the result's JSON comes in the Dropbox-API-Result header.</summary>
        internal async Task<Stone.IDownloadResponse<FileMetadata>> DownloadAsync(string route, object argument)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, ContentHost + route);
            request.Headers.Add("Dropbox-API-Arg", JsonConvert.SerializeObject(argument));
            HttpResponseMessage response = await _http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                string error = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                response.Dispose();
                throw new DropboxException($"{route}: {(int)response.StatusCode} {error}");
            }

            string header = response.Headers.TryGetValues("Dropbox-API-Result", out var values) ? values.First() : "{}";
            return new DownloadResponse((FileMetadata)ToMetadata(JObject.Parse(header), "file"), response);
        }

        private static async Task<JObject> ReadResultAsync(string route, HttpResponseMessage response)
        {
            string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                throw new DropboxException($"{route}: {(int)response.StatusCode} {text}");
            }

            return string.IsNullOrWhiteSpace(text) || text == "null" ? new JObject() : JObject.Parse(text);
        }

        internal static Metadata ToMetadata(JObject json, string? tag = null)
        {
            Metadata metadata = (tag ?? (string?)json[".tag"]) switch
            {
                "file" => new FileMetadata
                {
                    Id = (string?)json["id"] ?? string.Empty,
                    Size = (ulong?)json["size"] ?? 0,
                    ClientModified = (DateTime?)json["client_modified"] ?? DateTime.MinValue,
                    ServerModified = (DateTime?)json["server_modified"] ?? DateTime.MinValue,
                },
                "folder" => new FolderMetadata { Id = (string?)json["id"] ?? string.Empty },
                _ => new Metadata(),
            };
            metadata.Name = (string?)json["name"] ?? string.Empty;
            metadata.PathLower = (string?)json["path_lower"];
            metadata.PathDisplay = (string?)json["path_display"];
            return metadata;
        }

        internal static ListFolderResult ToListFolderResult(JObject json) => new()
        {
            Entries = (json["entries"] as JArray ?? new JArray()).OfType<JObject>().Select(e => ToMetadata(e)).ToList(),
            Cursor = (string?)json["cursor"] ?? string.Empty,
            HasMore = (bool?)json["has_more"] ?? false,
        };

        public void Dispose()
        {
            _http.Dispose();
        }

        private sealed class DownloadResponse : Stone.IDownloadResponse<FileMetadata>
        {
            private readonly HttpResponseMessage _response;

            public DownloadResponse(FileMetadata metadata, HttpResponseMessage response)
            {
                Response = metadata;
                _response = response;
            }

            public FileMetadata Response { get; }

            public Task<Stream> GetContentAsStreamAsync() => _response.Content.ReadAsStreamAsync();

            public Task<byte[]> GetContentAsByteArrayAsync() => _response.Content.ReadAsByteArrayAsync();

            public void Dispose() => _response.Dispose();
        }
    }
}

namespace Dropbox.Api.Routes
{
    public class FilesUserRoutes
    {
        private readonly DropboxClient _client;

        internal FilesUserRoutes(DropboxClient client)
        {
            _client = client;
        }

        public async Task<FileMetadata> UploadAsync(string path, WriteMode? mode = null, bool autorename = false, Stream? body = null)
        {
            var json = await _client.UploadAsync("files/upload", new { path, mode = (mode ?? WriteMode.Add.Instance).ToJson(), autorename }, body).ConfigureAwait(false);
            return (FileMetadata)DropboxClient.ToMetadata(json, "file");
        }

        public async Task<Metadata> DeleteV2Async(string path)
        {
            var json = await _client.RpcAsync("files/delete_v2", new { path }).ConfigureAwait(false);
            return DropboxClient.ToMetadata((JObject?)json["metadata"] ?? new JObject());
        }

        public Task<Stone.IDownloadResponse<FileMetadata>> DownloadAsync(string path)
        {
            return _client.DownloadAsync("files/download", new { path });
        }

        public async Task<Metadata> GetMetadataAsync(string path)
        {
            return DropboxClient.ToMetadata(await _client.RpcAsync("files/get_metadata", new { path }).ConfigureAwait(false));
        }

        public async Task<Metadata> MoveV2Async(RelocationArg arg)
        {
            var json = await _client.RpcAsync("files/move_v2", new { from_path = arg.FromPath, to_path = arg.ToPath, autorename = arg.Autorename }).ConfigureAwait(false);
            return DropboxClient.ToMetadata((JObject?)json["metadata"] ?? new JObject());
        }

        public async Task<UploadSessionStartResult> UploadSessionStartAsync(bool close = false, Stream? body = null)
        {
            var json = await _client.UploadAsync("files/upload_session/start", new { close }, body).ConfigureAwait(false);
            return new UploadSessionStartResult { SessionId = (string?)json["session_id"] ?? string.Empty };
        }

        public async Task UploadSessionAppendV2Async(UploadSessionCursor cursor, bool close = false, Stream? body = null)
        {
            await _client.UploadAsync("files/upload_session/append_v2", new { cursor = new { session_id = cursor.SessionId, offset = cursor.Offset }, close }, body).ConfigureAwait(false);
        }

        public async Task<FileMetadata> UploadSessionFinishAsync(UploadSessionCursor cursor, CommitInfo commit, Stream? body = null)
        {
            var json = await _client.UploadAsync(
                "files/upload_session/finish",
                new
                {
                    cursor = new { session_id = cursor.SessionId, offset = cursor.Offset },
                    commit = new { path = commit.Path, mode = commit.Mode.ToJson(), autorename = commit.Autorename },
                },
                body).ConfigureAwait(false);
            return (FileMetadata)DropboxClient.ToMetadata(json, "file");
        }

        public async Task<ListFolderResult> ListFolderAsync(string path)
        {
            return DropboxClient.ToListFolderResult(await _client.RpcAsync("files/list_folder", new { path, recursive = false }).ConfigureAwait(false));
        }

        public async Task<ListFolderResult> ListFolderContinueAsync(string cursor)
        {
            return DropboxClient.ToListFolderResult(await _client.RpcAsync("files/list_folder/continue", new { cursor }).ConfigureAwait(false));
        }

        public async Task<Metadata> CreateFolderV2Async(string path, bool autorename = false)
        {
            var json = await _client.RpcAsync("files/create_folder_v2", new { path, autorename }).ConfigureAwait(false);
            return DropboxClient.ToMetadata((JObject?)json["metadata"] ?? new JObject(), "folder");
        }
    }

    public class UsersUserRoutes
    {
        private readonly DropboxClient _client;

        internal UsersUserRoutes(DropboxClient client)
        {
            _client = client;
        }

        public async Task<FullAccount> GetCurrentAccountAsync()
        {
            var json = await _client.RpcAsync("users/get_current_account", null).ConfigureAwait(false);
            return new FullAccount
            {
                Name = new Name { DisplayName = (string?)json["name"]?["display_name"] ?? string.Empty },
                Email = (string?)json["email"] ?? string.Empty,
            };
        }
    }
}
