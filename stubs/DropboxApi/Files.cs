// Stand-in, not part of the program: the Dropbox.Api types and members that the core's Dropbox
// adapter and handler call (Dropbox.Api is not served by NuGet here). The calls go to Dropbox's
// HTTP API (api.dropboxapi.com / content.dropboxapi.com) with the account's access token.
namespace Dropbox.Api.Files
{
    public abstract class WriteMode
    {
        internal abstract object ToJson();

        public sealed class Add : WriteMode
        {
            public static readonly Add Instance = new();
            internal override object ToJson() => "add";
        }

        public sealed class Overwrite : WriteMode
        {
            public static readonly Overwrite Instance = new();
            internal override object ToJson() => "overwrite";
        }
    }

    public class Metadata
    {
        public string Name { get; set; } = string.Empty;
        public string? PathLower { get; set; }
        public string? PathDisplay { get; set; }
        public bool IsFile => this is FileMetadata;
        public bool IsFolder => this is FolderMetadata;
        public FileMetadata AsFile => (FileMetadata)this;
    }

    public class FileMetadata : Metadata
    {
        public string Id { get; set; } = string.Empty;
        public ulong Size { get; set; }
        public DateTime ClientModified { get; set; }
        public DateTime ServerModified { get; set; }
    }

    public class FolderMetadata : Metadata
    {
        public string Id { get; set; } = string.Empty;
    }

    public class RelocationArg
    {
        public RelocationArg(string fromPath, string toPath, bool allowSharedFolder = false, bool autorename = false, bool allowOwnershipTransfer = false)
        {
            FromPath = fromPath;
            ToPath = toPath;
            Autorename = autorename;
        }

        public string FromPath { get; }
        public string ToPath { get; }
        public bool Autorename { get; }
    }

    public class UploadSessionStartResult
    {
        public string SessionId { get; set; } = string.Empty;
    }

    public class UploadSessionCursor
    {
        public UploadSessionCursor(string sessionId, ulong offset)
        {
            SessionId = sessionId;
            Offset = offset;
        }

        public string SessionId { get; }
        public ulong Offset { get; }
    }

    public class CommitInfo
    {
        public CommitInfo(string path, WriteMode? mode = null, bool autorename = false)
        {
            Path = path;
            Mode = mode ?? WriteMode.Add.Instance;
            Autorename = autorename;
        }

        public string Path { get; }
        public WriteMode Mode { get; }
        public bool Autorename { get; }
    }

    public class ListFolderResult
    {
        public IList<Metadata> Entries { get; set; } = new List<Metadata>();
        public string Cursor { get; set; } = string.Empty;
        public bool HasMore { get; set; }
    }
}

namespace Dropbox.Api.Stone
{
    public interface IDownloadResponse<TResponse> : System.IDisposable
    {
        TResponse Response { get; }
        Task<System.IO.Stream> GetContentAsStreamAsync();
        Task<byte[]> GetContentAsByteArrayAsync();
    }
}
