/*
 * One PROPFIND entry; LastModified is null when the server value is missing or unparseable.
 */
namespace EvvaZa.Core;

public sealed class WebDavRemoteItem
{
    public required string Uri { get; init; }

    public long? ContentLength { get; init; }

    public DateTime? LastModified { get; init; }

    public bool IsDirectory { get; init; }
}
