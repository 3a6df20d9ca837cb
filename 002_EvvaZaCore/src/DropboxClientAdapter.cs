/*
 * Puts a Dropbox API client behind IDropboxClientAdapter, so callers use a narrow set of file and
 * account operations. Each method passes straight to the client's Files or Users routes with no
 * retry or error handling, so API exceptions reach the caller. Large uploads follow the session
 * sequence: start a session, append chunks with a cursor built from the returned session id and
 * offset, then finish with a commit. The adapter owns the client and disposes it.
 */
using Dropbox.Api;
using Dropbox.Api.Files;

namespace EvvaZa.Core;

public sealed class DropboxClientAdapter : IDropboxClientAdapter, IDisposable
{
    private readonly DropboxClient _client;

    public DropboxClientAdapter(DropboxClient client)
    {
        _client = client;
    }

    public async Task UploadAsync(string path, WriteMode mode, Stream body)
    {
        await _client.Files.UploadAsync(path, mode, body: body);
    }

    public async Task<DropboxAccountInfo> GetCurrentAccountAsync()
    {
        // The SDK account is mapped onto DropboxAccountInfo, so callers need no Dropbox SDK types
        // for account data.
        var account = await _client.Users.GetCurrentAccountAsync();
        return new DropboxAccountInfo
        {
            DisplayName = account.Name.DisplayName,
            Email = account.Email,
        };
    }

    public async Task DeleteAsync(string path)
    {
        await _client.Files.DeleteV2Async(path);
    }

    /// <summary>
    /// The download response is disposable; the caller reads the content from it and then disposes
    /// it.
    /// </summary>
    public Task<Dropbox.Api.Stone.IDownloadResponse<FileMetadata>> DownloadAsync(string path)
    {
        return _client.Files.DownloadAsync(path);
    }

    public Task<Metadata> GetMetadataAsync(string path)
    {
        return _client.Files.GetMetadataAsync(path);
    }

    public async Task MoveAsync(RelocationArg argument)
    {
        await _client.Files.MoveV2Async(argument);
    }

    /// <summary>
    /// The result carries the session id that later append and finish cursors need.
    /// </summary>
    public Task<UploadSessionStartResult> StartUploadSessionAsync(Stream body)
    {
        return _client.Files.UploadSessionStartAsync(body: body);
    }

    public async Task FinishUploadSessionAsync(UploadSessionCursor cursor, CommitInfo commit, Stream body)
    {
        await _client.Files.UploadSessionFinishAsync(cursor, commit, body: body);
    }

    public Task AppendUploadSessionAsync(UploadSessionCursor cursor, Stream body)
    {
        return _client.Files.UploadSessionAppendV2Async(cursor, body: body);
    }

    public Task<ListFolderResult> ListFolderAsync(string path)
    {
        return _client.Files.ListFolderAsync(path);
    }

    /// <summary>
    /// Pass the cursor from the previous ListFolderResult, and keep calling while that result
    /// reports more entries.
    /// </summary>
    public Task<ListFolderResult> ListFolderContinueAsync(string cursor)
    {
        return _client.Files.ListFolderContinueAsync(cursor);
    }

    /// <summary>
    /// When autorename is true, Dropbox picks a new name if the path already exists instead of
    /// failing.
    /// </summary>
    public async Task CreateFolderAsync(string path, bool autorename)
    {
        await _client.Files.CreateFolderV2Async(path, autorename);
    }

    public void Dispose()
    {
        _client.Dispose();
    }
}
