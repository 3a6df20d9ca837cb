/*
 * Outcome of a WebDAV call; Resources stays an empty list unless a PROPFIND fills it.
 */
namespace EvvaZa.Core;

public sealed class WebDavOperationResult
{
    public required bool IsSuccessful { get; init; }

    public required int StatusCode { get; init; }

    public IReadOnlyList<WebDavRemoteItem> Resources { get; init; } = Array.Empty<WebDavRemoteItem>();
}
