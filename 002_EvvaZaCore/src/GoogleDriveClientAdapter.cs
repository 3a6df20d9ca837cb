/*
 * Wraps a Google Drive v3 DriveService so that each Drive operation becomes a single request on
 * its Files resource, with the requested fields set and the request awaited. Listing is the
 * exception: it keeps following page tokens and gathers every page into one list. Uploads report
 * their outcome as a result object. Disposing the adapter also disposes the service it was given.
 */
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using File = Google.Apis.Drive.v3.Data.File;

namespace EvvaZa.Core;

public sealed class GoogleDriveClientAdapter : IGoogleDriveClientAdapter, IDisposable
{
    private readonly DriveService _service;

    public GoogleDriveClientAdapter(DriveService service)
    {
        _service = service;
    }

    public async Task<IReadOnlyList<File>> ListFilesAsync(string query, string fields, int? pageSize = null)
    {
        var list = this._service.Files.List();
        list.Q = query;
        // Drive returns nextPageToken only when the field mask asks for it, so it is put in front
        // of the mask unless the mask is empty, "*" or already names it. For example,
        // "files(id,name)" becomes "nextPageToken,files(id,name)". Without this the loop would
        // stop after the first page.
        list.Fields = string.IsNullOrEmpty(fields) || fields == "*" || fields.Contains("nextPageToken") ? fields : "nextPageToken," + fields;
        list.PageSize = pageSize;
        var files = new List<File>();
        do
        {
            var result = await list.ExecuteAsync();
            if (result.Files != null)
            {
                files.AddRange(result.Files);
            }
            // The last page has no token, so PageToken becomes empty and the loop ends.
            list.PageToken = result.NextPageToken;
        }
        // A page size of 1 is the sign-in check: one page answers it, so the drive is not walked.
        while (pageSize != 1 && !string.IsNullOrEmpty(list.PageToken));
        return files;
    }

    public async Task<File> CreateFileAsync(File metadata, string fields)
    {
        var request = this._service.Files.Create(metadata);
        request.Fields = fields;
        return await request.ExecuteAsync();
    }

    public async Task<GoogleDriveUploadResult> UploadFileAsync(File metadata, Stream stream, string contentType, string fields)
    {
        var request = this._service.Files.Create(metadata, stream, contentType);
        request.Fields = fields;
        // The final upload status and its exception are copied into the result, so callers must
        // check IsCompleted.
        var progress = await request.UploadAsync();
        return new GoogleDriveUploadResult
        {
            IsCompleted = progress.Status == Google.Apis.Upload.UploadStatus.Completed,
            Exception = progress.Exception,
        };
    }

    public async Task DownloadFileAsync(string fileId, Stream output)
    {
        await this._service.Files.Get(fileId).DownloadAsync(output);
    }

    public async Task DeleteFileAsync(string fileId)
    {
        await this._service.Files.Delete(fileId).ExecuteAsync();
    }

    public async Task<File> UpdateFileAsync(File metadata, string fileId, string? addParents, string? removeParents, string fields)
    {
        var request = this._service.Files.Update(metadata, fileId);
        // A null value leaves that parent change unset. Setting both parameters moves the file
        // from one folder to another.
        request.AddParents = addParents;
        request.RemoveParents = removeParents;
        request.Fields = fields;
        return await request.ExecuteAsync();
    }

    /// <summary>
    /// The adapter disposes the service it was given, so that service must not be used after this
    /// call.
    /// </summary>
    public void Dispose()
    {
        _service.Dispose();
    }
}
