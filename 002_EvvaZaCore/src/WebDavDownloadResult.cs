/*
 * Bundles a download's status with its content stream and, optionally, the response that produced
 * it. A single Dispose call releases both, the response first and then the stream.
 */
namespace EvvaZa.Core;

public sealed class WebDavDownloadResult : IDisposable
{
    private readonly IDisposable? _response;

    public WebDavDownloadResult(
        bool isSuccessful,
        int statusCode,
        Stream stream,
        IDisposable? response = null)
    {
        IsSuccessful = isSuccessful;
        StatusCode = statusCode;
        Stream = stream;
        _response = response;
    }

    public bool IsSuccessful { get; }

    public int StatusCode { get; }

    public Stream Stream { get; }

    public void Dispose()
    {
        _response?.Dispose();
        Stream.Dispose();
    }
}
