// Stand-in, not part of the program: the Dropbox.Api types that the core's adapter interface
// names (Dropbox.Api is not served by NuGet here). Members are added as the adapters call them.
namespace Dropbox.Api.Files
{
    public class WriteMode { }

    public class Metadata { }

    public class FileMetadata : Metadata { }

    public class RelocationArg { }

    public class UploadSessionStartResult { }

    public class UploadSessionCursor { }

    public class CommitInfo { }

    public class ListFolderResult { }
}

namespace Dropbox.Api.Stone
{
    public interface IDownloadResponse<TResponse> : System.IDisposable { }
}
