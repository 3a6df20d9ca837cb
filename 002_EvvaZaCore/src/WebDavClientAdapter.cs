/*
 * Wraps a WebDav client so callers get results that don't expose the library types. Put, mkcol,
 * delete and move await the client call and are reduced to a success flag and status code through
 * ConvertResponseAsync. PROPFIND goes through an injected delegate, and its resources are mapped
 * into WebDavRemoteItem values. Downloads hand the raw stream and its response to
 * WebDavDownloadResult, which takes over disposing them. The adapter disposes the client itself.
 */
using WebDav;

namespace EvvaZa.Core;

public sealed class WebDavClientAdapter : IWebDavClientAdapter, IDisposable
{
    private readonly WebDavClient _client;
    /// <summary>
    /// Decides how PROPFIND is issued; the adapter passes its own client, the path and the timeout
    /// through unchanged.
    /// </summary>
    private readonly Func<WebDavClient, string, int, Task<PropfindResponse>> _propfind;

    public WebDavClientAdapter(
        WebDavClient client,
        Func<WebDavClient, string, int, Task<PropfindResponse>> propfind)
    {
        _client = client;
        _propfind = propfind;
    }

    public async Task<WebDavOperationResult> PutFileAsync(
        string path,
        Stream content,
        string contentType)
    {
        return await ConvertResponseAsync(_client.PutFile(path, content, contentType));
    }

    public async Task<WebDavOperationResult> PropfindAsync(string path, int timeoutSeconds)
    {
        var response = await _propfind(_client, path, timeoutSeconds);
        return new WebDavOperationResult
        {
            IsSuccessful = response.IsSuccessful,
            StatusCode = response.StatusCode,
            Resources = response.Resources.Select(ConvertResource).ToList()
        };
    }

    public async Task<WebDavOperationResult> MkcolAsync(string path)
    {
        return await ConvertResponseAsync(_client.Mkcol(path));
    }

    public async Task<WebDavOperationResult> DeleteAsync(string path)
    {
        return await ConvertResponseAsync(_client.Delete(path));
    }

    public async Task<WebDavOperationResult> MoveAsync(
        string sourcePath,
        string destinationPath,
        bool overwrite)
    {
        var parameters = new MoveParameters
        {
            Overwrite = overwrite
        };
        return await ConvertResponseAsync(_client.Move(sourcePath, destinationPath, parameters));
    }

    public async Task<WebDavDownloadResult> GetFileAsync(string path)
    {
        // The response is passed along with its stream so it stays alive until the caller disposes
        // the download result.
        var response = await _client.GetRawFile(path);
        return new WebDavDownloadResult(
            response.IsSuccessful,
            response.StatusCode,
            response.Stream,
            response);
    }

    public void Dispose()
    {
        _client.Dispose();
    }

    private static async Task<WebDavOperationResult> ConvertResponseAsync(
        Task<WebDavResponse> responseTask)
    {
        var response = await responseTask;
        return new WebDavOperationResult
        {
            IsSuccessful = response.IsSuccessful,
            StatusCode = response.StatusCode
        };
    }

    private static WebDavRemoteItem ConvertResource(WebDavResource resource)
    {
        // Matches on local name only, so the XML namespace is ignored; the first match wins.
        var lastModifiedValue = resource.Properties.FirstOrDefault(
            property => property.Name.LocalName == "getlastmodified")?.Value;
        DateTime? lastModified = null;
        // A missing or unparseable value leaves LastModified null instead of throwing.
        if (lastModifiedValue is not null &&
            DateTime.TryParse(
                lastModifiedValue,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None,
                out var parsedLastModified))
        {
            lastModified = parsedLastModified;
        }

        // A null Uri becomes an empty string, which then counts as a file.
        var uri = resource.Uri?.ToString() ?? string.Empty;
        return new WebDavRemoteItem
        {
            Uri = uri,
            ContentLength = resource.ContentLength,
            LastModified = lastModified,
            IsDirectory = uri.EndsWith("/", StringComparison.Ordinal)
        };
    }
}
